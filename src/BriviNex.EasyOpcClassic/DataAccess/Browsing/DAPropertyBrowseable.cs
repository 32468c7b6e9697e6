namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.OperationModel;

    /// <summary>
    ///   An implementation of an <see cref="IBrowseable"/> giving the tree structure of
    ///   <strong>OPC-DA properties</strong>.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DAPropertyBrowseable : IBrowseable
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="DAPropertyBrowseable"/> class.
        /// </summary>
        /// <param name="getClientFunction">
        ///   A method which provides the OPC client object to use.
        /// </param>
        public DAPropertyBrowseable([NotNull] Func<IEasyDAClient> getClientFunction)
        {
            // The client provider is stored and called on every query, so the current client is
            // always used.
            ContractUtils.RequiresNotNull(getClientFunction, "getClientFunction");
            GetClientFunction = getClientFunction;
        }

        /// <summary>
        ///   Gets the method which provides the OPC client object to use.
        /// </summary>
        [NotNull]
        public Func<IEasyDAClient> GetClientFunction { get; private set; }

        /// <summary>
        ///   Given a node owned by this browseable, find its OPC-DA node descriptor if any.
        /// </summary>
        /// <param name="parentNode">
        ///   A node to find the OPC-DA node descriptor for.
        /// </param>
        /// <returns>
        ///   The OPC-DA node descriptor associated with parentNode if found; null if not found.
        /// </returns>
        [CanBeNull]
        private static DANodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // Any other object, including a bare server descriptor, gives null, and BrowseLeaves
            // then returns an empty result.
            return parentNode switch { DANodeDescriptor nodeDescriptor => nodeDescriptor, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.NodeDescriptor, _ => default };
        }

        /// <summary>
        ///   Given a node owned by this browseable, find its OPC-DA node element if any.
        /// </summary>
        /// <param name="parentNode">
        ///   A node to find the OPC-DA node element for.
        /// </param>
        /// <returns>
        ///   The OPC-DA node element associated with <paramref name="parentNode" /> if found;
        ///   null if not found.
        /// </returns>
        [CanBeNull]
        private static DANodeElement GetParentNodeElement([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            return parentNode switch { DANodeElement nodeElement => nodeElement, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.NodeElement, _ => default };
        }

        /// <summary>
        ///   Given a node owned by this browseable, find its OPC-DA server descriptor if any.
        /// </summary>
        /// <param name="parentNode">
        ///   A node to find the OPC-DA server descriptor for.
        /// </param>
        /// <returns>
        ///   The OPC-DA server descriptor associated with parentNode if found; null if not found.
        /// </returns>
        [CanBeNull]
        private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
        {
            // A null parent fails this contract check on the first line of BrowseLeaves.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // Parents are node browse nodes, or a bare server descriptor, which then lacks a node
            // descriptor.
            return parentNode switch { ServerDescriptor serverDescriptor => serverDescriptor, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.ServerDescriptor, _ => default };
        }

        #region Implementation of IBrowseable

        /// <summary>
        ///   For an existing node owned by this browseable as its argument, browses its branches.
        /// </summary>
        /// <param name="parentNode">
        ///   The existing node owned by this browseable to use as parent.
        /// </param>
        /// <param name="nodeFilter">
        ///   The filter to use.
        /// </param>
        /// <param name="branches">
        ///   (Output) List of branches.
        /// </param>
        /// <param name="exceptions">
        ///   (Output) List of soft exceptions, or null.
        /// </param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            // Properties are a flat list under a node, so there are never branches and no server
            // call is made.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        ///   For an existing node owned by this browseable as its argument, browses its leaves.
        /// </summary>
        /// <param name="parentNode">
        ///   The existing node owned by this browseable to use as parent.
        /// </param>
        /// <param name="nodeFilter">
        ///   The filter to use;
        /// </param>
        /// <param name="leaves">
        ///   (Output) List of leaves.
        /// </param>
        /// <param name="exceptions">
        ///   (Output) List of soft exceptions, or null.
        /// </param>
        public void BrowseLeaves(object parentNode, [CanBeNull] object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            // No element check is made, so properties are queried for any node that yields both
            // descriptors, whether branch or leaf.
            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            if (serverDescriptor == default)
            {
                // A missing server descriptor ends browsing silently.
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            DANodeDescriptor nodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (nodeDescriptor == default)
            {
                // A missing node descriptor ends browsing silently as well.
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            DAPropertyElement[] propertyElements;
            try
            {
                // The node filter is not used. All properties the server reports are requested.
                propertyElements = GetClientFunction().BrowseProperties(serverDescriptor, nodeDescriptor).ToArray();
            }
            catch (OpcException ex)
            {
                // Only OpcException is turned into a soft exception. Other exceptions propagate.
                leaves = Enumerable.Empty<object>();
                exceptions = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcDAProperties, ex) };
                return;
            }

            // ToList fixes the result, so enumerating it later makes no further server call. Each
            // property becomes one leaf tied to the descriptors of the parent.
            leaves = propertyElements.Select(
                propertyElement => new DAPropertyBrowseNode(serverDescriptor, nodeDescriptor, propertyElement))
                .ToList();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        ///   Creates a browseable node for a specified child type using the data supplied as arguments.
        /// </summary>
        /// <param name="parentNode">
        ///   The node on which to create the child node.
        /// </param>
        /// <param name="type">
        ///   The type of the new node.
        /// </param>
        /// <param name="name">
        ///   The name of the new node.
        /// </param>
        /// <param name="node">
        ///   (Output) The created node.
        /// </param>
        /// <param name="exception">
        ///   (Output) The exception that occurred, or <c>null</c> if the operation succeeded.
        /// </param>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // This always throws. Properties are defined by the server and cannot be created.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-DA property browseable.", type),
                "type");
        }

        /// <summary>
        /// Determines whether the node belongs to this browseable (it is one of its branches or leaves).
        /// </summary>
        public bool IsMyNode(object parentNode, object node)
        {
            return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
        }

        /// <summary>
        /// Nodes are not added to this browseable, so there is nothing to do.
        /// </summary>
        public void NodeAdded(object parentNode, object node)
        {
        }

        /// <summary>
        ///   Gets branch node types allowed for a specified parent node.
        /// </summary>
        /// <param name="parentNode">
        ///   The node for which to query the list of node types that can be added.
        /// </param>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        ///   Gets leaf node types allowed for a specified parent node.
        /// </summary>
        /// <param name="parentNode">
        ///   The node for which to query the list of node types that can be added.
        /// </param>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        ///   Determines whether the node specified as argument has child nodes.
        /// </summary>
        /// <param name="parentNode">
        ///   Existing node owned by this browseable to use as parent.
        /// </param>
        /// <param name="parentHasBranches">
        ///   (Output) true if the parent node has any branches; false otherwise. If soft
        ///   exceptions were encountered, the value is undefined.
        /// </param>
        /// <param name="parentHasLeaves">
        ///   (Output) true if the parent node has any leaves; false otherwise. If soft exceptions
        ///   were encountered, the value is undefined.
        /// </param>
        /// <param name="exceptions">
        ///   (Output) List of soft exceptions, or null.
        /// </param>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions)
        {
            // No server call is made. Leaves are always reported as possible, and BrowseLeaves may
            // still return none.
            parentHasBranches = false;
            parentHasLeaves = true;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        ///   Invalidates any caches that can be potentially used the next time, for
        ///   a specified parent node.
        /// </summary>
        /// <param name="parentNode">
        ///   The node that should be made current during the next browse operation.
        /// </param>
        public void InvalidateCache(object parentNode)
        {
        }

        /// <summary>
        ///   Tells whether a node is a branch node.
        /// </summary>
        /// <param name="parentNode">
        ///   The parent node (owned by this browseable).
        /// </param>
        /// <param name="node">
        ///   The node to examine (owned by this browseable).
        /// </param>
        public bool IsBranch(object parentNode, object node)
        {
            // No node of this browseable is ever a branch.
            return false;
        }

        /// <summary>
        ///   Tells whether a node is a leaf node.
        /// </summary>
        /// <param name="parentNode">
        ///   The parent node (owned by this browseable).
        /// </param>
        /// <param name="node">
        ///   The node to examine (owned by this browseable).
        /// </param>
        public bool IsLeaf(object parentNode, object node)
        {
            // Only property browse nodes count as leaves, whatever the parent.
            return node is IDAPropertyBrowseNode;
        }

        /// <summary>
        ///   Tells whether a node is a selectable node.
        /// </summary>
        /// <param name="parentNode">
        ///   The parent node (owned by this browseable).
        /// </param>
        /// <param name="node">
        ///   The node to examine (owned by this browseable).
        /// </param>
        public bool IsSelectable(object parentNode, object node)
        {
            // Every property leaf can be selected.
            return node is IDAPropertyBrowseNode;
        }

        /// <summary>
        ///   Tells whether the two nodes match.
        /// </summary>
        /// <param name="parentNode">
        ///   The parent node (owned by this browseable).
        /// </param>
        /// <param name="nodeA">
        ///   The node to match (owned by this browseable).
        /// </param>
        /// <param name="nodeB">
        ///   The node to match (owned by this browseable).
        /// </param>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Only the property descriptors are compared, with the == operator of their type.
            // Server and node descriptors are not compared.
            return nodeA is IDAPropertyBrowseNode daPropertyBrowseNodeA &&
                nodeB is IDAPropertyBrowseNode daPropertyBrowseNodeB &&
                daPropertyBrowseNodeA.PropertyDescriptor == daPropertyBrowseNodeB.PropertyDescriptor;
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(GetClientFunction != null);
        }
    }
}
