using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// An OPC-UA endpoint browse node browseable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class UAEndpointBrowseable : IBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointBrowseable" /> class.
        /// </summary>
        /// <param name="getClientFunction">
        /// A client function. See the <see cref="GetClientFunction" /> property.
        /// </param>
        public UAEndpointBrowseable([NotNull] Func<IEasyUAClient> getClientFunction)
        {
            // A null client function is rejected here, before the property is set, so the
            // invariant below holds from construction on.
            ContractUtils.RequiresNotNull(getClientFunction, "getClientFunction");

            GetClientFunction = getClientFunction;
        }

        /// <summary>
        /// Obtains a client that can be used.
        /// </summary>
        [NotNull]
        public Func<IEasyUAClient> GetClientFunction { get; private set; }

        /// <summary>Browses for all the branches of the parent node, given a filter.</summary>
        /// <param name="parentNode">The parent node for which the operation is to be performed.</param>
        /// <param name="nodeFilter">An object that filters the node.</param>
        /// <param name="branches">An enumerable of all the branches.</param>
        /// <param name="exceptions">List of exceptions.</param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Endpoint nodes have no children of their own, so there are never any branches. Both
            // outputs are empty sequences rather than null, so callers can enumerate them without
            // a null check.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>Browses for all the leaves of the parent node, given a filter.</summary>
        /// <param name="parentNode">The parent node for which the operation is to be performed.</param>
        /// <param name="nodeFilter">An object that filters the node.</param>
        /// <param name="leaves">An enumerable of all the leaves.</param>
        /// <param name="exceptions">List of exceptions.</param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // The node filter is not passed on, so it has no effect on which endpoint leaves are
            // produced.
            BrowseNodes(parentNode, out leaves, out exceptions);
        }

        /// <summary>
        /// Enumerates the types of branch nodes that can be created for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            // Our UI never offers to add branches.
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Enumerates the types of leaf nodes that can be created for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            // Only a host node can take new endpoint leaves. Any other parent, including an
            // endpoint node, gets an empty list of types.
            HostBrowseNode hostBrowseNode = parentNode as HostBrowseNode;
            if (hostBrowseNode != null)
                return new[] { typeof(UAEndpointBrowseNode) };
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Determines whether the specified parent node has any children.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="parentHasBranches">If set to <c>true</c>, parent has branches.</param>
        /// <param name="parentHasLeaves">If set to <c>true</c>, parent has leaves.</param>
        /// <param name="exceptions">An enumerable of exceptions.</param>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // This answers without browsing anything: branches are never reported and leaves are
            // always assumed, so whether leaves really exist is only known once BrowseLeaves runs.
            parentHasBranches = false;
            parentHasLeaves = true;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Invalidates the node's cache.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public void InvalidateCache(object parentNode)
        {
        }

        /// <summary>
        /// Determines whether the specified node is branch node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsBranch(object parentNode, object node)
        {
            // No node is ever a branch at this level. This keeps IsBranch consistent with
            // BrowseBranches, HasChildren and GetAddableBranchTypes.
            return false;
        }

        /// <summary>
        /// Determines whether the specified node is a leaf node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsLeaf(object parentNode, object node)
        {
            // Host nodes and any other non-endpoint objects are never leaves here.
            return node is UAEndpointBrowseNode;
        }

        /// <summary>
        /// Determines whether the specified node is selectable.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsSelectable(object parentNode, object node)
        {
            // Hosts and other non-endpoint nodes can never be selected.
            UAEndpointBrowseNode endpointBrowseNode = node as UAEndpointBrowseNode;
            if (endpointBrowseNode == null)
                return false;

            // An endpoint built from a descriptor alone carries no application element. It stays
            // selectable because there is nothing to check it against.
            UAApplicationElement applicationElement = endpointBrowseNode.ApplicationElement;
            if (applicationElement == null)
                return true;

            // A discovered application is selectable only when it reports itself as a valid
            // server.
            return applicationElement.IsValidServer;
        }

        /// <summary>
        /// Determines whether two nodes are a match.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="nodeA">The node A.</param>
        /// <param name="nodeB">The node B.</param>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // If either argument is not an endpoint node, the result is false, even when both
            // arguments are the same object.
            UAEndpointBrowseNode node1 = nodeA as UAEndpointBrowseNode;
            UAEndpointBrowseNode node2 = nodeB as UAEndpointBrowseNode;
            if ((node1 != null) && (node2 != null))
            {
                // The descriptor and the uniquifier must both agree, so a node made by Duplicate
                // never matches its source. The application element is not compared here.
                bool equal = node1.EndpointDescriptor == node2.EndpointDescriptor;
                equal &= BaseLib.Utilities.GuidUtilities.Match(node1.Uniquifier, node2.Uniquifier);
                return equal;
            }
            return false;
        }

        /// <summary>
        /// Code Contracts evaluates this invariant at public method exits when runtime contract
        /// checking is enabled.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            Contract.Invariant(GetClientFunction != null);
        }
    }
}
