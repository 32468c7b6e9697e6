using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

// ReSharper disable PartialTypeWithSinglePart
namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Represents the client that resolves properly identified aliases used in resources in the delegate's values.
    /// </summary>
    internal class AliasResolvingEasyUAClient : DelegatingEasyUAClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">A client that client delegates requests to.</param>
        /// <param name="aliasProvider">Alias provider.</param>
        public AliasResolvingEasyUAClient([NotNull] IEasyUAClient innerClient,
            [NotNull] IAliasProvider aliasProvider)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Subscribes strongly, so the alias provider keeps this client reachable while it
            // stays subscribed.
            _aliasProvider = aliasProvider;
            _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
        }

        /// <summary>
        /// Specifies whether when a client method is being called, its
        /// <see cref="EasyClient{T}.TransformEndpointDescriptor"/> is actually used.
        /// </summary>
        protected override bool DoesTransformEndpointDescriptor
        {
            // Always true; whether a given descriptor is actually resolved is decided by
            // WillTransformEndpointDescriptor.
            get { return true; }
        }

        /// <summary>
        /// Specifies whether when a client method is being called, its
        /// <see cref="EasyClient{T}.TransformNodeDescriptor"/> is actually used.
        /// </summary>
        protected override bool DoesTransformNodeDescriptor
        {
            get { return true; }
        }

        /// <summary>
        /// Transforms the endpoint descriptor.
        /// </summary>
        protected override ValueResult<UAEndpointDescriptor> TransformEndpointDescriptor(
            UAEndpointDescriptor endpointDescriptor)
        {
            return _aliasProvider.ResolveAliasableObject(endpointDescriptor);
        }

        /// <summary>
        /// Transforms the node descriptor.
        /// </summary>
        protected override ValueResult<UANodeDescriptor> TransformNodeDescriptor(
            UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            ValueResult<UANodeDescriptor> result;
            // Resolves the aliases in the descriptor itself first. The result may be the same
            // instance when nothing changed, which the reference check below depends on.
            result = _aliasProvider.ResolveAliasableObject(nodeDescriptor);
            if (!result.Succeeded)
                return result;
            UANodeDescriptor transformedNodeDescriptor = result.Value;

            // A browse path can start from another node descriptor, which may itself hold aliases.
            UANodeDescriptor startingNodeDescriptor = transformedNodeDescriptor.BrowsePath.StartingNodeDescriptor;
            if (startingNodeDescriptor is not null)
            {
                // Recursion resolves the whole chain of starting nodes. A failure at any level
                // ends the transform with that failure.
                result = TransformNodeDescriptor(endpointDescriptor, startingNodeDescriptor);
                if (!result.Succeeded)
                    return result;
                UANodeDescriptor transformedStartingNodeDescriptor = result.Value;

                // Attention! We may need to clone the structure graph, as we are about to modify it
                if (ReferenceEquals(transformedNodeDescriptor, nodeDescriptor))
                    transformedNodeDescriptor = new UANodeDescriptor(transformedNodeDescriptor);
                transformedNodeDescriptor.BrowsePath.StartingNodeDescriptor = transformedStartingNodeDescriptor;
            }

            return ValueResult.Success(transformedNodeDescriptor);
        }

        /// <summary>
        /// Specifies whether a search of resource aliases in the endpoint descriptor is desirable.
        /// </summary>
        protected override bool WillTransformEndpointDescriptor(UAEndpointDescriptor endpointDescriptor)
        {
            // Only aliased endpoint descriptors go through resolution; others are used as they
            // are.
            return endpointDescriptor.IsAliased;
        }

        /// <summary>
        /// Specifies whether a search of resource aliases in the node descriptor is desirable.
        /// </summary>
        protected override bool WillTransformNodeDescriptor(UANodeDescriptor nodeDescriptor)
        {
            // Mirrors TransformNodeDescriptor: true if this node or any starting node down the
            // browse-path chain is aliased.
            if (nodeDescriptor.IsAliased)
                return true;

            UANodeDescriptor startingNodeDescriptor = nodeDescriptor.BrowsePath.StartingNodeDescriptor;
            return startingNodeDescriptor is not null && WillTransformNodeDescriptor(startingNodeDescriptor);
        }

        #region Non-public Methods and Properties

        /// <summary>
        /// Alias provider.
        /// </summary>
        [NotNull]
        private readonly IAliasProvider _aliasProvider;

        /// <summary>
        /// Reacts to the AliasesChanged event.
        /// </summary>
        private void AliasProviderOnAliasesChanged([NotNull] object sender,
            [NotNull] AliasesChangedEventArgs e)
        {
            foreach (AliasChangedNotification notification in e.AliasChangedNotifications)
            {
            }
        }
        #endregion
    }
}
