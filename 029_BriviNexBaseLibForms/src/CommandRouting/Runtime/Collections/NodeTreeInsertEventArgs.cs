using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// Represents event arguments for <see cref="NodeTree{T}"/> events related to node insertion.
    /// </summary>
    /// <typeparam name="T">
    /// Type of data of the tree node.
    /// </typeparam>
    // ncrunch: no coverage start
    internal class NodeTreeInsertEventArgs<T> : EventArgs
    // ncrunch: no coverage end
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeTreeInsertEventArgs{T}"/> class.
        /// </summary>
        /// <param name="operation">
        /// The <paramref name="operation"/>.
        /// </param>
        /// <param name="node">
        /// The <paramref name="node"/>.
        /// </param>
        public NodeTreeInsertEventArgs(NodeTreeInsertOperation operation, [NotNull] INode<T> node)
        {
            // The node must not be null. The operation is not checked, so any
            // NodeTreeInsertOperation value is accepted, including undefined numeric values.
            ContractUtils.RequiresNotNull(node, "node");
            _operation = operation;
            _node = node;
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public NodeTreeInsertOperation Operation
        {
            // This value is fixed for the lifetime of the object, so every handler sees the same
            // operation.
            get { return _operation; }
        }

        /// <summary>
        /// Gets the tree node.
        /// </summary>
        /// <value>
        /// The tree node.
        /// </value>
        [NotNull]
        public INode<T> Node
        {
            get
            {
                // Handlers may rely on Node being non-null, in line with the invariant below.
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                return _node;
            }
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA1822:MarkMembersAsStatic")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This must hold for the whole lifetime of the object, since _node is readonly.
            Contract.Invariant(_node != null);
        }

        /// <summary>
        /// Being readonly, this field can only be assigned by a constructor.
        /// </summary>
        private readonly NodeTreeInsertOperation _operation;

        /// <summary>
        /// The field is hidden from debugger variable windows. The same value is reached through
        /// the Node property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INode<T> _node;
    }
}
