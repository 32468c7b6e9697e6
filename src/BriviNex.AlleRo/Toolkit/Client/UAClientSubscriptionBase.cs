/*
 * Manages a client-side OPC UA subscription built on the OPC UA SDK's Opc.Ua.Client.Subscription.
 * Connecting copies an SDK subscription from a template, clamps its keep-alive and lifetime
 * counts, adds it to a virtual session and pushes every current monitored item into it. Item
 * changes go from ManipulateSdkSubscription, with optional chunking, into an update context. Each
 * context batches its data-type checks and node resolutions into one service call each, then
 * applies the changes and records exceptions on the items. SDK publish-status events are queued
 * and drained one thread at a time; a stop arms a probation timer whose expiry marks publishing
 * halted and sets SubscriptionException. Connect, ExternalDisconnect, ForceRetrial and
 * TryManipulateSdkSubscription take the session's Serialize lock.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Internal;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Opc.Ua;

partial class UAClientSubscriptionBase : UASubscription, IDisposable
{
#region Private Fields

    /// <summary>
    /// Typed view of the base Session, assigned in OnSessionChange; assigning a different value
    /// through the property calls OnClientSessionChange.
    /// </summary>
    private UAClientSession
        _clientSession;

    /// <summary>
    /// Created once in the constructor with this subscription; LockMonitoredItems and
    /// UnlockMonitoredItems delegate to it.
    /// </summary>
    private readonly UAClientSubscriptionLocker
        _clientSubscriptionLocker;

    /// <summary>
    /// Kept non-null because the property setter rejects null; the constructor starts it with the
    /// default parameters.
    /// </summary>
    [NotNull]
    private UAClientSubscriptionParameters
        _clientSubscriptionParameters;

    /// <summary>
    /// Makes Dispose(bool) idempotent, so the halt timer is disposed at most once.
    /// </summary>
    private bool
        _disposed;

    /// <summary>
    /// Session captured when a connect starts and cleared at the end of InternalDisconnect.
    /// Reporting code reads it for counters, the event source and endpoint URLs. It is separate
    /// from ClientSession, which follows the base Session.
    /// </summary>
    private UAClientSession
        _internalClientSession;

    /// <summary>
    /// Defers reading Session.Timing until Timing is first used, because Session may not be
    /// assigned yet when the constructor runs.
    /// </summary>
    [NotNull]
    private readonly Lazy<ITiming>
        _lazyTiming;

    /// <summary>
    /// One-shot timer created by InitializeKeepAlive in the constructor. It is armed when
    /// publishing stops, disabled on recovery or disconnect, and disposed by an explicit Dispose.
    /// </summary>
    [NotNull]
    private ITimerAbstraction
        _publishingHaltTimer;

    /// <summary>
    /// The live SDK subscription, null while disconnected. It is changed only through
    /// SetSdkSubscription, so monitored items are told the new publishing interval.
    /// </summary>
    [CanBeNull]
    private Opc.Ua.Client.Subscription
        _sdkSubscription;

    /// <summary>
    /// Lets only one thread at a time drain the publish-status queue. SetupSdkSubscription replaces
    /// it with a fresh region for each new SDK instance.
    /// </summary>
    [NotNull]
    private InterlockedExecutionRegion
        _sdkPublishStatusChangedRegion = new();

    /// <summary>
    /// Holds the subscription exception and the retrial and reconnect decisions. It is created
    /// through the overridable factory before anything else, because the SubscriptionException
    /// getter reads it.
    /// </summary>
    [NotNull]
    private readonly UAClientSubscriptionState
        _subscriptionState;

    /// <summary>
    /// Warnings produced while setting up the SDK subscription; cleared when a connect attempt
    /// fails.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private List<Exception>
        _subscriptionWarnings;

    /// <summary>
    /// Virtual session the SDK subscription was added to. It is kept so that a disconnect can
    /// remove the subscription from that same session after the field has been cleared.
    /// </summary>
    private UAVirtualSession
        _virtualSession;

#endregion

    #region UAPublishingStoppedRecord

    /// <summary>
    /// Snapshot taken when publishing goes from running to stopped. The later stopped, halted and
    /// recovered reports use these values from that moment rather than the current ones.
    /// </summary>
    private struct UAPublishingStoppedRecord
    {
        /// <summary>
        /// Zero when no internal client session existed at snapshot time.
        /// </summary>
        public int
            ConnectSequenceNumber;

        public uint
            CurrentKeepAliveCount;

        public double
            CurrentPublishingInterval;

        [CanBeNull]
        public UAEndpointDescriptor
            EndpointDescriptor;

        /// <summary>
        /// Wall-clock time of the last SDK notification; the halted and stopped reports subtract it
        /// from DateTime.UtcNow to get the milliseconds of silence.
        /// </summary>
        public DateTime
            LastNotificationTime;

        public uint
            SubscriptionId;

        /// <summary>
        /// Monotonic tick count at the stop; the recovery report subtracts it from the current tick
        /// count to get how long publishing was stopped.
        /// </summary>
        public long
            TickCount;
    }

    #endregion

    #region UAPublishStatusChangedEntry

    /// <summary>
    /// One queued PublishStatusChanged notification. The constructor reads PublishingStopped at
    /// event time, so the consumer sees the state as it was when raised even if it is drained
    /// later. The cast throws InvalidCastException if the sender is not an SDK Subscription.
    /// </summary>
    private readonly struct UAPublishStatusChangedEntry
    {
        public UAPublishStatusChangedEntry([NotNull] object sender)
        {
            Sender = sender;
            PublishingStopped = ((Opc.Ua.Client.Subscription)sender).PublishingStopped;
        }

        public bool PublishingStopped { get; }

        [NotNull]
        public object Sender { get; }

        /// <summary>
        /// Has an empty body; marked as used implicitly so that analyzers do not flag it.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Order matters: the state object comes first because SubscriptionException reads it, and
    /// timing stays lazy because Session can still be unset here. The halt timer is created last,
    /// and Dispose depends on it existing.
    /// </summary>
    public UAClientSubscriptionBase([NotNull] UASubscriptionParameters subscriptionParameters) :
        base(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)))
    {
        _subscriptionState = CreateClientSubscriptionState();

        ClientSubscriptionParameters = UAClientSubscriptionParameters.Default;
        SubscriptionWarnings = new List<Exception>();

        // ReSharper disable once UnnecessaryLambda
        _lazyTiming = new Lazy<ITiming>(() => Session.Timing);
        _clientSubscriptionLocker = new UAClientSubscriptionLocker(this);

        this.InitializeKeepAlive();
    }

    #region Deterministic Finalization

    /// <summary>
    /// The finalizer path passes false, so only the disposed flag is set and the halt timer is not
    /// touched.
    /// </summary>
    ~UAClientSubscriptionBase()
    {
        Dispose(false);
    }

    #endregion

    #endregion

    #region Public Properties

    [CanBeNull]
    public UAClientSession ClientSession
    {
        [Pure]
        get { return _clientSession; }
        private set
        {
            // Only a change of reference calls OnClientSessionChange; assigning the same session
            // again does nothing.
            var oldValue = _clientSession;
            _clientSession = value;
            if (_clientSession != oldValue)
                OnClientSessionChange(oldValue);
        }
    }


    /// <summary>
    /// Gets or sets parameters controlling the client subscription.
    /// </summary>
    /// <exception cref="ArgumentNullException">Value is a null reference.</exception>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public UAClientSubscriptionParameters ClientSubscriptionParameters
    {
        [Pure]
        get { return _clientSubscriptionParameters; }
        // A null value throws ArgumentNullException before the field changes, so the previous
        // parameters stay in force.
        set { _clientSubscriptionParameters = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Reports an exception thrown when the subscription was being manipulated in the communication layer.
    /// </summary>
    [CanBeNull]
    public Exception SubscriptionException
    {
        [Pure]
        get { return _subscriptionState.Exception; }
        // Takes the SDK session's Serialize lock first, when one exists, then the state lock. The
        // exception swap and the fan-out to monitored items therefore happen under both. The
        // lockTaken flag makes sure the finally releases only a lock that was actually acquired.
        internal set
        {
            var session = _subscriptionState.ClientSubscription.Session;
            var lockTaken = false;
            try
            {
                if (session is not null)
                    Monitor.Enter(session.Serialize, ref lockTaken);
                lock (_subscriptionState)
                {
                    var oldValue = _subscriptionState.Exception;
                    _subscriptionState.Exception = value;
                    // Compares references: only a different exception object notifies the
                    // monitored items, so setting null over null or the same instance again is
                    // silent.
                    if (_subscriptionState.Exception != oldValue)
                        OnSubscriptionExceptionChange(oldValue);
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(session.Serialize);
            }
        }
    }


    /// <summary>
    /// Textual information about situations that don't prevent the subscription from functioning properly,
    /// but it might be necessary to notify the user.
    /// </summary>
    /// <exception cref="ArgumentNullException">Value is a null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public List<Exception> SubscriptionWarnings
    {
        [Pure, ItemNotNull, NotNull]
        get { return _subscriptionWarnings; }
        // A null list throws ArgumentNullException.
        private set { _subscriptionWarnings = Check.PassThroughAllNonNull(value, nameof(value)); }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Calling Connect on an already connected subscription is a no-op. To build a new SDK
    /// subscription, disconnect first.
    /// </summary>
    public void Connect()
    {
        lock (Session.Serialize)
        {
            // Do not reconnect, to spare SDK Subscription instance Id, and to make it possible to Unlock the object.
            if (GetSdkSubscription() is not null)
                return;

            // Runs under the lock taken above, which InternalConnect relies on.
            InternalConnect();
        }
    }

    /// <summary>
    /// Deletes the SDK subscription from the server when connected. It then clears
    /// SubscriptionException whether or not a subscription existed, so an externally disconnected
    /// subscription reports no error.
    /// </summary>
    public void ExternalDisconnect()
    {
        lock (Session.Serialize)
        {
            // This also deletes the instance from the server.
            DisconnectWait(true);

            SubscriptionException = null;
        }
    }

    /// <summary>
    /// Standard dispose pattern: the managed cleanup runs once and the finalizer is suppressed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    [CanBeNull]
    public UAClientMonitoredItem FindMonitoredItem([NotNull] Func<UAClientMonitoredItem, bool> predicate)
    {
        // Adapts the typed predicate to the base search. Both casts assume every monitored item in
        // the base set is a UAClientMonitoredItem and throw InvalidCastException otherwise.
        return (UAClientMonitoredItem)base.FindMonitoredItem(monitoredItem => predicate((UAClientMonitoredItem)monitoredItem));
    }

    /// <summary>
    /// Resets the retrial state of the subscription and of each of its monitored items together,
    /// under the session lock, so the reconnector sees one consistent state.
    /// </summary>
    public void ForceRetrial()
    {
        lock (Session.Serialize)
        {
            _subscriptionState.ForceRetrial();

            foreach (var clientMonitoredItem in GetClientMonitoredItemSet())
                clientMonitoredItem.ForceRetrial();
        }
    }

    /// <summary>
    /// Must be paired with UnlockMonitoredItems; Reconnector does this in a try/finally.
    /// </summary>
    public void LockMonitoredItems()
    {
        _clientSubscriptionLocker.Lock();
    }

    public void UnlockMonitoredItems()
    {
        _clientSubscriptionLocker.Unlock();
    }

#endregion

#region Protected and Internal Properties

    /// <summary>
    /// Client session.
    /// </summary>
    [CanBeNull]
    protected internal UAClientSession InternalClientSession
    {
        // Non-null from the start of InternalConnect until the end of InternalDisconnect,
        // including after a connect attempt fails.
        [Pure]
        get { return _internalClientSession; }
        private set { _internalClientSession = value; }
    }

    [ItemNotNull]
    [NotNull]
    protected internal IReadOnlyCollection<UAClientMonitoredItem> GetClientMonitoredItemSet()
    {
        // Returns the base class monitored items viewed as client monitored items.
        return this.GetMonitoredItemSet<UAClientMonitoredItem>();
    }

    /// <summary>
    /// Null when no connect has captured a session, so every event raised through it uses the
    /// null-conditional operator.
    /// </summary>
    [CanBeNull]
    protected UAClientEngineEventSource
        EngineEventSource => InternalClientSession?.EngineEventSource;

    [NotNull]
    protected UAClientSubscriptionLocker
        Locker => _clientSubscriptionLocker;

    /// <summary>
    /// Non-null only between a successful GetVirtualSession call and a failed SDK creation or a
    /// disconnect.
    /// </summary>
    [CanBeNull]
    protected UAVirtualSession
        VirtualSession
    {
        [Pure]
        get { return _virtualSession; }
        private set { _virtualSession = value; }
    }

#endregion

    #region Protected and Internal Methods

    /// <summary>
    /// Seeds a newly added item with the SDK subscription's current publishing interval. The read
    /// is under Serialize so it cannot see a half-swapped SDK subscription. When disconnected, the
    /// item keeps its value until OnSdkSubscriptionChange sets one on the next connect.
    /// </summary>
    protected override void AfterMonitoredItemAdded([NotNull] UAMonitoredItem monitoredItem)
    {
        base.AfterMonitoredItemAdded(monitoredItem);

        if (Session is null)
            return;

        var clientMonitoredItem = (UAClientMonitoredItem)monitoredItem;

        // We need to synchronize, to read the information consistently.
        lock (Session.Serialize)
        {
            var sdkSubscription = GetSdkSubscription();

            if (sdkSubscription is not null)
                clientMonitoredItem.SubscriptionPublishingInterval = sdkSubscription.CurrentPublishingInterval;
        }
    }

    /// <summary>
    /// Overridable factory; it is called from the constructor before derived fields are
    /// initialized.
    /// </summary>
    [NotNull]
    protected virtual UAClientSubscriptionState CreateClientSubscriptionState()
    {
        return new UAClientSubscriptionState(this);
    }

    /// <summary>
    /// Safe to call repeatedly; only the first call with disposing true disposes the halt timer.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
                DisposeKeepAlive();
            _disposed = true;
        }
    }

    /// <summary>
    /// Callers hold Session.Serialize, as Connect and Reconnector do. Keep-alive flags are reset
    /// first. A missing virtual session or a failed SDK creation publishes an exception and leaves
    /// no SDK subscription, so a later Connect tries again. On success the SDK subscription is set
    /// before the items are pushed, OnConnected runs, and the exception is cleared last.
    /// </summary>
    protected virtual void InternalConnect()
    {
        ConnectKeepAlive();

        var clientSession = ClientSession;

        InternalClientSession = clientSession;
        var virtualSession = clientSession.GetVirtualSession();
        if (virtualSession is null)
        {
            SubscriptionWarnings.Clear();
            // The session's own error message, if any, is carried into the subscription exception
            // so the user can see why the session was unusable.
            SubscriptionException = UAEngineException.Create(UAEngineReason.ClientSessionNotConnected, null,
                InternalClientSession.SessionException?.Message);
            return;
        }
        VirtualSession = virtualSession;

        // A non-null exception means nothing is adopted: warnings are cleared, the error is
        // published and VirtualSession is reset.
        var exception = CreateAndAddToSdkSession(virtualSession, out var sdkTempSubscription, out var sdkTempWarnings);
        if (exception is not null)
        {
            SubscriptionWarnings.Clear();
            SubscriptionException = exception;
            VirtualSession = null;
            return;
        }

        // Must precede ManipulateSdkSubscription: it gives items the revised publishing interval
        // and makes GetSdkSubscription non-null for the condition refresh, which reads the
        // subscription id.
        SetSdkSubscription(sdkTempSubscription);
        SubscriptionWarnings = sdkTempWarnings;

        var clientMonitoredItemSet = GetClientMonitoredItemSet();
        // Every current monitored item is added, with nothing to remove or modify, because the SDK
        // subscription is brand new.
        ManipulateSdkSubscription(sdkTempSubscription, null, null, clientMonitoredItemSet);

        OnConnected();

        // Clearing the exception last marks the whole connect as successful; per-item failures
        // stay on the items themselves.
        SubscriptionException = null;
    }

    /// <summary>
    /// Builds the SDK subscription by copying the template inside PerformSdkAction. If anything
    /// throws after the copy exists, the copy is disposed before the exception is rethrown.
    /// </summary>
    [NotNull]
    [Trace(Extensions = "E,g,>r", Include = "PublishingInterval,Id")]
    protected virtual Opc.Ua.Client.Subscription NewSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscriptionTemplate)
    {
        Opc.Ua.Client.Subscription sdkTempSubscription = null;
        try
        {
            InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Object, "Subscription..ctor", () =>
            {
                // In the SDK, 'publish = true' means to send a Publish Request. This happens only
                // after the subscription has been added to the session.
                sdkTempSubscription = new Opc.Ua.Client.Subscription(sdkSubscriptionTemplate, false);
            });
            return sdkTempSubscription;
        }
        catch (Exception)
        {
            sdkTempSubscription?.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Hook for derived classes; empty here. It runs only when the reference actually changes.
    /// </summary>
    protected virtual void OnClientSessionChange([CanBeNull] UAClientSession oldValue)
    {
    }

    /// <summary>
    /// Hook called at the end of a successful InternalConnect, before SubscriptionException is
    /// cleared.
    /// </summary>
    protected virtual void OnConnected()
    {
    }

    /// <summary>
    /// Hook called after monitored items are disconnected and keep-alive is stopped, but while
    /// InternalClientSession is still set.
    /// </summary>
    protected virtual void OnDisconnected()
    {
    }
        
    /// <summary>
    /// Keeps ClientSession in step with the base Session; the cast throws if the new session is not
    /// a UAClientSession.
    /// </summary>
    protected override void OnSessionChange([CanBeNull] UASession oldValue)
    {
        base.OnSessionChange(oldValue);
        ClientSession = (UAClientSession)Session;
    }

    /// <summary>
    /// Each monitored item is told of the change together with the previous exception.
    /// </summary>
    protected virtual void OnSubscriptionExceptionChange([CanBeNull] Exception oldValue)
    {
        foreach (var monitoredItem in GetClientMonitoredItemSet())
            monitoredItem.SubscriptionExceptionChanged(this, oldValue);
    }

    /// <summary>
    /// Issues at most one ConditionRefresh method call for the subscription. Only items that have
    /// auto-refresh enabled, an event filter and no current exception qualify. If the call fails,
    /// every qualifying item receives the same exception object with the added details. It requires
    /// a connected SDK subscription whenever any item qualifies.
    /// </summary>
    protected void PerformConditionRefresh([NotNull] IEnumerable<UAClientMonitoredItem> candidateMonitoredItemList)
    {
        var monitoredItemList =
            candidateMonitoredItemList
                .Where(item =>
                {
                    var monitoringEntry = item.MonitoringEntry;
                    if (monitoringEntry is not null
                        && monitoringEntry.AutoConditionRefresh
                        && monitoringEntry.MonitoringParameters?.EventFilter is not null)
                    {
                        // It would be more correct to take into account the SDK monitored item property IsSubscribed here. 
                        return item.MonitoredItemException is null;
                    }
                    else
                        return false;
                })
                .ToList();

        // The array is used only to test whether any item qualified; its values are not passed on.
        var monitoredItemStatusCodeIds = monitoredItemList.Select(item => item.SdkMonitoredItem.Status.Id).ToArray();
        if (monitoredItemStatusCodeIds.Length != 0)
        {
            var sdkSubscription = GetSdkSubscription();

            // ConditionRefresh is called on the ConditionType object with the SDK subscription id
            // as its only argument.
            var callEntries = new []
            {
                new UACallEntry(UAObjectTypeIds.ConditionType, UAMethodIds.ConditionType_ConditionRefresh, new object[] { sdkSubscription.Id }),
            };
            ClientSession.InternalCallMethods(callEntries, out var generalExceptionArray,
                out var methodOutputArgumentsArray, out var warningsArray);

            // Only one call entry was sent, so its result is at index zero.
            var exception = generalExceptionArray[0];
            if (exception is not null)
            {
                exception.AddDetail("This error was reported from the automatic condition refresh (optional).");
                exception.AddDetail("The condition refresh may be unsupported by the server.");
                foreach (var monitoredItem in monitoredItemList)
                    monitoredItem.MonitoredItemException = exception;
            }
        }
    }

#region SetupSdkSubscription

    /// <summary>
    /// Copies the requested publishing interval and priority onto the SDK subscription, then
    /// derives the keep-alive and lifetime counts from that interval. It also installs a fresh
    /// bounded notification queue and region before hooking the publish-status event. A priority of
    /// zero yields a warning only; it does not stop the connect.
    /// </summary>
    protected virtual void SetupSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [NotNull, ItemNotNull] out List<Exception> warnings)
    {
        // Publishing interval
        var publishingInterval = SubscriptionParameters.PublishingInterval;
        sdkSubscription.PublishingInterval = publishingInterval;

        // Priority (settable only locally)
        byte priority = SubscriptionParameters.Priority;
        sdkSubscription.Priority = priority;

        SetupSdkSubscriptionCounts(sdkSubscription, publishingInterval);

        // Initialize the SDK notification stream
        _sdkPublishStatusChangedQueue = new ThreadSafeQueue<UAPublishStatusChangedEntry>(
            ClientSubscriptionParameters.PublishStatusChangedQueueLimit);
        _sdkPublishStatusChangedRegion = new InterlockedExecutionRegion();
        // The queue and region are created before the handler is attached, so the first event
        // always finds a queue.
        sdkSubscription.PublishStatusChanged += Subscription_PublishStatusChanged;

        warnings = new List<Exception>();
        // Checked after assigning, on the value the SDK subscription now holds.
        if (sdkSubscription.Priority == 0)
            warnings.Add(UAEngineException.Create(UAEngineReason.SdkWarnPriorityIsZero));    
    }

#endregion

    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    protected internal Opc.Ua.Client.Subscription GetSdkSubscription()
    {
        return _sdkSubscription;
    }

    /// <summary>
    /// Chooses the add chunk size. When the largest of the three counts is exactly 1 it is 1, and
    /// the session maximum is not queried. Example: 2500 adds with a session maximum of 1000 give
    /// three calls of 1000, 1000 and 500 items, and removals and modifications go only with the
    /// first. Condition refresh then runs over modified and added items.
    /// </summary>
    [Trace(Extensions = "F,g,>r", Include = "Id")]
    protected internal void ManipulateSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        // Each input is enumerated several times here, in chunking and for the refresh, so a lazy
        // sequence runs its query each time.
        var removeCount = itemsToRemove?.Count() ?? 0;
        var modifyCount = itemsToModify?.Count() ?? 0;
        var addCount = itemsToAdd?.Count() ?? 0;

        var chunkSize = Math.Max(Math.Max(removeCount, modifyCount), addCount) == 1
            ? 1
            : ClientSession.GetMaximumMonitoredItemsPerCall();
        
        // With no adds, removals and modifications still go out in one call; if all three are
        // null, nothing is sent.
        if (addCount == 0)
        {
            // Special case - only a single call is made if there is nothing to add.
            PerformSdkSubscriptionChanges(sdkSubscription, itemsToRemove, itemsToModify, null);
        }
        else
        {
            // Each add chunk goes to its own PerformSdkSubscriptionChanges call. The remove and
            // modify lists go with the first chunk only.
            var firstChunk = true;
            // Consecutive chunks of chunkSize, the last one possibly shorter.
            foreach (var itemsToAddChunk in itemsToAdd.Chunk(chunkSize))
            {
                PerformSdkSubscriptionChanges(sdkSubscription, firstChunk ? itemsToRemove : null,
                    firstChunk ? itemsToModify : null, itemsToAddChunk);
                firstChunk = false;
            }
        }

        // Removed items are left out because they no longer receive events.
        var refreshConditionsCheck = (itemsToModify ?? Array.Empty<UAClientMonitoredItem>())
            .Concat(itemsToAdd ?? Array.Empty<UAClientMonitoredItem>());
        PerformConditionRefresh(refreshConditionsCheck);
    }

    /// <summary>
    /// Does nothing while disconnected. With affectSdkSession true the SDK subscription is also
    /// removed from its session.
    /// </summary>
    internal void DisconnectWait(bool affectSdkSession)
    {
        if (GetSdkSubscription() is not null)
            InternalDisconnect(affectSdkSession);
    }

    /// <summary>
    /// A new monitoring entry is treated as an ordinary item change by the base class.
    /// </summary>
    internal virtual void MonitoredItemMonitoredEntryChanged([NotNull] UAMonitoredItem monitoredItem, [CanBeNull] UAMonitoringEntry oldValue)
    {
        AfterMonitoredItemChanged(monitoredItem);
    }

    /// <summary>
    /// Gives up silently if the Serialize lock is not acquired within the timeout, leaving the work
    /// to a later call. With the lock, each item's own reconnector runs while items are locked.
    /// After that, the whole subscription reconnects if its state says it is due.
    /// </summary>
    internal void Reconnector(int millisecondsTimeout)
    {
        var lockTaken = false;
        try
        {
            Monitor.TryEnter(Serialize, millisecondsTimeout, ref lockTaken);
            if (!lockTaken)
                return;

            // A snapshot, so the item set may change while the reconnectors run.
            var clientMonitoredItemList = GetClientMonitoredItemSet().ToList();
            if (clientMonitoredItemList.Count != 0)
            {                
                LockMonitoredItems();
                try
                {
                    foreach (var clientMonitoredItem in clientMonitoredItemList)
                        clientMonitoredItem.Reconnector();
                }
                finally
                {
                    UnlockMonitoredItems();
                }
            }
            
            
            // Global subscription reconnection

            if (_subscriptionState.NeedsReconnectNow())
            {
                UAEngineBase.TraceSource.SafeTraceInformation("UAClientSubscription will reconnect now");
                Connect();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(Serialize);
        }
    }

    /// <summary>
    /// Copies only a non-null session exception. A cleared session exception leaves the
    /// subscription's error until a successful connect or ExternalDisconnect clears it.
    /// </summary>
    [Trace(Extensions = "F,g,>r", Include = "<=A")]
    internal virtual void SessionExceptionChanged(
        [NotNull] UAClientSessionBase clientSessionBase,
        [CanBeNull] Exception oldValue)
    {
        var exception = clientSessionBase.SessionException;
        if (exception is not null)
            SubscriptionException = exception;
    }

    /// <summary>
    /// Returns false without touching the server when there is no session or no SDK subscription.
    /// Such items are picked up later, because InternalConnect pushes the full item set.
    /// </summary>
    internal bool TryManipulateSdkSubscription(
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        if (Session is null)
            return false;

        lock (Session.Serialize)
        {
            var sdkSubscription = GetSdkSubscription();
            if (sdkSubscription is null)
                return false;
            
            // ReSharper disable once PossibleNullReferenceException
            ManipulateSdkSubscription(sdkSubscription, itemsToRemove, itemsToModify, itemsToAdd);
            return true;
        }
    }

#endregion

    #region Private Methods

    /// <summary>
    /// For each item it records a create entry and queues a data-type check for data items only,
    /// not event items. It then queues a node resolution and asks the item to create its SDK
    /// monitored item. The queued operations run later in EndUpdateSdkMonitoredItems, so their
    /// completion callbacks fire only after all items are queued.
    /// </summary>
    private void AddMonitoredItemsToSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [NotNull] IEnumerable<UAClientMonitoredItem> clientMonitoredItemEnumerable,
        [NotNull] UAUpdateContext updateContext)
    {
        foreach (var clientMonitoredItem in clientMonitoredItemEnumerable)
        {
            var updateContextItem = new UAUpdateContextItem(clientMonitoredItem, UASubscriptionChange.CreateItem);
            updateContext.Add(updateContextItem);

            var monitoringEntry = clientMonitoredItem.MonitoringEntry;
            var nodeDescriptor = monitoringEntry.NodeDescriptor;

            // Check Data's type only for data items, not for events.
            if (monitoringEntry.MonitoringParameters.EventFilter is null)
            {
                var checkDataTypeOperation =
                    new UACheckDataTypeOperation(
                        Tuple.Create(nodeDescriptor, monitoringEntry.AttributeId),
                        operationResult =>
                        {
                            OnCompleteCheckDataType(operationResult, clientMonitoredItem, updateContextItem);
                        }
                    );
                updateContextItem.AddOperation(checkDataTypeOperation);
            }

            // Clear the SDK NodeId just before the resolution.
            clientMonitoredItem.SdkNodeId = null;
            var resolveNodeDescriptorOperation = new UAResolveNodeDescriptorOperation(
                nodeDescriptor,
                valueResult => OnCompleteResolveNodeDescriptor(valueResult, clientMonitoredItem, updateContextItem));
            updateContextItem.AddOperation(resolveNodeDescriptorOperation);

            var updateContextClientSession = updateContext.ClientSession;
            clientMonitoredItem.CreateAndAddToSdkSubscription(updateContextClientSession, sdkSubscription, updateContextItem);
        }
    }

    /// <summary>
    /// Reduces the keep alive and lifetime counts to remain within tolerance of what the UA layer can actually perform.
    /// </summary>
    private void AdjustSdkCounts(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        uint maxKeepAliveCount,
        uint maxLifetimeCount)
    {
        // Reads the counts set by InitializeSdkCounts; the SDK properties are written back only at
        // the end, if anything changed.
        var keepAliveCount = sdkSubscription.KeepAliveCount;
        var lifetimeCount = sdkSubscription.LifetimeCount;

        uint correctedKeepAliveCount = 0;
        uint correctedLifetimeCount = 0;
        // A keep-alive count of zero leaves both corrections at zero. Then only the lifetime
        // ceiling below applies.
        if (sdkSubscription.KeepAliveCount != 0)
        {
            // Invariants are specified by OPC UA spec.
            correctedKeepAliveCount = Math.Min(maxLifetimeCount / 3, maxKeepAliveCount);
            // The product is computed in 64 bits, so three times a large maximum cannot wrap
            // before the minimum is taken.
            correctedLifetimeCount = (uint)Math.Min(maxKeepAliveCount * 3L, maxLifetimeCount);
        }
        
        if (sdkSubscription.KeepAliveCount != 0 && keepAliveCount > correctedKeepAliveCount)
            keepAliveCount = correctedKeepAliveCount;

        // Adjust Lifetime so that (it is at least 3x KeepAliveCount) && (but still within LifetimeDueTime).
        if (lifetimeCount < correctedLifetimeCount && lifetimeCount < 3 * keepAliveCount)
            lifetimeCount = 3 * keepAliveCount;
        
        if (lifetimeCount > maxLifetimeCount)
            lifetimeCount = maxLifetimeCount;

        // Writes back and reports the new and old values only when a count actually changed.
        if (keepAliveCount != sdkSubscription.KeepAliveCount || lifetimeCount != sdkSubscription.LifetimeCount)
        {
            var connectSequenceNumber = InternalClientSession.ConnectSequenceNumber;
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            EngineEventSource?.SubscriptionPublishingCountsAdjusted(connectSequenceNumber, endpointUrlString, keepAliveCount, lifetimeCount,
                sdkSubscription.KeepAliveCount, sdkSubscription.LifetimeCount, maxKeepAliveCount, maxLifetimeCount);
            sdkSubscription.KeepAliveCount = keepAliveCount;
            sdkSubscription.LifetimeCount = lifetimeCount;
        }
    }

    /// <summary>
    /// The context is bound to the current client session and collects every per-item operation for
    /// one batch.
    /// </summary>
    private void BeginUpdateSdkMonitoredItems([NotNull] out UAUpdateContext updateContext)
    {
        updateContext = new UAUpdateContext(ClientSession);
    }

    [CanBeNull]
    [Trace(Extensions = "Try,g,>r", Include = "Id,=TP,=*LEC")]
    private Exception ChangeMonitoredItemsInSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        // Since there may be legit situation when we are asked to do nothing, we want to avoid
        // creating and destroying a batch context, so let's handle this.
        if ((itemsToRemove, itemsToModify, itemsToAdd) is (null, null, null))
            return null;
        
        BeginUpdateSdkMonitoredItems(out var updateContext);
        
        ChangeMonitoredItemsInSdkSubscription(sdkSubscription, itemsToRemove, itemsToModify, itemsToAdd, updateContext);
        
        // Resolution has to finish before PerformChanges, which returns the exception for the
        // whole batch or null.
        EndUpdateSdkMonitoredItems(updateContext);
        return updateContext.PerformChanges(this, sdkSubscription);
    }


    /// <summary>
    /// Only queues work into the context; nothing is sent to the server until the caller resolves
    /// and performs it.
    /// </summary>
    private void ChangeMonitoredItemsInSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd,
        [NotNull] UAUpdateContext updateContext)
    {
        // Remove first, to guarantee that the node names, if duplicate, will be delivered in the expected order.
        if (itemsToRemove is not null)
            RemoveMonitoredItemsFromSdkSubscription(sdkSubscription, itemsToRemove, updateContext);

        if (itemsToModify is not null)
            ModifyMonitoredItemsInSdkSubscription(sdkSubscription, itemsToModify, updateContext);

        // Add last, to guarantee that the node names, if duplicate, will be delivered in the expected order.
        if (itemsToAdd is not null)
            AddMonitoredItemsToSdkSubscription(sdkSubscription, itemsToAdd, updateContext);
    }

    /// <summary>
    /// Repairs items that failed after a batch. Failed modified items drop only their SDK monitored
    /// item and keep the client handle, so a reconnect can retry them. Failed added items are fully
    /// disconnected, which needs one more round trip to apply the SDK subscription's pending
    /// changes. If that also fails, their modified flags are reset and the failure is reported.
    /// </summary>
    private void CleanupSdkSubscriptionChanges(
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        var sdkSubscription = GetSdkSubscription();

        // Modified items have "something wrong" or they wouldn't be modified, and they also didn't explicitly delete themselves.
        // We only have to destroy the SDK monitored item, but preserve its Client Handle, so that the UAMonitoredItem reconnector 
        // may succeed in a retry.

        if (itemsToModify is not null)
        {
            foreach (var itemWithException in itemsToModify.Where(item => item.MonitoredItemException is not null))
                itemWithException.Disconnect(sdkSubscription, false);
        }

        if (itemsToAdd is not null)
        {
            var roundTripRequired = false;
            var badItemList =
                itemsToAdd
                    .Where(item => item.MonitoredItemException is not null)
                    .ToList();

            foreach (var itemWithException in badItemList)
            {               
                // One round trip is made no matter how many added items failed.
                roundTripRequired = true;
                itemWithException.Disconnect(sdkSubscription, true);
            }

            if (roundTripRequired)
            {
                // Because it will attempt to remove it from the SDK subscription, not knowing that it is already gone,
                // the whole transaction has to be tried using the service.
                var changesException = ApplySdkSubscriptionChanges(sdkSubscription);

                // Cleanup on errors ...
                foreach (var itemWithException in badItemList)
                {
                    // Runs for each failed item whether the round trip succeeded or not.
                    itemWithException.FinalizeInternalDisconnect();
                }
                if (changesException is not null)
                {
                    ResetMonitoredItemsAttributesModified(badItemList);
                    var connectSequenceNumber = InternalClientSession.ConnectSequenceNumber;
                    var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
                    var actualItemCount = badItemList.Count;
                    // The event is raised only while the counter's returned value is at most 1,
                    // which limits repeated reports of the same reason.
                    if (InternalClientSession.Counters.Increment(nameof(UAEngineReason.SubscriptionCompensateChangesFailure)) <= 1)
                        EngineEventSource?.SubscriptionCompensateChangesFailure(connectSequenceNumber, endpointUrlString, sdkSubscription.Id,
                            changesException.Message ?? "", actualItemCount);
                }
            }
        }
    }

    /// <summary>
    /// Copies the template first and then applies the parameters and counts, because
    /// SetupSdkSubscription configures the new instance, not the template.
    /// </summary>
    private void CreateSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscriptionTemplate,
        [NotNull] out Opc.Ua.Client.Subscription sdkSubscription,
        [NotNull, ItemNotNull] out List<Exception> warnings)
    {
        // Create and configure a new SDK subscription instance.
        sdkSubscription = NewSdkSubscription(sdkSubscriptionTemplate);
        SetupSdkSubscription(sdkSubscription, out warnings);
    }

    /// <summary>
    /// Detaches the publish-status handler and drops the queue. A callback already in flight then
    /// finds no queue and returns without acting.
    /// </summary>
    private void DestroySdkSubscription([NotNull] Opc.Ua.Client.Subscription sdkSubscription)
    {
        sdkSubscription.PublishStatusChanged -= Subscription_PublishStatusChanged;

        _sdkPublishStatusChangedQueue = null;
    }

    /// <summary>
    /// Computes ceilings so that keep-alive and lifetime, multiplied by the publishing interval,
    /// stay within limits. The interval and counts are first raised to the assumed minimums, which
    /// affects only these tests. Example at 1000 ms: the keep-alive ceiling is (int.MaxValue - 1) /
    /// 1000 = 2147483. A maximum lifetime due time of 3,600,000 ms gives a lifetime ceiling of
    /// 3600. Both ceilings stay at least 1.
    /// </summary>
    private void DetermineMaximumCounts(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        out uint maxKeepAliveCount,
        out uint maxLifetimeCount)
    {
        var assumedMinimumPublishingInterval = ClientSubscriptionParameters.AssumedMinimumPublishingInterval;
        var assumedMinimumKeepAliveCount = (uint)ClientSubscriptionParameters.AssumedMinimumKeepAliveCount;
        var assumedMinimumLifetimeCount = (uint)ClientSubscriptionParameters.AssumedMinimumLifetimeCount;

        // There is a hidden minimum on how fast keep-alives there can be.
        // Without it, the code would sometimes report this kind of error:
        // ArgumentOutOfRangeException: Specified argument was out of the range of valid values.
        //    at Opc.Ua.Client.Subscription.WorkerThread()          

        var publishingInterval = Math.Max(sdkSubscription.PublishingInterval, assumedMinimumPublishingInterval);
        var keepAliveCount = Math.Max(sdkSubscription.KeepAliveCount, assumedMinimumKeepAliveCount);
        var lifetimeCount = Math.Max(sdkSubscription.LifetimeCount, assumedMinimumLifetimeCount);

        // uint.MaxValue means no limit; AdjustSdkCounts then leaves the corresponding count alone.
        maxKeepAliveCount = uint.MaxValue;
        maxLifetimeCount = uint.MaxValue;
        // A keep-alive count of zero skips the keep-alive ceiling.
        if (sdkSubscription.KeepAliveCount != 0
            && ((long)keepAliveCount * publishingInterval > int.MaxValue - 1))
        {
            var maxKeepAliveCountUIntLocal = (uint)((int.MaxValue - 1) / (double)publishingInterval);
            maxKeepAliveCountUIntLocal = Math.Max(maxKeepAliveCountUIntLocal, 1);
            maxKeepAliveCount = Math.Min(maxKeepAliveCount, maxKeepAliveCountUIntLocal);
        }

        double maximumLifetimeDueTime = ClientSubscriptionParameters.MaximumLifetimeDueTime;
        if ((long)lifetimeCount * publishingInterval > maximumLifetimeDueTime)
        {
            var maxLifetimeCountUIntLocal = (uint)(maximumLifetimeDueTime / publishingInterval);
            maxLifetimeCountUIntLocal = Math.Max(maxLifetimeCountUIntLocal, 1);
            maxLifetimeCount = Math.Min(maxLifetimeCount, maxLifetimeCountUIntLocal);
        }
    }

    /// <summary>
    /// Converts the fastest allowed keep-alive and lifetime periods into counts by rounding up the
    /// division by the publishing interval. Example: 5000 ms gives 5 at a 1000 ms interval and 17
    /// at a 300 ms interval. An interval of zero gives 1. The debug variants apply while a debugger
    /// is attached.
    /// </summary>
    private void DetermineMinimumCounts(
        int publishingInterval,
        out uint minKeepAliveCount,
        out uint minLifetimeCount)
    {
        var debuggerAttached = ClientSession.ClientEngine.IsDebuggerAttached();
        var fastestKeepAliveInterval = debuggerAttached
            ? ClientSubscriptionParameters.FastestKeepAliveIntervalDebug
            : ClientSubscriptionParameters.FastestKeepAliveInterval;
        var fastestLifetimeInterval = debuggerAttached
            ? ClientSubscriptionParameters.FastestLifetimeIntervalDebug
            : ClientSubscriptionParameters.FastestLifetimeInterval;

        minKeepAliveCount = (uint)(publishingInterval == 0 ? 1 : ((fastestKeepAliveInterval - 1) / publishingInterval) + 1);
        minLifetimeCount = (uint)(publishingInterval == 0 ? 1 : ((fastestLifetimeInterval - 1) / publishingInterval) + 1);
    }

    /// <summary>
    /// Runs every queued data-type check and node resolution of the batch before the changes are
    /// performed.
    /// </summary>
    private void EndUpdateSdkMonitoredItems([NotNull] UAUpdateContext updateContext)
    {
        ResolveContextItems(updateContext.UpdateContextItemList);
    }

    /// <summary>
    /// A true result from LossyEnqueue is treated as an overflow of the bounded queue. The event
    /// carries the queue's bounded capacity and is reported only for the first counted occurrence.
    /// </summary>
    private void EnqueueSdkPublishStatusChanged(
        [NotNull] ThreadSafeQueue<UAPublishStatusChangedEntry> sdkPublishStatusChangedQueue,
        [NotNull] object sender,
        [CanBeNull] EventArgs eventArgs)
    {
        if (sdkPublishStatusChangedQueue.LossyEnqueue(new UAPublishStatusChangedEntry(sender)))
        {
            var clientSession = InternalClientSession;
            if (clientSession is null)
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "Warning: InternalClientSession is null in UAClientSubscriptionBase.EnqueueSdkPublishStatusChanged, nowhere to report to.");
            }
            else
            {
                var connectSequenceNumber = clientSession.ConnectSequenceNumber;
                var endpointUrlString = clientSession.EndpointDescriptor.UrlString;
                if (clientSession.Counters.Increment(nameof(UAEngineReason.PublishStatusChangedQueueOverflow)) <= 1)
                    EngineEventSource?.PublishStatusChangedQueueOverflow(connectSequenceNumber, endpointUrlString,
                        sdkPublishStatusChangedQueue.BoundedCapacity);
            }
        }
    }

    /// <summary>
    /// Raises the configured counts to the minimums. A keep-alive count of zero stays zero, but the
    /// lifetime count is always raised. Example: a keep-alive of 2 with a minimum of 5 becomes 5.
    /// </summary>
    private void InitializeSdkCounts(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        uint minKeepAliveCount,
        uint minLifetimeCount)
    {
        var keepAliveCount = (uint)ClientSubscriptionParameters.KeepAliveCount;
        var lifetimeCount = (uint)ClientSubscriptionParameters.LifetimeCount;

        if (keepAliveCount != 0 && keepAliveCount < minKeepAliveCount)
            keepAliveCount = minKeepAliveCount;
        if (lifetimeCount < minLifetimeCount)
            lifetimeCount = minLifetimeCount;

        sdkSubscription.KeepAliveCount = keepAliveCount;
        sdkSubscription.LifetimeCount = lifetimeCount;
    }

    /// <summary>
    /// Clears the SDK subscription and virtual session before anything else, so notification
    /// changes raised while the items disconnect pass the items' own filters. The monitored items
    /// are then disconnected before the server-side delete. Keep-alive stops next, and
    /// InternalClientSession is cleared only after OnDisconnected.
    /// </summary>
    private void InternalDisconnect(bool affectSdkSession)
    {
        // Remember what to operate on
        var sdkSubscription = GetSdkSubscription();
        var virtualSession = VirtualSession;
            
        // Set unconnected state before the disconnection, so that the disconnection can raise a NotificationChange event
        // that the monitored items do not filter out.
        SetSdkSubscription(null);
        VirtualSession = null;
            
        // Disconnect monitored items before deleting the subscription on the server
        foreach (var clientMonitoredItem in GetClientMonitoredItemSet())
            clientMonitoredItem.Disconnect(null, false);

        // Delete the instance from the server.
        if (affectSdkSession)
            RemoveFromSdkSessionAndDestroy(sdkSubscription, virtualSession);

        DisconnectKeepAlive();
            
        OnDisconnected();
            
        InternalClientSession = null;
    }

    /// <summary>
    /// Performs one batch and settles every item. Removals are always finalized. On failure all
    /// three lists get their modified flags reset, the failure is reported once per counter, and
    /// each item receives the batch exception. On success each item updates its exception from its
    /// own result. Cleanup runs in both cases.
    /// </summary>
    private void InternalPerformSdkSubscriptionChanges(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        var exception = ChangeMonitoredItemsInSdkSubscription(sdkSubscription, itemsToRemove, itemsToModify, itemsToAdd);

        // Finalize removal in both cases (successful or not)
        if (itemsToRemove is not null)
        {
            foreach (var itemToRemove in itemsToRemove)
            {
                itemToRemove.FinalizeInternalDisconnect();
            }
        }

        if (exception is not null)
        {
            // Restore things and report the error.
            if (itemsToRemove is not null)
                ResetMonitoredItemsAttributesModified(itemsToRemove);
            if (itemsToModify is not null)
                ResetMonitoredItemsAttributesModified(itemsToModify);
            if (itemsToAdd is not null)
                ResetMonitoredItemsAttributesModified(itemsToAdd);

            var clientSession = InternalClientSession;
            if (clientSession is null)
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "Warning: InternalClientSession is null in UAClientSubscriptionBase.PerformSdkSubscriptionChanges, nowhere to report to.");
            }
            else
            {
                var connectSequenceNumber = clientSession.ConnectSequenceNumber;
                var endpointUrlString = clientSession.EndpointDescriptor.UrlString;
                // Recounted here only for the report; the arrays passed in make this cheap.
                var removeCount = itemsToRemove?.Count() ?? 0;
                var modifyCount = itemsToModify?.Count() ?? 0;
                var addCount = itemsToAdd?.Count() ?? 0;
                if (clientSession.Counters.Increment(nameof(UAEngineReason.SubscriptionPerformChangesFailure)) <= 1)
                    EngineEventSource?.SubscriptionPerformChangesFailure(connectSequenceNumber, endpointUrlString,
                        exception.Message ?? "", removeCount, modifyCount, addCount);
            }

            itemsToRemove?.ForAll(item => item.ExceptionApplyingChanges(this, exception));
            itemsToModify?.ForAll(item => item.ExceptionApplyingChanges(this, exception));
            itemsToAdd?.ForAll(item => item.ExceptionApplyingChanges(this, exception));
        }
        else
        {
            if (itemsToRemove is not null)
                UpdateMonitoredItemsException(itemsToRemove);
            if (itemsToModify is not null)
                UpdateMonitoredItemsException(itemsToModify);
            if (itemsToAdd is not null)
                UpdateMonitoredItemsException(itemsToAdd);
        }

        CleanupSdkSubscriptionChanges(itemsToRemove, itemsToModify, itemsToAdd);
    }

    /// <summary>
    /// True only for another subscription of the session that is connected and holds the given SDK
    /// id. This subscription and disconnected ones never match.
    /// </summary>
    private bool IsOffendingSubscriptionId(
        [NotNull] UAClientSubscriptionBase clientSubscription,
        uint disallowedSubscriptionId)
    {
        if (clientSubscription == this)
            return false;

        var sdkSubscription = clientSubscription.GetSdkSubscription();
        if (sdkSubscription is null)
            return false;

        return sdkSubscription.Id == disallowedSubscriptionId;
    }

    /// <summary>
    /// Modification is delegated to each item's Refresh, which queues its own work into the same
    /// context.
    /// </summary>
    private void ModifyMonitoredItemsInSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [NotNull] IEnumerable<UAClientMonitoredItem> clientMonitoredItemEnumerable,
        [NotNull] UAUpdateContext updateContext)
    {
        foreach (var clientMonitoredItem in clientMonitoredItemEnumerable)
        {
            clientMonitoredItem.Refresh(updateContext);
        }
    }

#region ObjectInvariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

#endregion

    /// <summary>
    /// Only the exception is forwarded; diagnostics in the result are not copied to the context
    /// item.
    /// </summary>
    private static void OnCompleteCheckDataType(
        [NotNull] OperationResult operationResult,
        [NotNull] UAClientMonitoredItem clientMonitoredItem,
        [NotNull] UAUpdateContextItem updateContextItem)
    {
        var exception = operationResult.Exception;
        if (exception is not null)
            updateContextItem.AddException(exception);
    }

    /// <summary>
    /// On success the registered form of the node id is stored on the client item, and the resolved
    /// value is set as the SDK item's start node. On failure the exception goes to the context item
    /// and SdkNodeId stays null.
    /// </summary>
    private void OnCompleteResolveNodeDescriptor(
        [NotNull] ValueResult<NodeId> valueResult,
        [NotNull] UAClientMonitoredItem clientMonitoredItem,
        [NotNull] UAUpdateContextItem updateContextItem)
    {
        var exception = valueResult.Exception;
        if (exception is null)
        {
            var sdkNodeIdUninternedValue = valueResult.Value;
            clientMonitoredItem.SdkNodeId = ClientSession.SdkNodeIdToRegistered(sdkNodeIdUninternedValue);

            clientMonitoredItem.SdkMonitoredItem.StartNodeId = sdkNodeIdUninternedValue;
        }
        else
            updateContextItem.AddException(exception);
    }

    /// <summary>
    /// Pushes the SDK subscription's current publishing interval to every item after a change. When
    /// the new value is null, items keep their previous interval.
    /// </summary>
    private void OnSdkSubscriptionChange([CanBeNull] Opc.Ua.Client.Subscription oldValue)
    {
        var sdkSubscription = GetSdkSubscription();
        if (sdkSubscription is not null)
        {
            var publishingInterval = (double)sdkSubscription.CurrentPublishingInterval;
            foreach (var monitoredItem in GetClientMonitoredItemSet())
                monitoredItem.SubscriptionPublishingInterval = publishingInterval;
        }
    }

    /// <summary>
    /// Performs the operations using UA.
    /// </summary>
    /// <param name="checkDataTypeOperations">
    /// The operations to perform. May be empty, but must not be null,
    /// and may not contain null elements.
    /// </param>
    private void PerformCheckDataTypeOperations([NotNull] IEnumerable<UACheckDataTypeOperation> checkDataTypeOperations)
    {
        // Materialized once, because the results are matched to the operations by index.
        var checkDataTypeOperationArray = checkDataTypeOperations.ToArray();
        var operationCount = checkDataTypeOperationArray.Length;
        
        var checkDataTypeTupleArray = checkDataTypeOperationArray.Select(operation => operation.Arguments).ToArray();

        // Perform one service call for many operations.
        ClientSession.CheckDataTypes(checkDataTypeTupleArray, false,
            out var generalExceptionArray,
            out var warningsArray);

        // The result arrays are read at the same index as the arrays that were sent.
        for (int i = 0; i <= operationCount - 1; i++)
        {
            var checkDataTypeOperation = checkDataTypeOperationArray[i];
            var generalException = generalExceptionArray[i];
            var warnings = warningsArray[i];
            // A data-type check yields no value, only the exception and the warnings.
            var operationResult = new OperationResult(null, generalException);
            operationResult.Diagnostics.AddRange(warnings);
            checkDataTypeOperation.OnComplete(operationResult);
        }
    }

    /// <summary>
    /// Performs the operations using UA.
    /// </summary>
    /// <param name="resolveNodeDescriptorOperations">
    /// The operations to perform. May be empty, but must not be null, and may not contain null elements.
    /// </param>
    private void PerformResolveNodeDescriptorOperations([NotNull] IEnumerable<UAResolveNodeDescriptorOperation> resolveNodeDescriptorOperations)
    {
        // Materialized once so the node id, exception and warning arrays line up with the
        // operations by index.
        var resolveNodeDescriptorOperationArray = resolveNodeDescriptorOperations.ToArray();
        var operationCount = resolveNodeDescriptorOperationArray.Length;

        var nodeDescriptorArray =
            resolveNodeDescriptorOperationArray.Select(operation => operation.Arguments).ToArray();

        // Perform one service call for many operations.
        ClientSession.ResolveNodeDescriptorArray(nodeDescriptorArray,
            out var generalExceptionArray,
            out NodeId[] nodeIdArray,
            out var warningsArray);

        for (int i = 0; i <= operationCount - 1; i++)
        {
            var resolveNodeDescriptorOperation = resolveNodeDescriptorOperationArray[i];
            var generalException = generalExceptionArray[i];
            var nodeId = nodeIdArray[i];
            var warnings = warningsArray[i];
            // The node id is passed along even when an exception is present;
            // OnCompleteResolveNodeDescriptor reads it only when there is no exception.
            var valueResult = new ValueResult<NodeId>(null, generalException, nodeId);
            valueResult.Diagnostics.AddRange(warnings);
            resolveNodeDescriptorOperation.OnComplete(valueResult);
        }
    }

    /// <summary>
    /// Sends all three lists in one batch when each fits its chunk size. Otherwise it sends the
    /// removals, then the modifications, then the additions, each in its own chunks. Example: with
    /// a delete chunk size of 100, 250 removals and 10 additions give removal batches of 100, 100
    /// and 50, then one batch of 10 additions.
    /// </summary>
    private void PerformSdkSubscriptionChanges(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToRemove,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToModify,
        [CanBeNull] IEnumerable<UAClientMonitoredItem> itemsToAdd)
    {
        // Materialized so each list is enumerated once and its length is known for the chunk test.
        var itemsToRemoveList = itemsToRemove?.ToArray();
        var itemsToModifyList = itemsToModify?.ToArray();
        var itemsToAddList = itemsToAdd?.ToArray();
        var itemsToRemoveListLength = itemsToRemoveList is not null ? itemsToRemoveList.Length : 0;
        var itemsToModifyListLength = itemsToModifyList is not null ? itemsToModifyList.Length : 0;
        var itemsToAddListLength = itemsToAddList is not null ? itemsToAddList.Length : 0;

        var deleteChunkSize = ClientSubscriptionParameters.DeleteMonitoredItemsChunkSize;
        var modifyChunkSize = ClientSubscriptionParameters.ModifyMonitoredItemsChunkSize;
        var addChunkSize = ClientSubscriptionParameters.CreateMonitoredItemsChunkSize;
        if (itemsToRemoveListLength <= deleteChunkSize && itemsToModifyListLength <= modifyChunkSize && itemsToAddListLength <= addChunkSize)
        {
            // Standard situation, so the code is executed here and CPU time is not wasted on displaying a message.

            InternalPerformSdkSubscriptionChanges(sdkSubscription, itemsToRemoveList, itemsToModifyList, itemsToAddList);
        }
        else
        {
            // Rare situation, so we want to know about it.
            UAEngineBase.TraceSource.SafeTraceInformation("SDK subscription changes will be chunked.");

            // Process chunks separately to prevent sending a huge message.

            if (itemsToRemoveList is not null)
            {
                itemsToRemoveList.ChunkProcess(itemsToRemoveChunk => InternalPerformSdkSubscriptionChanges(sdkSubscription, itemsToRemoveChunk, null, null), deleteChunkSize);
            }

            if (itemsToModifyList is not null)
            {
                itemsToModifyList.ChunkProcess(itemsToModifyChunk => InternalPerformSdkSubscriptionChanges(sdkSubscription, null, itemsToModifyChunk, null), modifyChunkSize);
            }

            if (itemsToAddList is not null)
            {
                itemsToAddList.ChunkProcess(itemsToAddChunk => InternalPerformSdkSubscriptionChanges(sdkSubscription, null, null, itemsToAddChunk), addChunkSize);
            }
        }
    }

    private void RemoveFromSdkSessionAndDestroy([NotNull] Opc.Ua.Client.Subscription sdkSubscription, [NotNull] UAVirtualSession virtualSession)
    {
        // Remove from the SDK session
        InternalClientSession.RemoveSdkSubscription(sdkSubscription, virtualSession);

        DestroySdkSubscription(sdkSubscription);
    }

    /// <summary>
    /// Removals only record delete entries; they need no data-type check or node resolution.
    /// </summary>
    private void RemoveMonitoredItemsFromSdkSubscription(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        [NotNull] IEnumerable<UAClientMonitoredItem> clientMonitoredItemEnumerable,
        [NotNull] UAUpdateContext updateContext)
    {
        foreach (var clientMonitoredItem in clientMonitoredItemEnumerable)
        {
            // We do not need to resolve anything for removal.
            var updateContextItem = new UAUpdateContextItem(clientMonitoredItem, UASubscriptionChange.DeleteItem);
            updateContext.Add(updateContextItem);
        }
    }

    /// <summary>
    /// Used after a failed batch so that the items' pending changes are not treated as applied.
    /// </summary>
    private static void ResetMonitoredItemsAttributesModified([NotNull] IEnumerable<UAClientMonitoredItem> monitoredItems)
    {
        foreach (var monitoredItem in monitoredItems)
            monitoredItem.ResetAttributesModified();
    }

    /// <summary>
    /// An empty batch makes no service calls. Otherwise every data-type check across all items goes
    /// out in one call, followed by one call for all node resolutions.
    /// </summary>
    private void ResolveContextItems([ItemNotNull, NotNull] IReadOnlyList<UAUpdateContextItem> updateContextItemList)
    {
        if (updateContextItemList.Count == 0)
            return;

        // Process Check Data Type
        {
            var checkDataTypeOperations = new List<UACheckDataTypeOperation>();
            foreach (var updateContextItem in updateContextItemList)
                checkDataTypeOperations.AddRange(updateContextItem.CheckDataTypeOperations);
            PerformCheckDataTypeOperations(checkDataTypeOperations);
        }

        // Process Resolve Node Descriptor
        {
            var resolveNodeDescriptorOperations = new List<UAResolveNodeDescriptorOperation>();
            foreach (var updateContextItem in updateContextItemList)
                resolveNodeDescriptorOperations.AddRange(updateContextItem.ResolveNodeDescriptorOperations);
            PerformResolveNodeDescriptorOperations(resolveNodeDescriptorOperations);
        }
    }

    /// <summary>
    /// Only a change of reference calls OnSdkSubscriptionChange.
    /// </summary>
    private void SetSdkSubscription([CanBeNull] Opc.Ua.Client.Subscription value)
    {
        var oldValue = _sdkSubscription;
        _sdkSubscription = value;
        if (_sdkSubscription != oldValue)
            OnSdkSubscriptionChange(oldValue);
    }

    /// <summary>
    /// The minimums are applied first and the maximums last. Where the two conflict, the ceiling
    /// wins.
    /// </summary>
    private void SetupSdkSubscriptionCounts(
        [NotNull] Opc.Ua.Client.Subscription sdkSubscription,
        int publishingInterval)
    {
        // No keep-alive with publishingInterval = 0.
        DetermineMinimumCounts(publishingInterval, out var minKeepAliveCount, out var minLifetimeCount);
        InitializeSdkCounts(sdkSubscription, minKeepAliveCount, minLifetimeCount);

        DetermineMaximumCounts(sdkSubscription, out var maxKeepAliveCount, out var maxLifetimeCount);
        AdjustSdkCounts(sdkSubscription, maxKeepAliveCount, maxLifetimeCount);
    }

    /// <summary>
    /// Compares the server's revised lifetime count with the one requested. Any difference is
    /// reported, and so is a value outside a factor of 6 either way. It returns an error only when
    /// the revised lifetime is below three revised keep-alives and the parameters require that
    /// minimum. Example: requesting 300 gives a tolerance range of 50 to 1800.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckRevisedLifetimeCount(
        uint subscriptionId,
        uint revisedLifetimeCount,
        uint requestedLifetimeCount,
        uint revisedMaxKeepAliveCount)
    {
        if (revisedLifetimeCount != requestedLifetimeCount)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedLifetimeCountDifferent") <= 1)
                EngineEventSource?.RevisedLifetimeCountDifferent(endpointUrlString, subscriptionId,
                    revisedLifetimeCount, requestedLifetimeCount);
        }

        // The lifetime count must be at least three times the keep-alive count.
        var minimumLifetimeCount = 3UL * revisedMaxKeepAliveCount;
        if (revisedLifetimeCount < minimumLifetimeCount)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedLifetimeCountBelowMinimum") <= 1)
                EngineEventSource?.RevisedLifetimeCountBelowMinimum(endpointUrlString, subscriptionId,
                    revisedLifetimeCount, requestedLifetimeCount, revisedMaxKeepAliveCount);
            if (ClientSubscriptionParameters.RequireMinimumRevisedLifetimeCount)
                return UAEngineException.Create(UAEngineReason.RevisedLifetimeCountBelowMinimum, null, endpointUrlString,
                    subscriptionId, revisedLifetimeCount, requestedLifetimeCount, revisedMaxKeepAliveCount);
        }

        // The division is in floating point, so the bound is fractional; requesting 20 gives 3.33,
        // and a revision to 3 is reported.
        double lowerTolerance = requestedLifetimeCount / 6f;
        if (revisedLifetimeCount < lowerTolerance)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedLifetimeCountBelowTolerance") <= 1)
                EngineEventSource?.RevisedLifetimeCountBelowToleranceRange(endpointUrlString, subscriptionId,
                    revisedLifetimeCount, requestedLifetimeCount);
        }
        else
        {
            double upperTolerance = requestedLifetimeCount * 6f;
            if (revisedLifetimeCount > upperTolerance)
            {
                var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
                if (InternalClientSession.Counters.Increment("RevisedLifetimeCountAboveTolerance") <= 1)
                    EngineEventSource?.RevisedLifetimeCountAboveToleranceRange(endpointUrlString, subscriptionId,
                        revisedLifetimeCount, requestedLifetimeCount);
            }
        }

        return null;
    }

    /// <summary>
    /// Applies the same reporting as the lifetime check to the keep-alive count, but returns null
    /// in every case.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckRevisedMaxKeepAliveCount(
        uint subscriptionId,
        uint revisedMaxKeepAliveCount,
        uint requestedMaxKeepAliveCount)
    {
        if (revisedMaxKeepAliveCount != requestedMaxKeepAliveCount)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedMaxKeepAliveCountDifferent") <= 1)
                EngineEventSource?.RevisedMaxKeepAliveCountDifferent(endpointUrlString, subscriptionId,
                    revisedMaxKeepAliveCount, requestedMaxKeepAliveCount);
        }

        double lowerTolerance = requestedMaxKeepAliveCount / 6f;
        if (revisedMaxKeepAliveCount < lowerTolerance)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedMaxKeepAliveCountBelowTolerance") <= 1)
                EngineEventSource?.RevisedMaxKeepAliveCountBelowToleranceRange(endpointUrlString, subscriptionId,
                    revisedMaxKeepAliveCount, requestedMaxKeepAliveCount);
        }
        else
        {
            double upperTolerance = requestedMaxKeepAliveCount * 6f;
            if (revisedMaxKeepAliveCount > upperTolerance)
            {
                var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
                if (InternalClientSession.Counters.Increment("RevisedMaxKeepAliveCountAboveTolerance") <= 1)
                    EngineEventSource?.RevisedMaxKeepAliveCountAboveToleranceRange(endpointUrlString, subscriptionId,
                        revisedMaxKeepAliveCount, requestedMaxKeepAliveCount);
            }
        }

        return null;
    }

    /// <summary>
    /// Reports a publishing interval the server revised, and one outside a factor of 6 of the
    /// request. The tolerance test is skipped for a requested interval of zero or less. Example:
    /// requesting 1000 ms and receiving 100 ms is below the 166.67 ms bound. It returns null in
    /// every case.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckRevisedPublishingInterval(
        uint subscriptionId,
        double revisedPublishingInterval,
        int requestedPublishingInterval)
    {
        if (revisedPublishingInterval != requestedPublishingInterval)
        {
            var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
            if (InternalClientSession.Counters.Increment("RevisedPublishingIntervalDifferent") <= 1)
                EngineEventSource?.RevisedPublishingIntervalDifferent(endpointUrlString, subscriptionId,
                    revisedPublishingInterval, requestedPublishingInterval);
        }

        if (requestedPublishingInterval > 0)
        {
            double lowerTolerance = requestedPublishingInterval / 6f;
            if (revisedPublishingInterval < lowerTolerance)
            {
                var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
                if (InternalClientSession.Counters.Increment("RevisedPublishingIntervalBelowTolerance") <= 1)
                    EngineEventSource?.RevisedPublishingIntervalBelowToleranceRange(endpointUrlString, subscriptionId,
                        revisedPublishingInterval, requestedPublishingInterval);
            }
            else
            {
                double upperTolerance = requestedPublishingInterval * 6f;
                if (revisedPublishingInterval > upperTolerance)
                {
                    var endpointUrlString = InternalClientSession.EndpointDescriptor.UrlString;
                    if (InternalClientSession.Counters.Increment("RevisedPublishingIntervalAboveTolerance") <= 1)
                        EngineEventSource?.RevisedPublishingIntervalAboveToleranceRange(endpointUrlString, subscriptionId,
                            revisedPublishingInterval, requestedPublishingInterval);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Checks the duplicate id first, when enabled, then the publishing interval, keep-alive and
    /// lifetime in that order, returning the first error. Each check compares the server's current,
    /// revised value with the requested one.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckSdkSubscription([NotNull] Opc.Ua.Client.Subscription sdkTempSubscription)
    {
        Exception exception;
        if (ClientSubscriptionParameters.CheckSubscriptionId)
        {
            exception = TryCheckSubscriptionId(sdkTempSubscription.Id);
            if (exception is not null)
                return exception;
        }

        exception = TryCheckRevisedPublishingInterval(sdkTempSubscription.Id,
            sdkTempSubscription.CurrentPublishingInterval, sdkTempSubscription.PublishingInterval);
        if (exception is not null)
            return exception;

        exception = TryCheckRevisedMaxKeepAliveCount(sdkTempSubscription.Id,
            sdkTempSubscription.CurrentKeepAliveCount, sdkTempSubscription.KeepAliveCount);
        if (exception is not null)
            return exception;

        exception = TryCheckRevisedLifetimeCount(sdkTempSubscription.Id,
            sdkTempSubscription.CurrentLifetimeCount, sdkTempSubscription.LifetimeCount,
            sdkTempSubscription.CurrentKeepAliveCount);
        if (exception is not null)
            return exception;

        return null;
    }

    /// <summary>
    /// Fails when any other connected subscription of the same session already uses this SDK
    /// subscription id.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckSubscriptionId(uint subscriptionId)
    {
        var clientSession = InternalClientSession;
        if (clientSession.FindSubscription(subscription => IsOffendingSubscriptionId(subscription, subscriptionId)) is not null)
        {
            var endpointUrlString = clientSession.EndpointDescriptor.UrlString;
            if (clientSession.Counters.Increment("SubscriptionIdDuplicate") <= 1)
                EngineEventSource?.SubscriptionIdDuplicate(endpointUrlString, subscriptionId);
            return UAEngineException.Create(UAEngineReason.SubscriptionIdDuplicate, null, endpointUrlString, subscriptionId);
        }
        return null;
    }

    private void UpdateMonitoredItemsException([NotNull] IEnumerable<UAClientMonitoredItem> monitoredItems)
    {
        foreach (var monitoredItem in monitoredItems)
            monitoredItem.UpdateException(ClientSession.ClientEngine);
    }

    #endregion

    #region Hand-Written Code

#region Keep-Alive

    /// <summary>
    /// Set by the probation timer and reset by ConnectKeepAlive; each change runs
    /// OnPublishingHaltedChange.
    /// </summary>
    protected internal bool PublishingHalted
    {
        get { return _publishingHalted; }
        private set
        {
            var oldValue = _publishingHalted;
            _publishingHalted = value;
            if (_publishingHalted != oldValue)
                OnPublishingHaltedChange(oldValue);
        }
    }

    private bool
        _publishingHalted;

    /// <summary>
    /// Follows the latest queued SDK PublishingStopped value; each change arms or disables the halt
    /// timer.
    /// </summary>
    protected internal bool PublishingStopped
    {
        get { return _publishingStopped; }
        private set
        {
            var oldValue = _publishingStopped;
            _publishingStopped = value;
            if (_publishingStopped != oldValue)
                OnPublishingStoppedChange(oldValue);
        }
    }

    private bool
        _publishingStopped;

    private UAPublishingStoppedRecord
        _publishingStoppedRecord;

    /// <summary>
    /// The first read triggers the lazy lookup of Session.Timing.
    /// </summary>
    [NotNull]
    protected internal ITiming
        Timing => _lazyTiming.Value;

    /// <summary>
    /// Null before the first setup and after DestroySdkSubscription; the event handler returns
    /// early while it is null.
    /// </summary>
    [CanBeNull]
    private ThreadSafeQueue<UAPublishStatusChangedEntry>
        _sdkPublishStatusChangedQueue;

    /// <summary>
    /// Runs on both transitions and reports from the snapshot taken when publishing stopped. When
    /// the flag becomes true, SubscriptionException is set to a halted error. A change back to
    /// false does not clear the exception here.
    /// </summary>
    protected virtual void OnPublishingHaltedChange(bool oldValue)
    {
        var endpointUrlString = _publishingStoppedRecord.EndpointDescriptor?.UrlString ?? "";
        var subscriptionId = _publishingStoppedRecord.SubscriptionId;
        var msElapsedSinceLastNotification = (DateTime.UtcNow - _publishingStoppedRecord.LastNotificationTime).TotalMilliseconds;
        var currentKeepAliveCount = _publishingStoppedRecord.CurrentKeepAliveCount;
        var currentPublishingInterval = _publishingStoppedRecord.CurrentPublishingInterval;
        var probationaryPeriodMs = ClientSubscriptionParameters.PublishingHaltedProbationaryPeriod;
        var clientSession = InternalClientSession;
        if (clientSession is null)
        {
            UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "Warning: InternalClientSession is null in UAClientSubscriptionBase.OnPublishingHaltedChange, nowhere to report to.");
        }
        else
        {
            if (clientSession.Counters.Increment(nameof(UAEngineReason.PublishingHalted)) <= 1)
                EngineEventSource?.PublishingHalted(_publishingStoppedRecord.ConnectSequenceNumber, endpointUrlString, subscriptionId,
                    msElapsedSinceLastNotification, currentKeepAliveCount, currentPublishingInterval, probationaryPeriodMs);
            // The session is told about every change of the halted flag, apart from the once-only
            // event report above.
            clientSession.SubscriptionPublishingHaltedChanged(this, oldValue);
        }
        if (PublishingHalted)
        {
            var exception =
                UAEngineException.Create(UAEngineReason.PublishingHaltedByBadNotificationCondition, null, endpointUrlString,
                    subscriptionId, msElapsedSinceLastNotification, currentKeepAliveCount, currentPublishingInterval,
                    probationaryPeriodMs);
            SubscriptionException = exception;
        }
    }

    /// <summary>
    /// A stop is reported and the one-shot timer is armed for the probation period. A recovery is
    /// reported with its duration and disables the timer. Recovering within the probation period
    /// therefore never marks publishing halted.
    /// </summary>
    protected virtual void OnPublishingStoppedChange(bool oldValue)
    {
        var clientSession = InternalClientSession;
        if (clientSession is null)
        {
            UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "Warning: InternalClientSession is null in UAClientSubscriptionBase.OnPublishingStoppedChange, nowhere to report to.");
        }
        else
        {
            var endpointUrlString = _publishingStoppedRecord.EndpointDescriptor?.UrlString ?? "";
            if (PublishingStopped)
            {
                if (clientSession.Counters.Increment(nameof(UAEngineReason.PublishingStopped)) <= 1)
                {
                    var msElapsedSinceLastNotification = (DateTime.UtcNow - _publishingStoppedRecord.LastNotificationTime).TotalMilliseconds;
                    var probationaryPeriodMs = ClientSubscriptionParameters.PublishingHaltedProbationaryPeriod;
                    EngineEventSource?.PublishingStopped(_publishingStoppedRecord.ConnectSequenceNumber, endpointUrlString,
                        _publishingStoppedRecord.SubscriptionId, msElapsedSinceLastNotification,
                        _publishingStoppedRecord.CurrentKeepAliveCount, _publishingStoppedRecord.CurrentPublishingInterval,
                        probationaryPeriodMs);
                }
            }
            else
            {
                if (clientSession.Counters.Increment(nameof(UAEngineReason.PublishingRecovered)) <= 1)
                {
                    var tickCount = Timing.GetTickCount64();
                    // Monotonic ticks, so the duration is not affected by wall-clock adjustments.
                    var msPublishingStopped = tickCount - _publishingStoppedRecord.TickCount;                
                    EngineEventSource?.PublishingRecovered(_publishingStoppedRecord.ConnectSequenceNumber,
                        endpointUrlString, _publishingStoppedRecord.SubscriptionId, msPublishingStopped);
                }
            }
        }
        if (PublishingStopped)
        {
            // Note: We don't use the (possibly new) Publishing Interval of the subscription here, because it would usually
            // take too long to reach the new period. If the new interval is better, there will be
            // an incentive to reconnect, and the connection will finally also react on the change.
            var probationaryPeriodMs = ClientSubscriptionParameters.PublishingHaltedProbationaryPeriod;
            _publishingHaltTimer.Once(probationaryPeriodMs);
        }
        else
        {
            _publishingHaltTimer.Disable();
        }
    }

    /// <summary>
    /// Called at the start of each connect. If publishing was stopped, resetting the flag also
    /// disables the halt timer through OnPublishingStoppedChange.
    /// </summary>
    private void ConnectKeepAlive()
    {
        PublishingHalted = false;
        PublishingStopped = false;
    }

    /// <summary>
    /// Drains the whole queue and keeps only the last entry raised by the current SDK subscription.
    /// Entries from an earlier instance are skipped. Example: a queue of stopped, recovered,
    /// stopped ends with publishing stopped. The snapshot is taken only on a move from running to
    /// stopped, so it keeps the state of the first stop.
    /// </summary>
    private void ConsumeSdkPublishStatusChangedQueue(
        [NotNull] ThreadSafeQueue<UAPublishStatusChangedEntry> sdkPublishStatusChangedQueue)
    {
        // Read once so that the sender comparison uses one instance even if the field changes
        // meanwhile.
        var sdkSubscription = _sdkSubscription;
        if (sdkSubscription is null)
        {
            // Without an SDK subscription the entries cannot be matched to anything, so they are
            // discarded.
            sdkPublishStatusChangedQueue.Clear();
            return;
        }
                    
        // Process all notifications, if multiple (e.g. when expediting or the consumer thread is blocked.)
        UAPublishStatusChangedEntry? lastPublishStatusChangedEntry = null;
        while (sdkPublishStatusChangedQueue.TryDequeue(out var publishStatusChangedEntry))
        {
            if (publishStatusChangedEntry.Sender != sdkSubscription)
            {
                continue;
            }

            lastPublishStatusChangedEntry = publishStatusChangedEntry;
        }

        if (lastPublishStatusChangedEntry is null)
        {
            return;
        }

        var publishingStopped = lastPublishStatusChangedEntry.Value.PublishingStopped;

        if (publishingStopped && !PublishingStopped)
        {
            var clientSession = InternalClientSession;
            var currentTicks = Timing.GetTickCount64();
            _publishingStoppedRecord.ConnectSequenceNumber = clientSession?.ConnectSequenceNumber ?? 0;
            _publishingStoppedRecord.CurrentKeepAliveCount = sdkSubscription.CurrentKeepAliveCount;
            _publishingStoppedRecord.CurrentPublishingInterval = sdkSubscription.CurrentPublishingInterval;
            _publishingStoppedRecord.EndpointDescriptor = clientSession?.EndpointDescriptor ?? string.Empty;
            _publishingStoppedRecord.SubscriptionId = sdkSubscription.Id;
            _publishingStoppedRecord.LastNotificationTime = sdkSubscription.LastNotificationTime;
            _publishingStoppedRecord.TickCount = currentTicks;
        }

        // Use '=' so that we won't install the timer when it is already present.
        PublishingStopped = publishingStopped;
    }

    /// <summary>
    /// Stops a pending probation, so a disconnected subscription cannot later become halted.
    /// </summary>
    private void DisconnectKeepAlive()
    {
        _publishingHaltTimer.Disable();
    }

    private void DisposeKeepAlive()
    {
        _publishingHaltTimer.Dispose();
    }

    private void InitializeKeepAlive()
    {
        // The callback runs on the timer's thread, outside the session lock.
        _publishingHaltTimer = TimerUtilities.Create(PublishingHaltTimerCallback).AsAbstraction();
    }

    /// <summary>
    /// Reads the queue once into a local so that a concurrent DestroySdkSubscription cannot null it
    /// mid-call. The entry is queued before entering the region. A thread that cannot enter leaves
    /// its entry in the queue for a consumer to drain.
    /// </summary>
    private void OnSdkSubscriptionPublishStatusChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
    {
        var sdkPublishStatusChangedQueue = _sdkPublishStatusChangedQueue;
        if (sdkPublishStatusChangedQueue is null)
            return;
        
        EnqueueSdkPublishStatusChanged(sdkPublishStatusChangedQueue, sender, eventArgs);

        using (var interlockedExecutionHandle = _sdkPublishStatusChangedRegion.Enter())
        {
            if (interlockedExecutionHandle is null)
            {
                UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0, "PublishStatusChanged notification from SDK subscription queued, callbacks are stacking.");
                return;
            }
            
            ConsumeSdkPublishStatusChangedQueue(sdkPublishStatusChangedQueue);
        }
    }

    /// <summary>
    /// Reached only if publishing stayed stopped for the whole probation period, since recovery and
    /// disconnect disable the timer.
    /// </summary>
    private void PublishingHaltTimerCallback([CanBeNull] object state)
    {
        PublishingHalted = true;
    }

    /// <summary>
    /// Routes the SDK event through the engine's callback envelope, with a description showing the
    /// PublishingStopped value. The event is dropped when there is no client session or client
    /// engine.
    /// </summary>
    private void Subscription_PublishStatusChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
    {
        ClientSession?.ClientEngine?.SdkCallbackEnvelope("Subscription.PublishStatusChanged", string.Format(CultureInfo.InvariantCulture, "PublishingStopped = {0}", ((Opc.Ua.Client.Subscription)sender).PublishingStopped), () =>
        {
            OnSdkSubscriptionPublishStatusChanged(sender, eventArgs);
        });
    }

#endregion

    #endregion
}
}
