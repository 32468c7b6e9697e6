/*
 * Wraps another AE client so that server and node descriptors are resolved through an alias
 * provider before use. Flag properties declare that both descriptor kinds are transformed. The
 * WillTransform overrides report whether a given descriptor needs resolving. The Transform
 * overrides perform the resolution. A failed resolution is returned as the result in place of a
 * descriptor. Node descriptors are resolved recursively along their chain of browse-path starting
 * nodes.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

/// <summary>
/// An EasyAEClient that resolves aliases using the underlying <see cref="IAliasProvider"/>.
/// </summary>
internal class AliasResolvingEasyAEClient : DelegatingEasyAEClient
{
    /// <summary>
    /// A referenced <see cref="IAliasProvider"/> instance.
    /// </summary>
    [NotNull] private readonly IAliasProvider _aliasProvider;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">An inner EasyAEClient instance.</param>
    /// <param name="aliasProvider">An alias provider.</param>
    public AliasResolvingEasyAEClient([NotNull] IEasyAEClient innerClient, [NotNull] IAliasProvider aliasProvider)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient))) {
        _aliasProvider = aliasProvider;
        _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
    }

    /// <inheritdoc />
    protected override bool DoesTransformNodeDescriptor => true;

    /// <inheritdoc />
    protected override bool DoesTransformServerDescriptor => true;

    /// <inheritdoc />
    protected override ValueResult<AENodeDescriptor> TransformNodeDescriptor(ServerDescriptor serverDescriptor, AENodeDescriptor nodeDescriptor) {
        // The node itself is resolved first, and a provider failure is returned unchanged so the
        // caller sees the provider's error.
        var result = _aliasProvider.ResolveAliasableObject(nodeDescriptor);
        if (!result.Succeeded) {
            return result;
        }
        var resolvedNodeDescriptor = result.Value;

        var browsePathStartingNodeDescriptor = resolvedNodeDescriptor.BrowsePathStartingNodeDescriptor;
        if (browsePathStartingNodeDescriptor is not null) {
            // The starting node goes through this same method, so a chain of starting nodes is
            // resolved to any depth, and a failure anywhere in the chain fails the whole call.
            result = TransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor);
            if (!result.Succeeded) {
                return result;
            }
            var resolvedStartingNodeDescriptor = result.Value;
            // If the provider returned the caller's own instance, a new descriptor is built from
            // it before the starting node is replaced, so the caller's object is not modified.
            if (ReferenceEquals(resolvedNodeDescriptor, nodeDescriptor)) {
                resolvedNodeDescriptor = new AENodeDescriptor(resolvedNodeDescriptor);
            }
            resolvedNodeDescriptor.BrowsePathStartingNodeDescriptor = resolvedStartingNodeDescriptor;
        }
        return ValueResult.Success(resolvedNodeDescriptor);
    }

    /// <inheritdoc />
    protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor) {
        // A single provider call; no nested descriptor is followed here, unlike for nodes.
        return _aliasProvider.ResolveAliasableObject(serverDescriptor);
    }

    /// <inheritdoc />
    protected override bool WillTransformNodeDescriptor(ServerDescriptor serverDescriptor,
        AENodeDescriptor nodeDescriptor) {
        // Mirrors the recursion in TransformNodeDescriptor: a node needs resolving if it or any
        // descriptor along its starting-node chain is aliased, e.g. an unaliased node whose
        // starting node is aliased yields true.
        if (nodeDescriptor.IsAliased) {
            return true;
        }
        var browsePathStartingNodeDescriptor = nodeDescriptor.BrowsePathStartingNodeDescriptor;
        return browsePathStartingNodeDescriptor is not null
            && WillTransformNodeDescriptor(serverDescriptor, browsePathStartingNodeDescriptor);
    }

    /// <inheritdoc />
    protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor) {
        return serverDescriptor.IsAliased;
    }

    private void AliasProviderOnAliasesChanged([NotNull] object sender, [NotNull] AliasesChangedEventArgs e) {
        foreach (var aliasChange in e.AliasChangedNotifications) {
        }
    }
}
