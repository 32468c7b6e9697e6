using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
/// <summary>
/// OPC-A&amp;E node browseable.
/// </summary>
/// <completionlist cref="AENodeBrowseable"/>
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class AENodeBrowseable : IBrowseable
{
    /// <summary>
    /// OPC-A&amp;E node browseable constructor.
    /// </summary>
    /// <param name="client">
    ///   Client object to use for actual communication with OPC server. Must not be <c>null</c>.
    /// </param>
    /// <remarks>
    ///   The <see cref="EasyAEClient"/> is a convenient object that contains all necessary functionality.
    /// </remarks>
    public AENodeBrowseable([NotNull] IEasyAEClient client)
    {
        // Rejecting null here backs the object invariant, so every browse call can use Client
        // without a null check.
        ContractUtils.RequiresNotNull(client, nameof(client));

        Client = client;
    }

    /// <summary>
    /// Gets the OPC-A&amp;E client.
    /// </summary>
    [NotNull]
    public IEasyAEClient Client { get; private set; }

    /// <summary>
    /// Creates <see cref="AEBrowseParameters"/> object out of a node filter object.
    /// </summary>
    [NotNull]
    private static AEBrowseParameters GetBrowseParameters([CanBeNull] object nodeFilter,
        AEBrowseFilter browseFilter)
    {
        ContractUtils.EnsuresNotNullResult<AEBrowseParameters>();

        // Any filter that is not an AENodeBrowseFilter, including null, is ignored and only the
        // branch-or-leaf filter is applied; the vendor filter is then left at its default.
        var nodeBrowseFilter = nodeFilter as AENodeBrowseFilter;
        if (nodeBrowseFilter == null)
            return new AEBrowseParameters {BrowseFilter = browseFilter};

        return new AEBrowseParameters
        {
            BrowseFilter = browseFilter,
            VendorFilter = nodeBrowseFilter.VendorFilter,
        };
    }

    /// <summary>
    /// Given a parent node, get a node descriptor that represents the parent node.
    /// </summary>
    [CanBeNull]
    private static AENodeDescriptor GetParentNodeDescriptor([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        // A server node stands for the root of the area tree, so the root descriptor is
        // returned to mean "browse from the root".
        var serverBrowseNode = parentNode as ServerBrowseNode;
        if (serverBrowseNode != null)
            return AENodeDescriptor.Root;

        var nodeBrowseNode = parentNode as AENodeBrowseNode;
        if (nodeBrowseNode != null)
            return nodeBrowseNode.NodeDescriptor;

        // Null here means the parent is of an unknown type; BrowseBranches and BrowseLeaves both
        // stop at this null check.
        return null;
    }

    /// <summary>
    /// Given a parent node, get a node element that represents the parent node.
    /// </summary>
    [CanBeNull]
    private static AENodeElement GetParentNodeElement([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        // As with the descriptor, a server node maps to a default (null) element for the root.
        var serverBrowseNode = parentNode as ServerBrowseNode;
        if (serverBrowseNode != null)
            return default(AENodeElement);

        var nodeBrowseNode = parentNode as AENodeBrowseNode;
        if (nodeBrowseNode != null)
            return nodeBrowseNode.NodeElement;

        return null;
    }

    /// <summary>
    /// Given a parent node, get a server descriptor that represents the server.
    /// </summary>
    [CanBeNull]
    private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        var browseNode = parentNode as ServerBrowseNode;
        if (browseNode != null)
            return browseNode.ServerDescriptor;

        var nodeBrowseNode = parentNode as AENodeBrowseNode;
        if (nodeBrowseNode != null)
            return nodeBrowseNode.ServerDescriptor;

        return null;
    }

    /// <summary>
    /// Determines whether a node has branch children.
    /// </summary>
    /// <param name="parentNode">
    ///   The association of parent. Must not be <c>null</c>.
    /// </param>
    /// <returns>
    ///   Boolean value indicating whether a node has branch children.
    /// </returns>
    private static bool HasChildren([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        bool parentIsSource;

        // Server nodes and other non-A&E nodes fall through to "not a source", so they are treated
        // as able to hold children.
        var browseNode = parentNode as IAENodeBrowseNode;
        if (browseNode == null)
        {
            parentIsSource = false;
        }
        else
        {
            var parentNodeElement = browseNode.NodeElement;
            // A node built without element information is treated as an area, which matches the
            // default in IsBranch.
            if (parentNodeElement == null) // no information; assume that node is area
                parentIsSource = false;
            else
                parentIsSource = parentNodeElement.IsSource;
        }

        // Only sources are leaves of the area tree; areas and the server root may hold both
        // sub-areas and sources.
        return !parentIsSource;
    }

    #region IBrowseable Members

    public void BrowseBranches(object parentNode, object nodeFilter,
        out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        // Sources have no areas or sources below them, so no server call is made for them.
        if (!HasChildren(parentNode))
            return;

        var serverDescriptor = GetServerDescriptor(parentNode);
        if (serverDescriptor == null)
            return;

        var parentAENodeDescriptor = GetParentNodeDescriptor(parentNode);
        // The descriptor is null only for a parent of an unknown type, so the browse returns
        // nothing here.
        if (parentAENodeDescriptor == null)
            return;

        // Branches are areas only; BrowseLeaves asks the same parent for sources only.
        var aeBrowseParameters = GetBrowseParameters(nodeFilter, AEBrowseFilter.Areas);
        AENodeElementCollection nodeElements;
        try
        {
            nodeElements = Client.BrowseNodes(serverDescriptor, parentAENodeDescriptor, aeBrowseParameters);
        }
        catch (OperationModel.OpcException ex)
        {
            // A server failure is reported through the exceptions output rather than thrown, and
            // branches stays empty.
            exceptions = new List<Exception>
            {
                new BrowseException(Resource1.ProblemBrowsingOpcAEAreas, ex),
            };
            return;
        }

        // ToList runs the projection once, so later enumeration by the caller does not rebuild the
        // nodes.
        branches = nodeElements
            .Select(nodeElement => new AENodeBrowseNode(serverDescriptor, (AENodeDescriptor)nodeElement, nodeElement))
            .ToList();
    }

    public void BrowseLeaves(object parentNode, object nodeFilter,
        out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        // Sources have no children, so leaves are not requested for a source parent either.
        if (!HasChildren(parentNode))
            return;

        var serverDescriptor = GetServerDescriptor(parentNode);
        if (serverDescriptor == null)
            return;

        var parentAENodeDescriptor = GetParentNodeDescriptor(parentNode);
        if (parentAENodeDescriptor == null)
            return;

        // Leaves are sources only, so areas never appear twice among branches and leaves.
        var aeBrowseParameters = GetBrowseParameters(nodeFilter, AEBrowseFilter.Sources);
        AENodeElementCollection nodeElements;
        try
        {
            nodeElements = Client.BrowseNodes(serverDescriptor, parentAENodeDescriptor, aeBrowseParameters);
        }
        catch (OperationModel.OpcException ex)
        {
            exceptions = new List<Exception>
            {
                new BrowseException(Resource1.ProblemBrowsingOpcAESources, ex),
            };
            return;
        }

        leaves = nodeElements
            .Select(nodeElement => new AENodeBrowseNode(serverDescriptor, (AENodeDescriptor)nodeElement, nodeElement))
            .ToList();
    }

    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        // No node types can be added here, so any create request fails with this exception instead
        // of filling the out parameters.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-A&E node browseable.", type), nameof(type));
    }

    public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
    {
        return Enumerable.Empty<Type>();
    }

    public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
    {
        return Enumerable.Empty<Type>();
    }

    public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
        out IEnumerable<Exception> exceptions)
    {
        // Assumption: no exceptions are generated by this approach
        parentHasBranches = HasChildren(parentNode);
        // Leaves are reported as possible without asking the server; an empty leaf browse
        // afterwards is still valid.
        parentHasLeaves = true;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void InvalidateCache(object parentNode)
    {
    }

    public bool IsBranch(object parentNode, object node)
    {
        // A node with no element is counted as a branch, so an unknown node can still be expanded.
        var browseNode = node as AENodeBrowseNode;
        return
            (browseNode != null) &&
                ((browseNode.NodeElement == null) || browseNode.NodeElement.IsArea) // default is area
            ;
    }

    public bool IsLeaf(object parentNode, object node)
    {
        // A node is a leaf only when its element says it is a source; a node without an element is
        // never a leaf.
        var browseNode = node as AENodeBrowseNode;
        return
            (browseNode != null) &&
                ((browseNode.NodeElement != null) && browseNode.NodeElement.IsSource)
            ;
    }

    public bool IsSelectable(object parentNode, object node)
    {
        return node is AENodeBrowseNode;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        // Matching is by node descriptor only, so the same node from different servers or with
        // different elements counts as a match.
        var browseNodeA = nodeA as AENodeBrowseNode;
        var browseNodeB = nodeB as AENodeBrowseNode;
        return
            (browseNodeA != null) && (browseNodeB != null) &&
                browseNodeA.NodeDescriptor.Match(browseNodeB.NodeDescriptor)
            ;
    }

    #endregion

    /// <summary>
    /// The object invariant method.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(Client != null);
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
