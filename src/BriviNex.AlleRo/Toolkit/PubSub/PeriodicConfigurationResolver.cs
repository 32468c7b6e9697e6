/*
 * Serves as the base for periodic resolvers that turn batches of data set subscription descriptors
 * into per-descriptor results. The base class drives the periodic work and calls ResolveValues
 * with a batch, and the whole batch goes to one publisher configuration resolution provider. A
 * derived type supplies the PubSub configuration and can also supply a publisher endpoint
 * descriptor, and the provider receives both alongside the batch.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using System.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

internal abstract class PeriodicConfigurationResolver : PeriodicResolver<UADataSetSubscriptionDescriptor>
{
    #region Construction and Destruction

    protected PeriodicConfigurationResolver([NotNull] PeriodicResolverParameters periodicResolverParameters,
        [NotNull] ITiming timing,
        [NotNull] PublisherConfigurationResolutionProvider publisherConfigurationResolutionProvider) : base(
        Check.PassThroughNonNull(periodicResolverParameters, nameof(periodicResolverParameters)),
        Check.PassThroughNonNull(timing, nameof(timing)))
    {
        _publisherConfigurationResolutionProvider = publisherConfigurationResolutionProvider;
    }

    #endregion

    #region Implementation of abstract members of PeriodicResolver

    /// <summary>
    /// Resolves a (supposedly large) list of data set subscription descriptors, using specified resolver parameters.
    /// </summary>
    [ThrowsNothing]
    protected sealed override ValueResult<ValueResult<UADataSetSubscriptionDescriptor>>[] ResolveValues(IReadOnlyList<UADataSetSubscriptionDescriptor> valueList)
    {
        // GetPubSubConfiguration is passed as a method group, so the provider receives a delegate
        // and obtains the configuration itself, rather than this method reading it first.
        return _publisherConfigurationResolutionProvider.ResolveDataSetSubscriptionDescriptors(valueList, GetPubSubConfiguration, PublisherEndpointDescriptor);
    }

    #endregion

    #region Protected Abstract Members

    /// <summary>
    /// Gets the OPC UA PubSub configuration to use in the resolution.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected abstract IUAReadOnlyPubSubConfiguration GetPubSubConfiguration();

    /// <summary>
    /// Null by default; derived types override it to pass an endpoint to the provider.
    /// </summary>
    [CanBeNull]
    protected virtual UAEndpointDescriptor PublisherEndpointDescriptor => null;
    #endregion

    #region Private Fields
    [NotNull]
    private readonly PublisherConfigurationResolutionProvider _publisherConfigurationResolutionProvider;
    #endregion
}
