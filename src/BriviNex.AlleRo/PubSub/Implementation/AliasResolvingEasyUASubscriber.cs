/*
 * Wraps another subscriber and, before a dataset subscription descriptor goes on, replaces alias
 * references with their resolved values. WillTransformDataSetSubscriptionDescriptor reports
 * whether a descriptor needs this, and TransformDataSetSubscriptionDescriptor resolves the whole
 * descriptor first and then the nested security key service template that whole-object resolution
 * leaves untouched. A failure at either step yields a failed result rather than a partly resolved
 * descriptor.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Pub/sub subscriber that resolves aliased property values.
/// </summary>
internal class AliasResolvingEasyUASubscriber : DelegatingEasyUASubscriber
{
    [NotNull]
    private readonly IAliasProvider _aliasProvider;

    public AliasResolvingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber,
        [NotNull] IAliasProvider aliasProvider)
        : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
    {
        _aliasProvider = aliasProvider;
        _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
    }

    /// <inheritdoc />
    protected override bool DoesTransformDataSetSubscriptionDescriptor => true;

    /// <inheritdoc />
    protected override ValueResult<UADataSetSubscriptionDescriptor> TransformDataSetSubscriptionDescriptor(
        UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
    {
        // First, resolve for the whole object
        var subscriberDescriptorResult = _aliasProvider.ResolveAliasableObject(dataSetSubscriptionDescriptor);
        if (!subscriberDescriptorResult.Succeeded)
            return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(subscriberDescriptorResult);
        // When the provider hands back the same instance, the copy from MemberwiseClone is used
        // instead, so the descriptor modified below is not the reference that was passed in.
        dataSetSubscriptionDescriptor = ReferenceEquals(subscriberDescriptorResult.Value, dataSetSubscriptionDescriptor)
            ? dataSetSubscriptionDescriptor.MemberwiseClone()
            : subscriberDescriptorResult.Value;

        // Second, resolve for property(ies) that cannot be resolved automatically,
        // in this case the "Security key service" property.
        var securityKeyServiceResult =
            _aliasProvider.ResolveAliasableObject(dataSetSubscriptionDescriptor.CommunicationParameters
                .SecurityKeyServiceTemplate);
        // A failure here discards the descriptor already resolved in the first step.
        if (!securityKeyServiceResult.Succeeded)
            return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(securityKeyServiceResult);
        dataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServiceTemplate =
            securityKeyServiceResult.Value;

        return ValueResult.Success(dataSetSubscriptionDescriptor);
    }

    /// <inheritdoc />
    protected override bool WillTransformDataSetSubscriptionDescriptor(
        UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
    {
        // Either level being aliased is enough; for example, a plain descriptor whose template
        // alone is aliased still returns true.
        return dataSetSubscriptionDescriptor.IsAliased ||
               dataSetSubscriptionDescriptor.CommunicationParameters.SecurityKeyServiceTemplate.IsAliased
            ;
    }

    private void AliasProviderOnAliasesChanged([NotNull] object sender,
        [NotNull] AliasesChangedEventArgs eventArgs)
    {
        foreach (var aliases in eventArgs.AliasChangedNotifications)
        {
        }
    }
}
