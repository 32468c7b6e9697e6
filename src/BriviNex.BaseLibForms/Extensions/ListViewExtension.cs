using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;

// ReSharper disable DoNotCall
// ReSharper disable TooWideLocalVariableScope
// ReSharper disable UnusedVariable
// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// This class provides a number of static extension methods that extend the functionality of
    /// <see cref="ListView"/>-derived types.
    /// </summary>
    [ComVisible(false)]
    public static class ListViewExtension
    {
        /// <summary>
        /// Returns a <see cref="ListView.SelectedListViewItemCollection"/> that represents the selected
        /// items in the control.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        /// <returns>
        /// A collection that contains the selected items.
        /// </returns>
        [NotNull]
        [ItemNotNull]
        public static ListView.SelectedListViewItemCollection GetSelectedItems([NotNull] this ListView listView)
        {
            // Both checks run before returning so the NotNull contract on the result holds.
            Always.RequiresNotNull(listView, "listView");
            Always.Requires(listView.SelectedItems != null, "listView.SelectedItems");

            return listView.SelectedItems;
        }

        /// <summary>
        /// Sets sort arrow icon in column header of the <see cref="ListView"/>.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        /// <param name="columnIndex">Zero-based index of the column that the sort indicator is being added to.</param>
        /// <param name="order">
        /// Current sort order.
        /// The sort indicator will be visible if the order is <see cref="SortOrder.Ascending"/>
        /// or <see cref="SortOrder.Descending"/>.
        /// </param>
        public static void SetSortIcon([NotNull] this ListView listView, int columnIndex, SortOrder order)
        {
            Always.RequiresNotNull(listView, "listView");

            // Reading Handle creates the control handle if needed; the arrows live on the separate
            // header control whose handle is requested here.
            IntPtr columnHeader = NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_GETHEADER, IntPtr.Zero,
                IntPtr.Zero);
            // No native header control (Windows Forms under Mono): no arrows to set.
            if (columnHeader == IntPtr.Zero)
                return;

            // Every column is visited, not only columnIndex, so an arrow left on another column is
            // removed and at most one header shows an arrow. An out-of-range columnIndex therefore
            // clears all arrows.
            for (int i = 0; i <= listView.Columns.Count - 1; i++)
            {
                IntPtr columnPtr = new IntPtr(i);
                NativeMethods.HDITEM columnHeaderItem = new NativeMethods.HDITEM();
                // Only the format field is requested, so the write-back below changes format flags
                // alone and keeps the alignment and other bits read from the header.
                columnHeaderItem.mask = NativeMethods.HDITEM.Masks.HDI_FORMAT;

                if (NativeMethods.SendMessage(columnHeader, NativeMethods.HDM_GETITEM, columnPtr,
                    ref columnHeaderItem) == IntPtr.Zero)
                {
                    // A zero reply means the message failed; the parameterless Win32Exception
                    // takes the last Win32 error code.
                    throw new Win32Exception().SetErrorId("BriviNex.{177D1F32}");
                }

                // SortOrder.None falls through to the else branch, which clears the arrow on the
                // target column too.
                if (order != SortOrder.None && i == columnIndex)
                {
                    switch (order)
                    {
                        case SortOrder.Ascending:
                            // The opposite flag is cleared before the new one is set, so both
                            // arrows are never set together.
                            columnHeaderItem.fmt &=
                                ~NativeMethods.HDITEM.Formats.SortDown; // 0x200 change down to up
                            columnHeaderItem.fmt |= NativeMethods.HDITEM.Formats.SortUp; // 0x400
                            break;
                        case SortOrder.Descending:
                            columnHeaderItem.fmt &=
                                ~NativeMethods.HDITEM.Formats.SortUp; // clear 0x400 change up to down
                            columnHeaderItem.fmt |= NativeMethods.HDITEM.Formats.SortDown; // set 0x0200
                            break;
                    }
                }
                else
                {
                    columnHeaderItem.fmt &= ~NativeMethods.HDITEM.Formats.SortDown & //remove downwards sort arrow
                                            ~NativeMethods.HDITEM.Formats.SortUp; // remove up arrow
                }

                if (
                    NativeMethods.SendMessage(columnHeader, NativeMethods.HDM_SETITEM, columnPtr,
                        ref columnHeaderItem) == IntPtr.Zero)
                {
                    throw new Win32Exception().SetErrorId("BriviNex.{92B00860}");
                }
            }
        }

        /// <summary>
        /// Auto-resizes the last column, and then other columns if necessary.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        public static void AutoResizeLastColumn([NotNull] this ListView listView)
        {
            Always.RequiresNotNull(listView, "listView");

            try
            {
                // With no columns this is -1, which AutoResizeColumn ignores.
                int lastColumnIndex = listView.Columns.Count - 1;

                // Gap filling runs only in Details view with groups and a visible vertical
                // scrollbar; with groups but no vertical scrollbar nothing is resized.
                if (listView.View == View.Details && lastColumnIndex >= 0 && listView.Groups.Count > 0)
                {
                    // Handle the case where a scrollbar is visible
                    if (listView.GetVisibleScrollBars().HasScrollBars(ScrollBars.Vertical))
                    {
                        // Size the last column to its content first, then measure the first row
                        // against the client area.
                        NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_SETCOLUMNWIDTH,
                            (IntPtr) lastColumnIndex, (IntPtr) NativeMethods.LVSCW_AUTOSIZE);

                        Rectangle itemRect = listView.GetItemRectOrEmpty(0);

                        // For example, a client width of 500 and a row width of 420 give a gap of
                        // 80, which is added to the last column so rows span the visible width.
                        int gap = listView.ClientRectangle.Width - itemRect.Width;

                        if (gap > 0)
                        {
                            listView.Columns[lastColumnIndex].Width += gap;
                        }
                        else
                        {
                            // When rows are already as wide as the client area or wider, fall back
                            // to sizing that also fits the header text.
                            listView.AutoResizeColumn(lastColumnIndex);
                        }
                    }
                }
                else
                {
                    listView.AutoResizeColumn(lastColumnIndex);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Autoresizes the column.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        /// <param name="columnIndex">0-based index of the column.</param>
        public static void AutoResizeColumn([NotNull] this ListView listView, int columnIndex)
        {
            Always.RequiresNotNull(listView, "listView");

            try
            {
                // Outside Details view, or for an index outside 0 to Count-1, nothing is resized.
                if (listView.View == View.Details && columnIndex >= 0 && columnIndex < listView.Columns.Count &&
                    listView.Columns[columnIndex] != null)
                {
                    // LVSCW_AUTOSIZE_USEHEADER fits the wider of the header text and the cell
                    // contents.
                    NativeMethods.SendMessage(listView.Handle, NativeMethods.LVM_SETCOLUMNWIDTH, (IntPtr) columnIndex,
                        (IntPtr) NativeMethods.LVSCW_AUTOSIZE_USEHEADER);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Non-public ListView member looked up once by reflection; it is null when the running
        /// framework lacks it, and GetItemRectOrEmpty then uses the public GetItemRect.
        /// </summary>
        [CanBeNull]
        private static readonly MethodInfo _privateGetItemRectOrEmptyMethod = typeof(ListView).GetMethod(
            "GetItemRectOrEmpty", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Returns the bounding rectangle for the ListView item at the specified index.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        /// <param name="index">The zero-based index of the item to return the bounding rectangle for.</param>
        /// <returns>
        /// A <see cref="Rectangle"/> that represents the bounding rectangle of the entire ListView item area,
        /// including icon and label; or <see cref="Rectangle.Empty"/> if the <paramref name="index"/> does not
        /// fall into valid range.
        /// </returns>
        /// <remarks>
        /// This method does not throw ArgumentException, unlike <see cref="ListView.GetItemRect(int)"/>.
        /// </remarks>
        public static Rectangle GetItemRectOrEmpty([NotNull] this ListView listView, int index)
        {
            Always.RequiresNotNull(listView, "listView");

            // Try to use a private method - better performance
            if (_privateGetItemRectOrEmptyMethod != null)
            {
                object itemRectObj = _privateGetItemRectOrEmptyMethod.Invoke(listView, new object[] {index});

                // Any other result, including null, falls through to the public method.
                if (itemRectObj is Rectangle)
                {
                    Rectangle itemRect = (Rectangle) itemRectObj;
                    return itemRect;
                }
            }

            // Do it the regular way
            try
            {
                // GetItemRect throws ArgumentException for an index out of range; that case ends
                // as Rectangle.Empty.
                return listView.GetItemRect(index);
            }
            catch (ArgumentException)
            {
            }

            // Return empty rectangle
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns whether an item is visible in terms of vertical scrolling.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        /// <param name="itemIndex">Zero-based index of the item to check.</param>
        /// <returns><c>true</c> if the item is visible, <c>false</c> otherwise</returns>
        public static bool IsItemVisible([NotNull] this ListView listView, int itemIndex)
        {
            Always.RequiresNotNull(listView, "listView");

            // LVM_ISITEMVISIBLE replies nonzero when the item is in view.
            return (int) NativeMethods.SendMessage(listView.Handle,
                NativeMethods.LVM_ISITEMVISIBLE,
                (IntPtr) itemIndex, IntPtr.Zero) != 0;
        }

        /// <summary>
        /// Scrolls the contents of the list view to the first selected item.
        /// </summary>
        /// <param name="listView">The list view this method operates on.</param>
        public static void EnsureVisibleFirstSelected([NotNull] this ListView listView)
        {
            Always.RequiresNotNull(listView, "listView");

            int firstIndex = -1;

            // Items are scanned in index order, so the lowest selected index wins; with no
            // selection firstIndex stays -1 and nothing scrolls.
            for (int i = 0; i < listView.Items.Count; i++)
            {
                ListViewItem item = listView.Items[i];
                if (item != null && item.Selected)
                {
                    firstIndex = item.Index;
                    break;
                }
            }

            if (firstIndex >= 0)
            {
                listView.EnsureVisible(firstIndex);
            }
        }
    }
}
