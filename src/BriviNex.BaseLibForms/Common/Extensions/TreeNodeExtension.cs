using System.Collections.Generic;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// <see cref="TreeNode"/> class extensions.
    /// </summary>
    internal static class TreeNodeExtension
    {
        /// <summary>
        /// Gets the node and all nodes in the subtree that has this node as a root.
        /// </summary>
        /// <param name="node">The node to operate on.</param>
        [NotNull]
        public static IEnumerable<TreeNode> GetNodeAndChildNodes([NotNull] this TreeNode node)
        {
            // The node itself comes first, so the result is never empty. Its descendants follow in
            // the order GetAllAndChildNodes returns them.
            var result = new List<TreeNode> {node};
            result.AddRange(node.Nodes.GetAllAndChildNodes());
            return result;
        }
    }
}
