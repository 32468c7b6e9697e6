using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using Opc.Ua;
using Opc.Ua.Configuration;
using StatusCode = Opc.Ua.StatusCode;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
/// <summary>
/// A base class for UA client session implementations.
/// </summary>
internal class UAClientSessionBase : UASession, IDisposable
{
    internal bool ConnectedByTheConnector;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UAClientEngine _clientEngine;

    [NotNull]
    private UAClientSessionParameters _clientSessionParameters;

    [NotNull]
    private readonly ConnectedConditionStateAutomaton _connectedConditionStateAutomaton;

    [NotNull]
    private SymbolicCounters _counters;

    private bool _disposed;

    [CanBeNull]
    private UAClientEngine _internalClientEngine;

    [CanBeNull]
    private UAVirtualSession _virtualSession;

    [NotNull]
    private readonly UAClientSessionConnector _sessionConnector;

    [NotNull]
    private readonly UAClientSessionState _sessionState;


    public UAClientSessionBase([NotNull] IServiceProvider serviceProvider,
        [NotNull] UAEndpointDescriptor endpointDescriptor)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
              Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
    {
        // Create objects
        _sessionConnector = new UAClientSessionConnector(this);
        // Virtual call from the constructor; an override runs before the derived constructor body
        // has run.
        _sessionState = CreateClientSessionState();

        // Create the default parameters object
        _clientSessionParameters = CreateClientSessionParameters();

        // Create the counters
        ITiming timing = serviceProvider.GetService<ITiming>();
        // Falls back to the system timing and clock when the service provider does not supply
        // them.
        timing ??= SystemTiming.Instance;
        ISystemClock systemClock = serviceProvider.GetService<ISystemClock>();
        systemClock ??= DefaultSystemClock.Instance;
        _connectedConditionStateAutomaton = new ConnectedConditionStateAutomaton(timing, systemClock);
        _connectedConditionStateAutomaton.ConnectedConditionChanged += ConnectedConditionStateAutomatonOnConnectedConditionChanged;
        _counters = new SymbolicCounters();
    }


    /// <summary>
    /// Sets the stack trace of each service exception contained in the given sequence.
    /// </summary>
    /// <param name="exceptionEnumerable">The exceptions to process; null elements are skipped.</param>
    /// <param name="stackTrace">The stack trace to set.</param>
    protected static void SetServiceExceptionsStackTrace([NotNull] IEnumerable<Exception> exceptionEnumerable, [NotNull] string stackTrace)
    {
        foreach (Exception exception in exceptionEnumerable)
        {
            // Elements that are not service exceptions are left untouched.
            if (exception is UAServiceException serviceException)
                serviceException.SetStackTrace(stackTrace);
        }
    }


    /// <summary>
    /// Describes the client engine.
    /// </summary>
    [CanBeNull]
    public UAClientEngine ClientEngine
    {
        [Pure]
        get { return _clientEngine; }
        private set
        {
            UAClientEngine oldValue = _clientEngine;
            _clientEngine = value;
            // The change hook runs only when the reference actually changes.
            if (_clientEngine != oldValue)
            {
                OnClientEngineChange(oldValue);
            }
        }
    }


    /// <summary>
    /// Describes the effective certificate acceptance policy for the endpoint.
    /// It is either copied from the endpoint descriptor (when present), otherwise copied from the engine parameters.
    /// </summary>
    [NotNull]
    internal UACertificateAcceptancePolicy EffectiveCertificateAcceptancePolicy
    {
        get
        {
            // The endpoint descriptor's policy takes precedence; the engine is dereferenced only
            // when the descriptor has none, so that path needs a connected engine.
            return EndpointDescriptor.CertificateAcceptancePolicy ??
                InternalClientEngine.ClientEngineParameters.CertificateAcceptancePolicy;
        }
    }


    /// <summary>
    /// Describes the client session parameters. If not set explicitly, this value defaults to an object
    /// returned by <see cref="CreateClientSessionParameters"/> virtual function.
    /// </summary>
    /// <exception cref="ArgumentNullException">Value is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientSessionParameters ClientSessionParameters
    {
        [Pure]
        get { return _clientSessionParameters; }
        set { _clientSessionParameters = Check.PassThroughNonNull(value, nameof(value)); }
    }


    /// <summary>
    /// Describes the effective endpoint selection policy for the endpoint.
    /// It is either copied from the endpoint descriptor (when present), otherwise copied from client session parameters.
    /// </summary>
    [NotNull]
    internal UAEndpointSelectionPolicy EffectiveEndpointSelectionPolicy
    {
        get
        {
            // The endpoint descriptor's policy takes precedence over the session parameters.
            return EndpointDescriptor.EndpointSelectionPolicy ?? ClientSessionParameters.EndpointSelectionPolicy;
        }
    }


    /// <summary>
    /// Describes the connected condition (a presentation of the "underlying transport connection state").
    /// </summary>
    [NotNull]
    public ConnectedCondition ConnectedCondition
    {
        get => _connectedConditionStateAutomaton.ConnectedCondition;
        private set => _connectedConditionStateAutomaton.ConnectedCondition = value;
    }


    /// <summary>
    ///  Describes the internal engine being used for the current connection.
    /// </summary>
    [CanBeNull]
    protected UAClientEngine InternalClientEngine
    {
        [Pure]
        get
        {
            return _internalClientEngine;
        }
        private set
        {
            if (value == _internalClientEngine)
                return;
            UAClientEngine oldValue = _internalClientEngine;
            _internalClientEngine = value;
            OnInternalClientEngineChange(oldValue);
        }
    }


    /// <summary>
    /// Describes the communication profile, or null if it is not known.
    /// </summary>
    [CanBeNull]
    protected UACommunicationProfile CommunicationProfile { get; private set; }


    private static int _lastConnectSequenceNumber;


    private static int NextConnectSequenceNumber()
    {
        return Interlocked.Increment(ref _lastConnectSequenceNumber);
    }


    private int _connectSequenceNumber;


    /// <summary>
    /// Describes the connect sequence number of the last successful server connection.
    /// </summary>
    public int ConnectSequenceNumber
    {
        [Pure]
        get { return _connectSequenceNumber; }
        private set { _connectSequenceNumber = value; }
    }


    /// <summary>
    /// Collects statistical counters for the session.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public SymbolicCounters Counters
    {
        [Pure]
        get { return _counters; }
        private set { _counters = Check.PassThroughNonNull(value, nameof(value)); }
    }


    /// <summary>
    /// Describes the current delay after connection failure before the actual reconnection shall be attempted.
    /// </summary>
    public int RetrialDelay
    {
        [Pure]
        get { return _sessionState.RetrialDelay; }
    }


    /// <summary>
    /// Describes the session exception, which prevents current usage of the session (and all its subscriptions).
    /// </summary>
    [CanBeNull]
    public Exception SessionException
    {
        [Pure]
        get { return _sessionState.Exception; }
        protected internal set
        {
            Exception oldValue = _sessionState.Exception;
            _sessionState.Exception = value;
            if (value != oldValue)
            {
                OnSessionExceptionChange(oldValue);
            }
        }
    }


    /// <summary>
    /// Connects the session if needed, checks its availability, and locks the session serialization.
    /// </summary>
    /// <param name="exception">An exception that occurred, or null reference (<c>Nothing</c> in Visual Basic) if there was no exception.</param>
    /// <returns>The lock, to be disposed by the caller, or null reference (<c>Nothing</c> in Visual Basic) when there was an exception.</returns>
    [CanBeNull]
    protected IDisposable ExternalConnectAndLock([CanBeNull] out Exception exception)
    {
        // Outside serialization the session is connected first and any failure is returned before
        // locking; inside serialization no connect is attempted, only availability is checked.
        if (!IsSerialized())
        {
            // An attempt to connect outside serialization.
            // In such a case, it makes sense to fail if the session does not connect,
            // to know everything is OK before attempting anything else in the session.
            exception = ExternalConnect();
            if (exception != null)
                return null;
        }

        // Serialize the access
        lock (Serialize)
        {
            // Check if the service is available
            exception = TryCheckAvailability();
            if (exception != null)
                return null;

            // Get a lock "scope" so that the caller can use the "using" pattern.
            return ThreadingUtilities.WithMonitorLock(Serialize);
        }
    }


    /// <summary>
    /// Disconnects the session from the server and invalidates the session object.
    /// The session object cannot be used after this operation any more.
    /// </summary>
    public void ExternalDisconnect()
    {
        // -1 waits without limit for the connector; the session exception is cleared after
        // disconnection.
        DisconnectWait(-1);
        SessionException = null;
    }


    /// <summary>
    /// Disconnects the session, waiting for at most the specified amount of time to lock the session connector.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    protected internal void DisconnectWait(int millisecondsTimeout)
    {
        if (!_sessionConnector.DisconnectWait(millisecondsTimeout))
        {
            UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Warning, 0,
                "Could not lock the session connector for disconnection for {0} ms", millisecondsTimeout);
        }
    }


    /// <summary>
    /// Forces retrial of failed connections/subscriptions, bypassing the current &quot;retrial delay&quot;.
    /// </summary>
    public void ForceRetrial()
    {
        lock (Serialize)
        {
            InternalForceRetrial();
        }
    }


    internal void Disconnect()
    {
        lock (Serialize)
        {
            // Without a virtual session there is nothing to tear down, so only the Disconnected
            // condition is published, with the current session exception.
            if (GetVirtualSession() == null)
            {
                ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Disconnected, SessionException);
                return;
            }

            // The SDK session is left alone when the server already reported BadSessionClosed;
            // otherwise closing it again would only contact a server that has discarded the
            // session.
            var affectSdkEngine =
                !(SessionException is UAServiceException serviceException &&
                    (UACodeBits)serviceException.ServiceResult == UACodeBits.BadSessionClosed);

            EngineEventSource?.ClientSessionDisconnecting(ConnectSequenceNumber, EndpointDescriptor.UrlString, affectSdkEngine);
            Disconnect(affectSdkEngine);
            EngineEventSource?.ClientSessionDisconnected(ConnectSequenceNumber, EndpointDescriptor.UrlString);
        }
    }


    // Disconnects the session from the server but does not invalidate the session object. 
    // The session object can be connected again later.
    internal void Disconnect(bool affectSdkEngine)
    {
        ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Disconnecting, SessionException);

        // Do the actual disconnection work
        InternalDisconnect(affectSdkEngine);

        ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Disconnected, SessionException);
    }


    [CanBeNull]
    internal Exception Connect()
    {
        // Serialize the access from this point on
        lock (Serialize)
        {
            if (GetVirtualSession() != null)
                return null;

            // A fresh number is taken for every attempt, including failed ones, so events for one
            // attempt can be correlated; the static counter is shared by all sessions.
            ConnectSequenceNumber = NextConnectSequenceNumber();
            EngineEventSource?.ClientSessionConnecting(ConnectSequenceNumber, EndpointDescriptor.UrlString);

            ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Connecting, SessionException);

            // The connected condition is set only after InternalConnect returns, so events raised
            // inside it still see the Connecting state.
            Exception exception = InternalConnect();

            if (exception is null)
            {
                // On success InternalConnect has always set the virtual session, so it is not null
                // here.
                NodeId sdkSessionId = GetVirtualSession().SdkSessionId;
                EngineEventSource?.ClientSessionConnectSuccess(
                    ConnectSequenceNumber, EndpointDescriptor.UrlString, sdkSessionId?.ToString() ?? "");
                ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Connected, null);
            }
            else
            {
                var connectionStatistics = _connectedConditionStateAutomaton.Statistics;
                int attempts = connectionStatistics.CurrentConnectionAttemptCount;
                DateTime lastConnected = connectionStatistics.ConnectedState.LastCycleLeaveTimeLocal;
                TimeSpan unconnectedDuration = connectionStatistics.UnconnectedState.CurrentActiveTimeSpan;
                // Adds attempt count and timing from the automaton statistics to the exception,
                // e.g. "Connection attempt #3; last connected at ...; unconnected for 00:00:42".
                exception.AddDetail($"Connection attempt #{attempts}; last connected at {lastConnected} (local); unconnected for {unconnectedDuration}.");

                EngineEventSource?.ClientSessionConnectFailure(ConnectSequenceNumber, EndpointDescriptor.UrlString,
                    exception.Message ?? "");
                ConnectedCondition = MakeConnectedCondition(CommunicationConnectionState.Disconnected, exception);
            }

            return exception;
        }  // lock
    }


    internal virtual void EngineExceptionChanged([NotNull] UAClientEngineBase clientEngineBase, [CanBeNull] Exception oldValue)
    {
        // Discussion: should we take such a value unconditionally, or should we keep it, giving precedence to the session-specific value?
        // Seems more simple to adopt this value unconditionally, thus leaving less combinations in behavior.
        Exception clientEngineException = clientEngineBase.EngineException;
        // A null engine exception never clears the session exception; only a non-null value
        // replaces it.
        if (clientEngineException != null)
        {
            SessionException = clientEngineException;
        }
    }


    /// <summary>
    /// Things to do when the session got connected to the endpoint.
    /// </summary>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnConnected()
    {
        InternalClientEngine.SessionConnected(this);
    }


    /// <summary>
    /// Things to do when the client engine has changed.
    /// </summary>
    /// <param name="oldValue">Old value.</param>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnClientEngineChange([CanBeNull] UAClientEngine oldValue)
    {
    }


    /// <summary>
    /// Starts the reconnection check as a guarded operation of the given client engine.
    /// </summary>
    /// <param name="clientEngine">The client engine that performs the operation.</param>
    /// <param name="millisecondsTimeout">Timeout for acquiring the session serialization, in milliseconds.</param>
    /// <param name="userCallback">Callback to invoke when the operation completes.</param>
    /// <returns>The asynchronous result of the operation.</returns>
    [CanBeNull]
    internal IAsyncResult BeginReconnector([NotNull] UAClientEngineBase clientEngine, int millisecondsTimeout, [CanBeNull] AsyncCallback userCallback)
    {
        return clientEngine.StartGuardedOperation("UAClientEngineBase.BeginReconnector",
            () => Reconnector(millisecondsTimeout), userCallback);
    }


    internal void Reconnector(int millisecondsTimeout)
    {
        // Only continue if we could acquire the serialization object in specified time
        bool lockTaken = false;
        try
        {
            // If the lock is not obtained within the timeout the whole pass is skipped, including
            // subscriptions; the next call will try again.
            Monitor.TryEnter(Serialize, millisecondsTimeout, ref lockTaken);  // Safe
            if (!lockTaken)
                return;

            // Here we only want to reconnect on demand, not connect all disconnected subscriptions.
            ReconnectAllSubscriptions();

            // Now reconnect us
            if (NeedsReconnect())
            {
                UAEngineBase.TraceSource.SafeTraceInformation("UAClientSessionBase on endpoint URL \"{0}\" will reconnect now",
                    EndpointDescriptor.UrlString);
                _sessionConnector.ReconnectRequest(0);
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(Serialize);
        }
    }


    /// <summary>
    /// Determines whether the session should be reconnected now.
    /// </summary>
    /// <returns>True if reconnection is needed now.</returns>
    internal bool NeedsReconnect()
    {
        return _sessionState.NeedsReconnectNow();
    }


    /// <summary>
    /// Things to do when the connected condition changed.
    /// </summary>
    /// <param name="connectedConditionChangedEventArgs">Event arguments describing the change.</param>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnConnectedConditionChanged([NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
    }


    /// <summary>
    /// Things to do when the session got disconnected from the endpoint.
    /// </summary>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnDisconnected()
    {
        InternalClientEngine.SessionDisconnected(this);
    }


    /// <summary>
    /// Things to do when the <see cref="UAClientServerEngineBase.Engine"/> value has changed.
    /// </summary>
    /// <param name="oldValue">Old value.</param>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected override void OnEngineChange([CanBeNull] UAClientServerEngineBase oldValue)
    {
        base.OnEngineChange(oldValue);

        ClientEngine = (UAClientEngine)Engine;
    }


    /// <summary>
    /// Things to do when the <see cref="InternalClientEngine"/> value has changed.
    /// </summary>
    /// <param name="oldValue">Old value.</param>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnInternalClientEngineChange([CanBeNull] UAClientEngine oldValue)
    {
    }


    /// <summary>
    /// Things to do when the <see cref="SessionException"/> value has changed.
    /// </summary>
    /// <param name="oldValue">Old value.</param>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected virtual void OnSessionExceptionChange([CanBeNull] Exception oldValue)
    {
        // Keeps the connection state but recomputes the condition so it carries the new exception
        // and retrial delay; subscriptions are then notified under serialization.
        ConnectedCondition = MakeConnectedCondition(ConnectedCondition.ConnectionState, SessionException);
        NotifySubscriptionsSessionExceptionChanged(oldValue);
    }


    /// <summary>
    /// Actions to perform when SDK <code>Session.Open</code> fails (so that virtual session could not be opened).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a virtual method.
    /// Default implementation does nothing.
    /// </para></remarks>
    protected virtual void OnVirtualSessionOpenFailure()
    {
    }


    /// <summary>
    /// Creates a default parameters object describing the specified type of session.
    /// </summary>
    /// <returns>Parameters object.</returns>
    /// <remarks>
    /// This is a virtual function.
    /// </remarks>
    [NotNull]
    protected virtual UAClientSessionParameters CreateClientSessionParameters()
    {
        return UAClientSessionParameters.Default;
    }


    [NotNull]
    private ConnectedCondition MakeConnectedCondition(CommunicationConnectionState connectionState, [CanBeNull] Exception exception)
    {
        // Retrial delay rule: no exception gives -1; an exception while Disconnected gives the
        // delay computed by the session state; an exception in any other state gives 0.
        var retrialDelay = exception is not null
            ? connectionState == CommunicationConnectionState.Disconnected
                ? _sessionState.DetermineRetrialDelay(exception)
                : 0
            : -1;
        return new ConnectedCondition
        {
            Exception = exception,
            ConnectionState = connectionState,
            RetrialDelay = retrialDelay
        };
    }


    /// <summary>
    /// Callback function called when value of the <c>ConnectedCondition</c> property has changed.
    /// </summary>
    private void ConnectedConditionStateAutomatonOnConnectedConditionChanged([NotNull] object sender, [NotNull] ConnectedConditionChangedEventArgs eventArgs)
    {
        OnConnectedConditionChanged(eventArgs);
    }


    private void SetVirtualSession([CanBeNull] UAVirtualSession value)
    {
        _virtualSession = value;
        CommunicationProfile = _virtualSession?.CommunicationProfile;
    }


    /// <summary>
    /// Creates a client session state object.
    /// </summary>
    /// <returns>The client session state object.</returns>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    [NotNull]
    protected virtual UAClientSessionState CreateClientSessionState()
    {
        return new UAClientSessionState(this);
    }


    private long ConnectWait(int millisecondsTimeout, [CanBeNull] out Exception exception)
    {
        return _sessionConnector.ConnectWait(millisecondsTimeout, out exception);
    }


    /// <summary>
    /// Creates a virtual session (SDK session) object and opens it.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">SDK application configuration object.</param>
    /// <param name="virtualSession">Virtual session created and opened by this function. Can only be used if function succeeds.</param>
    /// <returns>Exception if function failed, null reference (<c>Nothing</c> in Visual Basic) if it succeeded.</returns>
    [CanBeNull]
    private Exception CreateAndOpenVirtualSession([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out UAVirtualSession virtualSession)
    {
        virtualSession = null;

        // The new session is set up only after it opens; on failure the out value stays null.
        Exception exception = CreateVirtualSession(sdkApplicationConfiguration, out UAVirtualSession newSession);
        if (exception != null)
            return exception;

        exception = OpenVirtualSession(newSession);
        if (exception != null)
            return exception;

        SetupVirtualSession(newSession);

        virtualSession = newSession;
        return null;  // Success
    }


    private void InternalForceRetrial()
    {
        _sessionState.ForceRetrial();
        ForceRetrialAllSubscriptions();
    }


    /// <summary>
    /// Creates a virtual session (SDK session) object.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">SDK application configuration object.</param>
    /// <param name="virtualSession">Virtual session created by this function. Can only be used if function succeeds.</param>
    /// <returns>Exception if function failed, null reference (<c>Nothing</c> in Visual Basic) if it succeeded.</returns>
    /// <remarks>
    /// <para>This is a virtual method.</para>
    /// </remarks>
    [CanBeNull]
    protected virtual Exception CreateVirtualSession(
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] out UAVirtualSession virtualSession)
    {
        virtualSession = new UAStandardVirtualSession(this, sdkApplicationConfiguration);
        return null;
    }


    private void DestroyVirtualSession([NotNull] UAVirtualSession virtualSession)
    {
        CloseVirtualSession(virtualSession);
    }


    /// <summary>
    /// A main dispose function that takes into account whether it has been called from client code or
    /// from runtime (i.e. by .NET Framework Garbage Collector).
    /// </summary>
    /// <param name="disposing">
    /// <list type="bullet">
    /// <item><description>
    /// true if the object is being disposed by client code (i.e. by calling <see cref="Dispose()"/>);
    /// all unmanaged and managed resources to free can be safely referenced.
    /// </description></item>
    /// <item><description>
    /// false if the object is being disposed by the runtime (i.e. by .NET GC);
    /// only unmanaged resources can be safely referenced.
    /// </description></item>
    /// </list>
    /// </param>
    /// <remarks>
    /// Refer to standard .NET documentation for more about Dispose pattern implementation.
    /// </remarks>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            _disposed = true;
        }
    }


    /// <summary>
    /// Closes the virtual session.
    /// </summary>
    /// <param name="virtualSession">Virtual session to close.</param>
    /// <remarks>
    /// Function needs to be overridden by derived class.
    /// </remarks>
    protected virtual void CloseVirtualSession([NotNull] UAVirtualSession virtualSession)
    {
        int timeout = ClientSessionParameters.CloseTimeout;
        // A close failure is only reported as an event; it never throws to the caller.
        Exception exception = virtualSession.Close(timeout, out StatusCode _);
        if (exception != null)
        {
            string url = EndpointDescriptor.UrlString;
            string message = exception.Message ?? "";
            var s = EngineEventSource;
            s?.SessionCloseFailure(ConnectSequenceNumber, url, message);
        }
    }


    /// <summary>
    /// Opens a virtual session (SDK session) object.
    /// </summary>
    /// <param name="virtualSession">Virtual session to open.</param>
    /// <returns>Exception if function failed, null reference (<c>Nothing</c> in Visual Basic) if  it succeeded.</returns>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    [CanBeNull]
    protected virtual Exception OpenVirtualSession([NotNull] UAVirtualSession virtualSession)
    {
        Exception exception = virtualSession.Open();
        if (exception != null)
        {
            OnVirtualSessionOpenFailure();
        }
        return exception;
    }


    /// <summary>
    /// Performs additional steps after virtual session has been created and opened.
    /// </summary>
    /// <param name="virtualSession">Virtual session to setup.</param>
    /// <remarks>
    /// Function needs to be overridden by the derived class.
    /// </remarks>
    protected virtual void SetupVirtualSession([NotNull] UAVirtualSession virtualSession)
    {
    }


    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }


    /// <summary>
    /// Connects the session to the server.
    /// </summary>
    /// <returns>Exception if function failed, null reference (<c>Nothing</c> in Visual Basic) if it succeeded.</returns>
    /// <remarks>
    /// Must be called in serialized environment.
    /// Returns without action if already connected.
    /// </remarks>
    [CanBeNull]
    private Exception InternalConnect()
    {
        // Counters are replaced on every connect, so statistics cover only the current connection.
        Counters = new SymbolicCounters();
        UAClientEngine clientEngine = ClientEngine;
        // The engine is captured for the whole connection; InternalDisconnect resets it to null,
        // and event sources and OnConnected/OnDisconnected go through this captured value.
        InternalClientEngine = clientEngine;

        // This information is only "engine-wide", not session-specific.
        Exception engineException = clientEngine.EngineException;
        // An engine-wide failure is reported as the session failure without attempting any
        // connection.
        if (engineException != null)
            return engineException;  // Failure

        // At this point, try to get "connected client server engine record" rather than just "client server engine record".
        // This is not an error, it is the indication that connection to the client is needed to support the session.
        // However, it may happen that user only wants to connect e.g. to obtain server services (e.g. in EasyDAClient or EasyHDAClient).
        engineException = clientEngine.TryGetConnectedClientServerEngineRecord(out UAClientServerEngineRecord clientServerEngineRecord);
        if (engineException != null)
        {
            return engineException;
        }

        // From this point, we are guaranteed that the underlying engine (client or discovery) has been initialized successfully.
        Opc.Ua.Configuration.ApplicationInstance sdkApplicationInstance = clientServerEngineRecord.SdkApplicationInstance;

        if (EffectiveEndpointSelectionPolicy.MayDemandOwnCertificate)
        {
            // The "warmup" session skips the certificate check
            if (EndpointDescriptor.UrlString != "opc.tcp://[100::]/warmup")
            {
                // Create a client certificate if appropriate
                engineException = clientEngine.ValidateOrCreateInstanceCertificatePack(sdkApplicationInstance, EndpointDescriptor.CertificateSubId);
                if (engineException != null)
                    return engineException;
            }

        }

        ApplicationConfiguration sdkApplicationConfiguration = sdkApplicationInstance.ApplicationConfiguration;

        engineException = CreateAndOpenVirtualSession(sdkApplicationConfiguration, out UAVirtualSession virtualSession);
        if (engineException != null)
            return engineException;

        // The virtual session must be set before subscriptions connect, since they check
        // availability through GetVirtualSession.
        SetVirtualSession(virtualSession);

        // Subscriptions connect in the background; this call does not wait for them, and their
        // failures go to each subscription rather than to this result.
        BeginConnectSubscriptions(ClientSubscriptionSet, null);

        // All OK
        OnConnected();

        return null;
    }


    // Must be called in serialized environment.
    private void InternalDisconnect(bool affectSdkEngine)
    {
        // Remember the virtual session, since SetVirtualSession will reset it to null. 
        UAVirtualSession virtualSession = GetVirtualSession();
        SetVirtualSession(null);
        DisconnectAllSubscriptions();
        // When false, the SDK session object is dropped without being closed.
        if (affectSdkEngine)
        {
            DestroyVirtualSession(virtualSession);
        }
        OnDisconnected();
        InternalClientEngine = null;
    }


    [CanBeNull]
    protected RequestHeader MakeSdkRequestHeader()
    {
        return null;
    }


    /// <summary>
    /// Resolves a user identity for the purposes of authenticating to the particular session endpoint.
    /// </summary>
    /// <param name="resolvedUserIdentityInfo">Resolved user identity information. Defined only if function succeeds.</param>
    /// <returns>Exception if function failed, null reference (<c>Nothing</c> in Visual Basic) if it succeeded.</returns>
    [CanBeNull]
    protected internal virtual Exception ResolveUserIdentity([CanBeNull] out UserIdentityInfo resolvedUserIdentityInfo)
    {
        resolvedUserIdentityInfo = EndpointDescriptor.UserIdentityInfo;
        return null;
    }


    [CanBeNull]
    protected internal Exception TryCheckAvailability()
    {
        // Unavailable whenever no virtual session is set, whether never connected or already
        // disconnected.
        if (GetVirtualSession() == null)
            return UAEngineException.Create(4507);

        return null;
    }


    /// <summary>
    /// Actions to perform when a monitored item receives a data change event.
    /// </summary>
    /// <param name="clientMonitoredItem">Client monitored item that received the event.</param>
    /// <param name="exception">Exception, if available.</param>
    /// <param name="attributeData">Event information, if available.</param>
    /// <param name="warnings">Additional exceptions that occurred during the processing, if available.</param>
    protected internal virtual void OnDataChangeNotification([NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception, [CanBeNull] UAAttributeData attributeData, [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
        // Forward to the engine; so that Event and Notification components could handle it
        UAClientEngine clientEngine = ClientEngine;
        clientEngine?.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);
    }


    /// <summary>
    /// Actions to perform when a monitored item receives an event notification event.
    /// </summary>
    /// <param name="clientMonitoredItem">Client monitored item that received the event.</param>
    /// <param name="exception">Exception, if available.</param>
    /// <param name="refresh">Event is a refresh sequence event.</param>
    /// <param name="refreshComplete">Event is a concluding refresh sequence event.</param>
    /// <param name="refreshInitiated">Event is a beginning refresh sequence event.</param>
    /// <param name="eventData">Event information, if available.</param>
    /// <param name="warnings">Additional exceptions that occurred during the processing, if available.</param>
    protected internal virtual void OnEventNotification([NotNull] UAClientMonitoredItem clientMonitoredItem, [CanBeNull] Exception exception, bool refresh, bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData eventData, [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
        // Forward to the engine; so that Event and Notification components could handle it
        UAClientEngine clientEngine = ClientEngine;
        clientEngine?.OnEventNotification(clientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData, warnings);
    }


    #region "Relying party constraints"


    /// <summary>
    /// Checks whether the validation result warrants allowing usage of server data as the endpoint domains for the engine parameters.
    /// </summary>
    /// <param name="clientEngine">Engine.</param>
    /// <param name="endpointUrl">Endpoint URL.</param>
    /// <param name="domains">The domains to check.</param>
    /// <param name="serverCertificate">Server certificate.</param>
    /// <param name="defaultReply">Default value, according to standard certificate validation; true if valid.</param>
    /// <param name="millisecondsTimeout">Timeout.</param>
    /// <returns>An indication that the host and port matches the certificate.</returns>
    protected internal virtual bool UserAllowEndpointDomain([NotNull] UAClientEngine clientEngine, [NotNull] String endpointUrl, [NotNull] String domains, [NotNull] IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
    {
        return defaultReply;
    }


    #endregion


    #region "Subscriptions"


    /// <summary>
    /// Gets a subscription that matches specified criteria.
    /// </summary>
    /// <param name="predicate">A function that tests whether the subscription matches the criteria.</param>
    /// <returns>
    /// The subscription object, or null reference (<c>Nothing</c> in Visual Basic) if it has not been found.
    /// </returns>
    [CanBeNull]
    public UAClientSubscription FindSubscription([NotNull] Func<UAClientSubscription, bool> predicate)
    {
        // We have to cast to the derived class
        return (UAClientSubscription)base.FindSubscription(subscription => predicate((UAClientSubscription)subscription));
    }


    /// <summary>
    /// Things to do after a subscription has been added to the object.
    /// </summary>
    /// <param name="subscription">The subscription object.</param>
    protected override void AfterSubscriptionAdded([NotNull] UASubscription subscription)
    {
        base.AfterSubscriptionAdded(subscription);

        // We have to "down cast" here to access derived-specific methods and properties.
        var clientSubscription = (UAClientSubscription)subscription;

        if (GetVirtualSession() != null)
        {
            clientSubscription.Connect();
        }
        else
        {
            // A subscription added while disconnected is told at once about an existing session
            // exception, with null as the old value.
            if (SessionException != null)
                clientSubscription.SessionExceptionChanged(this, null);
        }
    }


    /// <summary>
    /// Things to do before a subscription is removed from the object.
    /// </summary>
    /// <param name="subscription">The subscription object.</param>
    protected override void BeforeSubscriptionRemoved([NotNull] UASubscription subscription)
    {
        // We have to "down cast" here to access derived-specific methods and properties.
        var clientSubscription = (UAClientSubscription)subscription;

        // Subscriptions are disconnected from the server only while a virtual session exists, and
        // before the base removes them.
        if (GetVirtualSession() != null)
        {
            clientSubscription.ExternalDisconnect();
        }

        base.BeforeSubscriptionRemoved(subscription);
    }


    /// <summary>
    /// Handles the fact that a monitored item's publishing halted state has changed.
    /// </summary>
    /// <param name="clientSubscription">The subscription that contains the monitored item.</param>
    /// <param name="oldValue">The old value of <c>PublishingHalted</c> property.</param>
    internal void SubscriptionPublishingHaltedChanged([NotNull] UAClientSubscriptionBase clientSubscription, bool oldValue)
    {
        // Only a transition into the halted state can make all subscriptions halted, so other
        // changes are ignored.
        if (!clientSubscription.PublishingHalted)
            return;
        bool allPublishingHalted;
        int subscriptionCount;
        lock (Serialize)
        {
            subscriptionCount = SubscriptionSet.Count;
            // An empty set never counts as all halted; the count and the check are taken under one
            // lock so the reported count matches the check.
            allPublishingHalted = subscriptionCount != 0 && ClientSubscriptionSet.All(s => s.PublishingHalted);
        }
        if (allPublishingHalted)
        {
            // The session is failed only when every subscription has halted publishing; a single
            // halted one is not enough.
            Exception exception = UAEngineException.Create(4416, null, subscriptionCount);
            SessionException = exception;
        }
    }


    [NotNull]
    private IAsyncResult BeginDisconnectSubscriptions(
        [NotNull] IEnumerable<UAClientSubscription> clientSubscriptions, [CanBeNull] AsyncCallback userCallback)
    {
        return Parallelism.Maximum.Start(() => DisconnectSubscriptions(clientSubscriptions), userCallback);
    }


    private void DisconnectSubscriptions([NotNull] IEnumerable<UAClientSubscription> clientSubscriptions)
    {
        foreach (UAClientSubscription clientSubscription in clientSubscriptions)
        {
            clientSubscription.ExternalDisconnect();
        }
    }


    [NotNull]
    private IAsyncResult BeginConnectSubscriptions([NotNull] IEnumerable<UAClientSubscription> clientSubscriptions, [CanBeNull] AsyncCallback userCallback)
    {
        return Parallelism.Maximum.Start(() => ConnectSubscriptions(clientSubscriptions), userCallback);
    }


    private void ConnectSubscriptions([NotNull] IEnumerable<UAClientSubscription> clientSubscriptions)
    {
        ClientEngine?.PerformGuardedOperation("ConnectSubscriptions", () => {
            // Uses the connect-and-lock path so that a session that cannot connect fails every
            // listed subscription with the same exception.
            using (ExternalConnectAndLock(out Exception exception))
            {
                if (exception != null)
                {
                    foreach (UAClientSubscription clientSubscription in clientSubscriptions)
                    {
                        clientSubscription.SubscriptionException = exception;
                    }
                    return;
                }
                foreach (UAClientSubscription clientSubscription in clientSubscriptions)
                {
                    // Skips subscriptions that were removed from the session after the background
                    // work was started.
                    if (clientSubscription.Session != null)
                        clientSubscription.Connect();
                }
            }
        });
    }


    private void DisconnectAllSubscriptions()
    {
        foreach (UAClientSubscription clientSubscription in ClientSubscriptionSet)
        {
            clientSubscription.DisconnectWait(false);
        }
    }


    private void ReconnectAllSubscriptions()
    {
        foreach (UAClientSubscription clientSubscription in ClientSubscriptionSet)
        {
            // A zero timeout means a subscription whose serialization is busy is skipped in this
            // pass.
            clientSubscription.Reconnector(0);
        }
    }


    private void ForceRetrialAllSubscriptions()
    {
        foreach (UAClientSubscription clientSubscription in ClientSubscriptionSet)
        {
            clientSubscription.ForceRetrial();
        }
    }




    private void NotifySubscriptionsSessionExceptionChanged([CanBeNull] Exception oldValue)
    {
        lock (Serialize)
        {
            foreach (UAClientSubscription clientSubscription in ClientSubscriptionSet)
            {
                clientSubscription.SessionExceptionChanged(this, oldValue);
            }
        }
    }


    /// <summary>
    /// Gets the maximum number of monitored items per call.
    /// </summary>
    /// <returns>The maximum number of monitored items per call.</returns>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected internal virtual int GetMaximumMonitoredItemsPerCall()
    {
        return int.MaxValue;
    }


    /// <summary>
    /// Gets the maximum number of monitored items per subscription.
    /// </summary>
    /// <returns>The maximum number of monitored items per subscription.</returns>
    /// <remarks>
    /// This is a virtual method.
    /// </remarks>
    protected internal virtual int GetMaximumMonitoredItemsPerSubscription()
    {
        return int.MaxValue;
    }

    #endregion "Subscriptions"


    #region "UASession overrides"


    /// <summary>
    /// Gets the virtual session being used by this session.
    /// </summary>
    /// <returns>Reference to the UAVirtualSession object, or null reference (<c>Nothing</c> in Visual Basic) if no session is being used.</returns>
    [Pure]
    [MustUseReturnValue]
    [CanBeNull]
    protected internal UAVirtualSession GetVirtualSession()
    {
        return _virtualSession;
    }


    #endregion


    #region "Construction and destruction"


    /// <summary>
    /// Releases resources. Called when the object is being disposed by explicit user action
    /// (i.e. by calling <see cref="Dispose()"/>).
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }


    #endregion


    #region "Properties"


    /// <summary>
    /// Describes an enumerable set of client side subscription objects.
    /// </summary>
    [NotNull]
    protected internal IEnumerable<UAClientSubscription> ClientSubscriptionSet
    {
        // Every subscription in the set must be a UAClientSubscription; any other type throws when
        // enumerated.
        get { return SubscriptionSet.Cast<UAClientSubscription>(); }
    }


    #endregion


    [CanBeNull]
    protected internal UAClientEngineEventSource EngineEventSource
    {
        get
        {
            return InternalClientEngine?.EventSource;
        }
    }


    /// <summary>Custom activity source for profiling OPC UA client session.</summary>
    [ActivitySource(ProfilingActivitySourceName, ServiceName = "UAEngine", ServiceNamespace = "BriviNex.EasyOpc.UA", TelemetryArea = "Profiling")]
    [NotNull]
    protected internal static ActivitySource ProfilingActivitySource { get; } = ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

    private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.UA.UAClientSession.Profiling";

    /// <summary>
    /// Connects this session to the OPC UA server.
    /// </summary>
    /// <returns>An exception that occurred, or null reference (<c>Nothing</c> in Visual Basic) if there was no exception.</returns>
    [CanBeNull]
    public Exception ExternalConnect()
    {
        int millisecondsTimeout = ClientSessionParameters.SessionConnectTimeout;
        // Any index other than -1 is turned into a timeout-style engine exception that carries the
        // timeout and that index; only -1 passes the exception from ConnectWait through unchanged.
        long selectedEndpointIndex = ExternalConnect(millisecondsTimeout, out Exception exception);
        if (selectedEndpointIndex != -1)
        {
            exception = UAEngineException.Create(4417, null, millisecondsTimeout, selectedEndpointIndex);
            return exception;
        }
        return exception;
    }


    /// <summary>
    /// Connects this session to the OPC UA server; waiting for success for at most specified amount of time.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <param name="exception">An exception that occurred, or null reference (<c>Nothing</c> in Visual Basic) if there was no exception.</param>
    /// <returns>The selected endpoint index (-1 if none were needed because already connected).</returns>
    public long ExternalConnect(int millisecondsTimeout, [CanBeNull] out Exception exception)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAClientSession.ExternalConnect");
        return ConnectWait(millisecondsTimeout, out exception);
    }
}

}
