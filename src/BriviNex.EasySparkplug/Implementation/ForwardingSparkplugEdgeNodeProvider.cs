using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.Engine.Implementation;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Base class for *Forwarding*SparkplugEdgeNodeProvider implementations.
/// </summary>
internal class ForwardingSparkplugEdgeNodeProvider : ForwardingSparkplugComponentProvider, ISparkplugEdgeNodeProvider, ISparkplugEdgeNodeCallbacks
{
    /// <summary>
    /// The inner <see cref="ISparkplugEdgeNodeProvider"/> to forward requests to.
    /// </summary>
    [NotNull]
    private readonly ISparkplugEdgeNodeProvider _innerEdgeNodeProvider;

    /// <summary>
    /// The inner object's edge node callbacks.
    /// </summary>
    [CanBeNull]
    private readonly ISparkplugEdgeNodeCallbacks _saveInnerEdgeNodeProviderCallbacks;

    /// <summary>
    /// The wrapper inserts itself as the inner provider's callbacks, so every inner event passes
    /// through here before anyone else sees it.
    /// </summary>
    public ForwardingSparkplugEdgeNodeProvider([NotNull] ISparkplugEdgeNodeProvider innerEdgeNodeProvider) :
        base(Check.PassThroughNonNull(innerEdgeNodeProvider, nameof(innerEdgeNodeProvider)))
    {
        // Kept as a separate typed reference to reach edge-node members the base class does not
        // expose.
        _innerEdgeNodeProvider = innerEdgeNodeProvider;
        // The previous callbacks are captured before being replaced; they may be null and are
        // still notified first on every event.
        _saveInnerEdgeNodeProviderCallbacks = innerEdgeNodeProvider.Callbacks;
        // Must follow the capture above, otherwise the saved callbacks would be this object and
        // each event would recurse into itself.
        innerEdgeNodeProvider.Callbacks = this;
    }

    /// <summary>
    /// Specifies the BIRTH/DEATH sequence number of the current session.
    /// </summary>
    public byte BirthDeathSequenceNumber
    {
        get => _innerEdgeNodeProvider.BirthDeathSequenceNumber;
        // Passed through unchecked; the inner provider owns the byte's range handling.
        set => _innerEdgeNodeProvider.BirthDeathSequenceNumber = value;
    }


    /// <summary>
    /// Specifies the callbacks object.
    /// </summary>
    public ISparkplugEdgeNodeCallbacks Callbacks { get; set; }

    /// <summary>
    /// Specifies the edge node identifier.
    /// </summary>
    public string EdgeNodeId => _innerEdgeNodeProvider.EdgeNodeId;

    /// <summary>
    /// Specifies the group identifier.
    /// </summary>
    public string GroupId => _innerEdgeNodeProvider.GroupId;

    /// <summary>
    /// Specifies the primary host's identifier.
    /// </summary>
    public string PrimaryHostId
    {
        get => _innerEdgeNodeProvider.PrimaryHostId;
        // Null is rejected here before reaching the inner provider.
        set => _innerEdgeNodeProvider.PrimaryHostId = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Called when an application state payload is received.
    /// </summary>
    /// <param name="online">Specifies whether the application is online.</param>
    /// <param name="timestamp">Specifies the timestamp of the state.</param>
    void ISparkplugEdgeNodeCallbacks.OnApplicationStatePayload(bool online, DateTime timestamp)
    {
        // The inner provider's original callbacks are always notified before this wrapper's own
        // callbacks.
        _saveInnerEdgeNodeProviderCallbacks?.OnApplicationStatePayload(online, timestamp);

        // Overridable hook; by default it forwards to Callbacks when set.
        OnApplicationStatePayload(online, timestamp);
    }

    /// <summary>
    /// Called when node receives COMMAND message to write metric.
    /// </summary>
    /// <param name="componentType">Specifies the type of the Sparkplug component - node or device.</param>
    /// <param name="deviceId">Specifies the device's identifier, or null if the component is the node.</param>
    /// <param name="metricName">Specifies the metric name.</param>
    /// <param name="metricData">Specifies the metric data that were written.</param>
    void ISparkplugEdgeNodeCallbacks.OnCommandMetric(SparkplugComponentTypes componentType, string deviceId, string metricName, SparkplugMetricData metricData)
    {
        // Original callbacks first, then the overridable hook.
        _saveInnerEdgeNodeProviderCallbacks?.OnCommandMetric(componentType, deviceId, metricName, metricData);

        // Overridable hook; by default it forwards to Callbacks when set.
        OnCommandMetric(componentType, deviceId, metricName, metricData);
    }

    /// <summary>
    /// Called when node receives COMMAND message to write payload.
    /// </summary>
    /// <param name="componentType">Specifies the type of the Sparkplug component - node or device.</param>
    /// <param name="deviceId">Specifies the device's identifier, or null if the component is the node.</param>
    /// <param name="payload">Specifies the payload that were written.</param>
    void ISparkplugEdgeNodeCallbacks.OnCommandPayload(SparkplugComponentTypes componentType, string deviceId, SparkplugPayload payload)
    {
        // Original callbacks first, then the overridable hook.
        _saveInnerEdgeNodeProviderCallbacks?.OnCommandPayload(componentType, deviceId, payload);

        // Overridable hook; by default it forwards to Callbacks when set.
        OnCommandPayload(componentType, deviceId, payload);
    }

    /// <summary>
    /// Called when a connected condition of the consumer's component changes.
    /// </summary>
    /// <param name="connectedCondition">Specifies the new condition.</param>
    void ISparkplugCallbacks.OnConnectedConditionChanged(ConnectedCondition connectedCondition)
    {
        // Original callbacks first, then the overridable hook.
        _saveInnerEdgeNodeProviderCallbacks?.OnConnectedConditionChanged(connectedCondition);

        // Overridable hook; by default it forwards to Callbacks when set.
        OnConnectedConditionChanged(connectedCondition);
    }

    /// <summary>
    /// Called when "is ready" value changes.
    /// </summary>
    /// <param name="isReady">Value of "is ready".</param>
    void ISparkplugEdgeNodeCallbacks.OnIsReadyChanged(bool isReady)
    {
        // Original callbacks first, then the overridable hook.
        _saveInnerEdgeNodeProviderCallbacks?.OnIsReadyChanged(isReady);

        // Overridable hook; by default it forwards to Callbacks when set.
        OnIsReadyChanged(isReady);
    }

    /// <summary>
    /// Publishes BIRTH message for the specified device.
    /// </summary>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="payload">Specifies the payload.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public virtual Exception PublishDeviceBirth(string deviceId, SparkplugPayload payload) =>
        _innerEdgeNodeProvider.PublishDeviceBirth(deviceId, payload);

    /// <summary>
    /// Publishes DATA message.
    /// </summary>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="payload">Specifies the payload.</param>
    /// <param name="lastDataOnly">Specifies whether to publish the last data only.</param>
    /// <param name="metricIdentificationMode">Specifies the metric identification mode.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public virtual Exception PublishData(string deviceId, SparkplugPayload payload, bool lastDataOnly, SparkplugMetricIdentificationMode metricIdentificationMode) =>
        _innerEdgeNodeProvider.PublishData(deviceId, payload, lastDataOnly, metricIdentificationMode);

    /// <summary>
    /// Publishes DEATH message for the specified device.
    /// </summary>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public virtual Exception PublishDeviceDeath(string deviceId) =>
        _innerEdgeNodeProvider.PublishDeviceDeath(deviceId);

    /// <summary>
    /// Publishes BIRTH message for the specified payload.
    /// </summary>
    /// <param name="payload">Specifies the payload.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public virtual Exception PublishNodeBirth(SparkplugPayload payload) =>
        _innerEdgeNodeProvider.PublishNodeBirth(payload);

    /// <summary>
    /// Called when an application state payload is received.
    /// </summary>
    /// <param name="online">Specifies whether the application is online.</param>
    /// <param name="timestamp">Specifies the timestamp of the state.</param>
    protected virtual void OnApplicationStatePayload(bool online, DateTime timestamp) => Callbacks?.OnApplicationStatePayload(online, timestamp);

    /// <summary>
    /// Called when node receives COMMAND message to write metric.
    /// </summary>
    /// <param name="componentType">Specifies the type of the Sparkplug component - node or device.</param>
    /// <param name="deviceId">Specifies the device's identifier, or null if the component is the node.</param>
    /// <param name="metricName">Specifies the metric name.</param>
    /// <param name="metricData">Specifies the metric data that were written.</param>
    protected virtual void OnCommandMetric(SparkplugComponentTypes componentType, [NotNull] string deviceId, [NotNull] string metricName, [NotNull] SparkplugMetricData metricData) =>
        Callbacks?.OnCommandMetric(componentType, deviceId, metricName, metricData);

    /// <summary>
    /// Called when node receives COMMAND message to write payload.
    /// </summary>
    /// <param name="componentType">Specifies the type of the Sparkplug component - node or device.</param>
    /// <param name="deviceId">Specifies the device's identifier, or null if the component is the node.</param>
    /// <param name="payload">Specifies the payload that were written.</param>
    protected virtual void OnCommandPayload(SparkplugComponentTypes componentType, [NotNull] string deviceId, [NotNull] SparkplugPayload payload) =>
        Callbacks?.OnCommandPayload(componentType, deviceId, payload);

    /// <summary>
    /// Called when a connected condition of the consumer's component changes.
    /// </summary>
    /// <param name="connectedCondition">Specifies the new condition.</param>
    protected virtual void OnConnectedConditionChanged([NotNull] ConnectedCondition connectedCondition) =>
        Callbacks?.OnConnectedConditionChanged(connectedCondition);

    /// <summary>
    /// Called when "is ready" value changes.
    /// </summary>
    /// <param name="isReady">Value of "is ready".</param>
    protected virtual void OnIsReadyChanged(bool isReady) => Callbacks?.OnIsReadyChanged(isReady);
}
