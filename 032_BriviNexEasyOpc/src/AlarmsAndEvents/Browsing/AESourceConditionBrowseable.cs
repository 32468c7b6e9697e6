/*
 * Lists the conditions of an OPC-A&E source as leaf nodes for a generic browser, and never
 * produces branches. The parent must be an AENodeBrowseNode or an AEConditionBrowseNode.
 * BrowseLeaves takes the server descriptor and node descriptor from that parent, asks
 * Client.QuerySourceConditions for the conditions, and wraps each result in an
 * AEConditionBrowseNode. OpcException failures from the client come back as a single
 * BrowseException in the exceptions output rather than being thrown. The client is set once in the
 * constructor and is shared by every browse call.
 */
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
/// OPC-A&amp;E source condition browseable.
/// </summary>
/// <completionlist cref="AESourceConditionBrowseable"/>
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class AESourceConditionBrowseable : IBrowseable
{
    /// <summary>
    /// OPC-A&amp;E source condition browseable constructor.
    /// </summary>
    /// <param name="client">
    ///   Client object to use for actual communication with OPC server. Must not be <c>null</c>.
    /// </param>
    /// <remarks>
    ///   The <see cref="EasyAEClient"/> is a convenient object that contains all necessary functionality.
    /// </remarks>
    public AESourceConditionBrowseable([NotNull] IEasyAEClient client)
    {
        // A null client is rejected here, which keeps the object invariant that Client is
        // non-null.
        ContractUtils.RequiresNotNull(client, nameof(client));

        Client = client;
    }

    /// <summary>
    /// Gets the OPC-A&amp;E client.
    /// </summary>
    [NotNull]
    public IEasyAEClient Client { get; private set; }

    /// <summary>
    /// Given a parent node, get a server descriptor that represents the server.
    /// </summary>
    [CanBeNull]
    private static ServerDescriptor GetServerDescriptor([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        // Both accepted parent kinds carry a server descriptor. Any other parent type gives null,
        // and BrowseLeaves then returns no leaves and no exception.
        var nodeBrowseNode = parentNode as AENodeBrowseNode;
        if (nodeBrowseNode != null)
            return nodeBrowseNode.ServerDescriptor;

        var conditionBrowseNode = parentNode as AEConditionBrowseNode;
        if (conditionBrowseNode != null)
            return conditionBrowseNode.ServerDescriptor;

        return null;
    }

    /// <summary>
    /// Given a parent node, get a node descriptor that represents the node.
    /// </summary>
    [CanBeNull]
    private static AENodeDescriptor GetNodeDescriptor([NotNull] object parentNode)
    {
        ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

        // This accepts the same two parent types, in the same order, as GetServerDescriptor, so
        // for those types both lookups come from the same node.
        var nodeBrowseNode = parentNode as AENodeBrowseNode;
        if (nodeBrowseNode != null)
            return nodeBrowseNode.NodeDescriptor;

        var conditionBrowseNode = parentNode as AEConditionBrowseNode;
        if (conditionBrowseNode != null)
            return conditionBrowseNode.NodeDescriptor;

        return null;
    }

    #region IBrowseable Members

    public void BrowseBranches(object parentNode, object nodeFilter,
        out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
    {
        // Conditions are only ever leaves of a source here, so branch browsing always yields empty
        // sequences.
        branches = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();
    }

    public void BrowseLeaves(object parentNode, object nodeFilter,
        out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
    {
        // The empty defaults stand as the result for every early return below, so an unsupported
        // parent yields nothing rather than an error.
        leaves = Enumerable.Empty<object>();
        exceptions = Enumerable.Empty<Exception>();

        // parentNode goes straight into a lookup that requires it to be non-null.
        var serverDescriptor = GetServerDescriptor(parentNode);
        if (serverDescriptor == null)
            return;

        var nodeDescriptor = GetNodeDescriptor(parentNode);
        if (nodeDescriptor == null)
            return;

        // Only OpcException is caught. Other exceptions from the client propagate to the caller,
        // and leaves keeps its empty default.
        try
        {
            AEConditionElementCollection conditionElements =
                Client.QuerySourceConditions(serverDescriptor, nodeDescriptor);
            // All condition nodes share the parent's server descriptor and node descriptor and
            // differ only in their condition element. ToList builds them now, so the caller gets a
            // fixed list.
            leaves = conditionElements
                .Select(conditionElement => new AEConditionBrowseNode(serverDescriptor, nodeDescriptor, conditionElement))
                .ToList();
        }
        catch (OperationModel.OpcException ex)
        {
            // A failed query is reported as one wrapped exception.
            exceptions = new List<Exception>
            {
                new BrowseException(Resource1.ProblemBrowsingOpcAESourceConditions, ex),
            };
        }
    }

    public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
    {
        // This always throws. Nothing can be created here, which agrees with both GetAddable
        // methods returning empty sequences.
        throw new ArgumentException(
            String.Format(CultureInfo.CurrentCulture, "Node of type '{0}' cannot be created by this OPC-A&E condition browseable.", type), nameof(type));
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
        // The answer is given without asking the server. Leaves are always reported as possible,
        // even for a source that turns out to have no conditions.
        parentHasBranches = false;
        parentHasLeaves = true;
        exceptions = Enumerable.Empty<Exception>();
    }

    public void InvalidateCache(object parentNode)
    {
    }

    public bool IsBranch(object parentNode, object node)
    {
        return false;
    }

    public bool IsLeaf(object parentNode, object node)
    {
        // Only condition browse nodes count as leaves or as selectable.
        return node is AEConditionBrowseNode;
    }

    public bool IsSelectable(object parentNode, object node)
    {
        return node is AEConditionBrowseNode;
    }

    public bool MatchNode(object parentNode, object nodeA, object nodeB)
    {
        // Matching compares only the Name, so two conditions with the same name under different
        // sources or servers match.
        var aeConditionBrowseNodeA = nodeA as AEConditionBrowseNode;
        var aeConditionBrowseNodeB = nodeB as AEConditionBrowseNode;
        return
            (aeConditionBrowseNodeA != null) &&
            (aeConditionBrowseNodeB != null) &&
            (aeConditionBrowseNodeA.Name == aeConditionBrowseNodeB.Name);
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
