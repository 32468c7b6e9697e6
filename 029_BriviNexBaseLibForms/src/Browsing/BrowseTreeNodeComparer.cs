using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Implements specialized comparer for tree nodes.
    /// </summary>
    internal class BrowseTreeNodeComparer : IComparer
    {
        /// <summary>
        /// Gets or sets the mask of node kinds.
        /// </summary>
        /// <value>The mask of node kinds.</value>
        public BrowseNodeKinds KindsMask
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get { return _kindsMask; } set { _kindsMask = value; }
        }

        /// <summary>
        /// Defaults to All, so every node kind takes part in grouping until a caller narrows the
        /// mask.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _kindsMask = BrowseNodeKinds.All;

        /// <summary>
        /// Compares two tree nodes.
        /// </summary>
        /// <param name="x">The first tree node to compare.</param>
        /// <param name="y">The second tree node to compare.</param>
        [SecuritySafeCritical]
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            // Anything that is not a TreeNode counts as null, so mixed collections still sort
            // without throwing.
            TreeNode nodeX = x as TreeNode;
            TreeNode nodeY = y as TreeNode;
            // Nulls sort first, and two nulls are equal, which keeps the ordering consistent in
            // both directions.
            if (nodeX == null)
                return nodeY == null ? 0 : -1;
            if (nodeY == null)
                return 1;
            // ReSharper disable PossibleNullReferenceException
            BrowseNodeWithParent browseNodeX = nodeX.Tag as BrowseNodeWithParent;
            // A node whose Tag is not a BrowseNodeWithParent reaches CompareNodeKinds as null, so
            // that method decides where such nodes go.
            BrowseNodeWithParent browseNodeY = nodeY.Tag as BrowseNodeWithParent;
            // ReSharper restore PossibleNullReferenceException
            int result = BrowseNodeWithParent.CompareNodeKinds(browseNodeX, browseNodeY, _kindsMask);
            // Kind outranks name: text is compared only when both nodes fall in the same kind
            // group under the current mask.
            if (result != 0)
                return result;
            // Sort "logically"
            return SafeNativeMethods.StrCmpLogicalW(nodeX.Text, nodeY.Text);
        }
    }
}
