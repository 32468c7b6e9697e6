using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Class for processing callbacks from SparkplugNet for payloads.
/// </summary>
internal class SparkplugApplicationPayloadCallbacks : SparkplugApplicationCallbacks, ISparkplugApplicationPayloadCallbacks
{
    /// <summary>
    /// Specifies the subscription arguments.
    /// </summary>
    [NotNull]
    private readonly EasySparkplugPayloadSubscriptionArguments _payloadSubscriptionArguments;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="basicConsumer">Specifies the basic consumer.</param>
    /// <param name="applicationProvider">Specifies the application provider.</param>
    /// <param name="payloadSubscriptionArguments">Specifies the subscription arguments.</param>
    public SparkplugApplicationPayloadCallbacks([NotNull] BasicEasySparkplugConsumer basicConsumer,
        [NotNull] ISparkplugApplicationProvider applicationProvider,
        [NotNull] EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments) :
        base(Check.PassThroughNonNull(basicConsumer, nameof(basicConsumer)),
            Check.PassThroughNonNull(applicationProvider, nameof(applicationProvider)))
    {
        // Not null-checked here, unlike the base arguments; notifications built later will carry
        // whatever reference is passed.
        _payloadSubscriptionArguments = payloadSubscriptionArguments;
    }

    /// <summary>
    /// Called when a metric of a component (node or device) becomes available.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="payload">Specifies the payload.</param>
    /// <param name="isSynthesized">Specifies whether the payload was synthesized.</param>
    public void OnBirth(SparkplugComponentTypes componentType,
        string groupId, string edgeNodeId, string deviceId, SparkplugPayload payload, bool isSynthesized)
    {
        // Do not publish empty payload
        if (payload.MetadataDictionary.Count == 0 && payload.MetricDataDictionary.Count == 0)
            return;

        // Reached only when the payload has metadata or metric data; an empty BIRTH is dropped
        // rather than reported.
        var e = new EasySparkplugPayloadNotificationEventArgs(_payloadSubscriptionArguments,
            componentType, SparkplugNotificationType.Birth,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId, payload, isSynthesized);
        BasicConsumer.RaisePayloadNotification(e);
    }

    /// <summary>
    /// Called when data are received for a payload of a component (node or device), and the circumstances match
    /// the subscription criteria.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="payload">Specifies the payload.</param>
    public void OnData(SparkplugComponentTypes componentType,
        string groupId, string edgeNodeId, string deviceId, SparkplugPayload payload)
    {
        // Do not publish empty payload
        if (payload.MetadataDictionary.Count == 0 && payload.MetricDataDictionary.Count == 0)
            return;

        // As with BIRTH, an empty DATA payload is dropped above, and DATA is never flagged as
        // synthesized.
        var e = new EasySparkplugPayloadNotificationEventArgs(_payloadSubscriptionArguments,
            componentType, SparkplugNotificationType.Data,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId, payload, false);
        BasicConsumer.RaisePayloadNotification(e);
    }

    /// <summary>
    /// Called when a payload of a component (node or device) is no longer available.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    public void OnDeath(SparkplugComponentTypes componentType, 
        string groupId, string edgeNodeId, string deviceId)
    {
        // DEATH carries no payload, so no empty-payload check applies and every DEATH is reported.
        var e = new EasySparkplugPayloadNotificationEventArgs(_payloadSubscriptionArguments,
            componentType, SparkplugNotificationType.Death,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId);
        BasicConsumer.RaisePayloadNotification(e);
    }

    /// <summary>
    /// Called when a connected condition of the consumer's component changes.
    /// </summary>
    /// <param name="connectedCondition">Specifies the new condition.</param>
    public void OnConnectedConditionChanged(ConnectedCondition connectedCondition)
    {
        // Only steady states are forwarded; transitional states produce no notification.
        if (connectedCondition.ConnectionState.IsSteady())
        {
            var notificationType = connectedCondition.ConnectionState == CommunicationConnectionState.Open
                ? SparkplugNotificationType.ExchangeUpAndRunning
                : SparkplugNotificationType.ExchangeDown;

            // Identity fields come from the subscription because no particular component triggered
            // this change.
            var e = new EasySparkplugPayloadNotificationEventArgs(_payloadSubscriptionArguments, 
                _payloadSubscriptionArguments.ComponentTypes, notificationType,
                ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
                _payloadSubscriptionArguments.GroupId, _payloadSubscriptionArguments.EdgeNodeId, 
                _payloadSubscriptionArguments.DeviceId, connectedCondition);
            BasicConsumer.RaisePayloadNotification(e);
        }
    }
}
