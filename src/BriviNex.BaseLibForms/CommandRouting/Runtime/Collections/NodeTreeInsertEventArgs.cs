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
    internal class NodeTreeInsertEventArgs<T> : EventArgs
    {
        /// <summary>
        ///    Operation being performed when having something inserted into tree collection.
        /// </summary>
        private readonly NodeTreeInsertOperation _operation;

        /// <summary>
        ///    Node object (in its virtualized form) passed into an event.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INode<T> _node;

        /// <summary>
        ///    Operation performed when inserting into tree collection.
        /// </summary>
        public NodeTreeInsertOperation Operation
        {
            get { return _operation; }
        }

        /// <summary>
        ///    Node object (in its virtualized form) passed into an event.
        /// </summary>
        [NotNull]
        public INode<T> Node
        {
            get { return _node; }
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="NodeTreeInsertEventArgs{T}"/> class.
        /// </summary>
        /// <param name="operation">
        ///    Operation performed when inserting into tree collection.
        /// </param>
        /// <param name="node">
        ///    Node object (in its virtualized form) to be passed into an event. Cannot be <c>null</c>.
        /// </param>
        /// <assert>
        ///    node != null
        /// </assert>
        public NodeTreeInsertEventArgs(NodeTreeInsertOperation operation, [NotNull] INode<T> node)
        {
            // The operation is stored without any range check, so any NodeTreeInsertOperation
            // value, including an undefined one, reaches handlers unchanged.
            _operation = operation;
            // As with the node-only arguments, null is not rejected here; callers must pass a node
            // for the NotNull contract on Node to hold.
            _node = node;
        }

        /// <summary>
        /// Marked UsedImplicitly because no code in this class calls it, which keeps the analyzer
        /// from reporting it as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Only the node is asserted, because the operation is a value type and cannot be null;
            // the check is absent in release builds.
            Debug.Assert(_node != null);
        }
    }
}
