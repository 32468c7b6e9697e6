using Opc.Ua.Client;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// A <see cref="IBrowseable"/> that browses OPC-UA endpoints.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UANetworkEndpointBrowseable : IBrowseable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="getClientFunction">
        /// A function that returns the underlying <see cref="IEasyUAClient"/> upon request.
        /// </param>
        public UANetworkEndpointBrowseable([JetBrains.Annotations.NotNull] System.Func<IEasyUAClient> getClientFunction)
        {
            // The client is not fetched here. The function is called again on every discovery.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(getClientFunction, nameof(getClientFunction));

            this.GetClientFunction = getClientFunction;
        }


        /// <summary>
        /// A function that returns the underlying <see cref="IEasyUAClient"/> upon request.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public System.Func<IEasyUAClient> GetClientFunction { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.NotNull] get; private set; }


        /// <summary>
        /// Browses branches of a node, sorted as they appear in the address space.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="nodeFilter">If it is not null, only the nodes that match this filter are returned.</param>
        /// <exception cref="BrowseException">
        /// An attempt to browse failed.
        /// </exception>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void BrowseBranches(object parentNode, object nodeFilter, out System.Collections.Generic.IEnumerable<object> branches, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // These defaults are what comes back for parents that are not network nodes and for
            // browse types with no case below.
            branches = System.Linq.Enumerable.Empty<object>();
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();

            var networkBrowseNode = parentNode as UANetworkBrowseNode;
            if (networkBrowseNode != null)
            {
                // Only Applications and Hosts give branches. DiscoveryEndpoints and any other
                // value leave them empty.
                switch (networkBrowseNode.EndpointBrowseType)
                {
                    case UAEndpointBrowseType.Applications:
                        // A non-flat discovery, so each server comes back as an application node.
                        BrowseApplicationNodes(networkBrowseNode, false, out branches, out exceptions);
                        break;
                    case UAEndpointBrowseType.Hosts:
                        BrowseHostNodes(networkBrowseNode, out branches, out exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Browses leaves of a node, sorted as they appear in the address space.
        /// </summary>
        /// <param name="parentNode">Parent node. </param>
        /// <param name="nodeFilter">If it is not null, only the nodes that match this filter are returned.</param>
        /// <exception cref="BrowseException">
        /// An attempt to browse failed.
        /// </exception>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void BrowseLeaves(object parentNode, object nodeFilter, out System.Collections.Generic.IEnumerable<object> leaves, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));


            leaves = System.Linq.Enumerable.Empty<object>();
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();

            var networkBrowseNode = parentNode as UANetworkBrowseNode;
            if (networkBrowseNode != null)
            {
                // Only DiscoveryEndpoints gives leaves, as a flat list of endpoint nodes. The
                // return keeps network nodes out of the application handling below.
                if (networkBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints)
                {
                    BrowseApplicationNodes(networkBrowseNode, true, out leaves, out exceptions);
                }
                return;
            }

            // Handle the leaves from the applications that are "full"; this means that they "know" their endpoint descriptors (UADiscoveryElement.DiscoveryUriStrings)
            var networkApplicationBrowseNode = parentNode as UANetworkApplicationBrowseNode;
            if (networkApplicationBrowseNode != null)
            {
                var discoveryElement = networkApplicationBrowseNode.DiscoveryElement;
                if (discoveryElement != null)
                {
                    // The Select is lazy and draws a new Guid each time it is enumerated. Two
                    // passes over the same leaves give nodes with different Uniquifiers, and
                    // MatchNode will not pair them.
                    leaves =
                        System.Linq.Enumerable.Select(discoveryElement.DiscoveryUriStrings,
                            (string discoveryUriString) =>
                                new UAEndpointBrowseNode(discoveryUriString, discoveryElement, System.Guid.NewGuid())
                                {
                                    Display = networkApplicationBrowseNode.DiscoveryEndpointDisplay,
                                    ShowApplicationInfo = false,
                                } as object);
                    return;
                }
            }
        }

        /// <summary>
        /// Creates an instance of a node with the specified <paramref name="name"/> and <paramref name="type"/>, within the specified <paramref name="parentNode"/> node.
        /// </summary>
        /// <remarks>
        /// The node and exception are returned, if a new node could be created. The <paramref name="exception"/> is returned,
        /// if a new node could not be created.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="type">Type of node to create.</param>
        /// <param name="name">Name of the node to create.</param>
        /// <param name="node">Newly created node.</param>
        /// <param name="exception">Exception that describes the fact that a node could not be created.</param>
        [System.Diagnostics.Contracts.Pure]
        public void CreateNode(object parentNode, System.Type type, string name, out object node, out System.Exception exception)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(type, nameof(type));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(name, nameof(name));

            // Creating any node type here throws, once the null checks have passed.
            throw new System.ArgumentException(System.String.Format(System.Globalization.CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this UA network endpoint browseable.", type), nameof(type));
        }


        /// <summary>
        /// Gets list of types of nodes that may be added (created) as branches under the node of specified <paramref name="parentNode"/>.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public System.Collections.Generic.IEnumerable<System.Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            var hostBrowseNode = parentNode as HostBrowseNode;
            if (hostBrowseNode != null)
            {
                // Host and application parents advertise endpoint nodes as addable branches.
                return new[] { typeof(UAEndpointBrowseNode) };
            }

            var applicationBrowseNode = parentNode as UAApplicationBrowseNode;
            if (applicationBrowseNode != null)
            {
                return new[] { typeof(UAEndpointBrowseNode) };
            }

            return System.Linq.Enumerable.Empty<System.Type>();
        }


        /// <summary>
        /// Gets list of types of nodes that may be added (created) as leaves under the node of specified <paramref name="parentNode"/>.
        /// </summary>
        /// <para>
        /// Returns an empty list since UA network endpoint node does not allow any leaves. 
        /// </para>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentException"><paramref name="parentNode"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public System.Collections.Generic.IEnumerable<System.Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            return System.Linq.Enumerable.Empty<System.Type>();
        }


        /// <summary>
        /// Retrieves <paramref name="parentHasBranches"/> and <paramref name="parentHasLeaves"/> values of a node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="parentHasBranches">If true, the node has branches.</param>
        /// <param name="parentHasLeaves">If true, the node has leaves.</param>
        /// <param name="exceptions">Exceptions that occurred in the process.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Multiple return values are better represented as out-parameters")] out System.Collections.Generic.IEnumerable<System.Exception> exceptions)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));


            // Both flags start true. A node of a type not listed below keeps both.
            parentHasBranches = true;
            parentHasLeaves = true;
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();

            switch (parentNode)
            {
                case UAHostBrowseNode _:
                    parentHasLeaves = false;
                    break;
                case UANetworkApplicationBrowseNode networkApplicationBrowseNode:
                    {
                        var discoveryElement = networkApplicationBrowseNode.DiscoveryElement;
                        if (discoveryElement != null)
                        {
                            // With a discovery element, branches exist only if it lists at least
                            // one discovery URI. Without one, the flag stays true.
                            parentHasBranches = discoveryElement.DiscoveryUriStrings.Count != 0;
                        }
                        // Application nodes never report leaves.
                        parentHasLeaves = false;
                        break;
                    }
                case UAEndpointBrowseNode endpointBrowseNode:
                    switch (endpointBrowseNode.EndpointBrowseType)
                    {
                        // Endpoints-type endpoint nodes may still have leaves. Every other
                        // endpoint type has no children at all.
                        case UAEndpointBrowseType.SessionEndpoints:
                            parentHasBranches = false;
                            break;
                        default:
                            parentHasBranches = false;
                            parentHasLeaves = false;
                            break;
                    }
                    break;
            }
        }


        /// <summary>
        /// Deletes all the cached data within the object. A subsequent query for branches or leaves will browse live.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> is null.</exception>
        public void InvalidateCache(object parentNode)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> should be displayed as a branch, under the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        // IBrowseable: a node of this browseable is a branch or a leaf of it; it takes no action on added nodes.
        public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node) || IsLeaf(parentNode, node);

        public void NodeAdded(object parentNode, object node)
        {
        }

        public bool IsBranch(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));


            // Application nodes are always branches, and endpoint nodes are branches only when
            // they are discovery endpoints. A host node is a branch only under a network node
            // browsing Hosts.
            switch (node)
            {
                case UANetworkApplicationBrowseNode _:
                    return true;
                case UAEndpointBrowseNode endpointBrowseNode:
                    return endpointBrowseNode.IsDiscoveryEndpoint;
                case UAHostBrowseNode _:
                    var networkBrowseNode = parentNode as UANetworkBrowseNode;
                    if (networkBrowseNode != null)
                    {
                        return networkBrowseNode.EndpointBrowseType == UAEndpointBrowseType.Hosts;
                    }
                    return false;
            }
            return false;
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> should be displayed as a leaf, under the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool IsLeaf(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));

            switch (node)
            {
                // Tested before the interface case, so a UAEndpointBrowseNode is a leaf only when
                // it is a session endpoint. Any other IUAEndpointBrowseNode is always a leaf.
                case UAEndpointBrowseNode endpointBrowseNode:
                    return endpointBrowseNode.IsSessionEndpoint;
                case IUAEndpointBrowseNode _:
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Indicates whether <paramref name="node"/> can be selected.
        /// </summary>
        /// <remarks>
        /// Note that selectability is also subject to other factors, such as filters.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="node">Node.</param>
        /// <exception cref="ArgumentException"><paramref name="node"/> is not of correct type.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/> or <paramref name="node"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool IsSelectable(object parentNode, object node)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(node, nameof(node));


            BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement uaDiscoveryElement = null;
            switch (node)
            {
                case UANetworkApplicationBrowseNode networkApplicationBrowseNode:
                    uaDiscoveryElement = networkApplicationBrowseNode.DiscoveryElement;
                    break;
                case UAEndpointBrowseNode endpointBrowseNode:
                    uaDiscoveryElement = endpointBrowseNode.DiscoveryElement;
                    break;
            }

            // Nodes with no discovery element, including every other node type, are selectable.
            if (uaDiscoveryElement == null)
            {
                return true;
            }

            // A known discovery element blocks selection only when IsValidServer is false.
            if (uaDiscoveryElement.IsValidServer == false)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Indicates whether <paramref name="nodeA"/> and <paramref name="nodeB"/> denote the same item, in the
        /// context of the specified <paramref name="parentNode"/> parent node.
        /// </summary>
        /// <remarks>
        /// Similar to object equality and to <see cref="!:System.IComparable.CompareTo" /> methods, this
        /// method is not considered reflexively hierarchical. I.e. there is no requirement that the
        /// item must match when it is passed as a parent node.
        /// </remarks>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="nodeA">First node.</param>
        /// <param name="nodeB">Second node.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentNode"/>, <paramref name="nodeA"/>, or <paramref name="nodeB"/> is null.</exception>
        [System.Diagnostics.Contracts.Pure]
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeA, nameof(nodeA));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(nodeB, nameof(nodeB));


            var endpointBrowseNodeA = nodeA as UAEndpointBrowseNode;
            var endpointBrowseNodeB = nodeB as UAEndpointBrowseNode;

            if (endpointBrowseNodeA != null && endpointBrowseNodeB != null)
            {
                // The single & evaluates both sides every time. The descriptors must be equal and
                // the Uniquifiers must match.
                return endpointBrowseNodeA.EndpointDescriptor == endpointBrowseNodeB.EndpointDescriptor
                       & BriviNex.BaseLib.Utilities.Internal.GuidUtilities.Match(endpointBrowseNodeA.Uniquifier, endpointBrowseNodeB.Uniquifier);
            }

            var networkApplicationBrowseNodeA = nodeA as UANetworkApplicationBrowseNode;
            var networkApplicationBrowseNodeB = nodeB as UANetworkApplicationBrowseNode;

            if (networkApplicationBrowseNodeA != null && networkApplicationBrowseNodeB != null)
            {
                // Application nodes match on ApplicationOrServerName alone. Their discovery
                // elements are not compared.
                return networkApplicationBrowseNodeA.ApplicationOrServerName == networkApplicationBrowseNodeB.ApplicationOrServerName;
            }
            return false;
        }


        // ----------------------------------------------------------------------------


        /// <summary>
        /// Browses for node representing OPC-UA network in the address space
        /// </summary>
        /// <param name="networkBrowseNode">The node representing the network for browsing, HostName property specifies network</param>
        /// <param name="flat">Flat or hierarchical structure</param>
        /// <param name="discoveryElementCollection"><see cref="!:BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection" /> found in the LDS server</param>
        /// <param name="exceptions">Exceptions thrown upon invalid operation</param>
        private void Browse
        (
            [JetBrains.Annotations.NotNull]
            UANetworkBrowseNode networkBrowseNode,
            bool flat,
            [JetBrains.Annotations.CanBeNull]
            out BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection discoveryElementCollection,
            [JetBrains.Annotations.NotNull]
            out System.Collections.Generic.IEnumerable<System.Exception> exceptions
        )
        {
            discoveryElementCollection = null;
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();


            // Fetched once per discovery. The function must not return null, or the call below
            // fails.
            var client = GetClientFunction();

            try
            {
                System.Collections.Generic.IEnumerable<string> uaServerPathNames = System.Linq.Enumerable.Empty<string>();
                // With no server path names, discovery runs on the network node's HostName alone.
                // The flag picks a flat or hierarchical result.
                discoveryElementCollection = client.DiscoverNetworkServers(uaServerPathNames, networkBrowseNode.HostName, flat);
            }
            catch (BriviNex.EasyOpc.UA.OperationModel.UAException exception)
            {
                // Only UAException is turned into a single BrowseException. Any other exception
                // propagates to the caller.
                exceptions = new System.Collections.Generic.List<System.Exception> { new BrowseException(Resource1.ProblemDiscoveringUAApplications, exception) };
            }
        }

        private void BrowseApplicationNodes
        (
            [JetBrains.Annotations.NotNull] UANetworkBrowseNode networkBrowseNode,
            bool flat,
            [JetBrains.Annotations.NotNull]
            out System.Collections.Generic.IEnumerable<object> nodes,
            [JetBrains.Annotations.NotNull]
            out System.Collections.Generic.IEnumerable<System.Exception> exceptions
        )
        {
            nodes = System.Linq.Enumerable.Empty<object>();
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();

            BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection discoveryElementCollection;
            Browse(networkBrowseNode, flat, out discoveryElementCollection, out exceptions);

            // After a failure the collection is left null, so returning here keeps it from being
            // enumerated.
            if (System.Linq.Enumerable.Any(exceptions))
            {
                return;
            }

            // Lazy, like the Select below. Discovery has already run, but the nodes and their
            // Guids are made each time the result is enumerated.
            nodes = System.Linq.Enumerable.Concat(
                nodes,
                System.Linq.Enumerable.Select(
                    discoveryElementCollection,
                    (BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement discoveryElement) =>
                    {
                        if (!flat)
                        {
                            return new UANetworkApplicationBrowseNode(
                                    discoveryElement.ApplicationUriString,
                                    discoveryElement
                                ) as object;
                        }
                        // In flat mode the discovery element serves as both the endpoint
                        // descriptor and the discovery element of the node.
                        return new UAEndpointBrowseNode(
                                discoveryElement,
                                discoveryElement,
                                System.Guid.NewGuid()
                            )
                            {
                                Display = networkBrowseNode.DiscoveryEndpointDisplay
                            } as object;
                    }
                )
            );
        }

        private void BrowseHostNodes
        (
            [JetBrains.Annotations.NotNull] UANetworkBrowseNode networkBrowseNode,
            [JetBrains.Annotations.NotNull]
            out System.Collections.Generic.IEnumerable<object> nodes,
            [JetBrains.Annotations.NotNull]
            out System.Collections.Generic.IEnumerable<System.Exception> exceptions
        )
        {
            nodes = System.Linq.Enumerable.Empty<object>();
            exceptions = System.Linq.Enumerable.Empty<System.Exception>();

            BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection discoveryElementCollection;
            // Hosts are always built from a flat discovery, one element per discovery endpoint.
            Browse(networkBrowseNode, true, out discoveryElementCollection, out exceptions);

            if (System.Linq.Enumerable.Any(exceptions))
            {
                return;
            }

            // Elements are grouped by the host taken from their discovery URI. For example, three
            // elements on two hosts give two host nodes, each holding only its own elements
            // regrouped by application or server name. The grouping is deferred until the result
            // is enumerated.
            nodes = System.Linq.Enumerable.GroupBy(
                discoveryElementCollection,
                (BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement element) => BriviNex.BaseLib.Utilities.UriUtilities.SafeExtractHost(element.DiscoveryUriString),
                (BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement element) => element,
                (string host, System.Collections.Generic.IEnumerable<BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement> elements) =>
                    new UAHostBrowseNode(
                        host
                    )
                    {
                        EnableLocalDiscovery = false,
                        EndpointBrowseType = UAEndpointBrowseType.Applications,
                        DiscoveryElementCollection = BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection.DeepenByApplicationOrServerName(elements),
                    }
            );
        }


        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
