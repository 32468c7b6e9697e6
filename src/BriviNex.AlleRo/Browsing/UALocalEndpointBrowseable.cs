/*
 * Supplies the OPC-UA application and endpoint levels of a browse tree below host nodes. It finds
 * local servers and their endpoints through a client taken from the supplied factory each time
 * discovery runs. Browsing a host yields nodes for its pre-listed discovery elements first. Nodes
 * for servers found on the host follow when local discovery is enabled and the host's IsAny is not
 * set. Local application nodes expand either into discovery-endpoint branches built from their own
 * discovery URIs without network access, or into session-endpoint leaves found by querying those
 * URIs. Discovery failures come back as BrowseException items in the exceptions output, while bad
 * arguments and unsupported node types are thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    [ComVisible(false)]
    public class UALocalEndpointBrowseable : IBrowseable
    {
        #region Construction

        /// <summary>
        /// The factory is only stored here; it is called at each discovery, never at construction.
        /// </summary>
        public UALocalEndpointBrowseable([NotNull] Func<IEasyUAClient> getClientFunction)
        {
            Always.RequiresNotNull(getClientFunction, "getClientFunction");

            GetClientFunction = getClientFunction;
        }

        #endregion

        #region Public Properties

        [NotNull]
        public Func<IEasyUAClient> GetClientFunction { get; private set; }

        /// <summary>
        /// Read when the application node sequence is enumerated. It picks SessionEndpoints or
        /// DiscoveryEndpoints for local application nodes.
        /// </summary>
        public bool ShowEndpoints { get; set; }

        #endregion

        #region IBrowseable Interface Members

        /// <summary>
        /// A host's Applications browse type yields tree-shaped application nodes, and any other
        /// type yields flat endpoint nodes. A local application node in discovery-endpoint mode
        /// with a discovery element yields one branch per discovery URI, and every other parent
        /// yields nothing.
        /// </summary>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, "parentNode");

            // Empty defaults cover every path that produces nothing.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            {
                var hostBrowseNode = parentNode as UAHostBrowseNode;
                if (hostBrowseNode != null)
                {
                    if (hostBrowseNode.EndpointBrowseType == UAEndpointBrowseType.Applications)
                    {
                        BrowseApplicationNodes(hostBrowseNode, false, out branches, out exceptions);
                    }
                    else
                    {
                        BrowseApplicationNodes(hostBrowseNode, true, out branches, out exceptions);
                    }

                    // Returning here stops a host node from also being tested as a local
                    // application node.
                    return;
                }
            }

            {
                var localApplicationBrowseNode = parentNode as UALocalApplicationBrowseNode;
                if (localApplicationBrowseNode != null)
                {
                    var discoveryElement = localApplicationBrowseNode.DiscoveryElement;
                    if (localApplicationBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints &&
                        discoveryElement != null)
                    {
                        // Select is lazy, so each enumeration creates fresh nodes with new Guid
                        // uniquifiers.
                        branches = discoveryElement.DiscoveryUriStrings
                            .Select(
                                discoveryUriString => new UAEndpointBrowseNode(discoveryUriString, discoveryElement,
                                    Guid.NewGuid())
                                {Display = localApplicationBrowseNode.DiscoveryEndpointDisplay, ShowApplicationInfo = false});
                    }
                }
            }
        }

        /// <summary>
        /// Leaves exist only in session-endpoint mode. A local application node queries all of its
        /// element's discovery URIs, while an endpoint node queries just its own descriptor's URL.
        /// </summary>
        public void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, "parentNode");

            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            {
                var localApplicationBrowseNode = parentNode as UALocalApplicationBrowseNode;
                if (localApplicationBrowseNode != null && localApplicationBrowseNode.EndpointBrowseType ==
                    UAEndpointBrowseType.SessionEndpoints)
                {
                    // With a null descriptor, BrowseEndpointNodes falls back to the element's
                    // discovery URIs, or returns nothing if the element is null.
                    BrowseEndpointNodes(null, localApplicationBrowseNode.DiscoveryElement,
                        localApplicationBrowseNode.SessionEndpointDisplay, out leaves, out exceptions);
                }
            }

            {
                var endpointBrowseNode = parentNode as UAEndpointBrowseNode;
                if (endpointBrowseNode != null && endpointBrowseNode.EndpointBrowseType ==
                    UAEndpointBrowseType.SessionEndpoints)
                {
                    var discoveryEndpointDescriptor = endpointBrowseNode.EndpointDescriptor;
                    BrowseEndpointNodes(discoveryEndpointDescriptor, endpointBrowseNode.DiscoveryElement,
                        endpointBrowseNode.SessionEndpointDisplay, out leaves, out exceptions);
                }
            }
        }

        public void CreateNode(object parentNode, System.Type type, string name,
            out object node, out Exception exception)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            Always.RequiresNotNull(type, "type");
            Always.RequiresNotNull(name, "name");

            if (type == typeof (UAEndpointBrowseNode))
            {
                // parentNode should be a host browse node, or a root browse node.
                var hostBrowseNode = parentNode as HostBrowseNode;
                // A parent that is neither a host node nor a root node is a caller error, so it
                // throws instead of reporting a BrowseException.
                if (hostBrowseNode == null && !(parentNode is IUARootBrowseNode))
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture,
                            "This UA endpoint browseable cannot create nodes under parent type '{0}'.",
                            parentNode.GetType()), "parentNode");
                }

                string endpointUrlString = name;
                // An empty name is reported through the exception output with a null node, not
                // thrown.
                if (endpointUrlString.IsEmpty())
                {
                    node = null;
                    exception = new BrowseException(Resource1.UALocalEndpointBrowseable_DescriptorStringCannotBeEmpty);
                    return;
                }

                var uaEndpointDescriptor = new UAEndpointDescriptor(endpointUrlString);

                // The host check runs only for a concrete host. Under a root node, or a host with
                // IsAny set, the URL is accepted without inspection.
                if (hostBrowseNode != null && !hostBrowseNode.IsAny)
                {
                    Uri endpointUri = uaEndpointDescriptor.Url;
                    // A relative or unparsable URL has no host part to compare, so it is rejected.
                    if (endpointUri == null || !endpointUri.IsAbsoluteUri)
                    {
                        node = null;
                        exception =
                            new BrowseException(
                                string.Format(CultureInfo.CurrentCulture,
                                    Resource1.UALocalEndpointBrowseable_CreateNode_EndpointUrlStringInvalidOrRelative,
                                    endpointUrlString));
                        return;
                    }

                    var endpointHostName = endpointUri.Host;
                    if (!hostBrowseNode.HostNameMatch(endpointHostName))
                    {
                        node = null;
                        exception =
                            new BrowseException(
                                string.Format(CultureInfo.CurrentCulture,
                                    Resource1.UALocalEndpointBrowseable_CreateNode_EndpointUrlStringHostNameMismatch,
                                    endpointUrlString, endpointHostName, hostBrowseNode.HostName));
                        return;
                    }
                }

                // The node carries only the descriptor, with no discovery element, so IsSelectable
                // later treats it as selectable.
                var endpointBrowseNode = new UAEndpointBrowseNode(uaEndpointDescriptor, null, Guid.NewGuid())
                {
                    ShowApplicationInfo = false
                };

                var uaLocalApplicationBrowseNode = parentNode as UALocalApplicationBrowseNode;
                if (uaLocalApplicationBrowseNode != null)
                {
                    endpointBrowseNode.Display = uaLocalApplicationBrowseNode.DiscoveryEndpointDisplay;
                }

                node = endpointBrowseNode;
                exception = null;
                return;
            }

            // Endpoint nodes are the only type this browseable creates; any other type throws.
            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture,
                    "Node of type '{0}' cannot be created by this UA local endpoint browseable.", type), "type");
        }

        public IEnumerable<System.Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, "parentNode");

            // Endpoint nodes are offered under root, host and application parents alike;
            // onlyUserAddable is not consulted.
            if (parentNode is IUARootBrowseNode ||
                parentNode is HostBrowseNode ||
                parentNode is UAApplicationBrowseNode)
            {
                return new[] {typeof (UAEndpointBrowseNode)};
            }
            return Enumerable.Empty<System.Type>();
        }

        public IEnumerable<System.Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, "parentNode");

            // Leaves are never offered for adding, whatever the parent.
            return Enumerable.Empty<System.Type>();
        }

        public void HasChildren(object parentNode,
            out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, "parentNode");

            // Both flags start true, so a node type not handled below is reported as possibly
            // having branches and leaves.
            parentHasBranches = true;
            parentHasLeaves = true;
            exceptions = Enumerable.Empty<Exception>();

            switch (parentNode)
            {
                case UAHostBrowseNode hostBrowseNode:
                    // The host always has branches -- at least one for the local/network node.
                    // It never has leaves.
                    parentHasLeaves = false;
                    break;

                case UALocalApplicationBrowseNode localApplicationBrowseNode:
                {
                    // In session-endpoint mode, the children are leaves only, supplied by
                    // BrowseLeaves.
                    if (localApplicationBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints)
                    {
                        parentHasBranches = false;
                        break;
                    }
                    else
                    {
                        var discoveryElement = localApplicationBrowseNode.DiscoveryElement;
                        if (discoveryElement != null)
                        {
                            // Example: an element with 0 discovery URIs gives false. With a null
                            // element, the true default stands.
                            parentHasBranches = discoveryElement.DiscoveryUriStrings.Count > 0;
                        }
                    }

                    // It has no leaves then.
                    parentHasLeaves = false;
                    break;
                }

                case UAEndpointBrowseNode endpointBrowseNode:
                    // A session-endpoint node keeps leaves only. Any other endpoint node reports
                    // no children at all.
                    if (endpointBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints)
                    {
                        parentHasBranches = false;
                    }
                    else
                    {
                        parentHasBranches = false;
                        parentHasLeaves = false;
                    }

                    break;
            }
        }

        public void InvalidateCache(object parentNode)
        {
            // Nothing is cached here, so the argument is only validated.
            Always.RequiresNotNull(parentNode, "parentNode");
        }
        // IBrowseable: a node of this browseable is a branch or a leaf of it; it takes no action on added nodes.
        public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node) || IsLeaf(parentNode, node);

        public void NodeAdded(object parentNode, object node)
        {
        }


        public bool IsBranch(object parentNode, object node)
        {
            Always.RequiresNotNull(node, "node");

            switch (node)
            {
                // Application nodes, local or network, are always branches. An endpoint node is a
                // branch only when it is a discovery endpoint.
                case UALocalApplicationBrowseNode localApplicationBrowseNode:
                    return true;

                case UANetworkApplicationBrowseNode networkApplicationBrowseNode:
                    return true;

                case UAEndpointBrowseNode endpointBrowseNode:
                    return endpointBrowseNode.IsDiscoveryEndpoint;
            }

            return false;
        }

        public bool IsLeaf(object parentNode, object node)
        {
            Always.RequiresNotNull(node, "node");

            switch (node)
            {
                case UAEndpointBrowseNode endpointBrowseNode:
                    return endpointBrowseNode.IsSessionEndpoint;

                // Because the UAEndpointBrowseNode case comes first, this case only sees other
                // types implementing the interface.
                case IUAEndpointBrowseNode _:
                    // Block network endpoint browse nodes.
                    return true;
            }

            return false;
        }

        public bool IsSelectable(object parentNode, object node)
        {
            Always.RequiresNotNull(node, "node");

            UADiscoveryElement discoveryElement = null;
            switch (node)
            {
                case UALocalApplicationBrowseNode localApplicationBrowseNode:
                    discoveryElement = localApplicationBrowseNode.DiscoveryElement;
                    break;

                case UAEndpointBrowseNode endpointBrowseNode:
                    discoveryElement = endpointBrowseNode.DiscoveryElement;
                    break;
            }

            // A node without a discovery element, such as one made by CreateNode, is selectable.
            // One with an element is selectable only if IsValidServer holds.
            if (discoveryElement == null)
                return true;

            if (!discoveryElement.IsValidServer)
                return false;

            return true;
        }

        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            Always.RequiresNotNull(nodeA, "nodeA");
            Always.RequiresNotNull(nodeB, "nodeB");

            // Is the node endpoint browse node?
            var endpointBrowseNodeA = nodeA as UAEndpointBrowseNode;
            var endpointBrowseNodeB = nodeB as UAEndpointBrowseNode;
            if (endpointBrowseNodeA != null && endpointBrowseNodeB != null)
            {
                // Two endpoint nodes match only when their descriptors are equal and their Guid
                // uniquifiers match.
                return endpointBrowseNodeA.EndpointDescriptor == endpointBrowseNodeB.EndpointDescriptor &
                    BriviNex.BaseLib.Utilities.Internal.GuidUtilities.Match(endpointBrowseNodeA.Uniquifier, endpointBrowseNodeB.Uniquifier);
            }

            // Is the node local application browse node?
            var uaLocalApplicationBrowseNodeA = nodeA as UALocalApplicationBrowseNode;
            var uaLocalApplicationBrowseNodeB = nodeB as UALocalApplicationBrowseNode;
            if (uaLocalApplicationBrowseNodeA != null && uaLocalApplicationBrowseNodeB != null)
            {
                // Local application nodes match by application URI string alone; other fields are
                // ignored.
                if (uaLocalApplicationBrowseNodeA.ApplicationUriString !=
                    uaLocalApplicationBrowseNodeB.ApplicationUriString)
                    return false;

                return true;
            }

            // Mixed node types, or types not handled above, never match.
            return false;
        }

        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// The pre-listed elements are turned into nodes first. Discovery is skipped when local
        /// discovery is off or the host's IsAny is set, which leaves just those nodes. The flat
        /// flag shapes the nodes and is also passed to DiscoverLocalServers.
        /// </summary>
        private void BrowseApplicationNodes([NotNull] UAHostBrowseNode hostBrowseNode,
            bool flat,
            [NotNull] out IEnumerable<object> nodes,
            [NotNull] out IEnumerable<Exception> exceptions)
        {
            // At this moment, it may still be empty...
            nodes = MakeApplicationNodes(hostBrowseNode.DiscoveryElementCollection, flat,
                hostBrowseNode.DiscoveryEndpointDisplay, true);

            // ReSharper disable once TooWideLocalVariableScope
            UADiscoveryElementCollection localApplicationDiscoveryElementCollection;
            exceptions = Enumerable.Empty<Exception>();

            if (!hostBrowseNode.EnableLocalDiscovery)
                return;

            if (hostBrowseNode.IsAny)
                return;

            // Browsing in the network.
            IEasyUAClient client = GetClientFunction();
            try
            {
                // Only UAException is caught. It becomes the single reported BrowseException, and
                // the pre-listed nodes assigned above are still returned.
                localApplicationDiscoveryElementCollection = client.DiscoverLocalServers(hostBrowseNode.HostName, flat);
            }
            catch (OperationModel.UAException uaException)
            {
                exceptions = new List<Exception>
                {
                    new BrowseException(Resource1.ProblemDiscoveringUAApplications, uaException)
                };
                return;
            }

            // Concat keeps the order, with pre-listed nodes before discovered ones.
            nodes = nodes.Concat(MakeApplicationNodes(localApplicationDiscoveryElementCollection, flat,
                hostBrowseNode.DiscoveryEndpointDisplay, false));
        }

        /// <summary>
        /// The descriptor's URL takes precedence over the element's discovery URIs. If both are
        /// null, the method returns empty outputs without asking the factory for a client.
        /// </summary>
        private void BrowseEndpointNodes([CanBeNull] UAEndpointDescriptor endpointDescriptor,
            [CanBeNull] UADiscoveryElement discoveryElement, UAEndpointDisplay sessionEndpointDisplay,
            [NotNull] out IEnumerable<object> nodes, [NotNull] out IEnumerable<Exception> exceptions)
        {
            nodes = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            IEnumerable<string> discoveryUriStrings;
            if (endpointDescriptor != null)
            {
                discoveryUriStrings = endpointDescriptor.UrlString.One();
            }
            else if (discoveryElement != null)
            {
                discoveryUriStrings = discoveryElement.DiscoveryUriStrings;
            }
            else
            {
                return;
            }

            // Browsing in the network.
            IEasyUAClient client = GetClientFunction();
            UADiscoveryElementCollection localEndpointDiscoveryElementCollection;
            try
            {
                // A UAException here leaves nodes empty and reports one BrowseException wrapping
                // it.
                localEndpointDiscoveryElementCollection = client.DiscoverLocalEndpoints(discoveryUriStrings);
            }
            catch (OperationModel.UAException uaException)
            {
                exceptions = new List<Exception> {new BrowseException("Problem discovering OPC-UA endpoints.", uaException)};
                return;
            }

            // Each discovered element is passed both as the endpoint argument and as the node's
            // discovery element, and every node gets the caller's session display.
            nodes = nodes.Concat(localEndpointDiscoveryElementCollection
                .Select(element => new UAEndpointBrowseNode(element, element, Guid.NewGuid())
                    {Display = sessionEndpointDisplay, ShowApplicationInfo = false}));
        }

        [NotNull]
        private IEnumerable<object> MakeApplicationNodes(
            [NotNull] UADiscoveryElementCollection discoveryElementCollection, bool flat,
            UAEndpointDisplay discoveryEndpointDisplay, bool isFromNetwork)
        {
            // The host's pre-listed elements arrive with isFromNetwork true, and discovered
            // servers with false. In flat mode, each element becomes an endpoint node that shows
            // application info only when it was discovered. Otherwise, pre-listed elements become
            // network application nodes, and discovered ones become local application nodes keyed
            // by their application URI.
            return discoveryElementCollection.Select<UADiscoveryElement, object>(discoveryElement =>
            {
                if (flat)
                {
                    return new UAEndpointBrowseNode(discoveryElement, discoveryElement, Guid.NewGuid())
                    {
                        Display = discoveryEndpointDisplay,
                        ShowApplicationInfo = !isFromNetwork
                    };
                }

                return isFromNetwork
                    ? (object) new UANetworkApplicationBrowseNode(discoveryElement)
                    {
                        DiscoveryEndpointDisplay = discoveryEndpointDisplay
                    }
                    : new UALocalApplicationBrowseNode(discoveryElement.ApplicationUriString, discoveryElement)
                    {
                        EndpointBrowseType = ShowEndpoints ? UAEndpointBrowseType.SessionEndpoints : UAEndpointBrowseType.DiscoveryEndpoints
                    };
            });
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
