// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.Extensions;

#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;

#endregion

/// <summary>
/// Extension class containing additional methods to interface <see cref="IEasyUAClient"/>.
/// </summary>
[ComVisible(false)]
public static class IEasyUAClientExtension2
{
    /// <summary>
    /// Reads the Data Type of node specified by a node arguments class.
    /// </summary>
    /// <param name="client">Object to invoke the method on.</param>
    /// <param name="nodeArguments">Node arguments.</param>
    /// <returns>An <see cref="UANodeId"/> object.</returns>
    /// <remarks>Internal at version 1.x, as it appears to be an ambiguous match
    /// with the non-extension method that can receive <see cref="UANodeHandle"/> as well..</remarks>
    [NotNull, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static UANodeId ReadDataType([NotNull] this IEasyUAClient client,
        [NotNull] UANodeArguments nodeArguments)
    {
        // Both the client and the node arguments must be non-null, matching their [NotNull]
        // annotations.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        // The returned data type node id is declared non-null, so callers can use it without a
        // null check.
        ContractUtils.EnsuresNotNullResult<UANodeId>();

        return null;
    }

    /// <summary>
    /// Reads the Data Type of node specified by endpoint and node descriptors.
    /// </summary>
    /// <param name="client">Object to invoke the method on.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>An <see cref="UANodeId"/> object.</returns>
    /// <remarks>Internal at version 1.x, as it appears to be an ambiguous match
    /// with the non-extension method that can receive <see cref="UANodeHandle"/> as well.</remarks>
    [NotNull, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static UANodeId ReadDataType([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // This has the same rules as the arguments-based overload, but the endpoint and node come
        // as separate descriptors, and each must be non-null.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.EnsuresNotNullResult<UANodeId>();

        return null;
    }

    /// <summary>
    /// Starts at the the Objects folder, recursively browses all nodes by hierarchical
    /// references (child-parent relationships) and returns a collection of tree positions
    /// that include all browsed nodes, tracking their parents.
    /// </summary>
    /// <param name="client">The client to use.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <returns>The tree nodes discovered during the browse operation.</returns>
    [NotNull]
    public static IEnumerable<UATreePosition> TraverseNodeTree([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Only the endpoint is required here, because browsing always starts at the Objects folder
        // and no node descriptor is taken.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        // The sequence of tree positions is declared non-null, so under this contract a browse
        // that finds nothing is an empty sequence, not null.
        ContractUtils.EnsuresNotNullResult<IEnumerable<UATreePosition>>();

        return null;
    }

    /// <summary>
    /// Starts at the specified node, recursively browses all nodes by hierarchical
    /// references (child-parent relationships) and returns a collection of tree positions
    /// that include all browsed nodes, tracking their parents.
    /// </summary>
    /// <param name="client">The client to use.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>The tree nodes discovered during the browse operation.</returns>
    [NotNull]
    public static IEnumerable<UATreePosition> TraverseNodeTree([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // This adds an explicit starting node to the Objects-folder overload, and the node
        // descriptor must also be non-null.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.EnsuresNotNullResult<IEnumerable<UATreePosition>>();

        return null;
    }

    /// <summary>
    /// Starts at the specified node, recursively browses all nodes by hierarchical
    /// references (child-parent relationships) and returns a collection of tree positions
    /// that include all browsed nodes, tracking their parents.
    /// </summary>
    /// <param name="client">The client to use.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="browseParameters">Browse parameters.</param>
    /// <returns>The tree nodes discovered during the browse operation.</returns>
    [NotNull]
    public static IEnumerable<UATreePosition> TraverseNodeTree([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // Browse parameters cannot be left out by passing null, so callers must always supply a
        // parameters object.
        ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
        ContractUtils.EnsuresNotNullResult<IEnumerable<UATreePosition>>();

        return null;
    }

    /// <summary>
    /// Starts at the specified node, recursively browses all nodes by hierarchical references
    /// (child-parent relationships) and returns a collection of nodes that include all browsed nodes,
    /// that satisfy the specified predicate.
    /// </summary>
    [NotNull]
    public static IEnumerable<UATreePosition> TraverseNodeTree([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters, [NotNull] Predicate<UANodeElement> nodeElementPredicate)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
        // The predicate decides which node elements appear in the result and must be non-null. To
        // keep every element, pass a predicate that accepts them all rather than null.
        ContractUtils.RequiresNotNull(nodeElementPredicate, nameof(nodeElementPredicate));
        ContractUtils.EnsuresNotNullResult<IEnumerable<UATreePosition>>();

        return null;
    }

    /// <summary>
    /// Starts at the specified node, and recursively browses all nodes by hierarchical references
    /// (child-parent relationships) and returns a collection of nodes that include all browsed nodes.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures"), NotNull]
    public static IEnumerable<UATreePosition> TraverseNodeTree([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters,
        [NotNull] Func<IEnumerable<UANodeElement>, IEnumerable<UANodeElement>> nodeElementsTransformer)
    {
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
        // The transformer maps a sequence of node elements to another sequence, so it can filter,
        // reorder or replace them. An identity function, not null, expresses no change.
        ContractUtils.RequiresNotNull(nodeElementsTransformer, nameof(nodeElementsTransformer));
        ContractUtils.EnsuresNotNullResult<IEnumerable<UATreePosition>>();

        return null;
    }

    /// <summary>
    /// Returns the Type Definition of node specified by endpoint and node descriptors.
    /// </summary>
    /// <param name="client">Object to invoke the method on.</param>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>An <see cref="UANodeId"/> object.</returns>
    [NotNull]
    internal static UANodeId QueryTypeDefinition([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // The type definition query has the same preconditions as the descriptor-based
        // ReadDataType, with endpoint and node both non-null.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        // The returned type definition id is declared non-null, so callers need not check it.
        ContractUtils.EnsuresNotNullResult<UANodeId>();

        return null;
    }

    /// <summary>
    /// This browses for one node element under the given parameters. Because the result is declared
    /// non-null, a browse that matches no node has no null outcome to report.
    /// </summary>
    [NotNull]
    private static UANodeElement BrowseSingleNode([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        // Every input must be non-null, including the browse parameters, so there is no implicit
        // default for them.
        ContractUtils.RequiresNotNull(client, nameof(client));
        ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
        ContractUtils.EnsuresNotNullResult<UANodeElement>();

        return null;
    }
}
