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
    /// Represents event arguments for <see cref="NodeTree{T}"/> events
    /// that only get a tree node passed.
    /// </summary>
    /// <typeparam name="T">
    /// Type of data of the tree node.
    /// </typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    // ncrunch: no coverage start
    internal class NodeTreeNodeEventArgs<T> : EventArgs
    // ncrunch: no coverage end
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeTreeNodeEventArgs{T}"/> class.
        /// </summary>
        /// <param name="node">
        /// The <paramref name="node"/>.
        /// </param>
        public NodeTreeNodeEventArgs([NotNull] INode<T> node)
        {
            // The node must not be null, because the object invariant below requires _node to be
            // non-null.
            ContractUtils.RequiresNotNull(node, "node");
            _node = node;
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
                // This postcondition lets handlers use Node without a null check.
                ContractUtils.EnsuresNotNullResult<INode<T>>();
                return _node;
            }
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA1822:MarkMembersAsStatic")]
        private void ObjectInvariant()
        {
            // This must hold for the whole lifetime of the object, since _node is readonly and can
            // only be set by a constructor.
            Contract.Invariant(_node != null);
        }

        /// <summary>
        /// The field is hidden from debugger variable windows. The same value is reached through
        /// the Node property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INode<T> _node;
    }
}
