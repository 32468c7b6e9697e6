using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Class for processing callbacks from SparkplugNet for metrics.
/// </summary>
internal class SparkplugApplicationMetricCallbacks : SparkplugApplicationCallbacks, ISparkplugApplicationMetricCallbacks
{
    /// <summary>
    /// Specifies the subscription arguments.
    /// </summary>
    [NotNull]
    private readonly EasySparkplugMetricSubscriptionArguments _metricSubscriptionArguments;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="basicConsumer">Specifies the basic consumer.</param>
    /// <param name="applicationProvider">Specifies the application provider.</param>
    /// <param name="metricSubscriptionArguments">Specifies the subscription arguments.</param>
    public SparkplugApplicationMetricCallbacks([NotNull] BasicEasySparkplugConsumer basicConsumer,
        [NotNull] ISparkplugApplicationProvider applicationProvider,
        [NotNull] EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments) :
        base(Check.PassThroughNonNull(basicConsumer, nameof(basicConsumer)),
            Check.PassThroughNonNull(applicationProvider, nameof(applicationProvider)))
    {
        // Only the two base arguments are null-checked here; this one is stored as given, and
        // every notification built by this object carries it as the originating subscription.
        _metricSubscriptionArguments = metricSubscriptionArguments;
    }

    /// <summary>
    /// Called when a metric of a component (node or device) becomes available.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="metricName">Specifies the metric name.</param>
    /// <param name="metadata">Specifies the metadata.</param>
    /// <param name="metricData">Specifies the metric data.</param>
    /// <param name="isSynthesized">Specifies whether the metric data was synthesized.</param>
    public void OnBirth(SparkplugComponentTypes componentType,
        string groupId, string edgeNodeId, string deviceId, string metricName,
        SparkplugMetadata metadata, SparkplugMetricData metricData, bool isSynthesized)
    {
        // BIRTH passes the engine's synthesized flag straight through, so subscribers can tell
        // engine-made births from ones received on the wire.
        var e = new EasySparkplugMetricNotificationEventArgs(_metricSubscriptionArguments,
            componentType, SparkplugNotificationType.Birth,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId, metricName, metadata, metricData, isSynthesized);
        // The event is raised synchronously on the engine's callback thread, so a slow subscriber
        // handler delays further engine callbacks.
        BasicConsumer.RaiseMetricNotification(e);
    }

    /// <summary>
    /// Called when data are received for a metric of a component (node or device), and the circumstances match
    /// the subscription criteria.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="metricName">Specifies the metric name.</param>
    /// <param name="metadata">Specifies the metadata.</param>
    /// <param name="metricData">Specifies the metric data.</param>
    public void OnData(SparkplugComponentTypes componentType,
        string groupId, string edgeNodeId, string deviceId, string metricName,
        SparkplugMetadata metadata, SparkplugMetricData metricData)
    {
        // DATA notifications always report isSynthesized as false; only BIRTH can be synthesized.
        var e = new EasySparkplugMetricNotificationEventArgs(_metricSubscriptionArguments,
            componentType, SparkplugNotificationType.Data,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId, metricName, metadata, metricData, false);
        BasicConsumer.RaiseMetricNotification(e);
    }

    /// <summary>
    /// Called when a metric of a component (node or device) is no longer available.
    /// </summary>
    /// <param name="componentType">Specifies the component type.</param>
    /// <param name="groupId">Specifies the group identifier.</param>
    /// <param name="edgeNodeId">Specifies the edge node identifier.</param>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="metricName">Specifies the metric name.</param>
    public void OnDeath(SparkplugComponentTypes componentType,
        string groupId, string edgeNodeId, string deviceId, string metricName)
    {
        // DEATH carries no metadata or metric data, so this uses the shorter event-args overload.
        var e = new EasySparkplugMetricNotificationEventArgs(_metricSubscriptionArguments,
            componentType, SparkplugNotificationType.Death,
            ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
            groupId, edgeNodeId, deviceId, metricName);
        BasicConsumer.RaiseMetricNotification(e);
    }

    /// <summary>
    /// Called when a connected condition of the consumer's component changes.
    /// </summary>
    /// <param name="connectedCondition">Specifies the new condition.</param>
    public void OnConnectedConditionChanged(ConnectedCondition connectedCondition)
    {
        // Transitional states such as opening or closing are dropped, so subscribers only ever see
        // a settled up or down change.
        if (connectedCondition.ConnectionState.IsSteady())
        {
            // Any steady state other than Open, including a failed one, maps to ExchangeDown.
            var notificationType = connectedCondition.ConnectionState == CommunicationConnectionState.Open
                ? SparkplugNotificationType.ExchangeUpAndRunning
                : SparkplugNotificationType.ExchangeDown;

            // No specific metric caused this, so the identity fields come from the subscription
            // itself and the event reports the connection condition instead of data.
            var e = new EasySparkplugMetricNotificationEventArgs(_metricSubscriptionArguments,
                _metricSubscriptionArguments.ComponentTypes, notificationType,
                ApplicationProvider.SystemDescriptor, ApplicationProvider.EffectiveClientId,
                _metricSubscriptionArguments.GroupId, _metricSubscriptionArguments.EdgeNodeId,
                _metricSubscriptionArguments.DeviceId, _metricSubscriptionArguments.MetricName,
                connectedCondition);
            BasicConsumer.RaiseMetricNotification(e);
        }
    }
}
