/*
 * Orders list view items for a column sort. Null or non-ListViewItem arguments are placed first,
 * then BrowseNodeWithParent.CompareNodeKinds ranks the items' Tag nodes under the kinds mask. Only
 * when that ties are the sorted column's sub-item texts compared with StringLogicalComparer. Every
 * non-zero result is multiplied by the sort direction, so descending reverses each of these steps.
 */
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

[InheritTesters(false)]
internal class BrowseListViewItemComparer : ColumnListViewItemComparer
{
    /// <summary>
    /// Mask handed to CompareNodeKinds on every call; it starts as All and can only be changed
    /// through the write-only KindsMask property.
    /// </summary>
    private BrowseNodeKinds _kindsMask = BrowseNodeKinds.All;

    public BrowseListViewItemComparer([NotNull] ListView listView, int defaultSortedColumn, SortOrder defaultSortOrder)
        : base(Check.PassThroughNonNull(listView, "listView"), defaultSortedColumn, defaultSortOrder)
    {
    }

    // This constructor is required by the control we are using at design time so that the designer would instantiate us.
    private BrowseListViewItemComparer()
        : this(new ListView(), -1, SortOrder.None)
    {
    }

    public BrowseNodeKinds KindsMask
    {
        set { _kindsMask = value; }
    }

    public override int Compare(object x, object y, int sortedColumn, SortOrder sortOrder)
    {
        if (sortOrder == SortOrder.None)
            return 0;

        // Sign applied to every non-zero result: for Descending, a null itemX against a real itemY
        // gives -1 * -1 = 1, so missing items move to the end.
        int order = (sortOrder == SortOrder.Ascending ? 1 : -1);

        // Convert objects to ListViewItems
        var itemX = x as ListViewItem;
        var itemY = y as ListViewItem;

        // Check null
        if ((itemX == null) && (itemY == null))
            return 0;
        if (itemX == null)
            return -1 * order;
        if (itemY == null)
            return 1 * order;

        // Are at least one of the nodes filtered-out?
        int nodeComparison = BrowseNodeWithParent.CompareNodeKinds(
            itemX.Tag as BrowseNodeWithParent, itemY.Tag as BrowseNodeWithParent, _kindsMask);
        // The node-kind ranking takes precedence over the column text, and it is flipped by the
        // direction as well.
        if (nodeComparison != 0)
            return nodeComparison * order;

        ListViewItem.ListViewSubItem subItemX = null;
        ListViewItem.ListViewSubItem subItemY = null;

        // A negative column, or one at or past an item's sub-item count, leaves that sub-item
        // null, so the null checks below also cover rows with fewer sub-items.
        if (sortedColumn >= 0)
        {
            if (sortedColumn < itemX.SubItems.Count)
                subItemX = itemX.SubItems[sortedColumn];
            if (sortedColumn < itemY.SubItems.Count)
                subItemY = itemY.SubItems[sortedColumn];
        }

        // Check null
        if ((subItemX == null) && (subItemY == null))
            return 0;
        if (subItemX == null)
            return -1 * order;
        if (subItemY == null)
            return 1 * order;

        // If content needs validation, do it
        var browseContentX = subItemX as IBrowseContent;
        // ValidateContent runs on both sub-items before their Text is read, so the text comparison
        // below sees the validated content.
        if (browseContentX != null)
            browseContentX.ValidateContent();
        var browseContentY = subItemY as IBrowseContent;
        if (browseContentY != null)
            browseContentY.ValidateContent();

        // Do the real comparison using the collation
        return (StringLogicalComparer.Compare(subItemX.Text, subItemY.Text) * order);
    }
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Parts
