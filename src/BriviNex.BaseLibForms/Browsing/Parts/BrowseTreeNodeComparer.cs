/*
 * Orders tree nodes for sorting. A null or non-TreeNode argument sorts before a real node, and
 * nodes are then ranked by BrowseNodeWithParent.CompareNodeKinds under the kinds mask. Ties fall
 * back to comparing node Text with StringLogicalComparer. No sort direction is applied here.
 */
using System.Collections;
using System.Diagnostics;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Internal;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

internal class BrowseTreeNodeComparer : IComparer
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseNodeKinds _kindsMask = BrowseNodeKinds.All;

    /// <summary>
    /// The mask given to CompareNodeKinds on each Compare call; it defaults to All.
    /// </summary>
    public BrowseNodeKinds KindsMask
    {
        get {return _kindsMask;}
        set {_kindsMask = value;}
    }

    [SecuritySafeCritical]
    public int Compare([CanBeNull] object x, [CanBeNull] object y)
    {
        // Convert objects to TreeNodes
        var treeNodeX = x as TreeNode;
        var treeNodeY = y as TreeNode;

        // Check null
        if (treeNodeX == null)
        {
            if (treeNodeY == null)
                return 0;
            return -1;
        }
        if (treeNodeY == null)
            return 1;

        // Are at least one of the nodes filtered-out?
        int nodeComparison = BrowseNodeWithParent.CompareNodeKinds(
            treeNodeX.Tag as BrowseNodeWithParent, treeNodeY.Tag as BrowseNodeWithParent, _kindsMask);
        // A non-zero kind ranking is returned as is, so Text only decides the order between nodes
        // whose kind comparison ties.
        if (nodeComparison != 0)
            return nodeComparison;

        // Do the real comparison using the collation
        return (StringLogicalComparer.Compare(treeNodeX.Text, treeNodeY.Text));
    }
}

} // namespace BriviNex.BaseLib.Forms.Browsing.Parts
