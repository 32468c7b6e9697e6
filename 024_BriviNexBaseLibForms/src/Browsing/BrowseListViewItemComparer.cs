/*
 * Orders browse list view rows when a column is sorted. Compare turns the sort order into a sign,
 * then ranks in this sequence: non-item objects, node kinds filtered by KindsMask, missing
 * sub-items, null text, and finally the sorted column's text in Windows natural ordering. Each
 * result is multiplied by that sign, so descending order reverses every one of these rankings, not
 * only the text comparison.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Implementation of <see cref="IComparer"/> for <see cref="BrowseListViewAdapter"/>.
    /// </summary>
    [InheritTesters(false)]
    internal class BrowseListViewItemComparer : ColumnListViewItemComparer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseListViewItemComparer([NotNull] ListView listView, int defaultSortedColumn, SortOrder defaultSortOrder)
            : base(listView, defaultSortedColumn, defaultSortOrder)
        {
        }

        /// <summary>
        /// Parameterless form that binds the comparer to a newly created ListView, with column -1
        /// and SortOrder.None as its defaults.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private BrowseListViewItemComparer()
            : this(new ListView(), -1, SortOrder.None)
        {
        }

        private BrowseNodeKinds _kindsMask = BrowseNodeKinds.All;

        /// <summary>
        /// Only intended to be set prior to sorting, never during sorting.
        /// </summary>
        public BrowseNodeKinds KindsMask
        {
            set { _kindsMask = value; }
        }

        [SecuritySafeCritical]
        public override int Compare(object x, object y, int sortedColumn, SortOrder sortOrder)
        {
            int sortOrderMultiplier;
            // SortOrder.None makes every pair compare equal. Ascending gives a sign of +1, and any
            // other value, such as Descending, gives -1.
            switch (sortOrder)
            {
                case SortOrder.None:
                    return 0;
                case SortOrder.Ascending:
                    sortOrderMultiplier = 1;
                    break;
                default:
                    sortOrderMultiplier = -1;
                    break;
            }

            // Different input types

            var xListViewItem = x as ListViewItem;
            var yListViewItem = y as ListViewItem;
            // Objects that are not list view items sort before real items when ascending and after
            // them when descending. Two such objects are equal.
            if (xListViewItem == null)
            {
                if (yListViewItem == null)
                    return 0;
                return -1 * sortOrderMultiplier;
            }
            if (yListViewItem == null)
                return sortOrderMultiplier;

            {
                // Compare node kinds first
                var nodeKindsComparison = BrowseNodeWithParent.CompareNodeKinds(xListViewItem.Tag as BrowseNodeWithParent, yListViewItem.Tag as BrowseNodeWithParent, _kindsMask);
                // A difference in node kind decides the order before any text is read, and it
                // flips with the sort direction too.
                if (nodeKindsComparison != 0)
                    return nodeKindsComparison * sortOrderMultiplier;
            }

            ListViewItem.ListViewSubItem xSubItem = null;
            ListViewItem.ListViewSubItem ySubItem = null;

            // A negative sorted column, or one past the end of a row's sub-items, leaves that side
            // null, which is then ranked like a missing item.
            if (SortedColumn >= 0)
            {
                if (SortedColumn < xListViewItem.SubItems.Count)
                    xSubItem = xListViewItem.SubItems[sortedColumn];
                if (SortedColumn < yListViewItem.SubItems.Count)
                    ySubItem = yListViewItem.SubItems[sortedColumn];
            }

            // Different explicit items

            if (xSubItem == null)
            {
                if (ySubItem == null)
                    return 0;
                return -1 * sortOrderMultiplier;
            }
            if (ySubItem == null)
                return sortOrderMultiplier;

            // Implicit items
            var xContent = xSubItem as IBrowseContent;
            // Sub-items that implement IBrowseContent are validated before their Text is read, so
            // the comparison sees their text after validation.
            if (xContent != null)
                xContent.ValidateContent();
            var yContent = ySubItem as IBrowseContent;
            if (yContent != null)
                yContent.ValidateContent();

            // Undetermined
            if (xSubItem.Text == null)
            {
                if (ySubItem.Text == null)
                    return 0;
                return -1 * sortOrderMultiplier;
            }
            // Null text sorts first when ascending. Past this point both texts are non-null, and
            // StrCmpLogicalW compares digit runs by value, so "Item2" comes before "Item10".
            if (ySubItem.Text == null)
                return sortOrderMultiplier;

            // Proceed with "natural" comparison
            int result = SafeNativeMethods.StrCmpLogicalW(xSubItem.Text, ySubItem.Text);

            // Apply sort order
            return result * sortOrderMultiplier;
        }
    }
}
