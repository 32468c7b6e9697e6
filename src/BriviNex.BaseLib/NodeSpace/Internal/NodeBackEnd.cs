using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.NodeSpace.Internal
{
    /// <summary>
    /// A base class for implementing a node back-end for a specific service provider.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public abstract class NodeBackEnd : DisposableObject, INodeBackEnd
    {
        /// <summary>
        /// Creates a node back-end from specified node front-end.
        /// </summary>
        /// <param name="nodeFrontEnd">The node front-end to create the node back-end from.</param>
        [NotNull]
        protected abstract INodeBackEnd CreateNodeBackEnd([NotNull] NodeFrontEnd nodeFrontEnd);

        /// <summary>
        /// The collection of child node back-ends.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private readonly KeyedCollection<string, INodeBackEnd> _nodeBackEndKeyedCollection = new SelectorDefinedKeyedCollection<string, INodeBackEnd>(
            backEnd => backEnd.Name);

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="parentNodeBackEnd">The parent node back-end, or <c>null</c> for the top node back-end.</param>
        /// <param name="node">The node, or <c>null</c> for the top node back-end.</param>
        protected NodeBackEnd([CanBeNull] NodeBackEnd parentNodeBackEnd, [CanBeNull] Node node)
        {
            ParentNodeBackEnd = parentNodeBackEnd;
            Node = node;
        }

        /// <summary>
        /// Gets the node, or <c>null</c> for the top node back-end.
        /// </summary>
        [CanBeNull]
        public Node Node { get; }

        /// <summary>
        /// Gets the parent node back-end, or <c>null</c> for the top node back-end.
        /// </summary>
        [CanBeNull]
        public NodeBackEnd ParentNodeBackEnd { get; }

        /// <summary>
        /// Returns a string representation of the current object.
        /// </summary>
        /// <returns>
        /// A string representation of the current object.
        /// </returns>
        public override string ToString()
        {
            return $"Node = {Node}";
        }

        /// <summary>
        /// Gets the collection of child node back-ends.
        /// </summary>
        public IEnumerable<INodeBackEnd> NodeBackEndList => _nodeBackEndKeyedCollection;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name => Node?.Name ?? "";

        /// <summary>
        /// Adds a child node back-end created from a specified node front-end.
        /// </summary>
        /// <param name="nodeFrontEnd">Node front-end to create child back-end from.</param>
        public INodeBackEnd AddNode(NodeFrontEnd nodeFrontEnd)
        {
            // A null front-end fails here, but an empty name is reported through NodeRejectedError
            // and answered with null rather than thrown, so callers must check the result.
            Always.RequiresNotNull(nodeFrontEnd, nameof(nodeFrontEnd));

            if (string.IsNullOrEmpty(nodeFrontEnd.Name))
            {
                OnNodeRejected(new NodeRejectedErrorEventArgs(nodeFrontEnd,
                    new ArgumentException("Node name cannot be empty.").SetErrorId("BriviNex.{6668EF9C}")));
                return null;
            }

            // The back-end is keyed by its Name; a second child with the same name makes the keyed
            // collection's Add throw, after CreateNodeBackEnd has already built the back-end.
            INodeBackEnd nodeBackEnd = CreateNodeBackEnd(nodeFrontEnd);

            // The child is stored before OnNodeAdded runs, so overrides already see it in
            // NodeBackEndList.
            _nodeBackEndKeyedCollection.Add(nodeBackEnd);
            OnNodeAdded(nodeBackEnd);

            return nodeBackEnd;
        }

        /// <summary>
        /// Removes all child nodes.
        /// </summary>
        public void RemoveAllNodes()
        {
            // Clearing raises no per-node callback; OnNodeAdded has no matching removal hook.
            _nodeBackEndKeyedCollection.Clear();
        }

        /// <summary>
        /// Removes a child node of a specified name.
        /// </summary>
        /// <param name="name">The name of the node to remove.</param>
        public void RemoveNode(string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            // Removing a name that is not present is a no-op returning false, which is discarded
            // here.
            _nodeBackEndKeyedCollection.Remove(name);
        }

        /// <summary>
        /// Occurs when a node was rejected.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NodeRejectedErrorEventArgs> NodeRejectedError;

        /// <summary>
        /// Called when a node has been added.
        /// </summary>
        /// <param name="nodeBackEnd">Node back-end that was added.</param>
        protected virtual void OnNodeAdded([NotNull] INodeBackEnd nodeBackEnd)
        {
            Always.RequiresNotNull(nodeBackEnd, nameof(nodeBackEnd));
        }

        /// <summary>
        /// Called when a node has been rejected.
        /// </summary>
        /// <param name="e">An <see cref="NodeRejectedErrorEventArgs"/> that contains the event data.</param>
        protected virtual void OnNodeRejected([NotNull] NodeRejectedErrorEventArgs e)
        {
            // Overrides that skip the base call also stop the NodeRejectedError event from firing.
            Always.RequiresNotNull(e, nameof(e));
            NodeRejectedError?.Invoke(this, e);
        }
    }
}
