/*
 * Manages one shared OPC Data Access server connection on behalf of many client links. It builds
 * the Opc.Da.Server object for the server key's URL, keeps track of its health and tells every
 * registered link when the status changes. A one-shot status timer and the server's shutdown event
 * both feed ServerStatusRecognize. That method rebuilds and reconnects the server object, reads
 * its status, drops the object on a bad status and reschedules the timer with a delay chosen by
 * the outcome. When no links remain, the owner receives this instance through the destroy
 * callback, either on the detach timer or after a failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using JetBrains.Annotations;
using Opc;
using Opc.Da;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    [System.Security.SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class NetApiOpcDaServer : IDisposable
    {
        /// <summary>
        /// Object containing the actual reference to the server.
        /// </summary>
        [CanBeNull]
        private Opc.Da.Server _server;

        /// <summary>
        /// Object to lock when sensitive operations are made.
        /// </summary>
        [NotNull]
        private readonly object _serverLock = new object();

        /// <summary>
        /// Exception carried by the last status published to links; it is set only together with
        /// _serverStatus. A non-null value makes the status check disable connecting and lets the
        /// server be destroyed once it has no links.
        /// </summary>
        [CanBeNull]
        private volatile Exception _serverStatusException;

        /// <summary>
        /// Last status published to links, starting as Unrecognized; each check compares the new
        /// status with it through IsSame to decide whether links must be told.
        /// </summary>
        [NotNull]
        private volatile NetApiOpcDaServerStatus _serverStatus = NetApiOpcDaServerStatus.Unrecognized;

        /// <summary>
        /// Becomes true when ServerStatusRecognize has run a check through to rescheduling the
        /// timer, and is not reset afterwards.
        /// </summary>
        private volatile bool _serverStatusWasInvestigated;

        /// <summary>
        /// True while Server_ServerShutdown is subscribed to _server.ServerShutdown; it is cleared
        /// before unsubscribing so the handler is removed at most once per subscription.
        /// </summary>
        private volatile bool _serverShutdownLinked;

        /// <summary>
        /// Set after each status check to whether the last status carried an exception. While true,
        /// CanBeDestroyed(false) refuses, the timer path may rebuild the server object, and retry
        /// delays replace the normal check period.
        /// </summary>
        private volatile bool _connectDisabled;

        /// <summary>
        /// Replaced by a new GUID string at the start of every CreateNewServer call, even one whose
        /// server creation then fails.
        /// </summary>
        [CanBeNull]
        private string _connectionGroupName;

        /// <summary>
        /// Set when a bad status leaves no server object holding subscriptions; the next OK status
        /// clears it and reports needsReconnect as true to the links.
        /// </summary>
        private volatile bool _serverHasNoSubscriptionAfterBadStatus;

        [CanBeNull]
        private readonly WebProxy _proxy;

        /// <summary>
        /// Live links to this server; the list object serves as its own lock, and an empty list is
        /// what lets CanBeDestroyed return true.
        /// </summary>
        [NotNull]
        private readonly List<NetApiOpcDaServerLink> _links = new List<NetApiOpcDaServerLink>();

        /// <summary>
        /// Set once, under _timerServerStatusLock and _links. Methods read it without a lock first
        /// and again after taking their locks, because a destroy callback or another thread may
        /// dispose the object in between.
        /// </summary>
        private bool _disposed;

        [NotNull]
        private readonly Timer _timerServerDetach;

        /// <summary>
        /// Rescheduled as a one-shot timer (period Timeout.Infinite) at the end of each status
        /// check and stopped when a shutdown notice arrives; it is changed and disposed only while
        /// _timerServerStatusLock is held.
        /// </summary>
        [NotNull]
        private readonly Timer _timerServerStatus;

        [NotNull]
        private readonly object _timerServerStatusLock = new object();

        /// <summary>
        /// Start tick, taken from Environment.TickCount, and length of the current hold; HoldFor
        /// writes both and IsHeldAt tests a tick against them.
        /// </summary>
        private int _holdTick;
        private int _holdPeriod;

        /// <summary>
        /// Receives this instance when it may be destroyed; the status check re-tests _disposed
        /// after each call because the callback may dispose this object.
        /// </summary>
        [NotNull]
        private readonly Action<NetApiOpcDaServer> _destroyOpcServer;

        private const int LOCALE_SYSTEM_DEFAULT = 0x00000800;
        private const int LOCALE_USER_DEFAULT = 0x00000400;

        static NetApiOpcDaServer()
        {
            // Raises the process-wide per-host limit on concurrent HTTP connections kept by
            // ServicePointManager to 20. It runs once before the first use of this type and also
            // applies to other HTTP traffic in the process.
            ServicePointManager.DefaultConnectionLimit = 20;
        }

        public NetApiOpcDaServer(
            [CanBeNull] WebProxy proxy, [NotNull] NetApiOpcServerKey serverKey,
            [NotNull] Action<NetApiOpcDaServer> destroyOpcServer)
        {
            ContractUtils.RequiresNotNull(serverKey, "serverKey");
            ContractUtils.RequiresNotNull(destroyOpcServer, "destroyOpcServer");
        }

        /// <summary>
        /// Builds a fresh server object for the key's URL, swaps it in under _serverLock, then
        /// disposes the previous one. Returns null on success and the exception otherwise, without
        /// throwing; if creation fails, _server and Technology keep their old values.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private Exception CreateNewServer()
        {
            try
            {
                lock (_serverLock)
                {
                    _connectionGroupName = Guid.NewGuid().ToString();
                    OpcTechnologies technology;
                    // Technology reports which OPC technology the factory chose for the URL and is
                    // stored alongside the new server.
                    Opc.Da.Server newServer = CreateServerForURL(NetApiEasyToOpcNetApi.ToUrl(ServerKey.ServerDescriptor), out technology);
                    Opc.Da.Server oldServer = _server;
                    _server = newServer;
                    Technology = technology;
                    // Dispose, if possible, but note that the server may not have supported IDisposable - hence the statement is wrapped in "try .. catch".
                    try
                    {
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

        /// <summary>
        /// Handler for the server's shutdown event: runs the status check with fromTimer false,
        /// which stops the status timer and turns the reason text into the new status.
        /// </summary>
        private void Server_ServerShutdown([CanBeNull] string reason)
        {
            ServerStatusRecognize(null, false, reason);
        }

        [NotNull]
        public NetApiOpcServerKey ServerKey { get; private set; }

        public OpcTechnologies Technology { get; private set; }

        /// <summary>
        /// Returns false once disposed; otherwise true only when no links remain and, unless
        /// testOnlyLinks is set, connecting is not disabled. Example: with no links and
        /// _connectDisabled true, the detach timer (testOnlyLinks false) gets false but the status
        /// check (testOnlyLinks true) gets true, so a failing server is left to the status path.
        /// </summary>
        public bool CanBeDestroyed(bool testOnlyLinks)
        {
            if (_disposed)
                return false;
            // _disposed is tested again under the lock because Dispose sets it while holding
            // _links.
            lock (_links)
            {
                if (_disposed)
                    return false;
                return !_links.Any() && (testOnlyLinks || !_connectDisabled);
            }
        }

        /// <summary>
        /// Public form passes true for both flags of the inner Connect overload; the status check
        /// calls that overload with both false.
        /// </summary>
        public void Connect([CanBeNull] out Exception exception)
        {
            Connect(true, true, out exception);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public NetApiOpcDaServerLink CreateServerLink(
            [NotNull] NetApiEasyDAClient netApiEasyDaClient,
            [CanBeNull] Action<object, NetApiOpcDaServerStatusEventArgs> serverStatusChanged)
        {
            ContractUtils.RequiresNotNull(netApiEasyDaClient, "netApiEasyDaClient");
            ContractUtils.EnsuresNotNullResult<NetApiOpcDaServerLink>();
            NetApiOpcDaServerLink link = null;
            return link;
        }

        public void ServerLinkDisposed(
            [NotNull] NetApiOpcDaServerLink link, int serverDetach)
        {
            ContractUtils.RequiresNotNull(link, "link");
        }

        /// <summary>
        /// Hash follows ServerKey, so servers built for equal keys hash alike regardless of their
        /// connection state.
        /// </summary>
        public override int GetHashCode()
        {
            return ServerKey.GetHashCode();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, only the flag is set and the links are cleared; timers and the
        /// server object are released only on the disposing path. Re-entering
        /// _timerServerStatusLock and _serverLock inside is allowed because Monitor locks are
        /// reentrant for the owning thread.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            // Lock order is _timerServerStatusLock, then _links, then _serverLock. The status path
            // takes _timerServerStatusLock, then _links or _serverLock, so any new locking has to
            // keep this order.
            lock (_timerServerStatusLock)
            lock (_links)
            {
                if (_disposed)
                    return;
                _disposed = true;

                lock (_serverLock)
                {
                    if (disposing)
                    {
                        _timerServerDetach.Dispose();
                        lock (_timerServerStatusLock)
                        {
                            _timerServerStatus.Dispose();
                        }
                        lock (_serverLock)
                        {
                            if (_server != null)
                            {
                                // The shutdown handler is removed only while the server is still
                                // connected, the same condition the status-drop path uses.
                                if (_serverShutdownLinked && _server.IsConnected)
                                {
                                    _serverShutdownLinked = false;
                                    _server.ServerShutdown -= Server_ServerShutdown;
                                }
                                _server.Dispose();
                                _server = null;
                            }
                        }
                    }
                    // Links are forgotten here without being disposed or notified.
                    _links.Clear();
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static Opc.Da.Server CreateServerForURL([NotNull] Opc.URL url, out OpcTechnologies technology)
        {
            ContractUtils.RequiresNotNull(url, "url");
            ContractUtils.EnsuresNotNullResult<Opc.Server>();
            // Delegates to OpcDataAccessHelper, which also reports the OPC technology chosen for
            // the URL.
            return OpcDataAccessHelper.CreateServerForUrl(url, out technology);
        }

        private static void ConnectToServer(
            [CanBeNull] WebProxy proxy, [NotNull] Opc.Server server,
            [NotNull] NetworkSecurity networkSecurity,
            [CanBeNull] string connectionGroupName)
        {
            ContractUtils.RequiresNotNull(server, "server");
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
        }

        /// <summary>
        /// Wraps server.Connect so any failure comes back through exception instead of being
        /// thrown; exception is null on success.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void ServerConnect(
            [NotNull] Opc.Server server, [NotNull] ConnectData connectData, [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(server, "server");
            ContractUtils.RequiresNotNull(connectData, "connectData");
            try
            {
                server.Connect(connectData);
                exception = null;
            }
            catch (Exception x)
            {
                exception = x;
            }
        }

        /// <summary>
        /// Starts a hold of the given period at the current tick. If an earlier hold is still
        /// active, the period is first raised to the TimeoutSince value for that hold. Example: a
        /// hold started at tick 1000 for 5000, with now at 3000; if TimeoutSince gives the 3000
        /// still left, a request of 2000 becomes 3000 and the hold still ends at tick 6000.
        /// </summary>
        private void HoldFor(int period)
        {
            // Keep the maximal of the hold periods.
            var now = Environment.TickCount;
            if (IsHeldAt(now))
            {
                var timeout = TimePlus.TimeoutSince(_holdTick, _holdPeriod, now);
                if (period < timeout)
                    period = timeout;
            }
            _holdTick = now;
            _holdPeriod = period;
        }

        private bool IsHeldAt(int tickCount)
        {
            // Held means the interval of length _holdPeriod starting at _holdTick is not yet over
            // at tickCount, as judged by TimePlus on raw tick values.
            return !TimePlus.IsIntervalOver(_holdTick, _holdPeriod, tickCount);
        }

        /// <summary>
        /// Detach timer callback. It asks CanBeDestroyed(false), so a server whose connecting is
        /// disabled is not destroyed here. The callback runs outside the _links lock, so the owner
        /// may dispose this instance from it.
        /// </summary>
        private void OnTimerServerDetach([CanBeNull] object state)
        {
            if (_disposed)
                return;
            bool destroy;
            lock (_links)
            {
                destroy = CanBeDestroyed(false);
            }
            if (destroy)
                _destroyOpcServer(this);
        }

        private void OnTimerServerStatus([CanBeNull] object state)
        {
            ServerStatusRecognize(state, true, null);
        }

        /// <summary>
        /// Central status check, run either by the timer (fromTimer true) or by a shutdown notice
        /// carrying its reason. It computes a new status, drops the server object when the status
        /// is bad, notifies links when something relevant changed, may hand the instance to the
        /// destroy callback and finally reschedules the timer. The whole run holds
        /// _timerServerStatusLock, so two checks never overlap.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "state")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ServerStatusRecognize([CanBeNull] object state, bool fromTimer, [CanBeNull] string shutdownInfo)
        {
            if (_disposed)
                return;
            lock (_timerServerStatusLock)
            {
                if (_disposed)
                    return;
                NetApiOpcDaServerStatus newServerStatus;
                if (fromTimer)
                {
                    bool destroy;
                    lock (_links)
                    {
                        // On a timer tick, a server that already failed and has no links is handed
                        // to the destroy callback before any reconnect attempt.
                        destroy = _connectDisabled && CanBeDestroyed(true);
                    }
                    if (destroy)
                    {
                        _destroyOpcServer(this);
                        // The callback may have disposed this instance, timers included, so
                        // nothing more may run.
                        if (_disposed)
                            return;
                    }
                }
                else
                {
                    // A shutdown notice cancels the pending tick; the timer is rescheduled at the
                    // end of this run.
                    _timerServerStatus.Change(Timeout.Infinite, Timeout.Infinite);
                }

                var needsReconnect = false;
                var didDropServer = false;

                // Check that the server is active and its status is OK at the same time.
                lock (_serverLock)
                {
                    // Must re-test _disposed here.
                    if (_disposed)
                        return;
                    if (fromTimer)
                    {
                        Exception exception = null;
                        // The server object is rebuilt when it was dropped, or when connecting is
                        // disabled after an Exception state; otherwise the existing object is
                        // reconnected. Each step runs only if the previous one reported no
                        // exception, and the first exception becomes the status. Example:
                        // CreateNewServer fails, so Connect and GetStatus are skipped and the
                        // status wraps that exception.
                        if (_server == null || (_connectDisabled && _serverStatus.ServerState == NetApiOpcDaServerState.Exception))
                            exception = CreateNewServer();
                        if (exception == null)
                            Connect(false, false, out exception);
                        Opc.Da.ServerStatus status = null;
                        if (exception == null)
                            status = GetStatus(false, out exception);
                        if (exception == null)
                        {
                            // A status call that succeeds but returns null is treated as
                            // Unrecognized.
                            newServerStatus = status == null ? NetApiOpcDaServerStatus.Unrecognized : new NetApiOpcDaServerStatus(status);
                        }
                        else
                        {
                            newServerStatus = new NetApiOpcDaServerStatus(exception);
                        }
                    }
                    else
                    {
                        newServerStatus = new NetApiOpcDaServerStatus(shutdownInfo);
                    }

                    // On any status that is not OK, the server object is disconnected if needed,
                    // then disposed and set to null, with errors swallowed; the next timer tick
                    // then builds a new one.
                    if (!newServerStatus.IsOk)
                    {
                        try
                        {
                            if (_server != null)
                            {
                                if (_serverShutdownLinked && _server.IsConnected)
                                {
                                    _serverShutdownLinked = false;
                                    _server.ServerShutdown -= Server_ServerShutdown;
                                    _server.Disconnect();
                                }
                                didDropServer = true;
                                _server.Dispose();
                                _server = null;
                            }
                        }
                        catch
                        {
                        }
                        // After a successful drop _server is null, so the flag is set; it stays
                        // unset only if the drop threw while the server still held subscriptions.
                        if (_server != null && _server.Subscriptions != null && _server.Subscriptions.Count > 0)
                        {
                            // Do not drop anything.
                        }
                        else
                        {
                            _serverHasNoSubscriptionAfterBadStatus = true;
                        }
                    }
                    else
                    {
                        // On the first OK status after a bad one that lost the subscriptions,
                        // links are told to reconnect; the flag is cleared so this happens once.
                        needsReconnect = _serverHasNoSubscriptionAfterBadStatus;
                        _serverHasNoSubscriptionAfterBadStatus = false;
                    }
                }

                // Links are notified on a real status change, after a drop, or when a reconnect is
                // needed, even if the status itself looks the same.
                var changed = !_serverStatus.IsSame(newServerStatus);
                if (needsReconnect || didDropServer || changed)
                {
                    _serverStatusException = newServerStatus.StatusException;
                    _serverStatus = newServerStatus;

                    List<NetApiOpcDaServerLink> links;
                    lock (_links)
                    {
                        if (_disposed)
                            return;
                        // The link list is copied under the lock and the handlers run outside it,
                        // so a handler that creates or disposes links does not alter the list
                        // being enumerated.
                        links = new List<NetApiOpcDaServerLink>(_links);
                    }
                    foreach (var link in links)
                    {
                        if (link != null)
                            link.OnServerStatusChanged(this, new NetApiOpcDaServerStatusEventArgs(newServerStatus, changed, needsReconnect, didDropServer));
                    }
                }

                // A failed server with no links left is handed to the destroy callback right away.
                if (_serverStatusException != null && CanBeDestroyed(true))
                {
                    _destroyOpcServer(this);
                    if (_disposed)
                        return;
                }

                // Next delay: the normal check period when the status is OK. On failure it is the
                // shutdown delay after a Shutdown state, the failed-reconnect delay when the
                // previous check had also failed, and the client reconnect delay on a first
                // failure. Example: two failed checks in a row, neither a shutdown, use
                // ServerFailedReconnectDelay.
                var oldConnectDisabled = _connectDisabled;
                _connectDisabled = _serverStatusException != null;
                _timerServerStatus.Change(
                    !_connectDisabled
                        ? NetApiEasyDAClient.SharedParameters.ClientParameters.ServerStatusCheckPeriod
                            : _serverStatus.ServerState == NetApiOpcDaServerState.Shutdown
                                ? NetApiEasyDAClient.SharedParameters.ClientParameters.ServerShutdownReconnectDelay
                                : oldConnectDisabled
                                    ? NetApiEasyDAClient.SharedParameters.ClientParameters.ServerFailedReconnectDelay
                                    : NetApiEasyDAClient.SharedParameters.ClientParameters.ClientReconnectDelay, 
                    Timeout.Infinite);
                _serverStatusWasInvestigated = true;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public string ToLocale(long locale, [CanBeNull] out Exception exception)
        {
            // The unchecked cast keeps only the low 32 bits of locale. The result is then matched
            // to the closest of the server's supported locales. If either step reports an
            // exception, the server's own locale from GetLocale is returned, and its exception, if
            // any, replaces the earlier one.
            var localeIdString = ToLocale(unchecked((int)locale), out exception);
            if (exception == null)
            {
                var supportedLocales = GetSupportedLocales(out exception);
                if (exception == null)
                {
                    localeIdString = Opc.Server.FindBestLocale(localeIdString, supportedLocales);
                    return localeIdString;
                }
            }
            return GetLocale(out exception); // Fall back to server-reported locale.
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static int GetLocale([CanBeNull] string input)
        {
            if (string.IsNullOrEmpty(input))
                return 0;
            CultureInfo culture;
            try
            {
                culture = new CultureInfo(input);
            }
            catch
            {
                culture = CultureInfo.CurrentCulture;
            }
            return culture.LCID;
        }

        /// <summary>
        /// Returns null while the object is alive, otherwise a new ObjectDisposedException naming
        /// the runtime type, for callers that report failures through out parameters.
        /// </summary>
        [CanBeNull]
        private Exception GetDisposedException()
        {
            if (!_disposed)
                return null;
            return new ObjectDisposedException(GetType().FullName);
        }

        [CanBeNull]
        private static Exception InvalidSubscriptionException([NotNull] NetApiOpcDaSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");

            return null;
        }

        /// <summary>
        /// Code Contracts invariant method, evaluated only when Code Contracts runtime checking is
        /// enabled.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_serverLock != null);
            System.Diagnostics.Contracts.Contract.Invariant(_links != null);
            System.Diagnostics.Contracts.Contract.Invariant(_timerServerDetach != null);
            System.Diagnostics.Contracts.Contract.Invariant(_timerServerStatus != null);
            System.Diagnostics.Contracts.Contract.Invariant(_timerServerStatusLock != null);
            System.Diagnostics.Contracts.Contract.Invariant(_destroyOpcServer != null);
            System.Diagnostics.Contracts.Contract.Invariant(_serverStatus != null);
            System.Diagnostics.Contracts.Contract.Invariant(ServerKey != null);
        }

        /// <summary>
        /// Public status query; the status check calls the private overload with false instead of
        /// true.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [CanBeNull]
        public Opc.Da.ServerStatus GetStatus([CanBeNull] out Exception exception)
        {
            return GetStatus(true, out exception);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public ItemValueResult[] Read([NotNull] Item[] items, [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(items, "items");
            exception = null;
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public IdentifiedResult[] Write([NotNull] ItemValue[] values, [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(values, "values");
            exception = null;
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void CancelSubscription(
            [NotNull] ISubscription subscription, [NotNull] DataChangedEventHandler dataChangedEventHandler,
            [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
            ContractUtils.RequiresNotNull(dataChangedEventHandler, "dataChangedEventHandler");
            exception = null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public ItemPropertyCollection[] GetProperties(
            [NotNull] ItemIdentifier[] itemIDs,
            [CanBeNull] PropertyID[] propertyIDs,
            bool returnValues, [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(itemIDs, "itemIDs");
            exception = null;
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public ItemResult[] Subscription_AddItems(
            [NotNull] NetApiOpcDaSubscription subscription, [NotNull] Item[] items,
            [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
            ContractUtils.RequiresNotNull(items, "items");
            exception = null;
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public IdentifiedResult[] Subscription_RemoveItems(
            [NotNull] NetApiOpcDaSubscription subscription, [NotNull] ItemIdentifier[] items,
            [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
            ContractUtils.RequiresNotNull(items, "items");
            exception = null;
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [CanBeNull]
        public ItemResult[] Subscription_ModifyItems(
            [NotNull] NetApiOpcDaSubscription subscription, int masks, [NotNull] Item[] items,
            [CanBeNull] out Exception exception)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
            ContractUtils.RequiresNotNull(items, "items");
            exception = null;
            return null;
        }
    }
}
