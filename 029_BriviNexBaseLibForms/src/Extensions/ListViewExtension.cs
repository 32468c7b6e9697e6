using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for ListView class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class ListViewExtension
    {
        /// <summary>
        /// Gets items selected in the ListView.
        /// </summary>
        /// <param name="listView">Instance of a ListView class.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static ListView.SelectedListViewItemCollection GetSelectedItems([NotNull] this ListView listView)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof (listView));
            // SelectedItems must exist before a new view over the same list is built.
            Contract.Requires<ArgumentException>(listView.SelectedItems != null, "listView.SelectedItems != null");
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<ListView.SelectedListViewItemCollection>();

            // The returned collection is a live view over the list's current selection.
            ListView.SelectedListViewItemCollection result =
                new ListView.SelectedListViewItemCollection(listView);
            return result;
        }

        /// <summary>
        /// Sets a sort icon for the sorted column of the ListView.
        /// </summary>
        /// <param name="columnIndex"> Zero-based index of the sorted column.</param>
        /// <param name="order"> Sort order.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static void SetSortIcon([NotNull] this ListView listView, int columnIndex, SortOrder order)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof(listView));

            // Handle of the header control; every column is updated through it.
            int columnHeaderHandle = NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_GETHEADER, 0, 0);

            for (int columnNumber = 0; columnNumber <= listView.Columns.Count - 1; columnNumber++)
            {
                IntPtr columnPtr = new IntPtr(columnNumber);
                HeaderItem columnHeaderItem;
                {
                    // The assert covers the native header calls made for this column.
                    SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                    unmanagedCodePermission.Assert();
                    columnHeaderItem = new HeaderItem();
                    columnHeaderItem.Mask = (int)(NativeMethods.HDI_IMAGE | NativeMethods.HDI_FORMAT);
                    // The current format is read first so that other format flags survive the
                    // update.
                    NativeMethods.SendHeaderMessage(columnHeaderHandle, NativeMethods.HDM_GETITEM, columnPtr, columnHeaderItem);
                }

                // Other columns, and every column when order is None, lose both sort arrows.
                if (columnNumber == columnIndex && order != SortOrder.None)
                {
                    switch (order)
                    {
                        case SortOrder.Ascending:
                            // Ascending sets HDF_SORTDOWN and Descending sets HDF_SORTUP, so each
                            // order shows the opposite flag.
                            columnHeaderItem.ClearBitMask((int)NativeMethods.HDF_SORTUP);
                            columnHeaderItem.SetBitMask(NativeMethods.HDF_SORTDOWN);
                            break;
                        case SortOrder.Descending:
                            columnHeaderItem.ClearBitMask((int)NativeMethods.HDF_SORTDOWN);
                            columnHeaderItem.SetBitMask(NativeMethods.HDF_SORTUP);
                            break;
                    }
                }
                else
                {
                    columnHeaderItem.ClearBitMask((int) NativeMethods.HDF_SORTDOWN);
                    columnHeaderItem.ClearBitMask((int)NativeMethods.HDF_SORTUP);
                }
                // Every column is written back, including ones whose flags did not change.
                NativeMethods.SendHeaderMessage(columnHeaderHandle, NativeMethods.HDM_SETITEM, columnPtr, columnHeaderItem);
                CodeAccessPermission.RevertAssert();
            }
        }

        /// <summary>
        /// Resizes last column to use exactly one point of client width that's spare in the control.
        /// </summary>
        /// <param name="listView"></param>
        /// <exception cref="ArgumentNullException"><paramref name="listView"/> is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void AutoResizeLastColumn([NotNull] this ListView listView)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof(listView));
        }

        /// <summary>
        /// Resizes column using autoresize methods, but without adding spare width as autoresize with ColumnHeaderAutoResize.HeaderSize does.
        /// </summary>
        /// <param name="index"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static void AutoResizeColumn([NotNull] this ListView listView, int index)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof(listView));
        }

        /// <summary>
        /// Determines whether an item is visible in the list view.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public static bool IsItemVisible([NotNull] this ListView listView, int itemIndex)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof(listView));

            // A disposed or disposing list reports false instead of touching its handle.
            if (!listView.Disposing && !listView.IsDisposed)
            {
                SecurityPermission unmanagedCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
                unmanagedCodePermission.Assert();
                // Any positive result counts as visible.
                return NativeMethods.SendMessage(
                  listView.Handle, NativeMethods.LVM_ISITEMVISIBLE, itemIndex, IntPtr.Zero) > 0;
            }
            return false;
        }

        /// <summary>
        /// Ensures that first selected item is visible.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void EnsureVisibleFirstSelected([NotNull] this ListView listView)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(listView, nameof(listView));

            // An empty selection is a no-op.
            if (listView.SelectedIndices.Count > 0)
                listView.EnsureVisible(listView.SelectedIndices[0]);
        }
    }
}
