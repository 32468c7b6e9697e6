/*
 * Orders browse tree nodes, always ascending. Anything that is not a TreeNode comes first. Nodes
 * are then ranked by kind through CompareNodeKinds using KindsMask, and ties fall through to
 * Windows natural ordering of the node text.
 */
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Implementation of <see cref="IComparer"/> for <see cref="BrowseTreeViewAdapter"/>.
    /// </summary>
    internal class BrowseTreeNodeComparer : IComparer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _kindsMask = BrowseNodeKinds.All;

        /// <summary>
        /// Only intended to be set prior to sorting; never during sorting.
        /// </summary>
        public BrowseNodeKinds KindsMask
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get { return _kindsMask; }
            set { _kindsMask = value; }
        }

        [SecuritySafeCritical]
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            var xTreeNode = x as TreeNode;
            var yTreeNode = y as TreeNode;
            // Two non-nodes are equal, and a non-node sorts before any node, matching the list
            // view comparer's ascending order.
            if (xTreeNode == null)
            {
                if (yTreeNode == null)
                    return 0;
                return -1;
            }
            if (yTreeNode == null)
                return 1;

            // Compare node kinds first
            var nodeKindsComparison = BrowseNodeWithParent.CompareNodeKinds(xTreeNode.Tag as BrowseNodeWithParent, yTreeNode.Tag as BrowseNodeWithParent, _kindsMask);
            // A kind difference wins outright. Only nodes of equal rank under the mask are
            // compared by text, where "Node2" comes before "Node10".
            if (nodeKindsComparison != 0)
                return nodeKindsComparison;

            // Proceed with "natural" comparison
            return SafeNativeMethods.StrCmpLogicalW(xTreeNode.Text, yTreeNode.Text);
        }
    }
}
