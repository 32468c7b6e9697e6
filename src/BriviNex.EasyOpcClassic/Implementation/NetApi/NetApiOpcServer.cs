/*
 * Manages one shared OPC server connection for many client links: it creates the underlying server
 * object, connects it on demand, and monitors its status. A one-shot status timer (and the
 * server's shutdown event) drive ServerStatusRecognize, which reconnects or re-creates the server,
 * tears it down when the status goes bad, and tells every link about changes. Links are added and
 * removed under the _links lock; when the last link goes, a detach timer fires after a hold period
 * and asks the owner to destroy this object through the _destroyOpcServer callback. Locks are
 * taken in the order _timerServerStatusLock, then _links or ServerLock, and ServerLock is never
 * held while taking _timerServerStatusLock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using JetBrains.Annotations;
using Opc;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;

// ReSharper disable PossibleNullReferenceException

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    internal abstract class NetApiOpcServer<TNetApiOpcServer, TServer> :
        INetApiOpcServerForLink<TNetApiOpcServer>, IDisposable
        where TNetApiOpcServer : NetApiOpcServer<TNetApiOpcServer, TServer>
        where TServer : Opc.Server
    {
        #region Private fields

        /// <summary>
        /// Guards _server and every call made on it; Monitor locks are re-entrant, so
        /// ServerStatusRecognize can call Connect and GetStatus while already holding it.
        /// </summary>
        [NotNull]
        protected readonly object ServerLock = new object();

        [CanBeNull]
        private TServer _server;

        /// <summary>
        /// Non-null while the last status check failed; public operations that pass
        /// doOnlyIfGoodStatus return this exception instead of touching the server.
        /// </summary>
        [CanBeNull]
        protected volatile Exception ServerStatusException;

        [NotNull]
        private volatile NetApiOpcServerStatus _serverStatus = NetApiOpcServerStatus.Unrecognized;

        /// <summary>
        /// Set at the end of the first status pass; until then a public Connect runs a status check
        /// immediately instead of waiting for the timer.
        /// </summary>
        private volatile Boolean _serverStatusWasInvestigated;

        /// <summary>
        /// True while Server_ServerShutdown is attached to the current server's ServerShutdown
        /// event, so the handler is attached at most once and detached before disconnecting.
        /// </summary>
        private volatile Boolean _serverShutdownLinked;

        /// <summary>
        /// True when the last status pass ended with ServerStatusException set; it selects the
        /// check period and allows the timer to destroy this object when no links remain.
        /// </summary>
        private volatile Boolean _connectDisabled;
        /// <summary>
        /// 1 while a shutdown notification is being handled, set and cleared with Interlocked/plain
        /// writes; timer-driven status passes return early when they see 1.
        /// </summary>
        private volatile Int32 _serverShutdownSignaling;

        /// <summary>
        /// A fresh GUID string is stored each time a server object is created and passed as the
        /// connection group name on connect.
        /// </summary>
        [CanBeNull]
        private String _connectionGroupName;

        /// <summary>
        /// Remembers that the server had subscriptions when its status went bad, so the next good
        /// status tells links to restore them.
        /// </summary>
        private volatile Boolean _serverHasSubscriptionAfterBadStatus;

        /// <summary>
        /// While true, an Unknown server state reported after connecting is treated as Running; the
        /// first other state clears it.
        /// </summary>
        private Boolean _unknownStatusAsRunningAfterConnect = true;

        [NotNull]
        private readonly ITiming _timing = SystemTiming.Instance;

        [CanBeNull]
        private readonly WebProxy _proxy;

        /// <summary>
        /// Active links; this list object is also the lock for link changes and for the _disposed
        /// transitions.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly List<NetApiOpcServerLink<TNetApiOpcServer>> _links = new List<NetApiOpcServerLink<TNetApiOpcServer>>();
        private Boolean _disposed;

        /// <summary>
        /// One-shot timer that runs OnTimerServerDetach after the last link has gone and the hold
        /// period has passed.
        /// </summary>
        [NotNull]
        private readonly Timer _timerServerDetach;

        [NotNull]
        private readonly Timer _timerServerStatus;

        /// <summary>
        /// Serializes status passes and the disposal of _timerServerStatus.
        /// </summary>
        [NotNull]
        private readonly object _timerServerStatusLock = new object();

        /// <summary>
        /// Tick count at which the current hold started; with _holdPeriod it defines how long this
        /// object is kept after its last link goes.
        /// </summary>
        private Int64 _holdTick;
        private Int32 _holdPeriod;

        [NotNull]
        private readonly Action<INetApiOpcServerForLink<TNetApiOpcServer>, Boolean> _destroyOpcServer;

        [NotNull]
        private readonly EasyClientConnectDataParameters _easyClientConnectDataParameters;

        #endregion

        #region Constructor

        /// <summary>
        /// Both timers are created unarmed; the status timer is first armed by a status pass, which
        /// a public Connect triggers. A failure to create the server object is thrown from here.
        /// </summary>
        protected NetApiOpcServer([CanBeNull] WebProxy proxy, [NotNull] NetApiOpcServerKey serverKey,
            [NotNull] Action<INetApiOpcServerForLink<TNetApiOpcServer>, Boolean> destroyOpcServer,
            [NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters)
        {
            _easyClientConnectDataParameters = easyClientConnectDataParameters;
            _destroyOpcServer = destroyOpcServer;
            _timerServerDetach = new Timer(OnTimerServerDetach);
            _timerServerStatus = new Timer(OnTimerServerStatus);

            _proxy = proxy;

            // The key is copied, so later changes to the caller's key do not affect this object.
            ServerKey = new NetApiOpcServerKey(serverKey);

            Exception exception = CreateNewServer();
            if (exception != null)
                throw exception;
        }

        /// <summary>
        /// Builds a new server object for the descriptor's URL and swaps it in under ServerLock,
        /// returning any failure instead of throwing so the status pass can report it as a status.
        /// </summary>
        [CanBeNull]
        private Exception CreateNewServer()
        {
            try
            {
                lock (ServerLock)
                {
                    // A new group name per server object keeps connections of a re-created server
                    // apart from those of the one it replaces.
                    _connectionGroupName = Guid.NewGuid().ToString();
                    TServer server = CreateServerForURL(NetApiEasyToOpcNetApi<TNetApiOpcServer>.ToUrl(ServerKey.ServerDescriptor), out OpcTechnologies technology);
                    Opc.Server oldServer = _server;
                    _server = server;
                    Technology = technology;

                    // NB: Dispose of the "old" server is done right after the update, in order to protect against possible exceptions

                    // ReSharper disable once EmptyGeneralCatchClause
                    try
                    {
                        // Errors from disposing the replaced server are swallowed so they cannot
                        // undo the swap that already happened.
                        oldServer?.Dispose();
                    }
                    catch
                    {
                    }

                    return null;
                }
            }
            catch (Exception exception)
            {
                return exception;
            }
        }

        #endregion

        #region Own methods

        /// <summary>
        /// Handler for the server's ServerShutdown event; Interlocked.Exchange makes overlapping
        /// notifications collapse into one, and the flag is reset even if the status pass throws.
        /// </summary>
        private void Server_ServerShutdown([CanBeNull] String reason)
        {
            if (Interlocked.Exchange(ref _serverShutdownSignaling, 1) == 1)
                return;
            try
            {
                // Passing fromTimer false makes the status pass stop the timer and build the
                // status from the shutdown reason instead of querying the server.
                ServerStatusRecognize(null, false, reason);
            }
            finally
            {
                _serverShutdownSignaling = 0;
            }
        }

        #endregion

        #region Abstract members

        protected abstract void AfterConnectToServer([NotNull] Opc.Server server);

        [NotNull]
        protected abstract TServer CreateServerForURL([NotNull] URL url, out OpcTechnologies technology);

        [NotNull]
        protected abstract NetApiOpcServerStatus GetStatusInternal([NotNull] TServer server);

        [NotNull]
        protected abstract TNetApiOpcServer GetThis();

        /// <summary>
        /// Returns the delay in milliseconds before the next status check; it receives the new and
        /// previous failed flags so it can use longer or shorter periods.
        /// </summary>
        protected abstract Int32 GetServerStatusCheckPeriod(Boolean connectDisabled,
            [NotNull] NetApiOpcServerStatus serverStatus, Boolean wasFailed);

        protected abstract Boolean HasSubscriptions([CanBeNull] TServer server);

        #endregion

        #region Public properties

        public NetApiOpcServerKey ServerKey { get; }

        public OpcTechnologies Technology { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// With testOnlyLinks true only the absence of links matters; with false the last status
        /// check must also have succeeded. The unlocked _disposed test is a fast path repeated
        /// under the lock.
        /// </summary>
        public Boolean CanBeDestroyed(Boolean testOnlyLinks)
        {
            if (_disposed)
                return false;
            lock (_links)
            {
                return !_disposed && !_links.Any() && (testOnlyLinks || !_connectDisabled);
            }
        }

        public void Connect(out Exception exception)
        {
            Connect(true, true, out exception);
        }

        /// <summary>
        /// Adding a link cancels any pending detach, because -1 due time disables the timer.
        /// </summary>
        public NetApiOpcServerLink<TNetApiOpcServer> CreateServerLink(Func<Int32> getServerDetach, Action<Object, NetApiOpcServerStatusEventArgs> serverStatusChanged)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{6A6DE1F3}");
            lock (_links)
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{57BDD14A}");
                NetApiOpcServerLink<TNetApiOpcServer> link = new NetApiOpcServerLink<TNetApiOpcServer>(GetThis(), getServerDetach, serverStatusChanged);
                _links.Add(link);
                _timerServerDetach.Change(-1, -1);
                return link;
            }
        }

        /// <summary>
        /// Turns a culture name into its LCID, for example "en-US" gives 1033; null or empty gives
        /// 0, and a name the runtime rejects yields the current culture's LCID.
        /// </summary>
        public Int32 GetLocale([CanBeNull] String input)
        {
            if (String.IsNullOrEmpty(input))
                return 0;
            CultureInfo cultureInfo;
            try
            {
                cultureInfo = new CultureInfo(input);
            }
            catch
            {
                cultureInfo = CultureInfo.CurrentCulture;
            }
            return cultureInfo.LCID;
        }

        /// <summary>
        /// Removes the link, extends the hold by the link's detach period and, if no links remain,
        /// arms the detach timer for the hold period (zero or less fires at once).
        /// </summary>
        public void ServerLinkDisposed(NetApiOpcServerLink<TNetApiOpcServer> link, Int32 serverDetach)
        {
            if (_disposed)
                return;
            lock (_links)
            {
                if (_disposed)
                    return;
                _links.Remove(link);

                HoldFor(serverDetach);
                if (CanBeDestroyed(true))
                {
                    _timerServerDetach.Change(_holdPeriod > 0 ? _holdPeriod : 0, -1);
                }
            }
        }

        /// <summary>
        /// Maps an LCID to a culture name, then to the closest locale the server supports. If
        /// either step fails, the server's current locale is returned instead and the exception
        /// from that last call replaces the earlier one.
        /// </summary>
        [CanBeNull]
        public String ToLocale(Int64 locale, [CanBeNull] out Exception exception)
        {
            String opcLocale = ToLocale((Int32)locale, out exception);
            if (exception == null)
            {
                String[] locales = GetSupportedLocales(out exception);
                if (exception == null)
                {
                    opcLocale = Opc.Server.FindBestLocale(opcLocale, locales);
                    return opcLocale;
                }
            }
            return GetLocale(out exception);
        }

        [LocalizationRequired(false), CanBeNull]
        public String GetLocale([CanBeNull] out Exception exception)
        {
            // The disposed check is done once without the lock as a shortcut and again inside it,
            // since disposal can happen while waiting for ServerLock.
            exception = GetDisposedException();
            if (exception == null)
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    // The server is only fetched when no disposal or status error is pending;
                    // GetServer reports a missing server as NotConnectedException.
                    TServer server = exception != null ? default(TServer) : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return server.GetLocale();
                        }
                        catch (Exception exception1)
                        {
                            exception = exception1;
                        }
                    }
                }
            return null;
        }

        [LocalizationRequired(false), CanBeNull]
        public String SetLocale([CanBeNull, LocalizationRequired(false)] String locale, [CanBeNull] out Exception exception)
        {
            // Follows the same check-lock-recheck pattern as GetLocale; errors from the server
            // call are returned through the out parameter rather than thrown.
            exception = GetDisposedException();
            if (exception == null)
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    TServer server = exception != null ? default(TServer) : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return server.SetLocale(locale);
                        }
                        catch (Exception exception1)
                        {
                            exception = exception1;
                        }
                    }
                }
            return null;
        }

        [CanBeNull, ItemNotNull]
        public String[] GetSupportedLocales([CanBeNull] out Exception exception)
        {
            // Returns the server's supported locale list, or null with the reason in exception.
            exception = GetDisposedException();
            if (exception == null)
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    TServer server = exception != null ? default(TServer) : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return server.SupportedLocales;
                        }
                        catch (Exception exception1)
                        {
                            exception = exception1;
                        }
                    }
                }
            return null;
        }

        [LocalizationRequired(true)]
        [CanBeNull]
        public String GetErrorText([CanBeNull, LocalizationRequired(false)] String locale, Opc.ResultID resultID, [CanBeNull] out Exception exception)
        {
            // Asks the server for the text of a result code in the given locale, under ServerLock,
            // with errors returned through the out parameter.
            exception = GetDisposedException();
            if (exception == null)
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    TServer server = exception != null ? default(TServer) : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return server.GetErrorText(locale, resultID);
                        }
                        catch (Exception exception1)
                        {
                            exception = exception1;
                        }
                    }
                }
            return null;
        }

        [CanBeNull]
        public NetApiOpcServerStatus GetStatus([CanBeNull] out Exception exception)
        {
            return GetStatus(true, out exception);
        }

        /// <summary>
        /// With doOnlyIfGoodStatus false a stored status error does not block the query, which lets
        /// the status pass probe a server that previously failed.
        /// </summary>
        [CanBeNull]
        private NetApiOpcServerStatus GetStatus(Boolean doOnlyIfGoodStatus, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? (doOnlyIfGoodStatus ? ServerStatusException : null);
                    TServer server = exception != null ? default(TServer) : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            NetApiOpcServerStatus status = GetStatusInternal(server);

                            // Example: right after connecting, a server reporting Unknown is
                            // returned as Running; once it reports Running or any other state, the
                            // flag is cleared and later Unknown states are returned unchanged.
                            if (_unknownStatusAsRunningAfterConnect)
                            {
                                if (status.ServerState == NetApiOpcServerState.Unknown)
                                    status = new NetApiOpcServerStatus(NetApiOpcServerState.Running, null);
                                else
                                    _unknownStatusAsRunningAfterConnect = false;
                            }

                            return status;
                        }
                        catch (Exception exception1)
                        {
                            exception = exception1;
                        }
                    }
                }
            return null;
        }

        /// <summary>
        /// Connects the current server if needed and, on the first successful connect, hooks its
        /// shutdown event. callGetStatus false is used by the status pass itself so it does not
        /// recurse into another status pass.
        /// </summary>
        private void Connect(Boolean doOnlyIfGoodStatus, Boolean callGetStatus, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception != null)
                return;
            Boolean investigateStatus = false;
            lock (ServerLock)
            {
                exception = GetDisposedException() ?? (doOnlyIfGoodStatus ? ServerStatusException : null);
                if (exception != null)
                    return;
                TServer server = GetServer(out exception);
                if (exception != null)
                    return;
                try
                {
                    // Credentials and connection parameters come from the server key's descriptor
                    // and the parameters given at construction.
                    ConnectToServer(_proxy, server, CreateNetworkCredentialFrom(ServerKey.ServerDescriptor), _connectionGroupName, _easyClientConnectDataParameters, ServerKey.ServerDescriptor.ServerCategories);
                    // Hooking only when connected and not yet hooked keeps a single event
                    // subscription per server; re-arming the Unknown-as-Running rule here covers
                    // each new connection.
                    if (!_serverShutdownLinked && server.IsConnected)
                    {
                        _serverShutdownLinked = true;
                        _unknownStatusAsRunningAfterConnect = true;
                        server.ServerShutdown += Server_ServerShutdown;
                    }
                    if (callGetStatus && !_serverStatusWasInvestigated)
                    {
                        investigateStatus = true;
                    }
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                }
            }
            // The status check takes _timerServerStatusLock, so it runs after ServerLock is released.
            if (investigateStatus)
            {
                try
                {
                    OnTimerServerStatus(null);
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                }
            }
        }

        [MustUseReturnValue]
        public override Int32 GetHashCode()
        {
            return ServerKey.GetHashCode();
        }

        #endregion

        #region IDispose interface support

        /// <summary>
        /// Standard dispose pattern; finalization is suppressed because all clean-up has been done.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The bulk of the clean-up code is implemented in Dispose(Boolean)

        protected virtual void Dispose(Boolean disposing)
        {
            // _disposed is set under the _links lock so link creation and removal see a consistent
            // state; clearing the list leaves no links to notify.
            if (_disposed)
                return;
            lock (_links)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _links.Clear();

                if (disposing)
                {
                    _timerServerDetach.Dispose();
                }
            }

            // Taking and releasing ServerLock waits until any thread already inside a server call
            // has left, before the server is disposed below.
            lock (ServerLock)
            {
            }

            if (disposing)
            {
                // Disposing the status timer under its lock waits for a running status pass to
                // finish, so the pass cannot use the server while it is being disposed.
                lock (_timerServerStatusLock)
                {
                    _timerServerStatus.Dispose();
                }

                TServer server = _server;
                if (server != null)
                {
                    // The shutdown handler is detached before disposal so a late notification
                    // cannot reach this disposed object.
                    if (_serverShutdownLinked && server.IsConnected)
                    {
                        _serverShutdownLinked = false;
                        server.ServerShutdown -= Server_ServerShutdown;
                    }
                    server.Dispose();
                    _server = null;
                }
            }
        }

        #endregion

        #region Really private methods

        [CanBeNull] // if not disposed
        protected Exception GetDisposedException()
        {
            return _disposed ? new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{83DFFE6D}") : null;
        }

        /// <summary>
        /// Callers hold ServerLock; a null server means it was torn down after a bad status and not
        /// yet re-created.
        /// </summary>
        [CanBeNull]
        protected TServer GetServer([CanBeNull] out Exception exception)
        {
            if (_server != null)
            {
                exception = null;
                return _server;
            }
            exception = new NotConnectedException().SetErrorId("BriviNex.{07DEF035}");
            return default(TServer);
        }

        /// <summary>
        /// Explicit user name and password in the descriptor take precedence; otherwise the network
        /// security credential is used only when custom credentials are selected and configured,
        /// else null.
        /// </summary>
        [CanBeNull]
        private static NetworkCredential CreateNetworkCredentialFrom([NotNull] ServerDescriptor serverDescriptor)
        {
            if (!String.IsNullOrEmpty(serverDescriptor.UserName))
                return new NetworkCredential(serverDescriptor.UserName, serverDescriptor.Password);
            NetworkSecurity networkSecurity = serverDescriptor.NetworkSecurity;
            if (networkSecurity != null)
                if (networkSecurity.CustomNetworkCredential)
                    if (networkSecurity.IsConfigured)
                        return serverDescriptor.NetworkSecurity.NetworkCredential;
            return null;
        }

        /// <summary>
        /// Wraps the connect call so a failure is handed back through the out parameter instead of
        /// escaping the delegate.
        /// </summary>
        private static void ServerConnect([NotNull] Opc.Server server, [NotNull] ConnectData connectData, [CanBeNull] out Exception exception)
        {
            try
            {
                server.Connect(connectData);
                exception = null;
            }
            catch (Exception exception1)
            {
                exception = exception1;
            }
        }

        private const Int32 LOCALE_SYSTEM_DEFAULT = 0x0800;
        private const Int32 LOCALE_USER_DEFAULT = 0x0400;

        /// <summary>
        /// The system default, user default and zero LCIDs all map to the invariant culture's name;
        /// any other value must be a culture the runtime knows, else an ArgumentException naming
        /// the value is returned.
        /// </summary>
        [LocalizationRequired(false), CanBeNull]
        private static String ToLocale(Int32 locale, [CanBeNull] out Exception exception)
        {
            try
            {
                exception = null;
                if (locale == LOCALE_SYSTEM_DEFAULT || locale == LOCALE_USER_DEFAULT || locale == 0)
                {
                    return CultureInfo.InvariantCulture.Name;
                }
                else
                {
                    return new CultureInfo(locale).Name;
                }
            }
            catch
            {
                exception = new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.NetApiOpcServer_ToLocale_InvalidLCID_TextFormat, locale)).SetErrorId("BriviNex.{D92D2852}");
            }
            return null;
        }

        /// <summary>
        /// Returns at once if already connected. The connect runs through a delegate invoked
        /// asynchronously and is then waited for, so the call is still synchronous for the caller;
        /// the exception captured by the lambda is rethrown afterwards, and AfterConnectToServer
        /// runs only on success.
        /// </summary>
        private void ConnectToServer([CanBeNull] WebProxy proxy, [NotNull] Opc.Server server, [CanBeNull] NetworkCredential credentials,
            [CanBeNull] String connectionGroupName, [NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters, [NotNull] ServerCategories serverCategories)
        {
            if (server.IsConnected)
                return;
            Exception exception = null;
            Action action = () =>
                              {
                                  ServerConnect(
                                                server,
                                                new ConnectData(
                                                                credentials,
                                                                proxy
                                                               )
                                                {
                                                    ConnectionGroupName = connectionGroupName,
                                                    ServerParameters = easyClientConnectDataParameters.AdaptableParameters,
                                                    ServerCategories = serverCategories,
                                                    ServerEnumeratorComInstantiationParameters = easyClientConnectDataParameters.MachineEffectiveComInstantiationParameters,
                                                    ServerComInstantiationParameters = easyClientConnectDataParameters.ClientEffectiveComInstantiationParameters,
                                                    // NB: Security parameters are only specified on Windows platforms
                                                    ComSecurityParameters = RuntimeInformationUtilities.OSPlatformIsWindows
                                                                                ? ComManagement.Instance.Configuration.SecurityParameters
                                                                                : null,
                                                },
                                                out exception
                                               );
                              };
            // ReSharper disable once AccessToModifiedClosure
            IAsyncResult asyncResult = action.BeginInvoke(null, null);
            action.EndInvoke(asyncResult);
            
            if (exception != null)
                exception.Rethrow();

            AfterConnectToServer(server);
        }

        /// <summary>
        /// True while fewer than _holdPeriod milliseconds have passed since _holdTick at the given
        /// tick count.
        /// </summary>
        private Boolean IsHeldAt(Int64 tickCount)
        {
            return !BriviNex.BaseLib.Threading.TickCountUtilities.IsIntervalOver(_holdTick, (long)_holdPeriod, tickCount);
        }

        /// <summary>
        /// Restarts the hold from now, but never shortens an unfinished earlier hold. Example: hold
        /// started at tick 1000 for 5000 ms; at tick 3000 a link leaves with period 1000; 3000 ms
        /// remain, so the new hold starts at 3000 for 3000 ms and still ends at 6000.
        /// </summary>
        private void HoldFor(Int32 period)
        {
            // always update hold time from now
            Int64 tickCount = _timing.GetTickCount64();
            if (IsHeldAt(tickCount))
            {
                // shorten period to what is left from previous settings
                Int64 timeout = BriviNex.BaseLib.Threading.TickCountUtilities.TimeoutSince(_holdTick, _holdPeriod, tickCount);
                if (period < timeout)
                    period = (Int32)timeout;
            }
            _holdTick = tickCount;
            _holdPeriod = period;
        }

        private void OnTimerServerDetach([CanBeNull] Object state)
        {
            // NB: This can only happen when there are no links. In theory, we could test that first,
            // in order to avoid creating thread and locking here, but as this is run on the thread pool anyway,
            // it is not a concern, as this method is not getting called often.

            if (_disposed)
                return;
            // The check is made under the _links lock but the destroy callback runs outside it,
            // since the owner may dispose this object and Dispose takes the same lock.
            Boolean canBeDestroyed;
            lock (_links)
            {
                if (_disposed)
                    return;
                canBeDestroyed = CanBeDestroyed(false);
            }
            if (canBeDestroyed)
                _destroyOpcServer(this, false);
        }

        /// <summary>
        /// Timer callback; it also runs synchronously from Connect for the first status check.
        /// </summary>
        private void OnTimerServerStatus([CanBeNull] Object state)
        {
            ServerStatusRecognize(state, true, null);
        }

        /// <summary>
        /// One status pass: decide the new status (by probing the server on timer runs, or from the
        /// shutdown reason), tear down the server if the status is bad, notify links on change,
        /// possibly ask to be destroyed, and re-arm the one-shot status timer.
        /// </summary>
        private void ServerStatusRecognize([CanBeNull] Object state, Boolean fromTimer, [CanBeNull] String shutdownInfo)
        {
            if (_disposed)
                return;
            lock (_timerServerStatusLock)
            {
                if (_disposed)
                    return;

                // Stop the server status timer from further processing, in case one came before.
                // This must always be here, as another thread (e.g. of connecting links) may have updated the server status
                if (fromTimer)
                {
                    Boolean destroyDisabled;
                    lock (_links)
                    {
                        if (_disposed)
                            return;
                        // When the last check failed and no links remain, the owner is asked to
                        // destroy this object before probing again; if that disposed it, the pass
                        // stops.
                        destroyDisabled = _connectDisabled && CanBeDestroyed(true);
                    }
                    if (destroyDisabled)
                    {
                        _destroyOpcServer(this, true);
                        if (_disposed)
                            return;
                    }
                }
                else
                {
                    // A shutdown notification cancels any pending timer run; the timer is re-armed
                    // at the end of this pass.
                    _timerServerStatus.Change(-1, -1);
                }

                // First, get the actual status of the server by asking it
                NetApiOpcServerStatus newServerStatus;
                // These three flags are passed to each link: whether subscriptions should be
                // restored, whether the server object was torn down, and whether the status
                // differs.
                Boolean hasSubscriptions = false;
                Boolean disposed = false;
                Boolean serverStatusChanged;
                lock (ServerLock)
                {
                    if (_disposed)
                        return;
                    TServer priorServer = _server;
                    if (fromTimer)
                    {
                        // A shutdown notification in progress takes over status handling, so the
                        // timer pass gives up at each step where one could have started.
                        if (_serverShutdownSignaling == 1)
                            return;
                        Exception exception = null;
                        // Just a sanity addition - server should not be null here
                        if (priorServer == null || _connectDisabled && _serverStatus.ServerState == NetApiOpcServerState.Exception)
                        {
                            exception = CreateNewServer();
                            priorServer = _server;
                        }
                        if (exception == null)
                        {
                            if (_serverShutdownSignaling == 1)
                                return;
                            // doOnlyIfGoodStatus false lets the probe proceed although
                            // ServerStatusException is still set from the previous failure.
                            Connect(false, false, out exception);
                        }
                        NetApiOpcServerStatus serverStatus = null;
                        if (exception == null)
                        {
                            if (_serverShutdownSignaling == 1)
                                return;
                            serverStatus = GetStatus(false, out exception);
                        }
                        // Any exception becomes an exception status; a null status without
                        // exception becomes Unrecognized; a returned status is copied.
                        newServerStatus = exception == null ? (serverStatus == null ? NetApiOpcServerStatus.Unrecognized : new NetApiOpcServerStatus(serverStatus)) : new NetApiOpcServerStatus(exception);
                        if (_serverShutdownSignaling == 1)
                            return;
                    }
                    else
                    {
                        newServerStatus = new NetApiOpcServerStatus(shutdownInfo);
                    }

                    if (!newServerStatus.IsOk)
                    {
                        // Server is going bad
                        if (HasSubscriptions(priorServer))
                        {
                            _serverHasSubscriptionAfterBadStatus = true;
                        }
                        try
                        {
                            if (priorServer != null)
                            {
                                if (_serverShutdownLinked && priorServer.IsConnected)
                                {
                                    _serverShutdownLinked = false;
                                    priorServer.ServerShutdown -= Server_ServerShutdown;
                                    priorServer.Disconnect();
                                }
                                // disposed is set before Dispose is called, so links are told of
                                // the teardown even if Dispose throws; errors here are ignored so
                                // the status update still happens.
                                disposed = true;
                                priorServer.Dispose();
                                _server = null;
                            }
                        }
                        catch
                        {
                            // ignore for now
                        }
                    }
                    else
                    {
                        // Server is going good
                        hasSubscriptions = _serverHasSubscriptionAfterBadStatus;
                        // The flag is consumed by this good status, so restore is requested only
                        // once per bad-to-good transition.
                        _serverHasSubscriptionAfterBadStatus = false;
                    }
                }
                // Links are notified when the status differs, when the server was torn down, or
                // when subscriptions must be restored, even if the status itself is the same.
                serverStatusChanged = !_serverStatus.IsSame(newServerStatus);
                if (hasSubscriptions || disposed || serverStatusChanged)
                {
                    // The exception is published before the status so other threads that see a
                    // failed status also refuse server calls.
                    ServerStatusException = newServerStatus.StatusException;
                    _serverStatus = newServerStatus;
                    if (_disposed)
                        return;
                    List<NetApiOpcServerLink<TNetApiOpcServer>> links;
                    lock (_links)
                    {
                        if (_disposed)
                            return;
                        // The links are copied under the lock and notified outside it, so handlers
                        // can add or dispose links without deadlocking.
                        links = new List<NetApiOpcServerLink<TNetApiOpcServer>>(_links);
                    }
                    foreach (NetApiOpcServerLink<TNetApiOpcServer> link in links)
                    {
                        link?.OnServerStatusChanged(this,
                            new NetApiOpcServerStatusEventArgs(newServerStatus, serverStatusChanged,
                                hasSubscriptions, disposed));
                    }
                }

                // If the server status cannot be recognized...
                if (ServerStatusException != null)
                {
                    // ...and there are no more links referring here
                    if (CanBeDestroyed(true))
                    {
                        // A failed server with no links is handed back to the owner at once; the
                        // pass stops if that disposed this object.
                        _destroyOpcServer(this, false);
                        if (_disposed)
                            return;
                    }
                }

                // Determine whether the next check should occur as bad or good status (longer or shorter period).
                Boolean wasServerFailed = _connectDisabled;
                // The previous failed flag is kept so the period calculation can tell a new
                // failure or a recovery from a repeated state.
                _connectDisabled = ServerStatusException != null;

                // A timer pass that saw a shutdown start leaves re-arming to the shutdown pass,
                // which always re-arms.
                if (!fromTimer || _serverShutdownSignaling == 0)
                {
                    // Trigger server status check again
                    _timerServerStatus.Change(GetServerStatusCheckPeriod(_connectDisabled, _serverStatus, wasServerFailed), -1);
                }

                _serverStatusWasInvestigated = true;
            }
        }

        #endregion

        #region Object invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
