using System;
using System.Collections;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Base for ListView column sorters. Subclasses implement the four-argument Compare, and the
    /// IComparer form feeds it the current column and order.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal abstract class ColumnListViewItemComparer : IComparer
    {
        private readonly int _defaultSortedColumn;
        private readonly SortOrder _defaultSortOrder;
        /// <summary>
        /// Set only by SaveSettings.
        /// </summary>
        private int _savedSortedColumn;
        /// <summary>
        /// Stays null until SaveSettings finds a non-null header at an in-range index.
        /// </summary>
        [CanBeNull]
        private string _savedSortedColumnName;

        protected ColumnListViewItemComparer(
            [NotNull] ListView listView,
            int defaultSortedColumn,
            SortOrder defaultSortOrder)
        {
            // listView must not be null.
            ContractUtils.RequiresNotNull(listView, nameof(listView));
            this.ListView = listView;
            this._defaultSortedColumn = defaultSortedColumn;
            this._defaultSortOrder = defaultSortOrder;
            this.SortedColumn = defaultSortedColumn;
            this.SortOrder = defaultSortOrder;
            this.AllowedSortOrders = new[] { SortOrder.Ascending, SortOrder.Descending };
            this.ListView.ColumnClick += this.ListView_ColumnClick;
        }

        /// <summary>
        /// Gets or sets the allowed sort orders.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public SortOrder[] AllowedSortOrders { get; set; }

        /// <summary>
        /// Gets the current sort order.
        /// </summary>
        public SortOrder SortOrder { get; private set; }

        /// <summary>
        /// Gets the current sort column.
        /// </summary>
        public int SortedColumn { get; private set; }

        /// <summary>
        /// Gets the list view.
        /// </summary>
        [NotNull]
        public ListView ListView { get; private set; }

        #region IComparer Members

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than,
        /// equal to, or greater than the other.
        /// </summary>
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            // Reads SortedColumn and SortOrder at call time, so a sort follows the state current
            // when the ListView calls in.
            return Compare(x, y, this.SortedColumn, this.SortOrder);
        }

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than,
        /// equal to, or greater than the other.
        /// </summary>
        /// <param name="x">First object to compare.</param>
        /// <param name="y">Second object to compare.</param>
        /// <param name="sortedColumn">The sorted column zero-based index.</param>
        /// <param name="sortOrder">The sort order.</param>
        public abstract int Compare([CanBeNull] object x, [CanBeNull] object y, int sortedColumn, SortOrder sortOrder);

        #endregion

        /// <summary>
        /// Saves the current sort settings by storing values in two private fields.
        /// </summary>
        public void SaveSettings()
        {
            // The index is always saved, even when out of range. Only the name depends on the
            // range check below.
            this._savedSortedColumn = this.SortedColumn;
            // Guards the Columns indexer, which throws outside 0..Count-1. With 3 columns, an
            // index of 3 or -1 leaves the saved name unchanged.
            if ((this._savedSortedColumn >= 0) && (this._savedSortedColumn < this.ListView.Columns.Count))
            {
                ColumnHeader columnHeader = this.ListView.Columns[this._savedSortedColumn];
                // A null header also keeps the previously saved name.
                if (columnHeader != null)
                    this._savedSortedColumnName = columnHeader.Name;
            }
        }

        #region Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.AllowedSortOrders != null);
            Contract.Invariant(this.ListView != null);
        }

        #endregion

        /// <summary>
        /// ColumnClick handler signature. Both sender and the event args must be non-null.
        /// </summary>
        private void ListView_ColumnClick([NotNull] object sender, [NotNull] ColumnClickEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }
    }
}
