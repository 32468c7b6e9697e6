/*
 * Orders tree nodes for automatic sorting in a test helper. Anything that is not a TreeNode, null
 * included, sorts first. Among nodes, those without a Tag come before those with one. Ties are
 * then broken by node text, compared case-insensitively in the current culture.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CA1303 // Strings should be localized

    // ReSharper disable ClassNeverInstantiated.Global

    /// <summary>
    /// Test helper; inherits from <see cref="IComparer"/>.
    /// </summary>
    internal class ObjectTestbedTreeNodeComparer : IComparer
    {
        /// <summary>
        /// Provides a comparer for the auto-sort function.
        /// </summary>
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            var node1 = x as TreeNode;
            var node2 = y as TreeNode;

            // Two non-nodes compare equal, and a non-node sorts before any node.
            if (node1 == null)
            {
                if (node2 == null)
                    return 0;
                return -1;
            }
            if (node2 == null)
                return 1;

            // Example: an untagged node "Zeta" sorts before a tagged node "Alpha". Two untagged
            // nodes, or two tagged ones, fall through to the text comparison.
            if (node1.Tag == null)
            {
                if (node2.Tag != null)
                    return -1;
            }
            else
            {
                if (node2.Tag == null)
                    return 1;
            }

            // Returns 0 for texts that differ only in case, such as "Item" and "ITEM".
            return string.Compare(node1.Text, node2.Text,
                StringComparison.CurrentCultureIgnoreCase);
        }
    }

}
namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Namespace documentation helper class.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
