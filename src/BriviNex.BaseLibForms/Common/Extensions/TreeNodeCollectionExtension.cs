using System.Collections.Generic;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Provides extension methods for the <see cref="TreeNodeCollection"/> class.
    /// </summary>
    internal static class TreeNodeCollectionExtension
    {
        /// <summary>
        /// Provides the collection of all tree nodes, including all the child nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        [NotNull]
        public static IEnumerable<TreeNode> GetAllAndChildNodes([NotNull, ItemNotNull] this
            TreeNodeCollection nodes)
        {
            // Parents come before their children (depth first, pre-order); a new list is built on
            // every call, so changes to the tree afterwards are not reflected.
            var result = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                result.Add(node);
                result.AddRange(node.Nodes.GetAllAndChildNodes());
            }
            return result;
        }
    }
}
