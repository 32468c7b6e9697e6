using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasySparkplug.Engine.Implementation;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Provider that is failing.
/// </summary>
internal sealed class FailingSparkplugEdgeNodeProvider : FailingSparkplugComponentProvider, ISparkplugEdgeNodeProvider
{
    /// <summary>
    /// The edge node callbacks.
    /// </summary>
    [NotNull]
    private readonly ISparkplugEdgeNodeCallbacks _edgeNodeCallbacks;

    /// <summary>
    /// Specifies the primary host ID.
    /// </summary>
    [NotNull]
    private string _primaryHostId = string.Empty;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="groupId">Specifies the group ID.</param>
    /// <param name="edgeNodeId">Specifies the edge node ID.</param>
    /// <param name="exception">Specifies the exception.</param>
    /// <param name="edgeNodeCallbacks">Specifies the callbacks.</param>
    public FailingSparkplugEdgeNodeProvider([NotNull] string groupId,
        [NotNull] string edgeNodeId, [NotNull] Exception exception,
        [NotNull] ISparkplugEdgeNodeCallbacks edgeNodeCallbacks) :
        base(Check.PassThroughNonNull(exception, nameof(exception)))
    {
        // These callbacks receive the connection-condition reports from Start and Stop; the
        // settable Callbacks property is never invoked here.
        _edgeNodeCallbacks = edgeNodeCallbacks;
        EdgeNodeId = edgeNodeId;
        GroupId = groupId;
    }

    /// <summary>
    /// Starts the SPARKPLUG engine component.
    /// </summary>
    public override void Start()
    {
        // Held across the base start and the callback so no publish call sees a half-started
        // state.
        lock (Serialize)
        {
            base.Start();
            // On start, the node reports Closed with the creation failure, so its owner sees why
            // it never connected.
            _edgeNodeCallbacks.OnConnectedConditionChanged(new ConnectedCondition(
                OperationResult.FromException(Exception), BaseLib.Communication.CommunicationConnectionState.Closed));
        }
    }

    /// <summary>
    /// Stops the SPARKPLUG engine component.
    /// </summary>
    public override void Stop()
    {
        lock (Serialize)
        {
            // The stop condition reports success, since stopping a failed node is not itself an
            // error.
            base.Stop();
            _edgeNodeCallbacks.OnConnectedConditionChanged(new ConnectedCondition(
                OperationResult.Success, BaseLib.Communication.CommunicationConnectionState.Closed));
        }
    }

    /// <summary>
    /// Specifies the BIRTH/DEATH sequence number of the current session.
    /// </summary>
    public byte BirthDeathSequenceNumber { get; set; }

    /// <summary>
    /// Specifies the callbacks object.
    /// </summary>
    public ISparkplugEdgeNodeCallbacks Callbacks { get; set; }

    /// <summary>
    /// Specifies the edge node identifier.
    /// </summary>
    public string EdgeNodeId { get; }

    /// <summary>
    /// Specifies the group identifier.
    /// </summary>
    public string GroupId { get; }

    /// <summary>
    /// Specifies the primary host's identifier.
    /// </summary>
    public string PrimaryHostId
    {
        get => _primaryHostId;
        set => _primaryHostId = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Publishes BIRTH message for the specified device.
    /// </summary>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <param name="payload">Specifies the payload.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public Exception PublishDeviceBirth(string deviceId, SparkplugPayload payload)
    {
        // Before Start this returns the not-started error; after Start it always returns the
        // creation failure.
        lock (Serialize)
        {
            if (!IsStarted)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            return Exception;
        }
    }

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
    public Exception PublishData(string deviceId, SparkplugPayload payload, bool lastDataOnly, SparkplugMetricIdentificationMode metricIdentificationMode)
    {
        // Same rule as the other publish methods: not-started error first, otherwise the stored
        // failure.
        lock (Serialize)
        {
            if (!IsStarted)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            return Exception;
        }
    }

    /// <summary>
    /// Publishes DEATH message for the specified device.
    /// </summary>
    /// <param name="deviceId">Specifies the device identifier.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public Exception PublishDeviceDeath(string deviceId)
    {
        // Same rule as the other publish methods: not-started error first, otherwise the stored
        // failure.
        lock (Serialize)
        {
            if (!IsStarted)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            return Exception;
        }
    }

    /// <summary>
    /// Publishes BIRTH message for the specified payload.
    /// </summary>
    /// <param name="payload">Specifies the payload.</param>
    /// <returns>
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public Exception PublishNodeBirth(SparkplugPayload payload)
    {
        // Same rule as the other publish methods: not-started error first, otherwise the stored
        // failure.
        lock (Serialize)
        {
            if (!IsStarted)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            return Exception;
        }
    }

    /// <summary>
    /// Object Invariant checked upon entry and exit of all public members.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
