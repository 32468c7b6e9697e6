using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Provider that is failing.
/// </summary>
internal sealed class FailingSparkplugApplicationProvider : FailingSparkplugComponentProvider, ISparkplugApplicationProvider
{
    /// <summary>
    /// Specifies whether the application is an announced entity.
    /// </summary>
    public bool IsAnnounced { get; set; } = true;

    /// <summary>
    /// Specifies whether a rebirth request should be executed upon receiving DATA package without a preceding
    /// BIRTH package.
    /// </summary>
    public bool RequestRebirthOnDataWithoutBirth { get; set; } = true;

    /// <summary>
    /// Contains all callbacks.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private readonly HashSet<ISparkplugCallbacks> _callbackSet = new(ReferenceEqualityComparer<ISparkplugCallbacks>.Default);

    /// <summary>
    /// Timeout in milliseconds to wait for BIRTH of individual edge node, or Infinite.
    /// </summary>
    private int _rebirthRequestTimeout = 60000;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="hostId">Specifies the host identifier.</param>
    /// <param name="exception">Specifies the exception.</param>
    public FailingSparkplugApplicationProvider([NotNull] string hostId, [NotNull] Exception exception) :
        base(Check.PassThroughNonNull(exception, nameof(exception)))
    {
        // The host identifier is stored as given; only the exception is null-checked.
        HostId = hostId;
    }

    /// <summary>
    /// Specifies the host identifier.
    /// </summary>
    public string HostId { get; }

    /// <summary>
    /// Timeout in milliseconds to wait for BIRTH of individual edge node, or Infinite.
    /// </summary>
    public int RebirthRequestTimeout
    {
        // Defaults to 60000 ms; the value is kept only so callers can read back what they set,
        // since this provider never connects.
        get => _rebirthRequestTimeout;
        set
        {
            // Validates before storing so an invalid value throws and the previous timeout stays
            // in effect.
            TimeoutUtilities.ValidateTimeout(value, nameof(value));
            _rebirthRequestTimeout = value;
        }
    }

    /// <summary>
    /// Prevents a component's <see cref="BaseLib.ComponentModel.IStartable.Start"/> method
    /// from being called until the number of locks goes back to zero or 
    /// until <see cref="BaseLib.ComponentModel.IReadOnlyStartable.Start"/> is called directly.
    /// Must always be paired with a call to the <see cref="BaseLib.ComponentModel.IStartable.UnlockStart"/>.
    /// </summary>
    /// <returns>
    /// True if the component was neither started nor stopped, otherwise, false.
    /// If the return value is false, you do not need to pair it with a call to <see cref="BaseLib.ComponentModel.IStartable.UnlockStart"/>.
    /// </returns>
    public bool LockStart() => false;

    /// <summary>
    /// Publishes payload with the Host's role.
    /// </summary>
    /// <param name="payloadPublicationArguments">Specifies the publication arguments.</param>
    /// <returns> 
    /// An exception representing the failure, or null in case of success.
    /// </returns>
    public Exception PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
    {
        // Taken under the same lock as Start and Stop so the started check cannot race a state
        // change.
        lock (Serialize)
        {
            // Before Start, callers get the not-started error, matching a real provider; after
            // Start they always get the creation failure.
            if (!IsStarted)
                return SparkplugEngine.CreateApplicationNotStartedException();

            return Exception;
        }
    }

    /// <summary>
    /// Starts the SPARKPLUG engine component.
    /// </summary>
    public override void Start()
    {
        lock (Serialize)
        {
            // The base raises Starting first, then each subscriber is told the failed condition,
            // so subscribers learn the exchange is down right after start.
            base.Start();
            // Callbacks run while the lock is held, so a callback that subscribes or unsubscribes
            // on another thread will block until this returns.
            _callbackSet.ForAll(callbacks => callbacks.OnConnectedConditionChanged(ConnectedCondition));
        }
    }

    /// <summary>
    /// Stops the SPARKPLUG engine component.
    /// </summary>
    public override void Stop()
    {
        lock (Serialize)
        {
            // Subscribers are notified before the base marks the provider stopped and raises
            // Stopped.
            _callbackSet.ForAll(callbacks => callbacks.OnConnectedConditionChanged(ConnectedCondition));
            base.Stop();
        }
    }

    /// <summary>
    /// Subscribes for metric.
    /// </summary>
    /// <param name="applicationMetricCallbacks">Specifies the callbacks object.</param>
    /// <param name="metricSubscriptionArguments">Specifies the arguments for subscription.</param>
    public void SubscribeMetric(ISparkplugApplicationMetricCallbacks applicationMetricCallbacks,
        SparkplugMetricSubscriptionArguments metricSubscriptionArguments)
    {
        lock (Serialize)
        {
            // The set compares by reference, so two distinct callback objects are both kept even
            // if they compare equal otherwise.
            _callbackSet.AddNew(applicationMetricCallbacks);
        }
    }

    /// <summary>
    /// Subscribes for payload.
    /// </summary>
    /// <param name="applicationPayloadCallbacks">Specifies the callbacks object.</param>
    /// <param name="payloadSubscriptionArguments">Specifies the arguments for subscription.</param>
    public void SubscribePayload(ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks,
        SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
    {
        lock (Serialize)
        {
            // Shares the same set as metric subscriptions, so Start and Stop reach both kinds.
            _callbackSet.AddNew(applicationPayloadCallbacks);
        }
    }

    /// <summary>
    /// Unlocks a component locked by a call to <see cref="BaseLib.ComponentModel.IStartable.LockStart"/>.
    /// </summary>
    /// <returns>
    /// True if the component was locked and unlocking was performed successfully, otherwise, false.
    /// </returns>
    public bool UnlockStart() => false;

    /// <summary>
    /// Unsubscribes metric.
    /// </summary>
    /// <param name="applicationMetricCallbacks">Specifies the callbacks object.</param>
    public void UnsubscribeMetric(ISparkplugApplicationMetricCallbacks applicationMetricCallbacks)
    {
        lock (Serialize)
        {
            // Removal is by reference identity, matching how the object was added.
            _callbackSet.RemoveExisting(applicationMetricCallbacks);
        }
    }

    /// <summary>
    /// Unsubscribes payload.
    /// </summary>
    /// <param name="applicationPayloadCallbacks">Specifies the callbacks object.</param>
    public void UnsubscribePayload(ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks)
    {
        lock (Serialize)
        {
            _callbackSet.RemoveExisting(applicationPayloadCallbacks);
        }
    }
}
