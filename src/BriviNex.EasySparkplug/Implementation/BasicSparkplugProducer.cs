/*
 * Connects a data source, collects metric values and publishes them as Sparkplug data payloads
 * through an edge node provider. Start wires every metric to this producer and, in the
 * WhenComponentStarted mode, connects the data source. Connecting goes through
 * DataSourceCondition, whose change handler starts the publishing timer on Connected and stops it
 * on Disconnecting. Each timer tick either polls metrics or, in report-by-exception mode, flushes
 * the batch collected since the last tick. Reports made while publishing is locked are gathered in
 * one shared payload and sent on the last unlock. A reader/writer lock keeps Start and Stop apart
 * from reporting, polling and publishing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.Internal;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;
using BriviNex.EasySparkplug.Services;

#pragma warning disable CS1591                  // Missing XML comment for publicly visible type or member

namespace BriviNex.EasySparkplug.Implementation
{
/// <summary>
/// Producer base class.
/// </summary>
/// <remarks>
/// <para>
/// This class is not intended to be directly inherited (even indirectly through another class), nor instantiated.</para>
/// </remarks>
internal abstract class BasicSparkplugProducer: BasicSparkplugComponent, ISparkplugCallbacks,
    ISparkplugProducer, IDisposable, ISparkplugProducerEvents, ISparkplugProducerMonitoring, ISparkplugSystemConnectionMonitoring
{
    public const bool DefaultConvertCommandData = true;
    public const SparkplugDataSourceConnectionMode DefaultDataSourceConnectionMode
        = SparkplugDataSourceConnectionMode.WhenComponentStarted;
    public const SparkplugMetricIdentificationMode DefaultMetricIdentificationMode
        = SparkplugMetricIdentificationMode.Alias;
    /// <summary>
    /// Default timer period in milliseconds, so a connected producer polls or flushes once per
    /// second unless changed.
    /// </summary>
    public const int DefaultPublishingInterval = 1000;
    public const bool DefaultPublishLastDataOnly = false;
    public const bool DefaultReportByException = false;

    /// <summary>
    /// Given each new data source condition in OnDataSourceConditionChanged; its Statistics go out
    /// with every DataSourceConditionChanged event.
    /// </summary>
    [NotNull]
    private readonly BriviNex.BaseLib.Communication.Internal.ConnectedConditionStateAutomaton
        _dataSourceConditionStateAutomaton = new BriviNex.BaseLib.Communication.Internal.ConnectedConditionStateAutomaton(
            BriviNex.BaseLib.Timing.SystemTiming.Instance, BriviNex.BaseLib.Timing.DefaultSystemClock.Instance);

    /// <summary>
    /// Serializes data source condition changes made by the connection callbacks and by the
    /// reconnection timer. Recursion is allowed, so a thread that already holds it, for example
    /// inside a condition-change handler, can enter it again without deadlocking.
    /// </summary>
    [NotNull]
    private readonly global::System.Threading.ReaderWriterLockSlim
        _dataSourceConnectionReaderWriterLockSlim = new global::System.Threading.ReaderWriterLockSlim(
            global::System.Threading.LockRecursionPolicy.SupportsRecursion);

    /// <summary>
    /// Timer period in milliseconds. A value of -1 makes StartPublishingIfNeeded create no timer,
    /// so nothing is polled or flushed periodically.
    /// </summary>
    private int _publishingInterval = DefaultPublishingInterval;

    /// <summary>
    /// Held while pausing or resuming and for the whole of each publish in
    /// InternalPublishDataPayload. A pause therefore waits for an in-flight publish, and no publish
    /// sees the flag change halfway.
    /// </summary>
    [NotNull]
    private readonly object _serializePauseResumeSendingDataMessages = new object();

    /// <summary>
    /// Guards _publishingLockCount and _lockedPayload, so checking the lock state and adding to or
    /// flushing the batch happen as one step.
    /// </summary>
    [NotNull]
    private readonly object _publishingLockSync = new object();

    /// <summary>
    /// Its PublishingStatistics are handed to the publishing timer when the timer is built.
    /// </summary>
    [NotNull]
    private readonly SparkplugProducerStatistics _statistics = new SparkplugProducerStatistics();

    [NotNull]
    private readonly BriviNex.BaseLib.Timing.ITiming _timing = BriviNex.BaseLib.Timing.SystemTiming.Instance;

    /// <summary>
    /// Start and Stop take it for writing; reporting, polling, publishing and timer ticks take it
    /// for reading, so metrics are never rewired while data moves. Recursion is needed for two
    /// cases. Start holds the write lock while the connect path reaches StartPublishingIfNeeded's
    /// read lock. PerformPoll's read lock is entered again by PublishDataPayload.
    /// </summary>
    [NotNull]
    private readonly ReaderWriterLockSlim _startableReaderWriterLockSlim =
        new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    private bool _applicationOnline;
    private bool _controllerOnline;
    private ISparkplugEdgeNodeProvider _edgeNodeProvider;
    /// <summary>
    /// One-shot retry timer scheduled by ReconnectDataSource. It is disposed when a new one is
    /// scheduled or when the data source starts disconnecting.
    /// </summary>
    private BriviNex.BaseLib.Threading.ITimerAbstraction _reconnectionTimer;
    /// <summary>
    /// Batch collected while publishing is locked. It is created on the first lock and cleared on
    /// the last unlock, and is null otherwise.
    /// </summary>
    private SparkplugPayload _lockedPayload;
    public SparkplugMetricIdentificationMode MetricIdentificationMode { get; set; } = DefaultMetricIdentificationMode;
    private bool _producerOnline;
    /// <summary>
    /// Nesting depth of LockPublishing calls. Only the changes from 0 to 1 and from 1 to 0 create
    /// or flush the batch.
    /// </summary>
    private int _publishingLockCount;
    /// <summary>
    /// Periodic timer that polls or flushes. It is null when publishing is stopped, which
    /// InnerPublishingAction checks before locking again.
    /// </summary>
    private BriviNex.BaseLib.Threading.ITimerAbstraction _publishingTimer;
    private bool _sendingDataMessagesPaused;

    protected BasicSparkplugProducer()
    {
    }

    [NotNull]
    public abstract EasySparkplugMetricSubscriptionArguments CommandMetricSubscriptionArguments { [Pure] get; }

    [NotNull]
    public abstract EasySparkplugPayloadSubscriptionArguments CommandPayloadSubscriptionArguments { [Pure] get; }

    /// <summary>
    /// Start wires the metrics to this producer and Stop unwires them; polling picks its metrics
    /// from this collection.
    /// </summary>
    public SparkplugMetricCollection Metrics { get; } = new SparkplugMetricCollection();

    /// <exclude/>
    public bool ApplicationOnline
    {
        get => _applicationOnline;

        set
        {
            // Only a real change triggers the connection-mode handling and the event, so setting
            // the same value twice does nothing.
            if (value == _applicationOnline)
                return;
            _applicationOnline = value;
            OnApplicationOnlineChanged();
        }
    }

    /// <exclude/>
    public BriviNex.BaseLib.Communication.ConnectedCondition DataSourceCondition
    {
        get => _dataSourceCondition;

        private set
        {
            if (value == _dataSourceCondition)
                return;
            var oldValue = _dataSourceCondition;
            _dataSourceCondition = value;
            OnDataSourceConditionChanged(oldValue);
        }
    }

    /// <exclude/>
    public SparkplugDataSourceConnectionMode DataSourceConnectionMode { get; set; } = DefaultDataSourceConnectionMode;

    [NotNull]
    protected ReaderWriterLockSlim StartableReaderWriterLockSlim => _startableReaderWriterLockSlim;

    /// <exclude/>
    public void DataSourceConnectionFailure(Exception exception,
        [UnitOfMeasure("ms"), ValueLimits(-1, int.MaxValue)] int reconnectIntervalMilliseconds)
    {
        // Calls arriving while the producer is stopped are ignored, so the condition stays as Stop
        // left it.
        if (!IsStarted)
            return;

        _dataSourceConnectionReaderWriterLockSlim.EnterWriteLock();
        try
        {
            DataSourceCondition = new BriviNex.BaseLib.Communication.ConnectedCondition(
                BriviNex.BaseLib.Communication.CommunicationConnectionState.Disconnected, exception,
                reconnectIntervalMilliseconds);
            // Schedules a retry after the Disconnected condition is set; a negative interval
            // schedules none.
            ReconnectDataSource(reconnectIntervalMilliseconds);
        }
        finally
        {
            _dataSourceConnectionReaderWriterLockSlim.ExitWriteLock();
        }
    }

    /// <exclude/>
    public void DataSourceConnectionSuccess()
    {
        // Ignored while stopped. Start sets IsStarted before connecting, so its own connect can
        // still reach Connected.
        if (!IsStarted)
            return;

        _dataSourceConnectionReaderWriterLockSlim.EnterWriteLock();
        try
        {
            DataSourceCondition = new BriviNex.BaseLib.Communication.ConnectedCondition(
                BriviNex.BaseLib.Communication.CommunicationConnectionState.Connected);
        }
        finally
        {
            _dataSourceConnectionReaderWriterLockSlim.ExitWriteLock();
        }
    }

    /// <exclude/>
    public void DataSourceDisconnectionSuccess()
    {
        // Ignored while stopped. Stop disconnects before clearing IsStarted, so this still runs
        // during shutdown.
        if (!IsStarted)
            return;

        _dataSourceConnectionReaderWriterLockSlim.EnterWriteLock();
        try
        {
            DataSourceCondition = new BriviNex.BaseLib.Communication.ConnectedCondition(
                BriviNex.BaseLib.Communication.CommunicationConnectionState.Disconnected);
        }
        finally
        {
            _dataSourceConnectionReaderWriterLockSlim.ExitWriteLock();
        }
    }

    /// <remarks>
    /// <note type="caution">
    /// It is recommended to avoid polling or sending data too long time, as it may prevent the Sparkplug engine to
    /// process or publish other (important) things. Try to pause publishing only for a limited time,
    /// and perform as small amount of work while publishing is locked.</note>
    /// </remarks>
    /// <exclude/>
    public bool IsPublishingLocked => _publishingLockCount > 0;

    /// <exclude/>
    public virtual void OnConnectedConditionChanged(BriviNex.BaseLib.Communication.ConnectedCondition connectedCondition)
    {
        // Only steady states raise notifications. Connected maps to Connect and any other steady
        // state to Disconnect; transitional states raise nothing.
        if (connectedCondition.ConnectionState.IsSteady())
        {
            var notificationType = connectedCondition.ConnectionState ==
                BriviNex.BaseLib.Communication.CommunicationConnectionState.Connected
                    ? SparkplugNotificationType.Connect
                    : SparkplugNotificationType.Disconnect;

            // Notification event for payload subscription with component path
            var notificationEventArgsPayload = new EasySparkplugPayloadNotificationEventArgs(
                this.CommandPayloadSubscriptionArguments,
                this.CommandPayloadSubscriptionArguments.ComponentTypes,
                notificationType,
                (SparkplugSystemDescriptor)this.CommandPayloadSubscriptionArguments.HostDescriptor,
                this.EdgeNodeProvider?.EffectiveClientId ?? "",
                this.CommandPayloadSubscriptionArguments.GroupId,
                this.CommandPayloadSubscriptionArguments.EdgeNodeId,
                this.CommandPayloadSubscriptionArguments.DeviceId,
                connectedCondition
                );
            RaisePayloadNotification(notificationEventArgsPayload);

            // Notification event for metric subscription with component path
            var notificationEventArgsMetric = new EasySparkplugMetricNotificationEventArgs(
                this.CommandMetricSubscriptionArguments,
                this.CommandMetricSubscriptionArguments.ComponentTypes,
                notificationType,
                (SparkplugSystemDescriptor)this.CommandPayloadSubscriptionArguments.HostDescriptor,
                this.EdgeNodeProvider?.EffectiveClientId ?? "",
                this.CommandPayloadSubscriptionArguments.GroupId,
                this.CommandPayloadSubscriptionArguments.EdgeNodeId,
                this.CommandPayloadSubscriptionArguments.DeviceId,
                string.Empty,
                connectedCondition
                );
            RaiseMetricNotification(notificationEventArgsMetric);
        }
    }

    /// <exclude/>
    public bool IsStarted { [Pure] get; private set; }

    [CanBeNull]
    protected SparkplugDevice Device { get; set; }

    [CanBeNull]
    protected EasySparkplugEdgeNodeCore EdgeNode { get; set; }

    /// <exclude/>
    public void Dispose()
    {
        // A started producer is stopped first, so the data source is disconnected and the metrics
        // unwired while the locks still exist. After disposal the locks throw on any further use.
        if (IsStarted)
            Stop();

        _dataSourceConnectionReaderWriterLockSlim.Dispose();
        _startableReaderWriterLockSlim.Dispose();
    }

    /// <exclude/>
    [CanBeNull]
    public virtual object GetService([NotNull] Type serviceType)
    {
        // The producer itself answers for monitoring. Every other service type is looked up on the
        // edge node provider, which gives null when there is no provider.
        if (serviceType == typeof(ISparkplugProducerMonitoring))
            return this;

        return EdgeNodeProvider?.GetService(serviceType);
    }

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler Starting;

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler Stopped;

    protected virtual void OnApplicationOnlineChanged()
    {
        // In WhenApplicationOnline mode the data source follows the application state. The event
        // and the controller update below then run in every mode.
        if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenApplicationOnline)
        {
            if (ApplicationOnline)
                InternalPerformConnectDataSource();
            else
                InternalPerformDisconnectDataSource();
        }

        ApplicationOnlineChanged?.Invoke(this, EventArgs.Empty);
        // Recomputes ControllerOnline after the mode handling above; that change can in turn
        // connect or disconnect in WhenControllerOnline mode.
        UpdateControllerOnline();
    }

    protected virtual void OnBirth()
    {
        Birth?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnConnectDataSource([NotNull] SparkplugProducerProcessedEventArgs e)
    {
        ConnectDataSource?.Invoke(this, e);
    }

    protected virtual void OnControllerOnlineChanged()
    {
        // Reached only through the ControllerOnline setter, and only on a real change.
        if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenControllerOnline)
        {
            if (ControllerOnline)
                InternalPerformConnectDataSource();
            else
                InternalPerformDisconnectDataSource();
        }
    }

    protected virtual void OnDataSourceConditionChanged(
        [NotNull] BriviNex.BaseLib.Communication.ConnectedConditionChangedEventArgs e)
    {
        DataSourceConditionChanged?.Invoke(this, e);
    }

    protected virtual void OnDataSourceConnected()
    {
        // Reached from the condition setter when the state becomes Connected.
        StartPublishingIfNeeded();
    }

    protected virtual void OnDataSourceDisconnecting()
    {
        // Any pending retry is cancelled first, so a reconnection timer cannot reconnect a source
        // that is being taken down.
        _reconnectionTimer?.Dispose();
        _reconnectionTimer = null;

        // In report-by-exception mode this flushes the last open batch; otherwise it just ends the
        // periodic poll.
        StopPublishing();
    }

    protected virtual void OnDeath()
    {
        Death?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnDisconnectDataSource([NotNull] SparkplugProducerProcessedEventArgs e)
    {
        DisconnectDataSource?.Invoke(this, e);
    }

    /// <summary>
    /// Empty hook. The EdgeNodeProvider setter calls it only when the reference actually changes.
    /// </summary>
    protected virtual void OnEdgeNodeProviderChanged([CanBeNull] ISparkplugEdgeNodeProvider oldValue)
    {
    }

    protected virtual void OnPoll([NotNull] SparkplugProducerPollEventArgs e)
    {
        Poll?.Invoke(this, e);
    }

    protected virtual void OnProducerOnlineChanged()
    {
        // In WhenProducerOnline mode the data source follows the producer state, before handlers
        // run and before ControllerOnline is recomputed.
        if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenProducerOnline)
        {
            if (ProducerOnline)
                InternalPerformConnectDataSource();
            else
                InternalPerformDisconnectDataSource();
        }

        ProducerOnlineChanged?.Invoke(this, EventArgs.Empty);
        UpdateControllerOnline();
    }

    protected void OnPublishingError([NotNull] Exception exception)
    {
        // Wraps the exception together with this producer's edge node and device, either of which
        // may be null.
        var eventArgs = new SparkplugProducerErrorEventArgs(EdgeNode, Device, exception);
        OnPublishingError(eventArgs);
    }

    protected virtual void OnPublishingError([NotNull] SparkplugProducerErrorEventArgs e)
    {
        PublishingError?.Invoke(this, e);
    }

    protected virtual void OnRead([NotNull] SparkplugMetricReadEventArgs e)
    {
        Read?.Invoke(this, e);
    }

    protected virtual void OnRebirth()
    {
        Rebirth?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnStarting()
    {
        Starting?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnStopped()
    {
        Stopped?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnSystemConnectionStateChanged(
        [NotNull] SparkplugConnectionStateChangedEventArgs e)
    {
        // In WhenSystemConnected mode the data source follows the system connection, before
        // handlers of SystemConnectionStateChanged run.
        if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenSystemConnected)
        {
            if (e.IsConnected)
                InternalPerformConnectDataSource();
            else
                InternalPerformDisconnectDataSource();
        }

        SystemConnectionStateChanged?.Invoke(this, e);
    }

    protected virtual void OnWrite([NotNull] SparkplugMetricWriteEventArgs e)
    {
        Write?.Invoke(this, e);
    }

    protected void OnWriteError(
        [NotNull] string metricName, [NotNull] Exception exception)
    {
        var eventArgs = new SparkplugProducerErrorEventArgs(EdgeNode, Device, metricName, exception);
        OnWriteError(eventArgs);
    }

    protected virtual void OnWriteError([NotNull] SparkplugProducerErrorEventArgs e)
    {
        WriteError?.Invoke(this, e);
    }

    protected void PublishDeviceBirthPayload([NotNull] SparkplugPayload payload, bool isRebirth)
    {
        // With no provider, the null-conditional call skips the whole expression, including the
        // Device dereference, and no error is reported. With a provider, Device must be non-null.
        var exception = EdgeNodeProvider?.PublishDeviceBirth(Device.DeviceId, payload);
        if (exception != null)
            OnPublishingError(exception);

        // Birth or Rebirth is raised whether or not the publish succeeded.
        if (isRebirth)
            OnRebirth();
        else
            OnBirth();
    }

    protected void PublishDeviceDeath()
    {
        // As with birth, the Death event follows even after a failed or skipped publish.
        var exception = EdgeNodeProvider?.PublishDeviceDeath(Device.DeviceId);
        if (exception != null)
            OnPublishingError(exception);

        OnDeath();
    }

    /// <exclude/>
    public void RaiseRead([NotNull] SparkplugMetricReadEventArgs metricReadEventArgs)
    {
        OnRead(metricReadEventArgs);
    }

    /// <exclude/>
    public void RaiseWrite([NotNull] SparkplugMetricWriteEventArgs metricWriteEventArgs)
    {
        OnWrite(metricWriteEventArgs);
    }

    /// <exclude/>
    public void ReportMetricData([NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        // The read lock keeps Start and Stop out while the report is handled; reports that arrive
        // while stopped are dropped.
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            if (!IsStarted)
                return;

            var element = new SparkplugMetricElement(metricData);
            // Under the batch lock, a report either joins the pending batch or is published at
            // once as a single-metric payload, never both.
            lock (_publishingLockSync)
            {
                if (IsPublishingLocked)
                {
                    // Nothing is sent here; the batch goes out when the outermost UnlockPublishing
                    // brings the count to zero.
                    _lockedPayload.Add(metricName, element);
                }
                else
                {
                    // Publishing happens while _publishingLockSync is still held, so a concurrent
                    // lock or unlock waits for it to finish.
                    var publishedPayload = new SparkplugPayload(metricName, element);
                    PublishDataPayload(publishedPayload);
                }
            }
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    /// <summary>
    /// Pauses publishing of data messages, until resumed by <see cref="ResumeSendingDataMessages"/>.
    /// </summary>
    public virtual void PauseSendingDataMessages()
    {
        lock (_serializePauseResumeSendingDataMessages)
        {
            // Only sets the flag. From then on InternalPublishDataPayload refuses every payload
            // with an edge-node-rebirth error until publishing is resumed.
            _sendingDataMessagesPaused = true;
        }
    }

    /// <summary>
    /// Resumes publishing of data messages after paused by <see cref="PauseSendingDataMessages"/>.
    /// </summary>
    public virtual void ResumeSendingDataMessages()
    {
        lock (_serializePauseResumeSendingDataMessages)
        {
            _sendingDataMessagesPaused = false;
        }
    }

    /// <remarks>
    /// <note type="caution">
    /// If this method is called when connection and communication to the data source are normal, it is highly
    /// advisable to call <see cref="UnlockPublishing"/> as soon as possible, otherwise reporting metrics may be
    /// delayed in an unpredictable way.</note>
    /// </remarks>
    /// <exclude/>
    public void LockPublishing()
    {
        lock (_publishingLockSync)
        {
            // Nested calls only raise the count. Example: Lock, Lock, report A, Unlock (count 1,
            // nothing sent), report B, Unlock (count 0), and A and B go out in one payload.
            _publishingLockCount++;
            // Only the outermost lock starts a fresh batch, so nested lockers share it.
            if (_publishingLockCount == 1)
                _lockedPayload = new SparkplugPayload();
        }
    }

    /// <exclude/>
    public void PerformConnectDataSource()
    {
        InternalPerformConnectDataSource();
    }

    /// <exclude/>
    public void PerformDisconnectDataSource()
    {
        InternalPerformDisconnectDataSource();
    }

    /// <exclude/>
    public void PerformPoll()
    {
        // The read lock keeps Stop from unwiring metrics partway through a poll.
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            // Virtualized implementation
            var pollEventArgs = new SparkplugProducerPollEventArgs(EdgeNode, Device);
            OnPoll(pollEventArgs);
            // A Poll handler that sets Handled supplies the whole payload in Result, and the
            // metric-by-metric poll is skipped.
            if (pollEventArgs.Handled)
            {
                var payload = pollEventArgs.Result;
                PublishDataPayload(payload);
                return; // ====>
            }

            // Virtualized implementation was not supplied, using default implementation.
            LockPublishing(); // we are trying to maximize number of parameters we can get in one payload
            try
            {
                // PollMetric applies the same filter again, so each readable, pollable metric is
                // polled once. Any reports made during the loop join one batch, which the
                // UnlockPublishing below sends.
                MetricsToPoll.ForAll(PollMetric);
            }
            finally
            {
                // Runs in finally, so an exception from one metric still unlocks and sends
                // whatever was collected.
                UnlockPublishing();
            }
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    /// <exclude/>
    public void PublishDataPayload(SparkplugPayload payload)
    {
        // Empty payloads, including an empty flushed batch, are dropped before any lock is taken.
        // The payload is dereferenced here, so it must not be null.
        if (payload.PayloadElementCollection.Count == 0)
            return;

        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            // Publish the payload
            var exception = InternalPublishDataPayload(payload);
            // Failures come back as an exception object and are raised through PublishingError
            // instead of being thrown.
            if (exception != null)
                OnPublishingError(exception);
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    /// <exclude/>
    public void UnlockPublishing()
    {
        // Lock and unlock calls must be paired by the caller; an extra unlock drives the count
        // negative and the batch is never published again. The read lock is taken before the
        // count's lock, in the same order as in ReportMetricData.
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            lock (_publishingLockSync)
            {
                _publishingLockCount--;

                // Only the outermost unlock flushes; a stopped producer drops the batch without
                // sending it.
                if (_publishingLockCount == 0)
                {
                    if (IsStarted)
                        PublishDataPayload(_lockedPayload);

                    // Clearing the batch marks the unlocked state; the next first LockPublishing
                    // creates a new one.
                    _lockedPayload = null;
                }
            }
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler ApplicationOnlineChanged;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugProducerProcessedEventHandler ConnectDataSource;

    /// <exclude/>
    [field: NonSerialized]
    public event BriviNex.BaseLib.OperationModel.ConnectedConditionChangedEventHandler DataSourceConditionChanged;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugProducerProcessedEventHandler DisconnectDataSource;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugProducerPollEventHandler Poll;

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler ProducerOnlineChanged;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugProducerErrorEventHandler PublishingError;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugMetricReadEventHandler Read;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugMetricWriteEventHandler Write;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugProducerErrorEventHandler WriteError;

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler Birth;

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler Death;

    /// <exclude/>
    [field: NonSerialized]
    public event SparkplugConnectionStateChangedEventHandler SystemConnectionStateChanged;

    /// <exclude/>
    [field: NonSerialized]
    public event EventHandler Rebirth;

    /// <summary>
    /// Derived state, set only by UpdateControllerOnline; a change drives the WhenControllerOnline
    /// connection mode.
    /// </summary>
    protected bool ControllerOnline
    {
        get => _controllerOnline;

        private set
        {
            if (value == _controllerOnline)
                return;

            _controllerOnline = value;
            OnControllerOnlineChanged();
        }
    }

    [CanBeNull]
    public ISparkplugEdgeNodeProvider EdgeNodeProvider
    {
        [Pure]
        get => _edgeNodeProvider;

        protected set
        {
            // Uses reference equality, so replacing the provider with an equal but distinct
            // instance still counts as a change.
            if (ReferenceEquals(value, _edgeNodeProvider))
                return;

            var oldValue = _edgeNodeProvider;
            _edgeNodeProvider = value;
            OnEdgeNodeProviderChanged(oldValue);
        }
    }

    /// <exclude/>
    public bool ProducerOnline
    {
        get => _producerOnline;

        internal set
        {
            // Set from within the assembly. A real change can connect or disconnect in
            // WhenProducerOnline mode and recomputes ControllerOnline.
            if (value == _producerOnline)
                return;
            _producerOnline = value;
            OnProducerOnlineChanged();
        }
    }

    /// <summary>
    /// Publishing interval, in milliseconds.
    /// </summary>
    public int PublishingInterval
    {
        get => _publishingInterval;
        // Read only when the timer is created, so a new value takes effect at the next connect,
        // not on a running timer.
        set => _publishingInterval = value;
    }

    /// <summary>
    /// If set to true, only the last data point is sent in the event of multiple data points.
    /// </summary>
    public bool PublishLastDataOnly { get; set; } = DefaultPublishLastDataOnly;

    /// <summary>
    /// If set to true, this producer will operate in the report-by-exception mode.
    /// </summary>
    public bool ReportByException { get; set; } = DefaultReportByException;

    /// <summary>
    /// If set to true, data values of incompatible types will be converted when processing commands.
    /// </summary>
    public bool ConvertCommandData { get; set; } = DefaultConvertCommandData;

    /// <summary>
    /// Called by runtime environment when the producer is being starting.
    /// </summary>
    protected void Start()
    {
        // The write lock waits for in-flight reports, polls and publishes. It blocks new ones
        // until the metrics are wired and IsStarted is set.
        StartableReaderWriterLockSlim.EnterWriteLock();
        try
        {
            // Call event handler to allow last-minute changes
            OnStarting();

            // Initialize metrics
            Metrics.ForAll(
                metric =>
                {
                    // Every metric gets the device, edge node and producer before its own Start,
                    // so metric start-up can already reach them.
                    metric.Device = Device;
                    metric.EdgeNode = EdgeNode;
                    metric.BasicProducer = this;
                    metric.Start();
                }
            );

            // Set before connecting, because DataSourceConnectionSuccess ignores calls while the
            // producer is not started; without this the condition would stay at Connecting.
            IsStarted = true;

            if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenComponentStarted)
                InternalPerformConnectDataSource();
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Called by runtime environment when the producer is being stopped.
    /// </summary>
    protected void Stop()
    {
        StartableReaderWriterLockSlim.EnterWriteLock();
        try
        {
            // In WhenComponentStarted mode the disconnect runs before IsStarted is cleared.
            // DataSourceDisconnectionSuccess is then not ignored, and stopping publishing can
            // still flush a pending batch.
            if (DataSourceConnectionMode == SparkplugDataSourceConnectionMode.WhenComponentStarted)
                InternalPerformDisconnectDataSource();

            IsStarted = false;

            Metrics.ForAll(
                metric =>
                {
                    // Metrics are stopped before losing their references, the reverse of Start.
                    metric.Stop();
                    metric.Device = null;
                    metric.EdgeNode = null;
                    metric.BasicProducer = null;
                }
            );

            OnStopped();
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitWriteLock();
        }
    }

    internal void WriteMetric([NotNull] string metricName, [NotNull] SparkplugMetricData metricData)
    {
        // Write failures, such as an unknown metric or a type mismatch, raise WriteError instead
        // of propagating.
        var exception = TryWriteMetricData(metricName, metricData);
        if (exception != null)
            OnWriteError(metricName, exception);
    }

    [ItemNotNull, NotNull]
    private IEnumerable<SparkplugMetric> MetricsToPoll => Metrics.Where(
        metric => metric.IsReadable && metric.IsPollable);

    [NotNull]
    private BriviNex.BaseLib.Threading.ITimerAbstraction CreatePublishingTimer(int publishingInterval)
    {
        // Each tick runs InnerPublishingAction, with its timing recorded in the producer's
        // publishing statistics.
        return _timing.BuildPeriodicTimer(InnerPublishingAction, 0, publishingInterval,
            _statistics.PublishingStatistics);
    }

    private void InnerPublishingAction()
    {
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            // A tick that arrives after Stop does nothing.
            if (!IsStarted)
                return;

            if (ReportByException)
            {
                // In report-by-exception mode each tick releases the lock held since the previous
                // tick. That sends everything reported in between as one payload.
                UnlockPublishing();

                // Publishing not stopped yet? Then start collecting the next payload.
                if (_publishingTimer != null)
                    LockPublishing();
            }
            else
            {
                // Otherwise each tick is a full poll.
                PerformPoll();
            }
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    private void InternalPerformConnectDataSource()
    {
        // Connecting is set first, so a ConnectDataSource handler sees it and can later report
        // success or failure.
        DataSourceCondition = new BriviNex.BaseLib.Communication.ConnectedCondition(
            BriviNex.BaseLib.Communication.CommunicationConnectionState.Connecting);

        // Event
        var eventArgs = new SparkplugProducerProcessedEventArgs(EdgeNode, Device);
        OnConnectDataSource(eventArgs);
        // If no handler marks the event handled, the connection is assumed to succeed at once. A
        // handler that sets Handled leaves the condition at Connecting until it reports
        // DataSourceConnectionSuccess or DataSourceConnectionFailure.
        if (!eventArgs.Handled)
            DataSourceConnectionSuccess();
    }

    private void InternalPerformDisconnectDataSource()
    {
        // Disconnecting is set first; its change handler cancels reconnection and stops publishing
        // before DisconnectDataSource handlers run.
        DataSourceCondition = new BriviNex.BaseLib.Communication.ConnectedCondition(
            BriviNex.BaseLib.Communication.CommunicationConnectionState.Disconnecting);

        // Event
        var eventArgs = new SparkplugProducerProcessedEventArgs(EdgeNode, Device);
        OnDisconnectDataSource(eventArgs);
        // As with connecting, a handler that sets Handled leaves the condition at Disconnecting
        // until it reports DataSourceDisconnectionSuccess.
        if (!eventArgs.Handled)
            DataSourceDisconnectionSuccess();
    }

    [CanBeNull]
    [ThrowsNothing]
    private Exception InternalPublishDataPayload([NotNull] SparkplugPayload payload)
    {
        lock (_serializePauseResumeSendingDataMessages)
        {
            // The checks run in order: paused, then controller offline, then the actual publish;
            // the first one that applies decides the result.
            if (_sendingDataMessagesPaused)
                return SparkplugEngine.CreateEdgeNodePerformingRebirthException();

            if (!ControllerOnline)
            {
                // Without a primary host id, offline means the producer is offline. With one, it
                // means the host application is offline, matching how UpdateControllerOnline
                // derives ControllerOnline.
                return string.IsNullOrEmpty(EdgeNode?.PrimaryHostId)
                    ? SparkplugEngine.CreateProducerOfflineException()
                    : SparkplugEngine.CreateApplicationOfflineException();
            }

            // With no provider, the null-conditional call gives null and no error is raised.
            return EdgeNodeProvider?.PublishData(Device?.DeviceId, payload, PublishLastDataOnly, MetricIdentificationMode);
        }
    }

    [ThrowsNothing, UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private BriviNex.BaseLib.Communication.ConnectedCondition _dataSourceCondition =
        new BriviNex.BaseLib.Communication.ConnectedCondition();

    private void OnDataSourceConditionChanged(
        [NotNull] BriviNex.BaseLib.Communication.ConnectedCondition oldValue)
    {
        switch (_dataSourceCondition.ConnectionState)  // Note: have to use non-property direct instance here, it was already replaced at that time
        {
            // Connected starts publishing and Disconnecting stops it; other states only update the
            // automaton and raise the event.
            case CommunicationConnectionState.Connected:
            {
                OnDataSourceConnected();
                break;
            }
            case CommunicationConnectionState.Disconnecting:
            {
                OnDataSourceDisconnecting();
                break;
            }
        }

        // The automaton is updated before the event args read its Statistics.
        _dataSourceConditionStateAutomaton.ConnectedCondition = _dataSourceCondition;

        // Notify through an event
        var eventArgs = new BriviNex.BaseLib.Communication.ConnectedConditionChangedEventArgs(_dataSourceCondition,
            _dataSourceConditionStateAutomaton.Statistics);
        OnDataSourceConditionChanged(eventArgs);
    }

    private void PollMetric([NotNull] SparkplugMetric metric)
    {
        // Repeats the filter that MetricsToPoll applies, so a metric that is not readable or not
        // pollable is skipped whoever calls this.
        if (!metric.IsReadable || !metric.IsPollable)
            return;
        metric.PerformPoll();
    }

    private void ReconnectDataSource(
        [UnitOfMeasure("ms")] int reconnectIntervalMilliseconds)
    {
        // Any earlier retry is cancelled first, so at most one reconnection timer is pending.
        _reconnectionTimer?.Dispose();
        _reconnectionTimer = null;

        // A negative interval, -1 included by the declared limits, means no automatic retry; 0 and
        // above schedule a retry after that many milliseconds.
        if (reconnectIntervalMilliseconds >= 0)
        {
            _reconnectionTimer = _timing.CreateTimer(_ =>
                {
                    // An upgradeable lock lets the connect path take the write lock in
                    // DataSourceConnectionSuccess without releasing this one, and two such
                    // callbacks cannot overlap.
                    _dataSourceConnectionReaderWriterLockSlim.EnterUpgradeableReadLock();
                    try
                    {
                        // Reconnects only if the source is still Disconnected, so a connection
                        // restored in the meantime is not restarted.
                        if (_dataSourceCondition.ConnectionState == BriviNex.BaseLib.Communication.CommunicationConnectionState.Disconnected)
                            InternalPerformConnectDataSource();
                    }
                    finally
                    {
                        _dataSourceConnectionReaderWriterLockSlim.ExitUpgradeableReadLock();
                    }
                }, null, reconnectIntervalMilliseconds);
        }
    }

    private void StartPublishingIfNeeded()
    {
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            // A value of -1 turns off periodic publishing entirely.
            if (_publishingInterval != -1)
            {
                // A timer is created only in report-by-exception mode or when some metric is both
                // readable and pollable.
                if (ReportByException || MetricsToPoll.Any())
                {
                    // The first lock is taken before the timer starts, so the first tick's
                    // UnlockPublishing has a matching lock and does not drive the count below
                    // zero. A timer left from an earlier connection is stopped first.
                    StopPublishing();
                    if (ReportByException)
                        LockPublishing();
                    _publishingTimer = CreatePublishingTimer(_publishingInterval);
                }
            }
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
    private void StopPublishing()
    {
        StartableReaderWriterLockSlim.EnterReadLock();
        try
        {
            if (_publishingTimer == null)
                return;
            // In report-by-exception mode the open batch is flushed only when Dispose reports
            // success, after any running tick has finished.
            if (ReportByException)
            {
                var waitHandle = new ManualResetEvent(false);
                if (_publishingTimer.Dispose(waitHandle))
                {
                    // No tick can be inside its read lock while this thread holds the write lock.
                    if (!StartableReaderWriterLockSlim.IsWriteLockHeld)
                        waitHandle.WaitOne();
                    UnlockPublishing();
                }
            }
            else
                _publishingTimer.Dispose();
            // Cleared after disposal, so InnerPublishingAction no longer locks again and
            // StartPublishingIfNeeded can create a fresh timer.
            _publishingTimer = null;
        }
        finally
        {
            StartableReaderWriterLockSlim.ExitReadLock();
        }
    }

    [CanBeNull, ThrowsNothing]
    private Exception TryWriteMetricData(
        [NotNull, ValueDomain(typeof(SparkplugMetricNameValueDomain))] string metricName,
        [NotNull] SparkplugMetricData metricData)
    {
        // Find a metric, return appropriate error code if not found
        var exception = this.TryGetMetric(metricName, out var metric);
        // An unknown metric name ends here with the lookup's error.
        if (exception != null)
            return exception;

        // Historical data points are never written to a metric.
        if (metricData.IsHistorical)
            return SparkplugEngine.CreateWriteHistoricalDataException(metricName);

        // Convert the data type, if needed and not disabled
        SparkplugMetricData convertedMetricData;
        // Example: a value whose type differs from the metric's is rejected with a type mismatch
        // when conversion is off. When conversion is on, TryConvertMetricData decides and its
        // error, if any, is returned.
        if (ConvertCommandData)
        {
            exception = SparkplugUtilities.TryConvertMetricData(metricData, metric.DataType, out convertedMetricData);
            if (exception != null)
                return exception;
        }
        else
        {
            if (metricData.DataType == metric.DataType)
                convertedMetricData = metricData;
            else
                return SparkplugEngine.CreateWriteDataTypeMismatchException(metricName, metricData.DataType, metric.DataType);
        }

        // The metric's own write result is returned; WriteMetric treats a null result as no error.
        return metric.TryWrite(convertedMetricData);
    }

    private void UpdateControllerOnline()
    {
        // Example: with no edge node, or an empty PrimaryHostId, ControllerOnline follows
        // ProducerOnline. With a nonempty primary host id it follows ApplicationOnline, so
        // publishing needs that host application online.
        ControllerOnline = string.IsNullOrEmpty(EdgeNode?.PrimaryHostId)
            ? ProducerOnline
            : ApplicationOnline;
    }
}

} // namespace BriviNex.EasySparkplug.Implementation
