using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.NodeSpace
{
    /// <summary>
    /// General extension methods for <see cref="Node"/>.
    /// </summary>
    [ComVisible(false)]
    public static class NodeExtension
    {
        #region State

        /// <summary>
        /// Sets this node's <see cref="Node.State"/> to the specified object.
        /// </summary>
        /// <typeparam name="TNode">
        /// The specific type of the node.
        /// </typeparam>
        /// <param name="node">
        ///  The node whose state to change.
        /// </param>
        /// <param name="state">
        ///  The object for the node's <see cref="Node.State"/> property.
        /// </param>
        /// <returns>
        /// This instance (the <paramref name="node"/>).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static TNode SetState<TNode>
        (
            [NotNull] this TNode node,
            [CanBeNull] object state
        )
            where TNode : Node
        {
            // Checked before assignment, so a null node throws rather than failing on the State
            // set.
            Always.RequiresNotNull(node, nameof(node));
            node.State = state;
            // The node is returned with its own static type, so calls can be chained and still
            // yield, for example, a derived branch type.
            return node;
        }
        #endregion
    }
}
