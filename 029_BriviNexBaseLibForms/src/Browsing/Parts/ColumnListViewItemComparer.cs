using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Provides a column ListViewItem comparer.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal abstract class ColumnListViewItemComparer : IComparer
    {
        /// <summary>
        /// Stored but never read in the code shown.
        /// </summary>
        private readonly int _defaultSortedColumn;
        private readonly SortOrder _defaultSortOrder;
        /// <summary>
        /// The saved sorted column.
        /// </summary>
        private int _savedSortedColumn;
        /// <summary>
        /// Name of the saved sorted column.
        /// </summary>
        [CanBeNull]
        private string _savedSortedColumnName;

        /// <summary>
        /// Called by the two-argument Compare with the current column and order; implementations
        /// must accept null items.
        /// </summary>
        public abstract int Compare([CanBeNull] object x, [CanBeNull] object y, int sortedColumn,
            SortOrder sortOrder);

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnListViewItemComparer"/> class.
        /// </summary>
        /// <param name="listView">List view that provides the items to be compared.</param>
        /// <param name="defaultSortedColumn">Default sorted column.</param>
        /// <param name="defaultSortOrder">Default sort order.</param>
        protected ColumnListViewItemComparer([NotNull] ListView listView, int defaultSortedColumn,
           SortOrder defaultSortOrder)
        {
            // The list view cannot be null; the invariant and SaveSettings depend on it.
            ContractUtils.RequiresNotNull(listView, nameof(listView));
            ListView = listView;
            _defaultSortedColumn = defaultSortedColumn;
            _defaultSortOrder = defaultSortOrder;
            SortedColumn = defaultSortedColumn;
            SortOrder = defaultSortOrder;
        }

        /// <summary>
        /// Array of sort orders allowed for the comparer.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public SortOrder[] AllowedSortOrders
        {
            // Marked not null, but the constructor never sets it, so it stays null until assigned,
            // which the invariant does not allow.
            get;
            set;
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        public SortOrder SortOrder
        {
            // The private setter is called only by the constructor, so this keeps the default
            // sort order.
            get;
            private set;
        }

        /// <summary>
        /// Gets the sorted column.
        /// </summary>
        public int SortedColumn
        {
            // The private setter is called only by the constructor, so this keeps the default
            // sorted column.
            get;
            private set;
        }

        /// <summary>
        /// Gets the list view.
        /// </summary>
        [NotNull]
        public ListView ListView
        {
            get;
            private set;
        }

        /// <summary>
        /// Compares the specified objects.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        /// Negative value if x is less than y, zero when x equals y, positive value if y is less than x.
        /// </returns>
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            // Delegates to the abstract overload, so an IComparer user such as
            // ListView.ListViewItemSorter sorts by the current column and order.
            return Compare(x, y, SortedColumn, SortOrder);
        }

        /// <summary>
        /// Saves the current sorted column and its name.
        /// </summary>
        public void SaveSettings()
        {
            // The index is saved even when it is out of range; only the name lookup is guarded.
            _savedSortedColumn = SortedColumn;
            // Bounds check: for an index of -1 or one equal to or above the column count, e.g. 5
            // with 5 columns, the name is left unchanged rather than throwing.
            if ((_savedSortedColumn >= 0) && (_savedSortedColumn < ListView.Columns.Count))
            {
                ColumnHeader column = ListView.Columns[_savedSortedColumn];
                // The column's name is only taken when an entry exists at the index.
                if (column != null)
                {
                    // The previous name is overwritten only here; when the lookup is skipped, an
                    // older saved name remains.
                    _savedSortedColumnName = column.Name;
                }
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code contracts
            Contract.Invariant(AllowedSortOrders != null);
            // Held by the constructor check and the private setter.
            Contract.Invariant(ListView != null);
        }

        /// <summary>
        /// Handles the ColumnClick event of the list view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event
        /// data.</param>
        private void ListView_ColumnClick([NotNull] object sender, [NotNull] ColumnClickEventArgs e)
        {
            // Code contracts
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // Both arguments are checked for null; the handler does nothing more.
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

    }
}
