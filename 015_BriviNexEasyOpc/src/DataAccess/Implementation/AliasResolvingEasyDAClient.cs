/*
 * Wraps another DA client and resolves aliases in server and node descriptors through an alias
 * provider before calls are passed on. The two DoesTransform flags opt in to the descriptor
 * transformations of the delegating base. The WillTransform methods report whether a descriptor
 * involves any alias, and the Transform methods do the resolution, handing a failed result
 * straight back. The provider's AliasesChanged event is subscribed in the constructor.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
internal class AliasResolvingEasyDAClient : DelegatingEasyDAClient
{

[NotNull]
private readonly IAliasProvider _aliasProvider;

public AliasResolvingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] IAliasProvider aliasProvider)
    : base(innerClient.CheckPassThroughNonNull(nameof(innerClient)))
{
    _aliasProvider = aliasProvider;
    _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
}

protected override bool DoesTransformNodeDescriptor => true;

protected override bool DoesTransformServerDescriptor => true;

protected override ValueResult<DANodeDescriptor> TransformNodeDescriptor(
    ServerDescriptor serverDescriptor,
    DANodeDescriptor nodeDescriptor, string operationName)
{
    // The node itself is resolved first, and a failure here is returned as is, so nothing below
    // runs.
    ValueResult<DANodeDescriptor> result = _aliasProvider.ResolveAliasableObject(nodeDescriptor);
    if (!result.Succeeded)
        return result;
    DANodeDescriptor resultNodeDescriptor = result.Value;
    // A browse path starting node is resolved by this same method recursively, so aliases are
    // resolved down the whole chain of starting nodes.
    DANodeDescriptor browsePathStartingNodeDescriptor = resultNodeDescriptor.BrowsePathStartingNodeDescriptor;
    if (!(browsePathStartingNodeDescriptor is null))
    {
        result = TransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor, operationName);
        if (!result.Succeeded)
            return result;
        DANodeDescriptor transformedBrowsePathStartingNodeDescriptor = result.Value;
        // When the provider handed back the caller's own instance, a copy is made before the
        // starting node is replaced, so the caller's descriptor is left unchanged.
        if (ReferenceEquals(resultNodeDescriptor, nodeDescriptor))
            resultNodeDescriptor = new DANodeDescriptor(resultNodeDescriptor);
        resultNodeDescriptor.BrowsePathStartingNodeDescriptor = transformedBrowsePathStartingNodeDescriptor;
    }
    return ValueResult.Success(resultNodeDescriptor);
}

protected override ValueResult<ServerDescriptor> TransformServerDescriptor(
    ServerDescriptor serverDescriptor)
{
    return _aliasProvider.ResolveAliasableObject(serverDescriptor);
}

protected override bool WillTransformNodeDescriptor(
    ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor,
    string operationName)
{
    // True when the node, or any starting node along its chain, is aliased. The walk stops at a
    // null starting node or at one equal to the node itself, which ends the recursion on a
    // self-reference.
    if (nodeDescriptor.IsAliased)
        return true;
    var browsePathStartingNodeDescriptor = nodeDescriptor.BrowsePathStartingNodeDescriptor;
    return !(browsePathStartingNodeDescriptor is null) && !(browsePathStartingNodeDescriptor == nodeDescriptor)
        && WillTransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor, operationName);
}

protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor)
    => serverDescriptor.IsAliased;

private void AliasProviderOnAliasesChanged([NotNull] object sender, [NotNull] AliasesChangedEventArgs e)
{
    foreach (AliasChangedNotification notification in e.AliasChangedNotifications)
    {
    }
}

}

}
