namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Resources = BriviNex.EasyOpc.Resource1;

using JetBrains.Annotations;
using Opc.Da;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;

/// <summary>
/// Represents an OPC server in the NetApi layer.
/// </summary>
/// <remarks>
/// One or more <see cref="NetApiOpcDaServerLink"/> share the same <see cref="NetApiOpcDaServer"/>.
/// </remarks>
internal class NetApiOpcDaServer : IDisposable
{
    #region Construction and Destruction

    static NetApiOpcDaServer()
    {
        // This raises the process-wide HTTP connection limit, so that many XML-DA calls can run in
        // parallel to one host.
        ServicePointManager.DefaultConnectionLimit = 20;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="proxy">
    /// Proxy to be used for connection to the server.
    /// </param>
    /// <param name="serverKey">
    /// Key that identifies the server.
    /// </param>
    /// <param name="destroyOpcServer">
    /// Callback to be called when this server shall be destroyed.
    /// </param>
    public NetApiOpcDaServer([CanBeNull] WebProxy proxy, [NotNull] NetApiOpcServerKey serverKey,
        [NotNull] Action<NetApiOpcDaServer> destroyOpcServer)
    {
        this._destroyOpcServer = destroyOpcServer;

        this._timerServerDetach = new Timer(this.OnTimerServerDetach);
        this._timerServerStatus = new Timer(this.OnTimerServerStatus);

        this._proxy = proxy;
        this.ServerKey = new NetApiOpcServerKey(serverKey);

        // Construction fails with the original exception if the server object cannot be built, for
        // example because of an unsupported URL scheme.
        Exception exception = this.CreateNewServer();
        if (exception != null)
            throw (exception);
    }

    /// <summary>
    /// Creates an <see cref="Opc.Da.Server"/>.
    /// </summary>
    [CanBeNull]
    private Exception CreateNewServer()
    {
        try
        {
            lock (this._serverLock)
            {
                // Each new server object gets its own connection group, so its HTTP connections
                // are not shared with a discarded predecessor.
                this._connectionGroupName = Guid.NewGuid().ToString();
                Opc.Da.Server newOpcServer = CreateServerForURL(NetApiEasyToOpcNetApi.ToUrl(this.ServerKey.ServerDescriptor), out OpcTechnologies technology);
                Opc.Da.Server oldOpcServer = this._server;
                this._server = newOpcServer;
                this.Technology = technology;
                try
                {
                    // The old server is disposed only after the new one is in place, and errors
                    // from it are ignored, so a broken old connection cannot block the
                    // replacement.
                    oldOpcServer?.Dispose();
                }
                catch
                {
                }
                return null;
            } // lock
        }
        catch (Exception exception)
        {
            return exception;
        }
    }

    #region Event Handlers

    /// <summary>
    /// Handler of <see cref="Opc.Da.Server.ServerShutdown"/> event.
    /// </summary>
    private void Server_ServerShutdown([CanBeNull] string reason)
    {
        this.ServerStatusRecognize(null, false, reason);
    }

    #endregion

    #endregion

    #region Public Overridable Methods (internal)

    #region Properties

    /// <summary>
    /// Key that identifies the server.
    /// </summary>
    [NotNull]
    public NetApiOpcServerKey ServerKey { get; private set; }

    /// <summary>
    /// OPC technology used by the server.
    /// </summary>
    public OpcTechnologies Technology { get; private set; }

    #endregion

    /// <summary>
    /// Indicates whether this client can be destroyed.
    /// </summary>
    /// <param name="testOnlyLinks">
    /// If true, uses only the static, non-volatile state such as a number of links, without
    /// considering server state. Meant for testing in other components, where this condition is tested within a lock.
    /// If false, also uses the volatile, potentially dynamic state, which may change at any time, and
    /// are therefore not thread-safe.
    /// </param>
    public bool CanBeDestroyed(bool testOnlyLinks)
    {
        if (this._disposed)
            return false;

        // _links must always be taken before _serverLock. Dispose and ServerStatusRecognize nest
        // the locks in this order, and reversing it anywhere could deadlock.
        lock (this._links) // Attention: always take _links before _serverLock
        {
            // Check for disposal once again, within the lock
            if (this._disposed)
                return false;
            // With testOnlyLinks true, only the link count matters. Otherwise a server whose
            // connecting is currently disabled is not destroyed here; the status timer decides
            // that case.
            return !this._links.Any() && (testOnlyLinks || !this._connectDisabled);
        } // lock
    }

    /// <summary>
    /// Connects to the OPC server. The connection isn't kept "forever"; it is kept until the last link is closed.
    /// </summary>
    /// <param name="exception">
    /// Information about the error, or null if there is none.
    /// </param>
    /// <remarks>
    /// It is not necessary to explicitly call Connect, because connection gets implicitly established.
    /// </remarks>
    public void Connect([CanBeNull] out Exception exception)
    {
        this.Connect(true, true, out exception);
    }

    /// <summary>
    /// Internal implementation of <see cref="Connect(out Exception)"/>.
    /// </summary>
    /// <param name="doOnlyIfGoodStatus">
    /// Indicates whether to do connect only if the status is good.
    /// </param>
    /// <param name="callGetStatus">
    /// Indicates whether to call <see cref="GetStatus(out Exception)"/> when this is the first time it is connected.
    /// </param>
    /// <param name="exception">
    /// Information about the error, or null if there is none.
    /// </param>
    private void Connect(bool doOnlyIfGoodStatus, bool callGetStatus, [CanBeNull] out Exception exception)
    {
        bool checkStatus = false;
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? (doOnlyIfGoodStatus ? this._serverStatusException : null);
                if (exception == null)
                {
                    // Get server, and give an exception if not available
                    Opc.Da.Server server = this.GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            ConnectToServer(this._proxy, server, CreateNetworkCredentialFrom(this.ServerKey.ServerDescriptor),
                                this._connectionGroupName);
                            // Set the server shutdown event handler, if not already set previously
                            if (!this._serverShutdownLinked && server.IsConnected)
                            {
                                this._serverShutdownLinked = true;
                                server.ServerShutdown += this.Server_ServerShutdown;
                            }
                            // The first status check runs inline once _serverLock is released,
                            // because the status path takes the status lock and _links before
                            // _serverLock.
                            checkStatus = callGetStatus && !this._serverStatusWasInvestigated;
                        }
#pragma warning disable 0168
                        catch (Exception e) { exception = new NetApiException(e); }
#pragma warning restore 0168
                    }
                }
            } // lock
            if (checkStatus)
                // Check the server status - first time
                this.OnTimerServerStatus(null);
        }
    }

    /// <summary>
    /// Creates a server link for this client.
    /// </summary>
    /// <returns>
    /// New instance of a link that knows about this server (<see cref="NetApiOpcDaServer"/>) and about
    /// a client (<see cref="NetApiEasyDAClient"/>). This object increases client's reference count.
    /// The link object is kept alive (not the client, though) by the server, until it is destroyed.
    /// The answer  from the server is propagated back to it via link's methods
    /// (e.g. <see cref="NetApiOpcDaServerLink.OnServerStatusChanged"/>).
    /// </returns>
    [NotNull]
    public NetApiOpcDaServerLink CreateServerLink([NotNull] NetApiEasyDAClient netApiEasyDaClient,
        [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
    {
        if (this._disposed)
            throw new ObjectDisposedException(this.GetType().FullName);

        lock (this._links) // Protect this._links; we need atomic operation here
        {
            // Check for disposal once again, within the lock
            if (this._disposed)
                throw new ObjectDisposedException(this.GetType().FullName);

            NetApiOpcDaServerLink link = new NetApiOpcDaServerLink(this, netApiEasyDaClient, serverStatusChanged);
            this._links.Add(link);
            // If there is someone waiting to destroy the client, don't let him
            this._timerServerDetach.Change(-1, -1);
            return (link);
        } // lock
    }

    /// <summary>
    /// Called when a server link is disposed.
    /// </summary>
    /// <param name="link">
    /// The disposed link.
    /// </param>
    /// <param name="serverDetach">
    /// Indicates how many milliseconds to hold the server alive from now on.
    /// </param>
    public void ServerLinkDisposed([NotNull] NetApiOpcDaServerLink link, int serverDetach)
    {
        if (this._disposed)
            return;

        lock (this._links) // Protect this._links; we need atomic operation here
        {
            // Check for disposal once again, within the lock
            if (this._disposed)
                return;

            this._links.Remove(link);
            // The hold period is extended before the destroy check, so the detach timer waits for
            // the longest hold any link has asked for.
            this.HoldFor(serverDetach);
            // If there are no more links, we may destroy the client, after some delay
            if (this.CanBeDestroyed(true))
                this._timerServerDetach.Change(Math.Max(0, this._holdPeriod), -1);
        }
    }

    #endregion

    #region Public overrides

    /// <summary>
    /// See <see cref="object.GetHashCode" />.
    /// </summary>
    public override int GetHashCode()
    {
        return (this.ServerKey.GetHashCode());
    }

    #endregion

    #region Protected Methods

    #region IDisposable Members

    /// <summary>
    /// Standard implementation of the Dispose pattern.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Standard implementation of the Dispose pattern.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (this._disposed)
            return;

        lock (this._timerServerStatusLock) // Taken before _links, as the status evaluation does
        lock (this._links) // Attention: always take _links before _serverLock
        {
            // Check for disposal once again, within the lock
            if (this._disposed)
                return;

            // _disposed is set first while the lock is held, so every method that checks it twice,
            // before and inside the lock, stops touching the server.
            this._disposed = true; // Mark as disposed already at the beginning

            lock (this._serverLock)
            {
                if (disposing)
                {
                    this._timerServerDetach.Dispose();
                    // The status timer is disposed under its own lock, so a status callback that
                    // is running cannot reschedule a timer that has already been disposed.
                    lock (this._timerServerStatusLock)
                    {
                        this._timerServerStatus.Dispose();
                    }
                    Opc.Da.Server server = this._server; // Direct, no locking needed now
                    if (server != null)
                    {
                        if (this._serverShutdownLinked && server.IsConnected)
                        {
                            this._serverShutdownLinked = false;
                            server.ServerShutdown -= this.Server_ServerShutdown;
                        }
                        server.Dispose();
                        this._server = null;
                    }
                }

                // Even if not "disposing", we may clean up lists; we may do it because _disposed is now true.
                this._links.Clear();
            } // lock
        } // lock
    }

    #endregion

    #endregion

    #region Static Methods

    /// <summary>
    /// Creates a network credential from server descriptor, if it is defined there.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor.
    /// </param>
    [CanBeNull]
    private static NetworkCredential CreateNetworkCredentialFrom([NotNull] ServerDescriptor serverDescriptor)
    {
        // A user name in the descriptor takes precedence. The custom network credential is used
        // only if it is enabled and has a non-empty user name. Otherwise null means default
        // credentials.
        if (!string.IsNullOrEmpty(serverDescriptor.UserName))
            return (new NetworkCredential(serverDescriptor.UserName, serverDescriptor.Password));

        if (serverDescriptor.NetworkSecurity.CustomNetworkCredential &&
            !string.IsNullOrEmpty(serverDescriptor.NetworkSecurity.NetworkCredential.UserName))
            return (serverDescriptor.NetworkSecurity.NetworkCredential);
        return null;
    }

    /// <summary>
    /// Creates a server for given URL.
    /// </summary>
    /// <param name="url">
    /// URL.
    /// </param>
    /// <param name="technology">
    /// Returns a value that identifies the OPC technology of the URL.
    /// </param>
    [NotNull]
    private static Opc.Da.Server CreateServerForURL([NotNull] Opc.URL url, out OpcTechnologies technology)
    {
        if (url.Scheme == "http")
        {
            Opc.Da.Server server = null;
            OpcXml.Factory factory = null;
            try
            {
                technology = OpcTechnologies.Xml;
                factory = new OpcXml.Factory();
                server = new Opc.Da.Server(factory, url);
            }
            catch (Exception)
            {
                // If construction fails after the factory was created, exactly one owner is
                // disposed: the server if it exists, since it then owns the factory; otherwise the
                // factory on its own.
                if (server != null)
                    server.Dispose();
                else
                    factory?.Dispose();
                throw;
            }
            return (server);
        }
        else if (url.Scheme == "opcda")
        {
            technology = OpcTechnologies.Com;
            Opc.Da.Server server = null;
            OpcCom.Factory factory = null;
            try
            {
                factory = new OpcCom.Factory();
                server = new Opc.Da.Server(factory, url);
            }
            catch (Exception)
            {
                if (server != null)
                    server.Dispose();
                else
                    factory?.Dispose();
                throw;
            }
            return (server);
        }
        else
        {
            // Only "http" (XML) and "opcda" (COM) schemes are supported, and the match is
            // case-sensitive.
            throw new NotSupportedException(string.Format(
                System.Globalization.CultureInfo.CurrentCulture, Resources.NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat,
                url.Scheme, url));
        }
    }

    /// <summary>
    /// Connects an <see cref="Opc.Da.Server"/>.
    /// </summary>
    /// <param name="proxy">
    /// Proxy to be used to connect to remote server.
    /// </param>
    /// <param name="server">
    /// The <see cref="Opc.Da.Server"/> object.
    /// </param>
    /// <param name="credentials">
    /// Credentials.
    /// </param>
    /// <param name="connectionGroupName">
    /// Connection group name.
    /// </param>
    private static void ConnectToServer([CanBeNull] WebProxy proxy, [NotNull] Opc.Server server,
        [CanBeNull] NetworkCredential credentials, [CanBeNull] string connectionGroupName)
    {
    #region Nested Class Closures (interesting stuff)

        // ReSharper disable LocalVariableHidesMember

        Exception exception = null;
        // The connect function may potentially hang because of incorrect configuration

        void closure()
        {
            ServerConnect(server, new Opc.ConnectData(credentials, proxy) { ConnectionGroupName = connectionGroupName }, out exception);
        }

        // ReSharper restore LocalVariableHidesMember

    #endregion

        // If it is already connected, do not attempt to connect again (at least the COM lower-layer may throw an exception)
        if (server.IsConnected)
            return;

        // Perform connection in a parallel thread to enable monitoring
        exception = null;
        Parallelism.Maximum.Wait(Parallelism.Maximum.Start(closure));
        if (exception != null)
            throw exception;

        // Set result filters in the OPC server
        if (server is Opc.Da.Server)
            ((Opc.Da.Server)server).SetResultFilters((int)(ResultFilter.All));
    }

    /// <summary>
    /// Connects to a server.
    /// </summary>
    /// <param name="server">
    /// Server.
    /// </param>
    /// <param name="connectData">
    /// Connect data.
    /// </param>
    /// <param name="exception">
    /// Exception.
    /// </param>
    private static void ServerConnect([NotNull] Opc.Server server, [NotNull] Opc.ConnectData connectData,
        [CanBeNull] out Exception exception)
    {
        try
        {
            server.Connect(connectData);
            exception = null;
        }
        catch (Exception connectException)
        {
            exception = new NetApiException(connectException);
        }
    }

    #endregion

    #region Private Members

    #region Status synchronization, holding alive

    /// <summary>
    /// Holds the server for a period.
    /// </summary>
    /// <param name="period">
    /// Period in milliseconds.
    /// </param>
    private void HoldFor(int period)
    {
        // Environment.TickCount wraps around, so elapsed time is measured through TimePlus instead
        // of plain comparisons.
        int tickCount = Environment.TickCount;
        if (this.IsHeldAt(tickCount))
        {
            // Preserve remaining old period if longer
            int oldPeriodRemaining = TimePlus.TimeoutSince(this._holdTick, this._holdPeriod, tickCount);
            if (period < oldPeriodRemaining)
                period = oldPeriodRemaining;
        }
        this._holdTick = tickCount;
        this._holdPeriod = period;
    }

    /// <summary>
    /// Indicates whether the server is currently held alive.
    /// </summary>
    /// <param name="tickCount">
    /// Tick count (time) at which to check.
    /// </param>
    private bool IsHeldAt(int tickCount)
    {
        return (!TimePlus.IsIntervalOver(this._holdTick, this._holdPeriod, tickCount));
    }

    /// <summary>
    /// This callback is called when the client may be destroyed.
    /// </summary>
    /// <param name="state">
    /// Callback state - not used.
    /// </param>
    private void OnTimerServerDetach([CanBeNull] object state)
    {
        // If we are unloading, disregard
        if (this._disposed)
            return;

        // Last check within lock
        lock (this._links) // Protect _links; we need atomic operation here
        {
            // This is checked again under the lock, because a link may have been added since the
            // timer was armed, and a server whose connecting is disabled is left to the status
            // timer.
            if (!this.CanBeDestroyed(false))
                return;
        } // lock

        this._destroyOpcServer(this);
    }

    /// <summary>
    /// This callback is called when the OPC server status needs to be updated.
    /// </summary>
    /// <param name="state">
    /// Callback state - not used.
    /// </param>
    private void OnTimerServerStatus([CanBeNull] object state)
    {
        this.ServerStatusRecognize(state, true, null);
    }

    /// <summary>
    /// Represents new status of the underlying server.
    /// </summary>
    /// <param name="state">
    /// State.
    /// </param>
    /// <param name="fromTimer">
    /// From timer.
    /// </param>
    /// <param name="shutdownInfo">
    /// Shutdown info.
    /// </param>
    private void ServerStatusRecognize([CanBeNull] object state, bool fromTimer, [CanBeNull] string shutdownInfo)
    {
        // If we are unloading, disregard
        if (this._disposed)
            return;

        // Serializes all status evaluations, whether from the timer or from a shutdown event, so
        // that two runs never race on _serverStatus, _connectDisabled or the timer reschedule.
        // Dispose takes this lock before disposing the status timer, so a callback that gets in
        // first finishes its Change calls on a live timer.
        lock (this._timerServerStatusLock)
        {
            // Check for disposal once again, within the lock
            if (this._disposed)
                return;

            NetApiOpcDaServerStatus netApiOpcDaServerStatus;

            // Timer-driven runs first check whether a server that failed earlier and has no links
            // left should be destroyed, before any reconnect attempt is made for it.
            if (fromTimer)
            {
                bool shouldDestroy;
                lock (this._links)
                {
                    shouldDestroy = this._connectDisabled && this.CanBeDestroyed(true);
                }

                // _destroyOpcServer may dispose this object synchronously, so _disposed is checked
                // again right after the call and the method stops if it is set.
                if (shouldDestroy)
                {
                    this._destroyOpcServer(this);
                    if (this._disposed)
                        return; // Oops, we got deleted
                }
            }
            else
            {
                // A shutdown event stops the pending status timer; the timer is rescheduled at the
                // end of this method with a delay that matches the new state.
                this._timerServerStatus.Change(-1, -1);
            }

            bool serverHasNoSubscriptionAfterBadStatus = false;
            bool serverDisposedOrReconnected = false;

            lock (this._serverLock)
            {
                if (this._disposed)
                    return;

                Opc.Da.Server server = this._server; // Direct, no locking needed now
                if (fromTimer)
                {
                    Exception exception = null;
                    // A new Opc.Da.Server is built when the old one was discarded after a bad
                    // status, or when connecting is disabled and the last status was an exception,
                    // so that a retry starts from a fresh object rather than a broken one.
                    if (server == null || (this._connectDisabled && this._serverStatus.ServerState == NetApiOpcDaServerState.Exception))
                    {
                        exception = this.CreateNewServer();
                        server = this._server;
                    }
                    // Connect and GetStatus are called with doOnlyIfGoodStatus false here, because
                    // this is the path that must get past a stored _serverStatusException; with
                    // true they would just return it again and never recover.
                    if (exception == null)
                        this.Connect(false, false, out exception);
                    Opc.Da.ServerStatus resultStatus = null;
                    if (exception == null)
                        resultStatus = this.GetStatus(false, out exception);
                    // A successful call that returns no status is reported as Unrecognized, not as
                    // a failure.
                    if (exception == null)
                        netApiOpcDaServerStatus = (resultStatus == null) ? NetApiOpcDaServerStatus.Unrecognized : new NetApiOpcDaServerStatus(resultStatus);
                    else
                        netApiOpcDaServerStatus = new NetApiOpcDaServerStatus(exception);
                }
                else
                    netApiOpcDaServerStatus = new NetApiOpcDaServerStatus(shutdownInfo);

                // Any status that is not OK throws away the underlying server, so the next timer
                // run recreates it. Exceptions during teardown are swallowed so that the status
                // change still reaches the links.
                if (!netApiOpcDaServerStatus.IsOk)
                {
                    // Dispose of the OPC server
                    try
                    {
                        if (server != null)
                        {
                            // The shutdown handler is detached only while it is known to be
                            // attached, so the next Connect can attach it again to a new server
                            // without it firing twice.
                            if (this._serverShutdownLinked && server.IsConnected)
                            {
                                this._serverShutdownLinked = false;
                                server.ServerShutdown -= this.Server_ServerShutdown;
                                server.Disconnect(); // Tell the server to release client interfaces if it can
                            }
                            // Make sure it is destroyed
                            serverDisposedOrReconnected = true;
                            server.Dispose();
                            this._server = null;
                        }
                    }
                    catch
                    {
                    }

                    // Once the subscriptions are gone, the flag records it so that the next good
                    // status tells the links to recreate them. The flag survives any number of bad
                    // runs and is cleared only by a good one.
                    if (server == null || server.Subscriptions == null || server.Subscriptions.Count == 0)
                        this._serverHasNoSubscriptionAfterBadStatus = true;
                }
                else
                {
                    // Check if we need to restore subscriptions
                    serverHasNoSubscriptionAfterBadStatus = this._serverHasNoSubscriptionAfterBadStatus;
                    this._serverHasNoSubscriptionAfterBadStatus = false;
                }
            } // lock

            // Links are notified when the status changed, when the server object was thrown away,
            // or when subscriptions must be restored, even if the status looks the same as before.
            bool statusSame = this._serverStatus.IsSame(netApiOpcDaServerStatus);

            // Check whether we need to notify
            if (serverHasNoSubscriptionAfterBadStatus || serverDisposedOrReconnected || !statusSame)
            {
                // _serverStatusException is updated only here, and every public operation checks
                // it, so a failed status makes later calls fail fast with this exception until a
                // good status clears it.
                this._serverStatusException = netApiOpcDaServerStatus.StatusException;
                this._serverStatus = netApiOpcDaServerStatus;

                List<NetApiOpcDaServerLink> serverLinks;
                lock (this._links) // Protect _links; we need atomic operation here
                {
                    // Check for disposal once again, within the lock
                    if (this._disposed)
                        return;
                    // The links are copied under the lock and called outside it, so a client that
                    // takes its own locks inside the callback cannot deadlock against _links.
                    serverLinks = new List<NetApiOpcDaServerLink>(this._links); // Make a copy of the set contents, while locked
                } // lock
                // Note: The following must be called out of lock, so as to avoid synchronization deadlocks in the client code.
                foreach (NetApiOpcDaServerLink serverLink in serverLinks)
                    if (serverLink != null)
                        serverLink.OnServerStatusChanged(this,
                            new NetApiOpcDaServerStatusEventArgs(netApiOpcDaServerStatus, !statusSame,
                                serverHasNoSubscriptionAfterBadStatus, serverDisposedOrReconnected));
            }

            // Check whether there is a fatal error, so the object can destroy itself
            if (this._serverStatusException != null && this.CanBeDestroyed(true))
            {
                // Note: Destroy does not have to be called within the lock, because CanBeDestroyed takes locks in _links and _server.
                this._destroyOpcServer(this);
                if (this._disposed)
                    return; // Oops, we got deleted
            }

            // The previous value picks the retry delay. On the first failure ClientReconnectDelay
            // is used; after repeated failures ServerFailedReconnectDelay is used.
            bool connectDisabledBefore = this._connectDisabled;
            this._connectDisabled = this._serverStatusException != null;

            int nextTime = 0;
            // For failed servers, we do not use timer for retry; do retries only when user defined something
            if (!this._connectDisabled)
                nextTime = NetApiEasyDAClient.SharedParameters.ClientParameters.ServerStatusCheckPeriod; // Do checking regularly
            else
            {
                if (this._serverStatus.ServerState == NetApiOpcDaServerState.Shutdown)
                    nextTime = NetApiEasyDAClient.SharedParameters.ClientParameters.ServerShutdownReconnectDelay; // Wait for reconnecting after shutdown
                else
                    // We will probably force retry here; this way, when one object tries to connect, others follow
                    nextTime = connectDisabledBefore ? NetApiEasyDAClient.SharedParameters.ClientParameters.ServerFailedReconnectDelay
                                                     : NetApiEasyDAClient.SharedParameters.ClientParameters.ClientReconnectDelay;
            }
            // The timer is one-shot (period -1) and is rescheduled by each run, so evaluations
            // never overlap and each can pick a different delay.
            this._timerServerStatus.Change(nextTime, -1);
            // Connect reads this flag so that only the first successful connect runs an immediate
            // status check.
            this._serverStatusWasInvestigated = true;
        } // lock
    }

    #endregion

    #region Locale-related methods

    /// <summary>
    /// Converts locale to valid culture information.
    /// </summary>
    /// <param name="locale">
    /// Locale.
    /// </param>
    /// <param name="exception">
    /// Information about the error, or null if there is none.
    /// </param>
    [CanBeNull]
    public string ToLocale(long locale, [CanBeNull] out Exception exception)
    {
        // The 64-bit locale is cast to int; values outside the int range wrap.
        string languageTag = ToLocale((int)locale, out exception);
        if (exception == null)
        {
            string[] supportedLocales = this.GetSupportedLocales(out exception);
            if (exception == null)
            {
                // The closest locale the server supports is chosen; if any step fails, the
                // server's current locale is returned instead.
                languageTag = Opc.Server.FindBestLocale(languageTag, supportedLocales);
                return languageTag;
            }
        }

        // Otherwise fall back to the current locale of the server
        return this.GetLocale(out exception);
    }

    /// <summary>
    /// Converts locale to valid culture information.
    /// </summary>
    /// <param name="locale">
    /// Locale.
    /// </param>
    /// <param name="exception">
    /// Information about the error, or null if there is none.
    /// </param>
    [CanBeNull]
    [LocalizationRequired(false)]
    private static string ToLocale(int locale, [CanBeNull] out Exception exception)
    {
        string languageTag;
        try
        {
            exception = null;
            switch (locale)
            {
                case LOCALE_SYSTEM_DEFAULT:
                case LOCALE_USER_DEFAULT:
                // The system default, the user default and 0 all map to the invariant culture,
                // whose name is an empty string.
                case 0:
                    languageTag = System.Globalization.CultureInfo.InvariantCulture.Name;
                    break;

                default:
                    languageTag = new System.Globalization.CultureInfo(locale).Name;
                    break;
            }
        }
        catch
        {
            // An LCID that CultureInfo rejects gives an ArgumentException and a null result.
            exception = new ArgumentException(string.Format(
                System.Globalization.CultureInfo.CurrentCulture, Resources.NetApiOpcDaServer_ToLocale_InvalidLCID_TextFormat, locale));
            return null;
        }

        return languageTag;
    }

    /// <summary>
    /// Converts a culture name to locale.
    /// </summary>
    /// <param name="input">
    /// Input culture name (e.g. "en-us"); may be null.
    /// </param>
    public static int GetLocale([CanBeNull] string input)
    {
        // A null or empty name gives 0, which ToLocale maps back to the invariant culture.
        if (string.IsNullOrEmpty(input))
            return 0;

        System.Globalization.CultureInfo cultureInfo;
        try
        {
            cultureInfo = new System.Globalization.CultureInfo(input);
        }
        catch
        {
            // An unknown culture name falls back to the current thread culture instead of failing.
            cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
        }

        int locale = cultureInfo.LCID;
        return locale;
    }

    #endregion

    /// <summary>
    /// Returns an <see cref="ObjectDisposedException"/> if this object is disposed; otherwise null.
    /// </summary>
    [CanBeNull]
    private Exception GetDisposedException()
    {
        return !this._disposed ? null : new ObjectDisposedException(this.GetType().FullName);
    }

    /// <summary>
    /// Returns the <see cref="Opc.Da.Server"/> object.
    /// </summary>
    /// <param name="exception">
    /// Information about the error in case this function returns null; otherwise null.
    /// </param>
    /// <remarks>
    /// <para>
    /// You should always check for possible exception in the direct result,
    /// and then for a null value of the direct result.
    /// </para>
    /// </remarks>
    [CanBeNull]
    private Opc.Da.Server GetServer([CanBeNull] out Exception exception)
    {
        Opc.Da.Server server = this._server; // Direct, no locking needed now
        if (server != null)
        {
            exception = null;
            return server;
        }
        else
        {
            exception = new Opc.NotConnectedException();
            return null;
        }
    }

    /// <summary>
    /// Indicates whether the specified subscription object is valid.
    /// </summary>
    /// <param name="subscription">
    /// Subscription object, or null.
    /// </param>
    /// <returns>
    /// Returns the correct exception if the subscription object is not valid, null otherwise.
    /// </returns>
    [CanBeNull]
    private static Exception InvalidSubscriptionException([NotNull] NetApiOpcDaSubscription subscription)
    {
        return subscription.IsValid ? null : new ObjectDisposedException(subscription.GetType().FullName);
    }

    #region Object invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Opc.Da.IServer-specific methods
    /// <summary>
    /// See <see cref="Opc.IServer.GetLocale" />.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(false)]
    public string GetLocale([CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return(server.GetLocale());
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// See <see cref="Opc.IServer.SetLocale" />.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(false)]
    public string SetLocale([CanBeNull] [LocalizationRequired(false)] string locale,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.SetLocale(locale);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// See <see cref="Opc.Server.SupportedLocales" />.
    /// </summary>
    [CanBeNull]
    public string[] GetSupportedLocales([CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.SupportedLocales;
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// See <see cref="Opc.IServer.GetErrorText" />.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(true)]
    public string GetErrorText([CanBeNull] [LocalizationRequired(false)] string locale, Opc.ResultID resultID,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.GetErrorText(locale, resultID);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }
    #endregion

    #region Da.Server-specific methods

    /// <summary>
    /// See <see cref="Opc.Da.Server.GetResultFilters" />.
    /// </summary>
    public int GetResultFilters([CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.GetResultFilters();
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return 0;
    }

    /// <summary>
    /// See <see cref="Opc.Da.Server.SetResultFilters" />.
    /// </summary>
    public void SetResultFilters(int filters, [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        server.SetResultFilters(filters);
                        return;
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }
    }

    /// <summary>
    /// See <see cref="Opc.Da.Server.GetStatus" />.
    /// </summary>
    [CanBeNull]
    public Opc.Da.ServerStatus GetStatus([CanBeNull] out Exception exception)
    {
        return this.GetStatus(true, out exception);
    }

    /// <summary>
    /// See <see cref="Opc.Da.Server.GetStatus" />.
    /// </summary>
    [CanBeNull]
    private Opc.Da.ServerStatus GetStatus(bool doOnlyIfGoodStatus, [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? (doOnlyIfGoodStatus ? this._serverStatusException : null);
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.GetStatus();
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// See <see cref="Opc.Da.Server.Read" />.
    /// </summary>
    [CanBeNull]
    public ItemValueResult[] Read([NotNull] Item[] items, [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.Read(items);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
#pragma warning restore 0168
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// See <see cref="Opc.Da.Server.Write" />.
    /// </summary>
    [CanBeNull]
    public Opc.IdentifiedResult[] Write([NotNull] ItemValue[] values, [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.Write(values);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
#pragma warning restore 0168
                }
            } // lock
        }

        return null;
    }

    #region Subscriptions

    /// <summary>
    /// See <see cref="Server.CreateSubscription"/>.
    /// </summary>
    [CanBeNull]
    public ISubscription CreateSubscription(
        [NotNull] SubscriptionState state, [NotNull] DataChangedEventHandler dataChangedEventHandler,
        [CanBeNull] out SubscriptionState newState,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    ISubscription subscription = null;
                    try
                    {
                        subscription = server.CreateSubscription(state);
                        // A null subscription is reported as an error, not returned, because
                        // callers need its server handle from the state.
                        if (subscription == null)
                        {
                            exception = new NetApiException(Resources.NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text);
                            newState = null;
                            return null;
                        }

                        // Get the state; we need its server handle!
                        SubscriptionState stateLocal = subscription.GetState();
                        if (stateLocal == null)
                        {
                            exception = new NetApiException(Resources.NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text);
                            // fall through...
                        }
                        else
                        {
                            newState = stateLocal;
                            // Link it to the event
                            subscription.DataChanged += dataChangedEventHandler;
                            return subscription;
                        }
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }

                    // Cancel the client subscription
                    if (subscription != null)
                    {
                        try
                        {
                            server.CancelSubscription(subscription);
                        }
                        catch
                        {
                        }
                    }
                }
            } // lock
        }

        newState = null;
        return null;
    }

    /// <summary>
    /// See <see cref="Server.CancelSubscription"/>.
    /// </summary>
    public void CancelSubscription([NotNull] ISubscription subscription, [NotNull] DataChangedEventHandler dataChangedEventHandler,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        server.CancelSubscription(subscription);
                        // Unlink it from the event, at least now!
                        try
                        {
                            subscription.DataChanged -= dataChangedEventHandler;
                        }
                        catch (Exception)
                        {
                        }
                        return;
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }
    }

    #endregion

    #region Browsing

#pragma warning disable 0168
    /// <summary>
    /// See <see cref="Opc.Da.Server.Browse" />.
    /// </summary>
    [CanBeNull]
    public BrowseElement[] Browse([CanBeNull] Opc.ItemIdentifier itemID, [CanBeNull] BrowseFilters filters,
        [CanBeNull] out BrowsePosition position,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.Browse(itemID, filters, out position);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        position = null;
        return null;
    }
#pragma warning restore 0168

    /// <summary>
    /// See <see cref="Opc.Da.Server.BrowseNext" />.
    /// </summary>
    [CanBeNull]
    public BrowseElement[] BrowseNext([CanBeNull] ref BrowsePosition position,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.BrowseNext(ref position);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    #endregion

    #region Properties

    /// <summary>
    /// See <see cref="Opc.Da.Server.GetProperties" />.
    /// </summary>
    [CanBeNull]
    public ItemPropertyCollection[] GetProperties([NotNull] Opc.ItemIdentifier[] itemIDs, [CanBeNull] PropertyID[] propertyIDs, bool returnValues,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException();
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? this._serverStatusException;
                // Get server, and give an exception if not available
                Opc.Da.Server server = exception == null ? this.GetServer(out exception) : null;
                if (exception == null)
                {
                    try
                    {
                        return server.GetProperties(itemIDs, propertyIDs, returnValues);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = new NetApiException(exceptionInner);
                    }
                }
            } // lock
        }

        return null;
    }

    #endregion
    #endregion // Da.Server-specific methods

    #region Subscription-related methods

    /// <summary>
    /// Calls <see cref="Opc.Da.Subscription.AddItems"/>.
    /// </summary>
    [CanBeNull]
    public ItemResult[] Subscription_AddItems([NotNull] NetApiOpcDaSubscription subscription, [NotNull] Item[] items,
        [CanBeNull] out Exception exception)
    {
        // The subscription is checked for validity as well as this object, so a disposed
        // subscription gives ObjectDisposedException before the server is touched.
        exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription);
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? this._serverStatusException;
                if (exception == null)
                {
                    try
                    {
                        return subscription.Subscription.AddItems(items);
                    }
                    catch (Exception exceptionInner)
                    {
                        // Subscription methods pass the raw exception through and do not wrap it
                        // in NetApiException, unlike the server-level methods.
                        exception = exceptionInner;
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// Calls <see cref="Opc.Da.Subscription.RemoveItems"/>.
    /// </summary>
    [CanBeNull]
    public Opc.IdentifiedResult[] Subscription_RemoveItems([NotNull] NetApiOpcDaSubscription subscription, [NotNull] Opc.ItemIdentifier[] items,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription);
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? this._serverStatusException;
                if (exception == null)
                {
                    try
                    {
                        return subscription.Subscription.RemoveItems(items);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = exceptionInner;
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// Calls <see cref="Opc.Da.Subscription.ModifyItems"/>.
    /// </summary>
    [CanBeNull]
    public ItemResult[] Subscription_ModifyItems([NotNull] NetApiOpcDaSubscription subscription, int masks, [NotNull] Item[] items,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription);
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? this._serverStatusException;
                if (exception == null)
                {
                    try
                    {
                        return subscription.Subscription.ModifyItems(masks, items);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = exceptionInner;
                    }
                }
            } // lock
        }

        return null;
    }

    /// <summary>
    /// Calls <see cref="Opc.Da.Subscription.ModifyState"/>.
    /// </summary>
    [CanBeNull]
    public SubscriptionState Subscription_ModifyState([NotNull] NetApiOpcDaSubscription subscription, int masks, [NotNull] SubscriptionState state,
        [CanBeNull] out Exception exception)
    {
        exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription);
        if (exception == null)
        {
            lock (this._serverLock)
            {
                // Check for disposal once again, within the lock
                exception = this.GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? this._serverStatusException;
                if (exception == null)
                {
                    try
                    {
                        SubscriptionState result = subscription.Subscription.ModifyState(masks, state);
                        if (result != null)
                            return result;

                        exception = new NetApiException(Resources.NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text);
                    }
                    catch (Exception exceptionInner)
                    {
                        exception = exceptionInner;
                    }
                }
            } // lock
        }

        return null;
    }

    #endregion
    #endregion

    #region Private Fields

    /// <summary>
    /// These are the Windows LCIDs for the system default and user default locales.
    /// </summary>
    private const int LOCALE_SYSTEM_DEFAULT = 2048;
    private const int LOCALE_USER_DEFAULT = 1024;

    [NotNull]
    private readonly object _serverLock = new object(); // Create this object here and nowhere else

    [NotNull]
    private volatile NetApiOpcDaServerStatus _serverStatus = NetApiOpcDaServerStatus.Unrecognized;

    [CanBeNull]
    private Opc.Da.Server _server;

    [NotNull]
    private readonly List<NetApiOpcDaServerLink> _links = new List<NetApiOpcDaServerLink>();

    [NotNull]
    private readonly object _timerServerStatusLock = new object();

    [CanBeNull]
    private volatile Exception _serverStatusException;
    private volatile bool _serverStatusWasInvestigated;
    private volatile bool _serverShutdownLinked;

    private volatile bool _connectDisabled;
    [CanBeNull]
    private string _connectionGroupName;

    /// <summary>
    /// This flag stays set across bad-status runs until a good status consumes it and triggers the
    /// restore-subscriptions notification.
    /// </summary>
    private volatile bool _serverHasNoSubscriptionAfterBadStatus;

    /// <summary>
    /// Proxy to be used to connect to remote server.
    /// </summary>
    [CanBeNull]
    private readonly WebProxy _proxy;

    private bool _disposed;

    [NotNull]
    private readonly Timer _timerServerDetach;
    [NotNull]
    private readonly Timer _timerServerStatus;
    private int _holdTick;
    private int _holdPeriod;

    [NotNull]
    private readonly Action<NetApiOpcDaServer> _destroyOpcServer;

    #endregion
}

}
