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
    using BriviNex.EasyOpc.Browsing;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.OperationModel;

    /// <summary>
    ///   An implementation of an <see cref="IBrowseable"/> giving the tree structure of
    ///   <strong>OPC-DA nodes</strong>.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DANodeBrowseable : IBrowseable
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="DANodeBrowseable"/> class.
        /// </summary>
        /// <param name="getClientFunction">
        ///   A method which provides the OPC client object to use.
        /// </param>
        public DANodeBrowseable([NotNull] Func<IEasyDAClient> getClientFunction)
        {
            // A provider function is stored instead of a client. The client is fetched on every
            // browse call, so the browseable always uses whatever client the provider returns at
            // that moment.
            ContractUtils.RequiresNotNull(getClientFunction, "getClientFunction");
            GetClientFunction = getClientFunction;
        }

        /// <summary>
        ///   Gets the method which provides the OPC client object to use.
        /// </summary>
        [NotNull]
        public Func<IEasyDAClient> GetClientFunction { get; private set; }

        /// <summary>
        ///   Given a node filter object, gets an equivalent browse parameters object. The node
        ///   filter object can be null, in which case a default filter will be used.
        /// </summary>
        /// <param name="nodeFilter">
        ///   The node filter object to convert.
        /// </param>
        /// <param name="browseFilter">
        ///   A value from the <see cref="DABrowseFilter" /> enumeration specifying the filter.
        /// </param>
        [NotNull]
        private static DABrowseParameters GetBrowseParameters([CanBeNull] object nodeFilter,
            DABrowseFilter browseFilter)
        {
            // Postcondition: the result is never null. Callers pass it straight to the client.
            ContractUtils.EnsuresNotNullResult<DABrowseParameters>();
            // A null filter, or an object that is not a node filter, is replaced by the defaults:
            // an empty name pattern and an empty vendor filter. A leaf filter also carries its data
            // type and its readable and writable flags into the parameters.
            DANodeBrowseFilter nodeBrowseFilter = nodeFilter as DANodeBrowseFilter ?? new DANodeBrowseFilter();
            DABrowseParameters result = new DABrowseParameters {
                BrowseFilter = browseFilter, ElementNameFilter = nodeBrowseFilter.NamePattern,
                VendorFilter = nodeBrowseFilter.VendorFilter
            };
            if (nodeBrowseFilter is DALeafBrowseFilter leafBrowseFilter)
            {
                result.DataTypeFilter = leafBrowseFilter.DataType;
                result.AccessRightsFilter = new DAAccessRight(leafBrowseFilter.RequireReadable, leafBrowseFilter.RequireWritable);
            }
            return result;
        }

        /// <summary>
        ///   Given a node owned by this browseable, find its OPC-DA node descriptor if any.
        /// </summary>
        /// <param name="parentNode">
        ///   A node to find the OPC-DA node descriptor for.
        /// </param>
        /// <returns>
        ///   The OPC-DA node descriptor associated with <paramref name="parentNode" /> if found;
        ///   null if not found.
        /// </returns>
        [CanBeNull]
        private static DANodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // A bare node descriptor is taken as is. A node browse node gives its own descriptor.
            // Anything else gives null.
            // A server node stands for the root of its address space.
            return parentNode switch { DANodeDescriptor nodeDescriptor => nodeDescriptor, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.NodeDescriptor, IServerBrowseNode => (DANodeDescriptor)DANodeElement.Root, _ => default };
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
            // A node browse node may have a null element. HasChildren and IsBranch treat that case
            // as a branch.
            return parentNode switch { DANodeElement nodeElement => nodeElement, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.NodeElement, _ => default };
        }

        /// <summary>
        ///   Given a node owned by this browseable, find its OPC-DA server descriptor if any.
        /// </summary>
        /// <param name="parentNode">
        ///   A node to find the OPC-DA server descriptor for.
        /// </param>
        /// <returns>
        ///   The OPC-DA server descriptor associated with <paramref name="parentNode" /> if found;
        ///   null if not found.
        /// </returns>
        [CanBeNull]
        private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // A null parent fails this contract check before any type test.
            return parentNode switch { ServerDescriptor serverDescriptor => serverDescriptor, IDANodeBrowseNode daNodeBrowseNode => daNodeBrowseNode.ServerDescriptor, IServerBrowseNode serverBrowseNode => serverBrowseNode.ServerDescriptor, _ => default };
        }

        /// <summary>
        ///   Determines whether the node specified as argument has child nodes.
        /// </summary>
        /// <param name="parentNode">
        ///   Existing node to use as parent.
        /// </param>
        private static bool HasChildren([NotNull] object parentNode)
        {
            // This decides from the cached element only, with no server call.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");

            DANodeElement nodeElement = GetParentNodeElement(parentNode);
            // A node with no element, such as a root made from descriptors only, is assumed to
            // have branches so that it can be expanded. Otherwise the element's branch flag
            // decides.
            return nodeElement == default || nodeElement.IsBranch;
        }


        #region Implementation of IBrowseable

        /// <summary>
        ///   For an existing node owned by this browseable as its argument, browses its branches.
        /// </summary>
        /// <param name="parentNode">
        ///   The existing node owned by this browseable to use as parent.
        /// </param>
        /// <param name="nodeFilter">
        ///   The filter to use;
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
            // Only node browse nodes, and server nodes (standing for the root of their address
            // space), can be parents here. A bare server or node descriptor gives an empty result,
            // even though the lookup helpers accept them.
            if (parentNode is not (IDANodeBrowseNode or IServerBrowseNode))
            {
                branches = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            // A node browse node without a server descriptor yields nothing and reports no soft
            // exception.
            if (serverDescriptor == default)
            {
                branches = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            DANodeDescriptor nodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (nodeDescriptor == default)
            {
                branches = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            // A filter of any other type, including a leaf filter or a plain node filter, is
            // replaced by a default branch filter, so its name pattern and vendor filter are not
            // used.
            DABranchBrowseFilter filter = nodeFilter as DABranchBrowseFilter ?? new DABranchBrowseFilter();
            // The server is asked for branches only.
            DABrowseParameters browseParameters = GetBrowseParameters(filter, DABrowseFilter.BranchesOnly);
            DANodeElement[] childNodes;
            try
            {
                // The client is fetched now, not at construction.
                childNodes = GetClientFunction().BrowseNodes(serverDescriptor, nodeDescriptor, browseParameters).ToArray();
            }
            catch (OpcException ex)
            {
                branches = Enumerable.Empty<object>();
                // The OPC failure becomes the inner exception under a localized message. Other
                // exception types propagate.
                exceptions = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcDABranches, ex) };
                return;
            }

            // Branches are also filtered on the client side, so only branches are kept whatever
            // the server returns. Each element is converted to a descriptor so the child can later
            // act as a parent.
            DANodeBrowseNode[] daNodeBrowseNodeArray = childNodes.Where(nodeElement => nodeElement.IsBranch).Select(
                nodeElement => new DANodeBrowseNode(serverDescriptor, (DANodeDescriptor)nodeElement, nodeElement)).ToArray();
            branches = daNodeBrowseNodeArray;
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
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            // Same parent rules as BrowseBranches: only node browse nodes and server nodes are
            // browsed.
            if (parentNode is not (IDANodeBrowseNode or IServerBrowseNode))
            {
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            ServerDescriptor serverDescriptor = GetServerDescriptor(parentNode);
            if (serverDescriptor == default)
            {
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            DANodeDescriptor nodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (nodeDescriptor == default)
            {
                leaves = Enumerable.Empty<object>();
                exceptions = Enumerable.Empty<Exception>();
                return;
            }

            // Only a leaf filter is honoured here. Any other filter falls back to a default leaf
            // filter.
            DALeafBrowseFilter filter = nodeFilter as DALeafBrowseFilter ?? new DALeafBrowseFilter();
            // The server is asked for leaves only.
            DABrowseParameters browseParameters = GetBrowseParameters(filter, DABrowseFilter.LeavesOnly);
            DANodeElement[] childNodes;
            try
            {
                childNodes = GetClientFunction().BrowseNodes(serverDescriptor, nodeDescriptor, browseParameters).ToArray();
            }
            catch (OpcException ex)
            {
                leaves = Enumerable.Empty<object>();
                // The OPC failure is wrapped under the leaves message. Other exception types
                // propagate.
                exceptions = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcDALeaves, ex) };
                return;
            }

            // Only elements flagged as leaves are kept, each paired with the server descriptor of
            // the parent.
            DANodeBrowseNode[] daNodeBrowseNodeArray = childNodes.Where(nodeElement => nodeElement.IsLeaf).Select(
                nodeElement => new DANodeBrowseNode(serverDescriptor, (DANodeDescriptor)nodeElement, nodeElement)).ToArray();
            leaves = daNodeBrowseNodeArray;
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
            // This always throws. Nodes of the server address space cannot be created through this
            // browseable.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-DA node browseable.", type), "type");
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
        ///   Existing node to use as parent.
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
            // Branches follow the cached element, as in the private overload. Leaves are always
            // reported as possible, without a server call.
            parentHasBranches = HasChildren(parentNode);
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
            // A node without an element counts as a branch. This matches HasChildren, so a root
            // made from descriptors only stays expandable.
            return node is IDANodeBrowseNode daNodeBrowseNode &&
                (daNodeBrowseNode.NodeElement == default || daNodeBrowseNode.NodeElement.IsBranch);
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
            // A node without an element is never a leaf. The element must exist and carry the leaf
            // flag.
            return node is IDANodeBrowseNode daNodeBrowseNode &&
                (daNodeBrowseNode.NodeElement != default && daNodeBrowseNode.NodeElement.IsLeaf);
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
            // To accommodate placeholder root node!
            return node is IDANodeBrowseNode daNodeBrowseNode &&
                (daNodeBrowseNode.NodeElement == default || !daNodeBrowseNode.NodeElement.IsHint);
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
            // The descriptors alone decide through Match. Server descriptors are not compared.
            return nodeA is IDANodeBrowseNode daNodeBrowseNodeA
                && nodeB is IDANodeBrowseNode daNodeBrowseNodeB
                && daNodeBrowseNodeA.NodeDescriptor.Match(daNodeBrowseNodeB.NodeDescriptor);
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Holds because the constructor rejects null and the setter is private.
            Contract.Invariant(GetClientFunction != null);
        }
    }
}
