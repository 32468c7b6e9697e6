using System;
using System.Diagnostics;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    ///    Provides data for the events executed during enumeration of <see cref="INodeTree{T}"/>.
    /// </summary>
    /// <category>Helpers</category>
    /// <typeparam name="T">
    ///    Type of value associated with the tree node.
    /// </typeparam>
    internal class NodeTreeNodeEventArgs<T> : EventArgs
    {
        /// <summary>
        ///    Node object (in its virtualized form) passed into an event.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INode<T> _node;

        /// <summary>
        ///    Node object (in its virtualized form) passed into an event.
        /// </summary>
        [NotNull]
        public INode<T> Node
        {
            get { return _node; }
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="NodeTreeNodeEventArgs{T}"/> class.
        /// </summary>
        /// <param name="node">
        ///    Node object (in its virtualized form) to be passed into an event. Cannot be <c>null</c>.
        /// </param>
        /// <assert>
        ///    node != null
        /// </assert>
        public NodeTreeNodeEventArgs([NotNull] INode<T> node)
        {
            // The constructor does not reject null even though the parameter is marked NotNull;
            // only the invariant method below asserts it, and only in debug builds.
            _node = node;
        }

        /// <summary>
        /// UsedImplicitly keeps the analyzer from reporting this private method as unused, since
        /// nothing in this class calls it.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Debug.Assert is compiled out of release builds, so in release a null node passes
            // through silently.
            Debug.Assert(_node != null);
        }
    }
}
