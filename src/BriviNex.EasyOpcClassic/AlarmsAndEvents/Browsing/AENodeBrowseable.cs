using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.OperationModel;

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// A <see cref="IBrowseable"/> implementation for OPC Alarms and Events Nodes (both branches and leaves).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AENodeBrowseable : IBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeBrowseable"/> class.
        /// </summary>
        /// <param name="client">The client implementing the interface of actual calls being made by this browseable to the server.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public AENodeBrowseable([NotNull] IEasyAEClient client)
        {
            Always.RequiresNotNull(client, nameof(client));

            Client = client;
        }

        /// <summary>Gets the client implementing the interface of actual calls being made by this browseable to the server.</summary>
        /// <value>
        /// Client implementing the interface of actual calls being made by this browseable to the server.
        /// </value>
        [NotNull]
        public IEasyAEClient Client { get; }

        /// <summary>
        /// Builds the parameters for one browse call. Only an AENodeBrowseFilter contributes its
        /// vendor filter; a null filter or any other type is ignored silently, so the browse then
        /// runs unfiltered.
        /// </summary>
        [NotNull]
        private static AEBrowseParameters GetBrowseParameters([CanBeNull] object nodeFilter, AEBrowseFilter browseFilter)
        {
            var browseParameters = new AEBrowseParameters(browseFilter);

            // A filter of a foreign type is skipped here on purpose; the browse still goes ahead
            // instead of failing.
            var aeNodeBrowseFilter = nodeFilter as AENodeBrowseFilter;
            if (aeNodeBrowseFilter != null)
            {
                browseParameters.VendorFilter = aeNodeBrowseFilter.VendorFilter;
            }

            return browseParameters;
        }

        /// <summary>
        /// Maps a parent node to the descriptor to browse under. A decorated A&amp;E node gives its
        /// own descriptor, the server node gives the root, and any other object gives null, which
        /// makes the browse methods return nothing.
        /// </summary>
        [CanBeNull]
        private static AENodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
        {
            // Is it an AENodeBrowseNode node?
            {
                // The A&E node check must stay first, so that a node implementing both interfaces
                // is browsed from its own position and not from the root.
                var decoratedNode = parentNode as IAENodeBrowseNode;
                if (decoratedNode != null)
                {
                    return decoratedNode.NodeDescriptor;
                }
            }
            // Is it the server node?
            {
                var decoratedNode = parentNode as IServerBrowseNode;
                if (decoratedNode != null)
                {
                    return AENodeDescriptor.Root;
                }
            }
            // Unsupported parent node
            return null;
        }

        /// <summary>
        /// Only decorated A&amp;E nodes carry an element. Null here stands for the server node or a
        /// foreign node, and HasChildren reads it as "may have children".
        /// </summary>
        [CanBeNull]
        private static AENodeElement GetParentNodeElement([NotNull] object parentNode)
        {
            // Is it an AENodeBrowseNode node?
            {
                var decoratedNode = parentNode as IAENodeBrowseNode;
                if (decoratedNode != null)
                {
                    return decoratedNode.NodeElement;
                }
            }

            // Don't know
            return null;
        }

        /// <summary>
        /// Finds the server to browse. Null means this browseable cannot browse under the node,
        /// either because the node is foreign or because the server is not an A&amp;E server.
        /// </summary>
        [CanBeNull]
        private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
        {
            // Is it an AENodeBrowseNode node?
            {
                var decoratedNode = parentNode as IAENodeBrowseNode;
                if (decoratedNode != null)
                {
                    return decoratedNode.ServerDescriptor;
                }
            }

            // Is it the server node?
            {
                // For the server node, an element present means its categories are known. Then a
                // descriptor comes back only when the A&E family bit is set, so servers of other
                // families give no children here.
                var decoratedNode = parentNode as IServerBrowseNode;
                if (decoratedNode != null)
                {
                    // The server node itself - it has a server descriptor ..
                    var serverElement = decoratedNode.ServerElement;
                    // .. but only for OPC-A&E servers.
                    if (serverElement != null)
                    {
                        // Families is a bit set, so the test masks out the one flag. A server in
                        // several families still passes when it includes A&E.
                        if ((serverElement.ServerCategories.Families & ServerFamilies.OpcAlarmsAndEvents) != 0)
                            return new ServerDescriptor(serverElement);
                        return null;
                    }
                    // Non-browser server??
                    // Not sure it is a good idea to pass server element
                    return decoratedNode.ServerDescriptor;
                }
            }

            // Unsupported parent node
            return null;
        }

        /// <summary>
        /// A node without an element counts as having children. That covers the server node and
        /// also foreign nodes, and the public callers filter foreign nodes out separately.
        /// </summary>
        private static bool HasChildren([NotNull] object parentNode)
        {
            var nodeElement = GetParentNodeElement(parentNode);
            if (nodeElement == null)
            {
                // Server
                return true;
            }
            return nodeElement.HasChildren;
        }

        /// <summary>
        /// Obtains the branches associated with the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node of the branches to be obtained.</param>
        /// <param name="nodeFilter">Browsable-specific argument that specifies how to filter the returned nodes.</param>
        /// <param name="branches">When the operation completes, contains a collection of objects that represent the branches.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            // Both out values are set to empty before any early return. Every exit after the null
            // check then leaves valid, non-null collections.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Out arguments
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            // Element-less parents pass this test, so the descriptor lookups that follow must
            // still reject nodes that are not ours.
            if (!HasChildren(parentNode))
                return;

            // Parent server
            var serverDescriptor = GetServerDescriptor(parentNode);
            if (serverDescriptor == null)
                return; // Not a server node

            var parentNodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (parentNodeDescriptor == null)
                return;

            // Branches are areas. The same call as BrowseLeaves is used here, and only the filter
            // kind differs.
            var browseParameters = GetBrowseParameters(nodeFilter, AEBrowseFilter.Areas);
            AENodeElementCollection nodeElementCollection;
            try
            {
                // Finally, do the browse
                nodeElementCollection = Client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            }
            catch (OpcException exception)
            {
                // An OPC failure becomes a single BrowseException that wraps the inner cause, and
                // branches stays empty. Any other exception type still propagates to the caller.
                exceptions = new List<Exception> {new BrowseException(Resource1.ProblemBrowsingOpcAEAreas, exception.InnerException)};
                return;
            }
            // Each element is passed both as the node element and as its descriptor. ToList runs
            // the projection now, so the result is a snapshot of this call.
            branches = nodeElementCollection.Select(nodeElement => new AENodeBrowseNode(serverDescriptor, nodeElement, nodeElement)).ToList();
        }

        /// <summary>
        /// Obtains the leaves associated with the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node of the leaves to be obtained.</param>
        /// <param name="nodeFilter">Browsable-specific argument that specifies how to filter the returned nodes.</param>
        /// <param name="leaves">When the operation completes, contains a collection of objects that represent the leaves.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            // The same sequence as BrowseBranches, but it asks for sources, which become leaves.
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Out arguments
            leaves = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();

            if (!HasChildren(parentNode))
                return;

            // Parent server
            var serverDescriptor = GetServerDescriptor(parentNode);
            if (serverDescriptor == null)
                return; // Not a server node

            var parentNodeDescriptor = GetParentNodeDescriptor(parentNode);
            if (parentNodeDescriptor == null)
                return;

            var browseParameters = GetBrowseParameters(nodeFilter, AEBrowseFilter.Sources);
            AENodeElementCollection nodeElementCollection;
            try
            {
                // Finally, do the browse
                nodeElementCollection = Client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            }
            catch (OpcException exception)
            {
                // A failure is reported through exceptions, with leaves left empty, and only
                // OpcException is caught.
                exceptions = new List<Exception> {new BrowseException(Resource1.ProblemBrowsingOpcAESources, exception.InnerException)};
                return;
            }
            leaves = nodeElementCollection.Select(nodeElement => new AENodeBrowseNode(serverDescriptor, nodeElement, nodeElement)).ToList();
        }

        /// <summary>
        /// Creates a node associated with this browseable.
        /// </summary>
        /// <param name="parentNode">Node where the new node will be created as a child.</param>
        /// <param name="type">Type of the new node.</param>
        /// <param name="name">Name of the new node.</param>
        /// <param name="node">When the method completes, contains the new node, or a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic) if the method did not succeed.</param>
        /// <param name="exception">When the method completes, contains the exception encountered while creating the new node, or a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic) if the method succeeded.</param>
        /// <remarks>This method always throws <see cref="ArgumentException"/>, as no node can be created by this browseable.</remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="type" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="name" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(name, nameof(name));
            // Both addable-type lists are empty, so a caller that checks them first never reaches
            // this point; any direct call throws after the argument checks.
            throw new ArgumentException(
                // Does not need localization - cannot happen
                string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "Node of type \"{0}\" cannot be created by this OPC-A&E node browseable.", type), nameof(type));
        }

        /// <summary>
        /// Obtains the types of branches that can be created by the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node where a branch would be created.</param>
        /// <param name="onlyUserAddable">Pass <see langword="true"/> if only types that can be added by end-user should be returned.</param>
        /// <returns>Collection of <see cref="Type"/> objects that present the branch types.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Obtains the types of leaves that can be created by the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node where a leaf would be created.</param>
        /// <param name="onlyUserAddable">Pass <see langword="true" /> if only types that can be added by end-user should be returned.</param>
        /// <returns>Collection of <see cref="Type"/> objects that present the leaf types.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Checks whether the specified node has any children.
        /// </summary>
        /// <param name="parentNode">Parent node that gets checked.</param>
        /// <param name="parentHasBranches">When the method completes, specifies whether the specified parent node has any branches.</param>
        /// <param name="parentHasLeaves">When the method completes, specifies whether the specified parent node has any leaves.</param>
        /// <param name="exceptions">When the operation completes, contains a collection of exceptions associated with the operation.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Foreign nodes report no children, even though the private HasChildren treats an
            // element-less node as having some.
            var isOurNode = (parentNode is IAENodeBrowseNode) || (parentNode is IServerBrowseNode);

            // Branches and leaves get the same answer because an element only says whether it has
            // children, not which kind.
            parentHasBranches = isOurNode && HasChildren(parentNode);
            parentHasLeaves = isOurNode && HasChildren(parentNode);
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Causes the node to discard any cached data.
        /// </summary>
        /// <param name="parentNode">Parent node where cache should be invalidated.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void InvalidateCache(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
        }

        /// <summary>
        /// Determines whether the specified node should be treated as a branch.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose type is being checked.</param>
        /// <returns><see langword="true"/> if the node is a branch; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsBranch(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Is it "my" node?
            {
                // Only the concrete AENodeBrowseNode is recognized here, while other methods
                // accept any IAENodeBrowseNode.
                var aeNodeBrowseNode = node as AENodeBrowseNode;
                if (aeNodeBrowseNode != null)
                    return (aeNodeBrowseNode.NodeElement == null) || aeNodeBrowseNode.NodeElement.IsArea;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified node should be treated as a leaf.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose type is being checked.</param>
        /// <returns><see langword="true"/> if the node is a leaf; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsLeaf(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Is it "my" node?
            {
                var aeNodeBrowseNode = node as AENodeBrowseNode;
                if (aeNodeBrowseNode != null)
                    return (aeNodeBrowseNode.NodeElement == null) || aeNodeBrowseNode.NodeElement.IsSource;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified node is owned by this browseable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> may be located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose ownership is being determined.</param>
        /// <returns><see langword="true"/> if the node can be processed by this browseable; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsMyNode(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Any of these calls will not throw, as node is not null - no need to pre-check
            return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
        }

        /// <summary>
        /// Determines whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Node whose selectability is being determined.</param>
        /// <returns><see langword="true" /> if the node is selectable; <see langword="false" /> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool IsSelectable(object parentNode, object node)
        {   // Ignoring parentNode
            Always.RequiresNotNull(node, nameof(node));

            // Every AENodeBrowseNode is selectable, areas as well as sources.
            return node is AENodeBrowseNode;
        }

        /// <summary>
        /// Determines whether the specified nodes represent the same node.
        /// </summary>
        /// <param name="parentNode">Parent node where the nodes to compare are (allegedly) located. This argument can help resolve relative nature of the nodes, if applicable.</param>
        /// <param name="nodeA">First node to compare.</param>
        /// <param name="nodeB">Second node to compare.</param>
        /// <returns><see langword="true"/> if nodes <paramref name="nodeA"/> and <paramref name="nodeB"/> represent the same node; <see langword="false"/> otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="nodeA" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="nodeB" /> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {   // Ignoring parentNode
            Always.RequiresNotNull(nodeA, nameof(nodeA));
            Always.RequiresNotNull(nodeB, nameof(nodeB));

            var aeNodeBrowseNodeA = nodeA as AENodeBrowseNode;
            var aeNodeBrowseNodeB = nodeB as AENodeBrowseNode;
            // Only the node descriptors are compared. The server descriptor is not part of the
            // match, so equal nodes on two servers match.
            return ((aeNodeBrowseNodeA != null) && (aeNodeBrowseNodeB != null) && (aeNodeBrowseNodeA.NodeDescriptor.Match(aeNodeBrowseNodeB.NodeDescriptor)));
        }

        /// <summary>
        /// Performs additional processing when a new node is added to the browseable.
        /// </summary>
        /// <param name="parentNode">Parent node where the <paramref name="node"/> is located. This argument can help resolve relative nature of the node, if applicable.</param>
        /// <param name="node">Newly added node to process.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><paramref name="node"/> is a <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).</para>
        /// </exception>
        public void NodeAdded(object parentNode, object node)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(node, nameof(node));
        }

        [UsedImplicitly]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "System.Diagnostics.Debug.Assert* family of methods is OK with literals.")]
        private void ObjectInvariant()
        {
        }
    }
}
