using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Implements a resolver that periodically resolves the dataset subscription descriptors.
    /// </summary>
    internal abstract class PeriodicConfigurationResolver : PeriodicResolver<UADataSetSubscriptionDescriptor>
    {
        #region Private fields

        /// <summary>
        /// The sole collaborator that does the resolving; this class only supplies the
        /// configuration source and optional discovery endpoint to it.
        /// </summary>
        [NotNull] private readonly PublisherConfigurationResolutionProvider _publisherConfigurationResolutionProvider;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates new instance with specified parameters.
        /// </summary>
        /// <param name="periodicResolverParameters"></param>
        /// <param name="timing"></param>
        /// <param name="publisherConfigurationResolutionProvider"></param>
        protected PeriodicConfigurationResolver([NotNull] PeriodicResolverParameters periodicResolverParameters,
            [NotNull] ITiming timing, [NotNull] PublisherConfigurationResolutionProvider publisherConfigurationResolutionProvider)
            : base(Check.PassThroughNonNull(periodicResolverParameters, nameof(periodicResolverParameters)),
                Check.PassThroughNonNull(timing, nameof(timing)))
        {
            // The provider is stored without a null check, unlike the parameters passed to the
            // base constructor; a null here surfaces only when ResolveValues runs.
            _publisherConfigurationResolutionProvider = publisherConfigurationResolutionProvider;
        }

        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Implements getting the configuration.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [ThrowsNothing]
        protected abstract IUAReadOnlyPubSubConfiguration GetPubSubConfiguration();

        /// <summary>
        /// Endpoint descriptor of the discovery endpoint of the Publisher.
        /// </summary>
        [CanBeNull]
        protected virtual UAEndpointDescriptor PublisherEndpointDescriptor => null;

        #endregion

        #region Protected overridden methods

        /// <summary>
        /// Implements resolving the dataset subscription descriptors.
        /// </summary>
        /// <param name="valueList"></param>
        /// <returns></returns>
        [ThrowsNothing]
        protected sealed override ValueResult<ValueResult<UADataSetSubscriptionDescriptor>>[] ResolveValues(
            IReadOnlyList<UADataSetSubscriptionDescriptor> valueList)
        {
            // GetPubSubConfiguration is passed as a delegate, not called here, so the provider
            // decides when and whether to read the configuration during each resolution pass.
            // PublisherEndpointDescriptor is read once per pass; a null value (the default) means
            // no discovery endpoint of the Publisher is offered.
            return _publisherConfigurationResolutionProvider.ResolveDataSetSubscriptionDescriptors(
                    valueList, GetPubSubConfiguration, PublisherEndpointDescriptor);
        }

        #endregion
    }
}
