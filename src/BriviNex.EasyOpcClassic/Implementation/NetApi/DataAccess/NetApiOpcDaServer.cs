/*
 * Wraps an OPC Data Access server object from the OPC .NET API and exposes its connection hooks
 * and its read, write, browse, property and subscription calls to the rest of the engine. The
 * protected overrides give the generic base class four things: a server object built for the URL
 * scheme, a result filter setting applied after connect, status queries, and the delay before the
 * next status check. Each public operation runs the same guarded sequence. It checks for disposal
 * without the lock, takes ServerLock, checks again together with ServerStatusException and
 * GetServer, and calls into the server. Any failure goes to the out exception instead of being
 * thrown, and the method returns null or default.
 */
using System;
using System.Globalization;
using Opc.Da;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    // ReSharper disable InconsistentNaming
    // ReSharper enable InconsistentNaming

    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantCast
    internal class NetApiOpcDaServer : NetApiOpcServer<NetApiOpcDaServer, Opc.Da.Server>
    {
        /// <summary>
        /// The three required arguments are null-checked before they reach the base constructor;
        /// the proxy is passed on unchecked and may be null.
        /// </summary>
        public NetApiOpcDaServer([CanBeNull] System.Net.WebProxy proxy, [NotNull] NetApiOpcServerKey serverKey,
            [NotNull] Action<INetApiOpcServerForLink<NetApiOpcDaServer>, bool> destroyOpcServer,
            [NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters)
            : base(proxy, Check.PassThroughNonNull(serverKey, nameof(serverKey)),
                Check.PassThroughNonNull(destroyOpcServer, nameof(destroyOpcServer)),
                Check.PassThroughNonNull(easyClientConnectDataParameters, nameof(easyClientConnectDataParameters)))
        {
        }

        /// <summary>
        /// Runs only when the connected object is an Opc.Da.Server; any other server type is left
        /// untouched.
        /// </summary>
        protected override void AfterConnectToServer(Opc.Server server)
        {
            Opc.Da.Server serveVar = server as Opc.Da.Server;
            if (serveVar != null)
            {
                // Applies the fixed filter mask 63 right after each connect, so the result filter
                // setting is in place before any operation goes through this server.
                serveVar.SetResultFilters(63);
            }
        }

        /// <summary>
        /// Picks the transport from the URL scheme. http and https give an XML factory and DaXml,
        /// opcda gives a COM factory and DaCom, and any other scheme throws. Scheme comparison goes
        /// through UriUtilities.SchemesEqual, not plain string equality.
        /// </summary>
        protected override Opc.Da.Server CreateServerForURL(Opc.URL url, out OpcTechnologies technology)
        {
            if (UriUtilities.SchemesEqual(url.Scheme, "http") ||
                UriUtilities.SchemesEqual(url.Scheme, "https"))
            {
                // Both locals start as null so the catch block can tell how far construction got
                // before the failure.
                Opc.Da.Server serverObj = null;
                OpcXml.Factory factory = null;
                try
                {
                    technology = OpcTechnologies.DaXml;
                    factory = new OpcXml.Factory();
                    serverObj = new Opc.Da.Server(factory, url);
                }
                catch (Exception)
                {
                    // Releases whatever was created: the server object if it exists, otherwise
                    // just the factory.
                    if (serverObj != null)
                        serverObj.Dispose();
                    else
                        factory?.Dispose();
                    // A bare throw rethrows the original exception with its stack trace, so the
                    // caller sees the real construction error.
                    throw;
                }

                return serverObj;
            }

            if (UriUtilities.SchemesEqual(url.Scheme, "opcda"))
            {
                // COM transport is refused on non-Windows platforms before any COM factory is
                // created.
                if (!BaseLib.Runtime.InteropServices.Utilities.RuntimeInformationUtilities.OSPlatformIsWindows)
                    throw new NotSupportedException("URL scheme \"opcda\" is not supported for OPC Data Access on non-Windows platforms.")
                        .SetErrorId("BriviNex.{11B443E1}");
                // technology is assigned before the try block, so the out parameter is set before
                // anything in this branch can throw.
                technology = OpcTechnologies.DaCom;
                Opc.Da.Server serverObj = null;
                OpcCom.Factory factory = null;
                try
                {
                    factory = new OpcCom.Factory();
                    serverObj = new Opc.Da.Server(factory, url);
                }
                catch (Exception)
                {
                    if (serverObj != null)
                        serverObj.Dispose();
                    else
                        factory?.Dispose();
                    throw;
                }

                return serverObj;
            }

            // Unsupported schemes end up here. The message is formatted with the current culture
            // from the scheme and the full URL, and it carries its own error id.
            throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                Resource1.NetApiOpcDaServer_CreateServerForUrl_UnsupportedScheme_TextFormat, url.Scheme, url)).SetErrorId("BriviNex.{BF89D5DF}");
        }

        /// <summary>
        /// Chooses the wait before the next status check from the shared client parameters. With
        /// connecting allowed, the result is ServerStatusCheckPeriod whatever the state. With
        /// connecting disabled, a Shutdown state gives ServerShutdownReconnectDelay. Otherwise
        /// wasFailed chooses between ServerFailedReconnectDelay and ClientReconnectDelay. For
        /// example, connectDisabled true, state Running and wasFailed true give
        /// ServerFailedReconnectDelay.
        /// </summary>
        protected override int GetServerStatusCheckPeriod(bool connectDisabled, NetApiOpcServerStatus serverStatus,
            bool wasFailed)
        {
            {
                if (connectDisabled)
                {
                    // A server that reported Shutdown gets its own delay, checked ahead of the
                    // failed and normal reconnect cases.
                    if (serverStatus.ServerState != NetApiOpcServerState.Shutdown)
                    {
                        return (!wasFailed
                            ? NetApiEasyDAClient.SharedParameters.ClientParameters.ClientReconnectDelay
                            : NetApiEasyDAClient.SharedParameters.ClientParameters.ServerFailedReconnectDelay
                        );
                    }
                    return NetApiEasyDAClient.SharedParameters.ClientParameters.ServerShutdownReconnectDelay;
                }
                return NetApiEasyDAClient.SharedParameters.ClientParameters.ServerStatusCheckPeriod;
            }
        }

        /// <summary>
        /// The check reads the shared parameters on each call, so a change to the period takes
        /// effect at the next status query.
        /// </summary>
        protected override NetApiOpcServerStatus GetStatusInternal(Opc.Da.Server server)
        {
            {
                // A period of -1 is treated as "no status checking", and the server is never
                // asked.
                if (NetApiEasyDAClient.SharedParameters.ClientParameters.ServerStatusCheckPeriod == -1)
                {
                    // Skip the status check, pretend as if it was "running".
                    return new NetApiOpcServerStatus(NetApiOpcServerState.Running, null);
                }
                // The server's own status object is converted into the engine's status type here;
                // any exception from GetStatus propagates to the caller.
                return NetApiEasyToOpcNetApiDa.ToNetApiOpcServerStatus(server.GetStatus());
            }
        }

        /// <summary>
        /// Gives the generic base class a reference typed as the derived class.
        /// </summary>
        protected override NetApiOpcDaServer GetThis()
        {
            return this;
        }

        /// <summary>
        /// Null-safe at each step: a missing server or a missing Subscriptions collection counts as
        /// having no subscriptions.
        /// </summary>
        protected override bool HasSubscriptions(Opc.Da.Server server)
        {
            return server != null && server.Subscriptions != null && server.Subscriptions.Count > 0;
        }

        [CanBeNull]
        private static System.Exception InvalidSubscriptionException([NotNull] NetApiOpcDaSubscription subscription)
        {
            if (!subscription.IsValid)
            {
                return new ObjectDisposedException(subscription.GetType().FullName).SetErrorId("BriviNex.{A2377F1B}");
            }
            return null;
        }

        /// <summary>
        /// Returns the server's current result filter mask. On any failure it returns 0 (default)
        /// and sets exception, so callers must test exception rather than the returned value.
        /// </summary>
        public int GetResultFilters([CanBeNull] out Exception exception)
        {
            // The first disposal check runs outside the lock, so an already disposed object fails
            // fast without contending for ServerLock.
            exception = GetDisposedException();
            if (exception == null)
            {
                // All access to the server object goes through ServerLock, which serializes this
                // call with the other operations.
                lock (ServerLock)
                {
                    // Disposal is checked again under the lock because the object may have been
                    // disposed while this thread waited. A pending server status error also stops
                    // the call here.
                    exception = GetDisposedException() ?? ServerStatusException;
                    // GetServer is only consulted when nothing has failed yet, and it may report
                    // its own exception through the out parameter.
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return serverObj.GetResultFilters();
                        }
                        catch (Exception e)
                        {
                            // Exceptions from the server call are captured rather than thrown;
                            // this is the only way errors leave the method.
                            exception = e;
                            return default;
                        }
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// Sets the server's result filter mask through the same guarded sequence. Nothing is
        /// returned, so success means exception stays null.
        /// </summary>
        public void SetResultFilters(int filters, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            serverObj.SetResultFilters(filters);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the given items in one server call. The whole array is null on failure, and
        /// individual entries may also be null.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public ItemValueResult[] Read([ItemNotNull, NotNull] Item[] items, [CanBeNull] out Exception exception)
        {
            // Same guarded sequence as GetResultFilters: fast disposal check, then lock, recheck,
            // status and server lookup.
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.Read(items);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the values in one server call and returns the server's per-item results, or null
        /// with exception set when the call could not be made.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public Opc.IdentifiedResult[] Write([ItemNotNull, NotNull] ItemValue[] values, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.Write(values);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a server subscription and attaches the handler to it. On success it returns the
        /// subscription with newState set from it. On any failure both the result and newState are
        /// null, and a subscription that was already created is cancelled.
        /// </summary>
        [CanBeNull]
        public ISubscription CreateSubscription([NotNull] SubscriptionState state, [NotNull] DataChangedEventHandler dataChangedEventHandler,
            [CanBeNull] out SubscriptionState newState, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        // Declared outside the try so the cleanup after the catch can see a
                        // subscription created before the failure.
                        ISubscription subscription = null;
                        {
                            try
                            {
                                // ReSharper disable ImplicitlyCapturedClosure
                                // ReSharper disable AccessToModifiedClosure
                                subscription = serverObj.CreateSubscription(state);
                                // ReSharper restore ImplicitlyCapturedClosure
                                // ReSharper restore AccessToModifiedClosure
                                if (subscription == null)
                                {
                                    // A null subscription from the server is turned into an engine
                                    // exception; there is nothing to cancel in this case.
                                    exception = new NetApiException(Resource1.NetApiOpcDaServer_CreateSubscriptionReturnedNull_Text)
                                        .SetErrorId("BriviNex.{D2AB0946}");
                                    newState = null;
                                    return null;
                                }
                                // The state is read back from the subscription, so newState holds
                                // the server's accepted values, not the requested ones.
                                newState = subscription.GetState();
                                if (newState == null)
                                {
                                    // A null state is reported as an error. The code then falls
                                    // through to the cleanup below and the created subscription is
                                    // cancelled.
                                    exception = new NetApiException(Resource1.NetApiOpcDaServer_ISubscription_GetStateReturnedNull_Text).SetErrorId("BriviNex.{0192B45B}");
                                }
                                else
                                {
                                    // The handler is attached only after the subscription and its
                                    // state are known to be good, so a subscription that gets
                                    // cancelled never has the caller's handler attached.
                                    subscription.DataChanged += dataChangedEventHandler;
                                    return subscription;
                                }
                            }
                            catch (Exception e)
                            {
                                exception = e;
                            }
                            // Cleanup runs both after a null state and after an exception, and it
                            // cancels a subscription only if one was created.
                            try
                            {
                                if (subscription != null)
                                    serverObj.CancelSubscription(subscription);
                            }
                            catch
                            {
                                // No-op
                            }
                        }
                    }
                }
            }
            // Every path that does not return a subscription reaches this point, which makes sure
            // newState is assigned.
            newState = null;
            return null;
        }

        /// <summary>
        /// Cancels a subscription on the server and detaches the handler. When isValid is false the
        /// server call is skipped, but the handler is still removed.
        /// </summary>
        public void CancelSubscription([NotNull] ISubscription subscription, bool isValid,
            [NotNull] DataChangedEventHandler dataChangedEventHandler, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // Only a subscription marked valid is cancelled on the server.
                            if (isValid)
                            {
                                // ReSharper disable ImplicitlyCapturedClosure
                                // ReSharper disable AccessToModifiedClosure
                                serverObj.CancelSubscription(subscription);
                                // ReSharper restore ImplicitlyCapturedClosure
                                // ReSharper restore AccessToModifiedClosure
                            }
                            // The detach sits after the cancel in the same outer try, so if the
                            // cancel throws, the handler is not removed and the cancel error is
                            // reported.
                            try
                            {
                                // Errors while removing the handler are ignored; they never
                                // replace a null exception.
                                subscription.DataChanged -= dataChangedEventHandler;
                            }
                            catch (Exception)
                            {
                                // no action
                            }
                        }
                        catch (Exception e)
                        {
                            exception = e;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Browses the children of itemID, which may be null. On success position is whatever the
        /// server returned for continuing the browse. On any failure position is set to null along
        /// with the result.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public BrowseElement[] Browse([CanBeNull] Opc.ItemIdentifier itemID, [CanBeNull] BrowseFilters filters,
            [CanBeNull] out BrowsePosition position, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.Browse(itemID, filters, out position);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            position = null;
                            return null;
                        }
                    }
                }
            }
            position = null;
            return null;
        }

        /// <summary>
        /// Continues a browse from the position passed by reference. The server call may update or
        /// clear it. On failure position is left as the caller passed it, so the caller can still
        /// release or retry it.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public BrowseElement[] BrowseNext([CanBeNull] ref BrowsePosition position, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.BrowseNext(ref position);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the properties of each item. propertyIDs may be null and is passed to the server
        /// unchanged, and returnValues is forwarded as well.
        /// </summary>
        [CanBeNull, ItemCanBeNull]
        public ItemPropertyCollection[] GetProperties([ItemNotNull, NotNull] Opc.ItemIdentifier[] itemIDs,
            [CanBeNull] PropertyID[] propertyIDs, bool returnValues, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.GetProperties(itemIDs, propertyIDs, returnValues);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the access paths of an item. A server that does not implement this yields an empty
        /// array with no exception, rather than an error.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public string[] BrowseAccessPath([CanBeNull] Opc.ItemIdentifier itemID, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Da.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return serverObj.BrowseAccessPath(itemID);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            // NotImplementedException and a ResultIDException carrying this exact
                            // result code are treated alike as "not implemented"; any other
                            // exception is reported.
                            if (e is NotImplementedException || e is Opc.ResultIDException resultIDException &&
                                resultIDException.Result.Code == unchecked((int) 0x80004001))
                            {
                                return Array.Empty<string>();
                            }
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds items to an existing subscription. The wrapper's validity is checked before the
        /// lock and again under it, and GetServer is not consulted: the call goes straight to the
        /// wrapped subscription while ServerLock is held.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public ItemResult[] Subscription_AddItems([NotNull] NetApiOpcDaSubscription subscription,
            [ItemNotNull, NotNull] Item[] items, [CanBeNull] out Exception exception)
        {
            // A subscription that is no longer valid yields an ObjectDisposedException here
            // without taking the lock.
            exception = GetDisposedException() ?? InvalidSubscriptionException(subscription);
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? ServerStatusException;
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return subscription.Subscription.AddItems(items);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes items from the subscription using the same validity-checked sequence as
        /// Subscription_AddItems, and returns the server's per-item results or null on failure.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public Opc.IdentifiedResult[] Subscription_RemoveItems([NotNull] NetApiOpcDaSubscription subscription,
            [ItemNotNull, NotNull] Opc.ItemIdentifier[] items, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException() ?? InvalidSubscriptionException(subscription);
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? ServerStatusException;
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return subscription.Subscription.RemoveItems(items);
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore AccessToModifiedClosure
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the items selected by masks on the subscription. It uses the same guarded
        /// sequence, and the returned per-item results are null on failure.
        /// </summary>
        [CanBeNull, ItemNotNull]
        public ItemResult[] Subscription_ModifyItems([NotNull] NetApiOpcDaSubscription subscription, int masks,
            [ItemNotNull, NotNull] Item[] items, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException() ?? InvalidSubscriptionException(subscription);
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? ServerStatusException;
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ExceptionNotDocumented
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            return subscription.Subscription.ModifyItems(masks, items);
                            // ReSharper restore AccessToModifiedClosure
                            // ReSharper restore ImplicitlyCapturedClosure
                            // ReSharper restore ExceptionNotDocumented
                        }
                        catch (Exception e)
                        {
                            exception = e;
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Changes the subscription state fields selected by masks and returns the state reported
        /// back by the subscription. A null reply from the subscription is turned into an engine
        /// exception, so a non-null exception always comes with a null result.
        /// </summary>
        [CanBeNull]
        public SubscriptionState Subscription_ModifyState([NotNull] NetApiOpcDaSubscription subscription, int masks,
            [NotNull] SubscriptionState state, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException() ?? InvalidSubscriptionException(subscription);
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? InvalidSubscriptionException(subscription) ?? ServerStatusException;
                    if (exception == null)
                    {
                        try
                        {
                            // ReSharper disable ImplicitlyCapturedClosure
                            // ReSharper disable AccessToModifiedClosure
                            SubscriptionState subscriptionState = subscription.Subscription.ModifyState(masks, state);
                            // ReSharper restore AccessToModifiedClosure
                            // ReSharper restore ImplicitlyCapturedClosure
                            if (subscriptionState != null)
                                return subscriptionState;
                            // The null-result case does not return inside the try; it drops
                            // through to the shared return of null below.
                            exception = new NetApiException(Resource1.NetApiOpcDaServer_ISubscription_ModifyStateReturnedNull_Text)
                                    .SetErrorId("BriviNex.{78FB8429}");
                        }
                        catch (Exception e)
                        {
                            exception = e;
                        }
                    }
                }
            }
            return null;
        }
    }
    // ReSharper restore RedundantCast
    // ReSharper restore RedundantNameQualifier
}
