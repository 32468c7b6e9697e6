namespace BriviNex.EasyOpc.UA.Toolkit.Client;

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

#endregion

/// <summary>
/// OPC UA smart client engine.
/// </summary>
/// <remarks>
/// <para>
/// Similar to <see cref="UAClientEngine"/>, this is a client engine class, capable of being used in a standalone manner
/// to implement various OPC UA methods. It does, however, allow, for a lower-level control of the behavior,
/// than the standard (standalone) mode.
/// </para>
/// </remarks>
[Description("OPC UA smart client engine.")]
internal class UASmartClientEngine : UAClientEngine
{
    #region Declarations

    private const string TraceSourceName = "BriviNex.EasyOpc.UA.UASmartClientEngine";

    [NotNull]
    private UAClientAdaptableParameters _clientAdaptableParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAClientMonitoredItemParameters _clientMonitoredItemParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAClientSubscriptionParameters _clientSubscriptionParameters;

    [CanBeNull]
    private PeriodicWorker? _garbageCollectionWorker;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UASmartClientSessionParameters _smartSessionParameters;

    #endregion

    /// <summary>
    /// A simplified constructor.
    /// </summary>
    public UASmartClientEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// A "smart serialize" lock. Works like a recursive mutex. Activities that check status
    /// but need it to remain guaranteed for a particular time, can also lock this object.
    /// No OPC call can be done while this lock is locked, because the engine locks them internally.
    /// Nor may be any critical activity (such as request for a new client session) done.
    /// </summary>
    [NotNull]
    protected internal object SmartSerialize { get; } = new();

    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UASmartClientSessionKey, UASmartClientSession> _smartSessionDictionary = new();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serviceProvider"></param>
    /// <remarks>
    /// Always use this constructor after deriving a class from the engine class.
    /// </remarks>
    public UASmartClientEngine([NotNull] IServiceProvider serviceProvider)
        : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
    {
        // The adaptable parameters must be assigned first, because each setter below writes
        // through into them.
        ClientAdaptableParameters = CreateAdaptableParameters();
        // Each assignment also writes the same object back into ClientAdaptableParameters, keeping
        // the cached fields and the adaptable parameters aligned.
        SmartSessionParameters = ClientAdaptableParameters.SessionParameters;
        ClientSubscriptionParameters = ClientAdaptableParameters.SubscriptionParameters;
        ClientMonitoredItemParameters = ClientAdaptableParameters.MonitoredItemParameters;
    }

    #region Mandatory invariants

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region ClientMonitoredItemParameters

    /// <summary>
    /// Parameters for a client monitored item. Transferred to any such object
    /// created as child of stack subscriptions created by sessions created in the engine.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientMonitoredItemParameters ClientMonitoredItemParameters
    {
        // The setter writes the value both to the cached field and into ClientAdaptableParameters,
        // so the two always refer to the same object.
        get => _clientMonitoredItemParameters;
        set
        {
            _clientMonitoredItemParameters = value;
            ClientAdaptableParameters.MonitoredItemParameters = value;
        }
    }

    #endregion

    #region ClientSubscriptionParameters

    /// <summary>
    /// Parameters for a client subscription. Transferred to any such object
    /// created as child of stack sessions created in the engine.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientSubscriptionParameters ClientSubscriptionParameters
    {
        get => _clientSubscriptionParameters;
        set
        {
            _clientSubscriptionParameters = value;
            ClientAdaptableParameters.SubscriptionParameters = value;
        }
    }

    #endregion

    /// <summary>
    /// Parameters for a smart client engine.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UASmartClientEngineParameters SmartEngineParameters
        => (UASmartClientEngineParameters)ClientEngineParameters;

    #region ClientAdaptableParameters

    /// <summary>
    /// Parameters for a client adaptive to its environment. Transferred to any adaptive objects
    /// created as child of client sessions created in the engine.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientAdaptableParameters ClientAdaptableParameters
    {
        get => _clientAdaptableParameters;
        set => _clientAdaptableParameters = value.PassThroughNonNull(nameof(value));
    }

    #endregion

    #region SmartSessionParameters

    /// <summary>
    /// Parameters for a smart client session. Transferred to any such session created in the engine.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UASmartClientSessionParameters SmartSessionParameters
    {
        get => _smartSessionParameters;
        set
        {
            _smartSessionParameters = value;
            ClientAdaptableParameters.SessionParameters = value;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Stop trying to recover connections to all sessions managed by this engine.
    /// </summary>
    /// <param name="adaptableParameters">
    /// The adaptable parameters set for the endpoint.
    /// </param>
    /// <remarks>
    /// There is currently no public method to resume recovery. To reconnect, create a new smart client session.
    /// </remarks>
    public void Abandon([NotNull] UAClientAdaptableParameters adaptableParameters)
    {
        lock (SmartSerialize)
        {
            // The list is copied before removal because RemoveSessions changes the dictionary
            // through BeforeSmartSessionRemoved. Parameters are matched by reference equality
            // only.
            List<UASmartClientSession> smartSessions = _smartSessionDictionary
                .Where(pair => pair.Key.AdaptableParameters == adaptableParameters)
                .Select(pair => pair.Value).ToList();
            RemoveSessions(smartSessions);
        }
    }

    /// <summary>
    /// Forces the closure of the internal reference count of all smart client sessions.
    /// </summary>
    /// <remarks>
    /// The method may be used to disregard what prevents sessions from closing (typically
    /// dormancy and hold periods). This may be desirable in situations where we would like all
    /// smart client session to be unreferenced and closed, for example after changing some
    /// condition in the client (usually set by a setter to some property). This behavior
    /// is otherwise guaranteed to NOT happen by internal implementation of smart sessions.
    /// </remarks>
    public void ForceClosure()
    {
        // Passing a null selector removes and disposes every unused session, ignoring hold and
        // dormancy. A timeout of -1 waits without limit for SmartSerialize, which the method takes
        // itself and releases before it disposes the sessions.
        DisconnectOrRemoveAndDisposeUnusedSessions(null, -1);
    }

    /// <summary>
    /// Utility method (normally not to be used directly). Gets information regarding an internal
    /// stack session.
    /// </summary>
    [CanBeNull]
    public UAStackSessionInfo? GetStackSessionInfo(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UAClientAdaptableParameters adaptableParameters,
        [CanBeNull] AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        UASmartClientSession? smartSession;
        var smartClientSessionKey = new UASmartClientSessionKey(endpointDescriptor, adaptableParameters,
            aliasResolver);
        lock (SmartSerialize)
        {
            if (!_smartSessionDictionary.TryGetValue(smartClientSessionKey, out smartSession))
            {
                return null;
            }
        }
        // The lookup result is used outside the lock, so the session may already have been removed
        // by the time its info is searched for. In that case null comes back.
        return FindConnectedSessionInfo(null, info => info.ClientSession == smartSession);
    }

    /// <summary>
    /// Clears all sessions.
    /// </summary>
    public override void RemoveAllSessions()
    {
        lock (SmartSerialize)
        {
            base.RemoveAllSessions();
        }
    }

    /// <summary>
    /// Request a smart session defined by the parameter. The method may create a new session if there is not one.
    /// </summary>
    [NotNull]
    public UASmartClientSession RequestSmartSession(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UAClientAdaptableParameters adaptableParameters,
        [CanBeNull] AliasResolver<UserIdentityInfo>? aliasResolver,
        bool countUsage)
    {
        // The descriptor is copied before it goes into the key. Later changes the caller makes to
        // its own descriptor then cannot change the key stored in the dictionary.
        var smartClientSessionKey = new UASmartClientSessionKey(new UAEndpointDescriptor(endpointDescriptor),
            adaptableParameters, aliasResolver);
        lock (SmartSerialize)
        {
            if (!_smartSessionDictionary.TryGetValue(smartClientSessionKey, out var smartSession))
            {
                // Instantiate
                smartSession = CreateSmartSession(smartClientSessionKey);
                // A newly created session is released from hold right away. Otherwise it would
                // look held to the garbage collector before its first release.
                smartSession.Unhold();
                TraceSource.SafeTraceInformation(
                    "First request of smart session instantiation #{0} for key {1}",
                    smartSession.InstantiationNumber, smartClientSessionKey);
                // AddSession reaches AfterSmartSessionAdded, which puts the session into the
                // dictionary. This must happen under SmartSerialize so that two callers cannot
                // create sessions for the same key.
                AddSession(smartSession);
            }
            // With countUsage false, the session is returned uncounted. If nothing else counts it,
            // the sweep may then disconnect or remove it.
            if (countUsage)
            {
                smartSession.UsageCount++;
            }
            return smartSession;
        }
    }

    /// <summary>
    /// Release a smart session.
    /// </summary>
    /// <param name="smartClientSession">The smart session instance.</param>
    /// <param name="countUsage">
    /// <c>true</c> if the usage counter should be decreased by one; <c>false</c> otherwise.
    /// </param>
    public void ReleaseSmartSession(
        [NotNull] UASmartClientSession smartClientSession,
        bool countUsage)
    {
        lock (SmartSerialize)
        {
            // Update usage statistics, if requested
            if (countUsage)
            {
                smartClientSession.UsageCount--;
            }
            // If this was the last usage...
            if (smartClientSession.UsageCount == 0)
            {
                long dormancyPeriod = smartClientSession.SmartSessionParameters.DormancyPeriod;
                long holdPeriod = smartClientSession.SmartSessionParameters.HoldPeriod;
                TraceSource.SafeTraceInformation(
                    "Last release of smart session instantiation #{0}, hold period is {1}, dormancy period is {2}. " +
                    "Further last releases are possible while the session is held.",
                    smartClientSession.InstantiationNumber, holdPeriod, dormancyPeriod);
                // Hold the session for the defined hold period. The session will not be garbage-collected for this period or the dormancy period (whichever is longer).
                smartClientSession.HoldFor(holdPeriod, dormancyPeriod);
            }
        }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Called after a session was added.
    /// </summary>
    /// <param name="session">The session that was added.</param>
    protected override void AfterSessionAdded([NotNull] UASession session)
    {
        // Call the base
        base.AfterSessionAdded(session);
        // Perform own processing
        if (session is UASmartClientSession smartSession)
        {
            AfterSmartSessionAdded(smartSession);
        }
    }

    /// <summary>
    /// Called after a smart session was added.
    /// </summary>
    /// <param name="smartSession">The session that was added.</param>
    protected virtual void AfterSmartSessionAdded([NotNull] UASmartClientSession smartSession)
    {
        // AddNew and RemoveExisting keep the dictionary in step with the base session list, one
        // entry per key. Callers reach these through the add and remove paths while holding
        // SmartSerialize.
        _smartSessionDictionary.AddNew(smartSession.SmartClientSessionKey, smartSession);
    }

    /// <summary>
    /// Called after a session was removed.
    /// </summary>
    /// <param name="session">The session that was removed.</param>
    protected override void AfterSessionRemoved([NotNull] UASession session)
    {
        // Call the base
        base.AfterSessionRemoved(session);
        // Perform own processing
        if (session is UASmartClientSession smartSession)
        {
            AfterSmartSessionRemoved(smartSession);
        }
    }

    /// <summary>
    /// Called after a smart session was removed.
    /// </summary>
    /// <param name="smartSession">The session that was removed.</param>
    protected virtual void AfterSmartSessionRemoved([NotNull] UASmartClientSession smartSession)
    {
    }

    /// <summary>
    /// Called before a session is added.
    /// </summary>
    /// <param name="session">The session that is to be added.</param>
    /// <remarks>
    /// Do not throw exceptions from this method. Once you do, you are left in the dangerous zone, where
    /// a session may have been added in one part of the class, while it is desired that it not be added at all,
    /// and is not really left in the state that was present before calling the offending method.
    /// </remarks>
    protected override void BeforeSessionAdded([NotNull] UASession session)
    {
        if (session is UASmartClientSession smartSession)
        {
            BeforeSmartSessionAdded(smartSession);
        }
        // Do this last
        base.BeforeSessionAdded(session);
    }

    /// <summary>
    /// Called before a smart session is added.
    /// </summary>
    /// <param name="smartSession">The session that is to be added.</param>
    protected virtual void BeforeSmartSessionAdded([NotNull] UASmartClientSession smartSession)
    {
    }

    /// <summary>
    /// Called before a session is removed.
    /// </summary>
    /// <param name="session">The session that is to be removed.</param>
    /// <remarks>
    /// Do not throw exceptions from this method. Once you do, you are left in the dangerous zone, where
    /// a session may have been removed in one part of the class, while it is desired that it not be removed at all,
    /// and is not really left in the state that was present before calling the offending method.
    /// </remarks>
    protected override void BeforeSessionRemoved([NotNull] UASession session)
    {
        if (session is UASmartClientSession smartSession)
        {
            BeforeSmartSessionRemoved(smartSession);
        }
        // Do this last
        base.BeforeSessionRemoved(session);
    }

    /// <summary>
    /// Called before a smart session is removed.
    /// </summary>
    /// <param name="smartSession">The session that is to be removed.</param>
    protected virtual void BeforeSmartSessionRemoved([NotNull] UASmartClientSession smartSession)
    {
        _smartSessionDictionary.RemoveExisting(smartSession.SmartClientSessionKey);
    }

    /// <summary>
    /// Constructs a client monitored item parameters object.
    /// </summary>
    [NotNull]
    protected virtual UAClientMonitoredItemParameters CreateClientMonitoredItemParameters()
    {
        return UAClientMonitoredItemParameters.Default;
    }

    /// <summary>
    /// Constructs a client subscription parameters object.
    /// </summary>
    [NotNull]
    protected virtual UAClientSubscriptionParameters CreateClientSubscriptionParameters()
    {
        return UAClientSubscriptionParameters.Default;
    }

    /// <summary>
    /// Constructs a client adaptable parameters object.
    /// </summary>
    [NotNull]
    protected virtual UAClientAdaptableParameters CreateAdaptableParameters()
    {
        return new UAClientAdaptableParameters(
            UADiscoveryParameters.Default,
            UAHostParameters.Default,
            CreateSmartSessionParameters(),
            CreateClientSubscriptionParameters(),
            CreateClientMonitoredItemParameters());
    }

    /// <summary>
    /// Constructs a smart client session parameters object.
    /// </summary>
    [NotNull]
    protected virtual UASmartClientSessionParameters CreateSmartSessionParameters()
    {
        return UASmartClientSessionParameters.Default;
    }

    /// <summary>
    /// Disposes unmanaged and optionally managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to dispose also managed resources; <c>false</c> otherwise.</param>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    /// <summary>
    /// Finds a smart session dependent on smart client session key.
    /// </summary>
    [CanBeNull]
    protected UASmartClientSession? FindSmartSession(
        [NotNull] UASmartClientSessionKey smartClientSessionKey)
    {
        return _smartSessionDictionary.TryGetValue(
            smartClientSessionKey.PassThroughNonNull(nameof(smartClientSessionKey)), out var
                smartSession)
            ? smartSession
            : null;
    }

    /// <summary>
    /// Gets the sessions that are candidates to re-establish the connection on.
    /// </summary>
    protected override IEnumerable<UAClientSession> GetClientSessionsToReconnect()
    {
        // Only call when synchronized (will be called when session or the engine are locked).
        return base.GetClientSessionsToReconnect().Cast<UASmartClientSession>()
            .Where(session => session.UsageCount != 0);
    }

    /// <summary>
    /// Called when a data change notification is received.
    /// </summary>
    /// <param name="smartClientMonitoredItem">A smart client monitored item.</param>
    /// <param name="exception">An exception (set to <c>null</c> if the reading operation was successful).</param>
    /// <param name="attributeData">Attribute data (set to <c>null</c> if the operation was unsuccessful).</param>
    /// <param name="warnings">Optional warnings (e.g. when conversion failed).</param>
    protected virtual void OnDataChangeNotification(
        [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
        [CanBeNull] Exception? exception, [CanBeNull] UAAttributeData? attributeData,
        [CanBeNull] [ItemNotNull] List<Exception>? warnings)
    {
    }

    /// <summary>
    /// Called when an event notification is received.
    /// </summary>
    /// <param name="smartClientMonitoredItem">A smart client monitored item.</param>
    /// <param name="exception">An exception (set to <c>null</c> if the reading operation was successful).</param>
    /// <param name="refresh"> The value of "refresh" argument passed to the event notification delegate.</param>
    /// <param name="refreshComplete">The value of "refreshComplete" argument passed to the event notification delegate.</param>
    /// <param name="refreshInitiated">The value of "refreshInitiated" argument passed to the event notification delegate.</param>
    /// <param name="eventData">Event data (set to <c>null</c> if the operation was unsuccessful).</param>
    /// <param name="warnings">Optional warnings (e.g. when conversion failed).</param>
    protected virtual void OnEventNotification(
        [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
        [CanBeNull] Exception? exception,
        bool refresh, bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData? eventData,
        [CanBeNull] [ItemNotNull] List<Exception>? warnings)
    {
    }

    /// <summary>
    /// Constructs a smart client session object.
    /// </summary>
    /// <param name="smartClientSessionKey">Key that identifies the session that was requested.</param>
    [NotNull]
    protected virtual UASmartClientSession NewSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
    {
        return new UASmartClientSession(ServiceProvider, smartClientSessionKey);
    }

    /// <summary>
    /// Sets up a smart session.
    /// </summary>
    /// <param name="smartClientSession">Session to set up.</param>
    protected virtual void SetupSmartSession([NotNull] UASmartClientSession smartClientSession)
    {
    }

    /// <summary>
    /// Starts performing work.
    /// </summary>
    /// <seealso cref="UAClientEngine.StartWork"/>
    protected override void StartWork()
    {
        // Call base
        base.StartWork();
        // Own implementation
        _garbageCollectionWorker = new PeriodicWorker(GarbageCollector, "BriviNex." + nameof(UASmartClientEngine) + "." + nameof(GarbageCollector));
        // The sweep period is read once when work starts. Changing GarbageCollectionPeriod
        // afterwards takes effect only after the worker is restarted.
        _garbageCollectionWorker.Start(SmartEngineParameters.GarbageCollectionPeriod);
    }

    /// <summary>
    /// Stops performing work, un-does what was done in <see cref="StartWork"/>.
    /// </summary>
    /// <seealso cref="UAClientEngine.StopWork"/>
    protected override void StopWork()
    {
        // Own implementation
        if (_garbageCollectionWorker is not null)
        {
            // The worker is stopped before it is disposed, so that no sweep is still running while
            // the engine stops.
            if (_garbageCollectionWorker.IsStarted)
                _garbageCollectionWorker.Stop();
            _garbageCollectionWorker.Dispose();
        }
        // Call base
        base.StopWork();
    }

    /// <summary>
    /// Returns <c>true</c> if smart serialize currently locked.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    protected internal bool IsSmartSerialized()
    {
        // This is true only when the calling thread itself holds SmartSerialize.
        return Monitor.IsEntered(SmartSerialize);
    }

    /// <summary>
    /// Called when a data change notification is received.
    /// </summary>
    /// <param name="clientMonitoredItem">A client monitored item.</param>
    /// <param name="exception">An exception (set to <c>null</c> if the reading operation was successful).</param>
    /// <param name="attributeData">Attribute data (set to <c>null</c> if the operation was unsuccessful).</param>
    /// <param name="warnings">Optional warnings (e.g. when conversion failed).</param>
    protected override internal void OnDataChangeNotification(
        [NotNull] UAClientMonitoredItem clientMonitoredItem,
        [CanBeNull] Exception? exception, [CanBeNull] UAAttributeData? attributeData,
        [CanBeNull] [ItemNotNull] List<Exception>? warnings)
    {
        // Call base
        base.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);
        // Perform own processing
        var smartClientMonitoredItem = (UASmartClientMonitoredItem)clientMonitoredItem;
        OnDataChangeNotification(smartClientMonitoredItem, exception, attributeData, warnings);
    }

    /// <summary>
    /// Called when an event notification is received.
    /// </summary>
    /// <param name="clientMonitoredItem">A client monitored item.</param>
    /// <param name="exception">An exception (set to <c>null</c> if the reading operation was successful).</param>
    /// <param name="refresh"> The value of "refresh" argument passed to the event notification delegate.</param>
    /// <param name="refreshComplete">The value of "refreshComplete" argument passed to the event notification delegate.</param>
    /// <param name="refreshInitiated">The value of "refreshInitiated" argument passed to the event notification delegate.</param>
    /// <param name="eventData">Event data (set to <c>null</c> if the operation was unsuccessful).</param>
    /// <param name="warnings">Optional warnings (e.g. when conversion failed).</param>
    protected override internal void OnEventNotification(
        [NotNull] UAClientMonitoredItem clientMonitoredItem,
        [CanBeNull] Exception? exception,
        bool refresh, bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData? eventData,
        [CanBeNull] [ItemNotNull] List<Exception>? warnings)
    {
        // Call base
        base.OnEventNotification(clientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated,
            eventData, warnings);
        // Perform own processing
        var smartClientMonitoredItem = (UASmartClientMonitoredItem)clientMonitoredItem;
        OnEventNotification(smartClientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated,
            eventData, warnings);
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Constructs a smart client session based on the descriptor of the server to connect to.
    /// </summary>
    /// <param name="smartClientSessionKey">Key that identifies the session that was requested.</param>
    [NotNull]
    private UASmartClientSession CreateSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
    {
        // The key is copied again, so the session owns a key separate from the one used for the
        // lookup.
        var session = NewSmartSession(new UASmartClientSessionKey(smartClientSessionKey));
        SetupSmartSession(session);
        return session;
    }

    /// <summary>
    /// Disconnects or removes and disposes smart client sessions that are not dormant.
    /// </summary>
    /// <param name="smartDisconnectTransitionSelector">A function that allows customizing how each smart
    /// session should be treated. If <c>null</c>, unUsed sessions are removed and disposed, dormant sessions
    /// are removed, and no sessions are disconnected.</param>
    /// <param name="millisecondsTimeout">Number of milliseconds to wait to enter SmartSerialize. -1 means no limit.</param>
    private bool DisconnectOrRemoveAndDisposeUnusedSessions(
        [CanBeNull] Func<UASmartClientSession, long, SmartDisconnectTransition>? smartDisconnectTransitionSelector,
        int millisecondsTimeout)
    {
        bool entered = false;
        var toRemove = new List<UASmartClientSession>();
        try
        {
            // Critical section in case more than one thread does the same calls, and to avoid reentrancy. May wait here
            Monitor.TryEnter(SmartSerialize, millisecondsTimeout, ref entered);
            if (!entered)
            {
                return false;
            }

            // Now that we are in an exclusive section, sample the current tick count
            long tickCount = Timing.GetTickCount64();
            // Select all unused sessions
            List<UASmartClientSession> unusedSmartSessions = _smartSessionDictionary.Values
                .Where(smartSession => smartSession.UsageCount == 0).ToList();
            // Select the too many dormant (not held) sessions
            int tooManyDormantSessions = unusedSmartSessions.Count(session => !session.IsHeldAt(tickCount)) -
                                         SmartEngineParameters.MaximumDormantSessions;
            if (tooManyDormantSessions > 0)
            {
                // Limit them, by canceling their dormancy (they will be removed/disconnected in this cycle)
                unusedSmartSessions.Where(session => !session.IsHeldAt(tickCount)).OrderBy(session => session.HoldTick)
                    .Take(tooManyDormantSessions).ForAll(session => session.CancelDormancy());
            }

            var toDisconnect = new List<UASmartClientSession>();
            // Now disconnect, or remove, all these (some of them)
            foreach (UASmartClientSession smartSession in unusedSmartSessions)
            {
                // With no selector, every unused session is removed and disposed regardless of
                // hold or dormancy. ForceClosure relies on this.
                switch (smartDisconnectTransitionSelector?.Invoke(smartSession, tickCount) ??
                        SmartDisconnectTransition.RemoveAndDispose)
                {
                    case SmartDisconnectTransition.Disconnect:
                        toDisconnect.Add(smartSession);
                        break;
                    case SmartDisconnectTransition.RemoveAndDispose:
                        toRemove.Add(smartSession);
                        break;
                    case SmartDisconnectTransition.None:
                        // do nothing
                        break;
                }
            }
            // Disconnected sessions stay registered under their key and can be reused by a later
            // request. Removed ones are taken out of the dictionary through the remove hooks.
            DisconnectSessions(toDisconnect);
            RemoveSessions(toRemove);
        } // try
        finally
        {
            if (entered)
            {
                Monitor.Exit(SmartSerialize);
            }
        }
        // Dispose runs after the lock is released, so that slow teardown never blocks other
        // callers waiting on SmartSerialize. The sessions are already out of the dictionary, so no
        // caller can obtain them again.
        toRemove.ForEach(smartSession => smartSession.Dispose());
        return true;
    }

    private void GarbageCollector()
    {
        // This method disconnects, removes, and disposes smart sessions that are not needed
        const int millisecondsTimeout = 1000;
        // When the lock cannot be had within one second, the sweep is skipped and a warning is
        // traced. The next period tries again.
        if (!DisconnectOrRemoveAndDisposeUnusedSessions(
                (smartSession, tickCount) => // determine the transition for each session
                {
                    // Currently held sessions are left alone
                    if (smartSession.IsHeldAt(tickCount))
                    {
                        return SmartDisconnectTransition.None;
                    }

                    // Otherwise, depends of whether it is connected or not...
                    switch (smartSession.ConnectedCondition.ConnectionState)
                    {
                        case CommunicationConnectionState.NotConnected:
                        // Unknown is treated like NotConnected, so a session still stuck
                        // connecting or reconnecting can be removed once its dormancy has ended.
                        case CommunicationConnectionState.Unknown: // We struggling with both connecting and reconnecting...
                            // Not connected - remove if not yet needed to keep dormant
                            return smartSession.IsDormantAt(tickCount)
                                ? SmartDisconnectTransition.None
                                : SmartDisconnectTransition.RemoveAndDispose;
                        // Any other state is treated as connected. The session is only
                        // disconnected, so it stays registered and keeps its key.
                        default:
                            // Connected - disconnect
                            return SmartDisconnectTransition.Disconnect;
                    }
                }, millisecondsTimeout))
        {
            TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                "Could not execute the garbage collector for {0} ms, the smart engine is busy.", millisecondsTimeout);
        }
    }
    #endregion

    #region Mandatory invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Tracing

    [NotNull]
    [Switch("BriviNex.EasyOpc.UA.UASmartClientEngine", typeof(SourceSwitch),
         SwitchDescription = "OPC UA smart client engine.")]
    [SwitchDefault("BriviNex.EasyOpc.UA.UASmartClientEngine", "Error")]
    [TraceSource("BriviNex.EasyOpc.UA.UASmartClientEngine")]
    internal static TraceSource TraceSource { get; } =
        TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    #endregion
}
