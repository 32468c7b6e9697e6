namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    using System;
    using System.Collections.Generic;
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
    ///   <strong>OPC-DA access paths</strong>.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DAAccessPathBrowseable : IBrowseable
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="DAAccessPathBrowseable"/> class.
        /// </summary>
        /// <param name="client">
        ///   Reference to an EasyOPC client object which will be used when browsing access paths.
        /// </param>
        public DAAccessPathBrowseable([NotNull] IEasyDAClient client)
        {
            // The client is fixed for the life of this browseable. A null client fails here rather
            // than at the first browse, and the object invariant relies on that.
            ContractUtils.RequiresNotNull(client, "client");
            Client = client;
        }

        /// <summary>
        ///   Reference to an EasyOPC client object which will be used when browsing access paths.
        /// </summary>
        [NotNull]
        public IEasyDAClient Client { get; private set; }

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
            // A bare node descriptor is taken as is. A node browse node gives its own descriptor.
            // Any other object gives null, which makes BrowseLeaves return an empty result.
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
            // A bare node element is taken as is. A node browse node gives its element, which may
            // be null. A null element is not treated as a failure by BrowseLeaves.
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
            // A null parent fails this contract check, so every public browse call that reaches
            // these helpers rejects null parents.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // The server descriptor comes from a node browse node or an access path browse node.
            // BrowseLeaves continues only when the parent yields both a server descriptor and a
            // node descriptor.
            return parentNode switch { ServerDescriptor serverDescriptor => serverDescriptor, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.ServerDescriptor, IDAAccessPathBrowseNode accessPathBrowseNode => accessPathBrowseNode.ServerDescriptor, _ => default };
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
            // Access paths form a flat list under an item, so there are never branches. No server
            // call is made, and the exception list is empty.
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
        ///   The filter to use.
        /// </param>
        /// <param name="leaves">
        ///   (Output) List of leaves.
        /// </param>
        /// <param name="exceptions">
        ///   (Output) List of soft exceptions, or null.
        /// </param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            // Prepare
            leaves = Enumerable.Empty<object>();
            // These empty defaults are what the caller gets on every early return below, so no out
            // parameter is ever left null on those paths.
            exceptions = Enumerable.Empty<Exception>();

            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            // A missing server descriptor ends browsing silently, with no leaves and no soft
            // exception.
            if (serverDescriptor == default)
                return;

            DANodeDescriptor nodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (nodeDescriptor == default)
            {
                // A missing node descriptor ends browsing silently as well.
                return;
            }

            DANodeElement nodeElement = GetParentNodeElement(parentNode);
            // Only a known element that is not an item stops the browse. When no element is
            // available, the server is still asked, because the descriptor alone may name an item.
            if (nodeElement != default && !nodeElement.IsItem)
            {
                return;
            }

            string[] accessPaths;
            try
            {
                // Only OpcException is turned into a soft exception. Any other exception
                // propagates to the caller.
                accessPaths = Client.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
            }
            catch (OpcException ex)
            {
                // The OPC failure becomes the inner exception under a localized message. The
                // leaves stay as the empty default.
                exceptions = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcDAAccessPaths, ex) };
                return;
            }

            // ToList materializes the result, so enumerating it later never calls the server
            // again. Each path becomes one leaf that carries the same server and node descriptors.
            // For example, 3 paths give 3 leaves.
            leaves = accessPaths.Select(
                accessPath => new DAAccessPathBrowseNode(serverDescriptor, nodeDescriptor, accessPath)).ToList();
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
            // This always throws, whatever the arguments. The out parameters are never assigned. A
            // null type is formatted as an empty string in the message.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-DA access path browseable.", type),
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
            // No branch types can be added under any parent.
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
            // No leaf types can be added under any parent.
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
            // The answer is given without contacting the server. Leaves are always reported as
            // possible, and BrowseLeaves may still return none.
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
            // The parent is ignored. Only access path browse nodes count as leaves.
            return node is IDAAccessPathBrowseNode;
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
            // Every access path leaf can be selected.
            return node is IDAAccessPathBrowseNode;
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
            // Only the access path strings are compared, with string equality. The server and node
            // descriptors are not compared, so equal paths under different items match.
            return nodeA is IDAAccessPathBrowseNode accessPathBrowseNodeA &&
                nodeB is IDAAccessPathBrowseNode accessPathBrowseNodeB &&
                accessPathBrowseNodeA.AccessPath == accessPathBrowseNodeB.AccessPath;
        }

        #endregion

        /// <summary>
        /// With Code Contracts runtime checking enabled, this invariant is checked on exit from
        /// public members.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Client != null);
        }
    }
}
