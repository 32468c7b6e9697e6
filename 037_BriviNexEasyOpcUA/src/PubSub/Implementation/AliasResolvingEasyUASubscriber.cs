using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Comparers;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// Alias resolving PubSub subscriber
    /// </summary>
    internal class AliasResolvingEasyUASubscriber : DelegatingEasyUASubscriber
    {
        /// <summary>
        /// Alias provider.
        /// </summary>
        [NotNull]
        private readonly IAliasProvider _aliasProvider;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerSubscriber">Inner subscriber.</param>
        /// <param name="aliasProvider">Alias provider.</param>
        public AliasResolvingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber,
            [NotNull] IAliasProvider aliasProvider) :
            base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
        {
            // The handler is subscribed here and this class never removes it, so the provider
            // keeps this subscriber reachable for as long as the provider lives.
            _aliasProvider = aliasProvider;
            _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
        }

        /// <summary>
        /// Returns <c>true</c> when transformation of data point descriptors makes a difference.
        /// </summary>
        protected override bool DoesTransformDataSetSubscriptionDescriptor => true;

        /// <summary>
        /// Transforms a data set subscription descriptor, resolving the aliases.
        /// Must not throw.
        /// </summary>
        /// <param name="dataSetSubscriptionDescriptor">The data set subscription descriptor.</param>
        /// <returns>
        /// Result with the transformed descriptor.
        /// </returns>
        [SuppressMessage("ReSharper", "PossiblyImpureMethodCallOnReadonlyVariable")]
        protected override ValueResult<UADataSetSubscriptionDescriptor> TransformDataSetSubscriptionDescriptor(
            UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // First, the item itself.
            var itemDescriptorResult =
                _aliasProvider.ResolveAliasableObject(dataSetSubscriptionDescriptor);
            // A failed alias resolution is returned as a failed result instead of throwing,
            // because this method must not throw.
            if (!itemDescriptorResult.Succeeded)
                return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(itemDescriptorResult);
            // When the resolver returns the same instance, it is cloned so that assigning the
            // security key service template below never mutates the caller's descriptor.
            if (ReferenceEquals(itemDescriptorResult.Value, dataSetSubscriptionDescriptor))
            {
                // The following is a hack to break "out" of a read-only value:
                dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor.MemberwiseClone();
            }
            else
                dataSetSubscriptionDescriptor = itemDescriptorResult.Value;

            // Second, its communication parameters.
            var securityKeyServiceTemplateResult =
                _aliasProvider.ResolveAliasableObject(dataSetSubscriptionDescriptor.CommunicationParameters
                    .SecurityKeyServiceTemplate);
            if (!securityKeyServiceTemplateResult.Succeeded)
                return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(securityKeyServiceTemplateResult);
            // This writes into the clone or the resolved descriptor, never into the descriptor the
            // caller passed in.
            dataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServiceTemplate =
                securityKeyServiceTemplateResult.Value;

            return ValueResult.Success(dataSetSubscriptionDescriptor);
        }

        /// <summary>
        /// Returns <c>true</c> when the descriptor will be transformed.
        /// </summary>
        protected override bool WillTransformDataSetSubscriptionDescriptor(
            UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            // Must stay in step with TransformDataSetSubscriptionDescriptor: both the descriptor
            // and its security key service template are checked for aliases.
            return dataSetSubscriptionDescriptor.IsAliased ||
                   dataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServiceTemplate.IsAliased;
        }

        /// <summary>
        /// New alias registry was set.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void AliasProviderOnAliasesChanged([NotNull] object sender,
            [NotNull] AliasesChangedEventArgs e)
        {
            // The notifications are enumerated but nothing is done with them, so alias changes do
            // not affect descriptors that are already transformed.
            foreach (var notification in e.AliasChangedNotifications)
            {
            }
        }
    }
}
