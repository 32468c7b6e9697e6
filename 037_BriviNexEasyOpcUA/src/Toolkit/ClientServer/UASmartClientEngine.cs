using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Stack;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>Represent an OPC UA smart client engine.</summary>
    [Description("OPC UA smart client engine.")]
    internal class UASmartClientEngine : UAClientEngine
    {
        #region Private Constants
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.UASmartClientEngine";
        #endregion

        #region Private Fields

        [NotNull]
        private UAClientAdaptableParameters _clientAdaptableParameters;

        /// <summary>The storage for the ClientMonitoredItemParameters property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UAClientMonitoredItemParameters _clientMonitoredItemParameters;

        /// <summary>The storage for the ClientSubscriptionParameters property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UAClientSubscriptionParameters _clientSubscriptionParameters;

        [CanBeNull]
        private PeriodicWorker _garbageCollectionWorker;

        /// <summary>The storage for a dictionary of smart sessions.</summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<UASmartClientSessionKey, UASmartClientSession> _smartSessionDictionary =
            new Dictionary<UASmartClientSessionKey, UASmartClientSession>();

        /// <summary>The storage for the SmartSessionParameters property.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UASmartSessionParameters _smartSessionParameters;

        #endregion

        #region Construction and Destruction

        /// <summary>Constructor.</summary>
        public UASmartClientEngine()
            : this(NullServiceProvider.Instance)
        {
        }

        /// <summary>Constructor.</summary>
        /// <param name="serviceProvider">The service provider.</param>
        public UASmartClientEngine([NotNull] IServiceProvider serviceProvider)
            : base(
                Check.PassThroughNonNull(serviceProvider, "serviceProvider"))
        {
            // The adaptable parameters must exist first, because the three setters below also
            // write into them. The order of those setters only matters in that the parameters
            // object must already be assigned.
            ClientAdaptableParameters = CreateAdaptableParameters();
            SmartSessionParameters = ClientAdaptableParameters.SessionParameters;
            ClientSubscriptionParameters = ClientAdaptableParameters.SubscriptionParameters;
            ClientMonitoredItemParameters = ClientAdaptableParameters.MonitoredItemParameters;
        }

        #endregion

        #region Invariant

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        #region Instance Methods

        /// <summary>Forces closure of all opened sessions.</summary>
        public void ForceClosure()
        {
            // The effect of this method is the same as calling "RemoveAndDisposeUnusedSessions" with a predicate that is "true"
            // for any smart session, waiting infinitely.

            // Every session with a zero usage count matches, and the call waits as long as
            // needed. Sessions still counted as in use are left open, even here.
            RemoveAndDisposeUnusedSessions(_ => true, Timeout.Infinite);
        }

        /// <summary>Gets a browsable representation of the stack session instantiated for the provided parameters.</summary>
        /// <returns>The stack session info, or null if no stack session was found.</returns>
        /// <param name="endpointDescriptor">Describes the endpoint to connect to.</param>
        /// <param name="adaptableParameters">Specifies all the otherwise optional parameters for the smart session.</param>
        [CanBeNull]
        public UAStackSessionInfo GetStackSessionInfo([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UAClientAdaptableParameters adaptableParameters)
        {
            UASmartClientSession smartSession;
            // The key is built without copying the descriptor because it is used only for this
            // lookup and is not stored.
            var smartClientSessionKey = new UASmartClientSessionKey(endpointDescriptor, adaptableParameters);
            lock (Serialize)
            {
                // See if we have a session for this particular flavor of smart session
                if (!_smartSessionDictionary.TryGetValue(smartClientSessionKey, out smartSession))
                    return null;
            }

            // Try to get stack info from the session
            var sessionInfo = FindConnectedSessionInfo(null, info => info.ClientSession == smartSession);
            // The lock is released before searching, so the session may be removed meanwhile. In
            // that case this returns null, as it does for an unknown key.
            return sessionInfo;
        }

        /// <summary>Requests a new or existing smart OPC UA session.</summary>
        /// <returns>Smart OPC UA session.</returns>
        /// <param name="endpointDescriptor">Describes the endpoint to connect to.</param>
        /// <param name="adaptableParameters">Specifies all the otherwise optional parameters for the smart session.</param>
        /// <param name="countUsage">
        /// Set this to True to explicitly want an usage-counted call, which later needs to be followed by
        /// ReleaseSmartSession.
        /// </param>
        [NotNull]
        public UASmartClientSession RequestSmartSession([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UAClientAdaptableParameters adaptableParameters, bool countUsage)
        {
            // Create a new key for the session dictionary. Making a copy is useful to avoid any problems resulting from someone
            // calling this library indirectly, with a UAEndpointDescriptor that is implemented by an IMutableObject, and then
            // causing it to change afterwards.
            var smartSessionKey = new UASmartClientSessionKey(new UAEndpointDescriptor(endpointDescriptor), adaptableParameters);

            // Lookup, creation, adding and counting all happen under one lock, so two concurrent
            // requests with equal keys share one session instead of creating two.
            lock (Serialize)
            {
                // See if we have a session for this particular flavor of smart session
                UASmartClientSession smartSession;
                // The key is compared by value, so another descriptor with equal content reuses
                // the existing session.
                if (!_smartSessionDictionary.TryGetValue(smartSessionKey, out smartSession))
                {
                    // No, create a new one and add it to the engine

                    smartSession = CreateSmartSession(smartSessionKey);
                    TraceSource.SafeTraceInformation("First request of smart session instantiation #{0}",
                        smartSession.InstantiationNumber);
                    // AddSession ends up in AfterSessionAdded, and that is what puts the session
                    // into the dictionary. Without this call the next request would create a
                    // duplicate.
                    AddSession(smartSession);
                }

                // If we want to count usage, count it
                if (countUsage)
                    smartSession.UsageCount++;
                // An uncounted request leaves UsageCount unchanged. A new session reached only
                // through uncounted requests stays at zero and can be collected once no hold is in
                // effect.
                return smartSession;
            }
        }

        /// <summary>Releases the smart OPC UA session.</summary>
        /// <param name="smartClientSession">Previously requested smart session that is no longer needed.</param>
        /// <param name="countUsage">
        /// Set this to True if the call should be counted (this also means that the RequestSmartSession call
        /// was counted).
        /// </param>
        public void ReleaseSmartSession([NotNull] UASmartClientSession smartClientSession, bool countUsage)
        {
            // Decrementing and checking happen under the same lock as RequestSmartSession, so a
            // concurrent request cannot raise the count between the drop to zero and the start of
            // the hold.
            lock (Serialize)
            {
                // If we want to count usage, count it
                if (countUsage)
                    smartClientSession.UsageCount--;

                // An uncounted release on a session whose count is already zero also reaches the
                // hold below. It renews the hold period rather than changing the count.
                if (smartClientSession.UsageCount != 0)
                    return;

                // This was the last apparent release. Possibly hold the session for some time, before it is considered "unused"
                // and is closed by the garbage collector.
                var holdPeriod = smartClientSession.SmartSessionParameters.HoldPeriod;
                TraceSource.SafeTraceInformation(
                    "Last release of smart session instantiation #{0}, hold period is {1}. Further last releases are possible while the session is held.",
                    smartClientSession.InstantiationNumber, holdPeriod);
                // The session stays in the engine. The garbage collector removes it only after
                // IsHeldAt reports false, and only if its count is still zero then.
                smartClientSession.HoldFor(holdPeriod);
            }
        }

        /// <summary>Called after a session is added to the engine.</summary>
        /// <param name="session">Session added to the engine.</param>
        protected override void AfterSessionAdded([NotNull] UASession session)
        {
            base.AfterSessionAdded(session);

            // Only smart sessions are tracked in the dictionary. AddNew is used so that adding a
            // key twice is not silently accepted.
            if (session is UASmartClientSession smartSession)
                _smartSessionDictionary.AddNew(smartSession.SmartClientSessionKey, smartSession);
        }

        /// <summary>Called before a session is removed from the engine.</summary>
        /// <param name="session">Session to be removed from the engine.</param>
        protected override void BeforeSessionRemoved([NotNull] UASession session)
        {
            // The dictionary entry is removed before the base removal runs, so the key is never
            // found for a session the base class is tearing down.
            if (session is UASmartClientSession smartSession)
                _smartSessionDictionary.RemoveExisting(smartSession.SmartClientSessionKey);

            base.BeforeSessionRemoved(session);
        }

        /// <summary>Safely creates the ClientMonitoredItemParameters (by default, default instance is used).</summary>
        /// <returns>The parameters.</returns>
        [NotNull]
        protected virtual UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
        {
            return UAClientMonitoredItemParameters.Default;
        }

        /// <summary>Safely creates the ClientSubscriptionParameters (by default, default instance is used).</summary>
        /// <returns>The client subscription parameters.</returns>
        [NotNull]
        protected virtual UAClientSubscriptionParameters CreateClientSubscriptionParameters()
        {
            return UAClientSubscriptionParameters.Default;
        }

        /// <summary>Safely creates the AdaptableParameters (by default, default instance is used).</summary>
        /// <returns>The new adaptable parameters.</returns>
        [NotNull]
        protected virtual UAClientAdaptableParameters CreateAdaptableParameters()
        {
            return new UAClientAdaptableParameters(UADiscoveryParameters.Default, UAHostParameters.Default,
                CreateSmartSessionParameters(), CreateClientSubscriptionParameters(), CreateClientMonitoredItemParameters());
        }

        /// <summary>Safely creates the SmartSessionParameters (by default, default instance is used).</summary>
        [NotNull]
        protected virtual UASmartSessionParameters CreateSmartSessionParameters()
        {
            return UASmartSessionParameters.Default;
        }

        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>Gets the collection of sessions in the engine that should attempt reconnect.</summary>
        /// <returns>The requested enumerable list of client sessions.</returns>
        /// <remarks>
        /// Smart client engine only attempts to reconnect sessions that are used by at least one user.
        /// </remarks>
        protected override IEnumerable<UAClientSession> GetClientSessionsToReconnect()
        {
            // The cast assumes that every client session in this engine is a smart session. A
            // session with a zero count is left disconnected, and the collector can close it once
            // its hold ends.
            return base.GetClientSessionsToReconnect().Cast<UASmartClientSession>().Where(session => session.UsageCount != 0);
        }

        /// <summary>Occurs upon receipt of a new monitored item data value.</summary>
        /// <param name="smartClientMonitoredItem">Smart OPC UA client monitored item on which the event occurred.</param>
        /// <param name="exception">
        /// UA exception that caused this notification or null if no such exception is associated with the notification.
        /// </param>
        /// <param name="attributeData">Attribute data received, containing all specified attributes.</param>
        /// <param name="warnings">Optional collection of one or more UA Exceptions associated with this notification.</param>
        protected virtual void OnDataChangeNotification([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
            [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData,
            [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
        }

        /// <summary>Occurs upon receipt of a new monitored item data value.</summary>
        /// <param name="smartClientMonitoredItem">Smart OPC UA client monitored item on which the event occurred.</param>
        /// <param name="exception">
        /// OPC UA exception that caused this notification or null if no such exception is associated with
        /// the notification.
        /// </param>
        /// <param name="refresh">
        /// If true, indicates that the notification is a refresh event (for the condition if the ClientMonitoredItem
        /// monitors a condition); false otherwise.
        /// </param>
        /// <param name="refreshComplete">
        /// If true, indicates a refresh complete event; false otherwise. This parameter is meaningful only if Refresh ==
        /// true.
        /// </param>
        /// <param name="refreshInitiated">
        /// If true, indicates a refresh initiated event; false otherwise. This parameter is meaningful only if Refresh ==
        /// true.
        /// </param>
        /// <param name="eventData">Associated event data. Null if the monitored item is not monitoring an event.</param>
        /// <param name="warnings">Optional collection of one or more OPC UA Exceptions associated with this notification.</param>
        protected virtual void OnEventNotification([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
            [CanBeNull] Exception exception, bool refresh,
            bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData eventData,
            [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
        }

        /// <summary>Safely creates a new named smart session.</summary>
        /// <returns>A new instance of <see cref="UASmartClientSession" />.</returns>
        /// <param name="smartClientSessionKey">Smart OPC UA client session key.</param>
        [NotNull]
        protected virtual UASmartClientSession NewSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
        {
            return new UASmartClientSession(ServiceProvider, smartClientSessionKey);
        }

        /// <summary>Set up a newly created smart session.</summary>
        /// <param name="smartClientSession">Smart session to set up.</param>
        protected virtual void SetupSmartSession([NotNull] UASmartClientSession smartClientSession)
        {
        }

        /// <summary>Performs engine-specific actions to start the object while it is being opened.</summary>
        protected override void StartWork()
        {
            base.StartWork();

            // The worker is created only when the engine starts working, so no cleanup runs before
            // then and the field stays null until this point.
            _garbageCollectionWorker = new PeriodicWorker(GarbageCollector);
            _garbageCollectionWorker.Start(SmartEngineParameters.GarbageCollectionPeriod);
        }

        /// <summary>Performs engine-specific actions to stop the object while it is being closed.</summary>
        protected override void StopWork()
        {
            // The null checks cover a stop that happens before StartWork ran. The worker is
            // stopped before the base shutdown so the collector is not still running while the
            // base class closes its work.
            _garbageCollectionWorker?.Stop();
            _garbageCollectionWorker?.Dispose();

            base.StopWork();
        }

        /// <summary>Occurs upon receipt of a new monitored item data value.</summary>
        /// <param name="clientMonitoredItem">Client OPC UA monitored item on which the event occurred.</param>
        /// <param name="exception">
        /// UA exception that caused this notification or null if no such exception is associated with the notification.
        /// </param>
        /// <param name="attributeData">Attribute data received, containing all specified attributes.</param>
        /// <param name="warnings">Optional collection of one or more UA Exceptions associated with this notification.</param>
        protected internal override void OnDataChangeNotification([NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData,
            [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
            // The base handler runs first. The cast assumes that this engine only ever receives
            // smart monitored items, and anything else throws InvalidCastException.
            base.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);

            // Cast
            var smartClientMonitoredItem = (UASmartClientMonitoredItem) clientMonitoredItem;

            OnDataChangeNotification(smartClientMonitoredItem, exception, attributeData, warnings);
        }

        /// <summary>Occurs upon receipt of a new monitored item data value.</summary>
        /// <param name="clientMonitoredItem">Client OPC UA monitored item on which the event occurred.</param>
        /// <param name="exception">
        /// OPC UA exception that caused this notification or null if no such exception is associated with
        /// the notification.
        /// </param>
        /// <param name="refresh">
        /// If true, indicates that the notification is a refresh event (for the condition if the ClientMonitoredItem
        /// monitors a condition); false otherwise.
        /// </param>
        /// <param name="refreshComplete">
        /// If true, indicates a refresh complete event; false otherwise. This parameter is meaningful only if Refresh ==
        /// true.
        /// </param>
        /// <param name="refreshInitiated">
        /// If true, indicates a refresh initiated event; false otherwise. This parameter is meaningful only if Refresh ==
        /// true.
        /// </param>
        /// <param name="eventData">Associated event data. Null if the monitored item is not monitoring an event.</param>
        /// <param name="warnings">Optional collection of one or more OPC UA Exceptions associated with this notification.</param>
        protected internal override void OnEventNotification([NotNull] UAClientMonitoredItem clientMonitoredItem,
            [CanBeNull] Exception exception, bool refresh, bool refreshComplete, bool refreshInitiated,
            [CanBeNull] UAEventData eventData, [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
            base.OnEventNotification(clientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData,
                warnings);

            // Cast
            var smartClientMonitoredItem = (UASmartClientMonitoredItem) clientMonitoredItem;

            // Overrides of the smart-typed handler are called after the base processing is done
            // and get the item already cast.
            OnEventNotification(smartClientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData,
                warnings);
        }

        #endregion

        #region Private Instance Methods

        /// <summary>Safely creates a new smart session store with the provided key.</summary>
        /// <returns>A new instance of <see cref="UASmartClientSession" />.</returns>
        /// <param name="smartClientSessionKey">Smart OPC UA client session key.</param>
        [NotNull]
        private UASmartClientSession CreateSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
        {
            // The key is copied again before it is given to the session, so the session's key and
            // the dictionary lookup key are separate instances.
            var smartSession = NewSmartSession(new UASmartClientSessionKey(smartClientSessionKey));
            SetupSmartSession(smartSession);
            return smartSession;
        }

        private void GarbageCollector()
        {
            // Remove stale smart sessions

            const int waitingTimeout = 1000;

            // One tick count is read for the whole pass, so every session's hold is judged against
            // the same instant.
            var tickCount = Timing.GetTickCount64();
            // The collector waits at most one second for the lock, so a busy engine delays cleanup
            // by a period instead of blocking the worker thread. Sessions still inside their hold
            // period are never removed here.
            if (
                !RemoveAndDisposeUnusedSessions(
                    smartSession => !smartSession.IsHeldAt(tickCount), waitingTimeout))
                TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                    "Could not execute the garbage collector for {0} ms, the smart engine is busy.", waitingTimeout);
        }

        /// <summary>Removes the unused sessions that are accepted by the provided predicate from the engine,
        /// and schedules them for disposal.</summary>
        /// <returns>
        /// True on success, false if the engine is busy, and the collection of sessions has not been accessed
        /// within the specified time interval.
        /// </returns>
        /// <param name="predicate">Predicate that needs to be true for the sessions to be removed and disposed.</param>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait to serialize access to the session collection
        /// (Timeout.Infinite to wait infinitely).
        /// </param>
        private bool RemoveAndDisposeUnusedSessions([NotNull] Predicate<UASmartClientSession> predicate, int millisecondsTimeout)
        {
            var lockTaken = false;

            // Remove unused sessions

            // We don't want to remove session if there is at least one user using it (usage count greater than zero)
            // We cannot call dispose within a lock because that can, in presence of a certain application callback behavior,
            // lead to a deadlock. Therefore, we use these lists...
            var disposeList = new List<UASmartClientSession>();

            // Disposal happens after the lock is released, so sessions chosen for disposal are
            // collected here and only disposed once the finally block has run. Sessions with
            // subscriptions are only disconnected under the lock and stay in the engine.
            try
            {
                // TryEnter with a ref flag sets lockTaken even if an exception is thrown after the
                // lock is acquired, so the finally block releases exactly what was taken. With
                // Timeout.Infinite it waits until the lock is free and never returns false.
                Monitor.TryEnter(Serialize, millisecondsTimeout, ref lockTaken);
                // A busy engine is reported as false and nothing is removed, so the periodic
                // collector skips this round and tries again on its next period.
                if (!lockTaken)
                    return false;

                // Get unused sessions that match the predicate
                var smartSessionValueDisposalList =
                    _smartSessionDictionary.Values.Where(smartSession => smartSession.UsageCount == 0)
                        .Where(smartSession => predicate(smartSession)).ToList();

                // Separate those that have some subscriptions
                var disconnectList = new List<UASmartClientSession>();
                // Only sessions whose usage count is zero and which the predicate accepts reach
                // this loop. Sessions with any subscription go to the disconnect list, and all
                // others are removed from the engine and disposed.
                foreach (var smartSession in smartSessionValueDisposalList)
                {
                    // We need to disconnect those. Others can be removed right away.
                    if (smartSession.ClientSubscriptionSet.Any())
                        disconnectList.Add(smartSession);
                    else
                        disposeList.Add(smartSession);
                }

                // Disconnected sessions stay in the dictionary, so the same session key still
                // finds them and they keep their subscriptions for a later request.
                DisconnectSessions(disconnectList);

                // Removal raises BeforeSessionRemoved for each session, which takes it out of the
                // dictionary while the lock is still held. A concurrent request therefore creates
                // a fresh session instead of getting one that is about to be disposed.
                RemoveSessions(disposeList);
            }
            finally
            {
                // The lock is released only if it was actually taken. After a timeout, returning
                // false must not call Monitor.Exit on a lock this thread does not own.
                if (lockTaken)
                    Monitor.Exit(Serialize);
            }

            // Dispose all the disposable items
            disposeList.ForEach(smartSession => smartSession.Dispose());

            return true;
        }

        /// <summary>
        /// This procedure can be called to rigorously check (assert) integrity of all current references and values in
        /// the object. The algorithm can take considerable amount of time and therefore its use should be limited.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Public Static Properties
        /// <summary>The trace source.</summary>
        /// <value>Contains the value of the TraceSource property.</value>
        [NotNull, TraceSource(TraceSourceName),
         Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA smart client engine."),
         SwitchDefault(TraceSourceName, "Error")]
        internal static TraceSource TraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);
        #endregion

        #region Public Properties

        /// <summary>Parameters used for smart creation and maintenance monitored items.</summary>
        /// <exception cref="System.ArgumentNullException">'value' does not allow null value in set accessor.</exception>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public UAClientMonitoredItemParameters ClientMonitoredItemParameters
        {
            get => _clientMonitoredItemParameters;
            set
            {
                _clientMonitoredItemParameters = value;
                // The same instance is stored in both places so that the property and
                // ClientAdaptableParameters always agree.
                ClientAdaptableParameters.MonitoredItemParameters = value;
            }
        }

        /// <summary>Parameters used for smart creation and maintenance of subscriptions.</summary>
        /// <exception cref="System.ArgumentNullException">'value' does not allow null value in set accessor.</exception>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public UAClientSubscriptionParameters ClientSubscriptionParameters
        {
            get => _clientSubscriptionParameters;
            set
            {
                _clientSubscriptionParameters = value;
                ClientAdaptableParameters.SubscriptionParameters = value;
            }
        }

        /// <summary>Parameters used for smart engine operation.</summary>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public UASmartEngineParameters SmartEngineParameters => (UASmartEngineParameters) ClientEngineParameters;

        /// <summary>Parameters used for smart creation and maintenance of sessions.</summary>
        /// <exception cref="System.ArgumentNullException">'value' does not allow null value in set accessor.</exception>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public UAClientAdaptableParameters ClientAdaptableParameters
        {
            get => _clientAdaptableParameters;
            // Only this setter checks for null. The other setters pass their value on without
            // checking it here.
            set => _clientAdaptableParameters = Check.PassThroughNonNull(value, "value");
        }

        /// <summary>Parameters used for smart creation and maintenance of sessions.</summary>
        /// <exception cref="System.ArgumentNullException">'value' does not allow null value in set accessor.</exception>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public UASmartSessionParameters SmartSessionParameters
        {
            get => _smartSessionParameters;
            set
            {
                _smartSessionParameters = value;
                // Sessions created later will use these parameters. Sessions already created keep
                // the key they were created with.
                ClientAdaptableParameters.SessionParameters = value;
            }
        }

        #endregion
    }
}
