// The OPC-A&E server of the OPC .NET API client, like NetApiOpcDaServer for OPC-DA (used by NetApiAeSubscriptions and
// NetApiEasyToOpcNetApiAe).
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using Opc.Ae;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// Wraps an OPC .NET API Alarms and Events server and gives every operation a no-throw form: failures come back
    /// through the out exception, and the return value is then null or default.
    /// </summary>
    internal class NetApiOpcAeServer : NetApiOpcServer<NetApiOpcAeServer, Opc.Ae.Server>
    {
        public NetApiOpcAeServer([CanBeNull] System.Net.WebProxy proxy, [NotNull] NetApiOpcServerKey serverKey,
            [NotNull] Action<INetApiOpcServerForLink<NetApiOpcAeServer>, bool> destroyOpcServer,
            [NotNull] EasyClientConnectDataParameters easyClientConnectDataParameters)
            : base(proxy, Check.PassThroughNonNull(serverKey, nameof(serverKey)),
                Check.PassThroughNonNull(destroyOpcServer, nameof(destroyOpcServer)),
                Check.PassThroughNonNull(easyClientConnectDataParameters, nameof(easyClientConnectDataParameters)))
        {
        }

        protected override void AfterConnectToServer(Opc.Server server)
        {
        }

        /// <summary>
        /// Only the opcae scheme is accepted (OPC-A&amp;E has no XML flavour); any other scheme throws
        /// NotSupportedException.
        /// </summary>
        protected override Opc.Ae.Server CreateServerForURL(Opc.URL url, out OpcTechnologies technology)
        {
            if (!UriUtilities.SchemesEqual(url.Scheme, "opcae"))
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                    "URL scheme \"{0}\" is not supported for OPC Alarms and Events (URL: {1}).", url.Scheme, url))
                    .SetErrorId("BriviNex.{5C0E8B27}");

            technology = OpcTechnologies.Com;
            Opc.Ae.Server serverObj = null;
            OpcCom.Factory factory = null;
            try
            {
                factory = new OpcCom.Factory();
                serverObj = new Opc.Ae.Server(factory, url);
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

        protected override int GetServerStatusCheckPeriod(bool connectDisabled, NetApiOpcServerStatus serverStatus,
            bool wasFailed)
        {
            var clientParameters = NetApiEasyAEClient.SharedParameters.ClientParameters;
            if (connectDisabled)
            {
                if (serverStatus.ServerState != NetApiOpcServerState.Shutdown)
                    return !wasFailed ? clientParameters.ClientReconnectDelay : clientParameters.ServerFailedReconnectDelay;
                return clientParameters.ServerShutdownReconnectDelay;
            }
            return clientParameters.ServerStatusCheckPeriod;
        }

        protected override NetApiOpcServerStatus GetStatusInternal(Opc.Ae.Server server)
        {
            // A status check period of -1 turns status polling off; the server is then taken as running.
            if (NetApiEasyAEClient.SharedParameters.ClientParameters.ServerStatusCheckPeriod == -1)
                return new NetApiOpcServerStatus(NetApiOpcServerState.Running, null);
            return NetApiEasyToOpcNetApiAe.ToNetApiOpcServerStatus(server.GetStatus());
        }

        protected override NetApiOpcAeServer GetThis()
        {
            return this;
        }

        protected override bool HasSubscriptions(Opc.Ae.Server server)
        {
            return server != null && server.Subscriptions != null && server.Subscriptions.Count > 0;
        }

        #region Server operations

        [CanBeNull, ItemNotNull]
        public BrowseElement[] Browse([CanBeNull] string areaId, BrowseType browseType, [CanBeNull] string browseFilter,
            [CanBeNull] out Exception exception)
        {
            return Call(server => server.Browse(areaId, browseType, browseFilter), out exception);
        }

        [CanBeNull, ItemNotNull]
        public Category[] QueryEventCategories(int eventType, [CanBeNull] out Exception exception)
        {
            return Call(server => server.QueryEventCategories(eventType), out exception);
        }

        [CanBeNull, ItemNotNull]
        public string[] QueryConditionNames(int eventCategory, [CanBeNull] out Exception exception)
        {
            return Call(server => server.QueryConditionNames(eventCategory), out exception);
        }

        [CanBeNull, ItemNotNull]
        public string[] QueryConditionNames([NotNull] string sourceName, [CanBeNull] out Exception exception)
        {
            return Call(server => server.QueryConditionNames(sourceName), out exception);
        }

        [CanBeNull, ItemNotNull]
        public string[] QuerySubConditionNames([NotNull] string conditionName, [CanBeNull] out Exception exception)
        {
            return Call(server => server.QuerySubConditionNames(conditionName), out exception);
        }

        [CanBeNull, ItemNotNull]
        public Opc.Ae.Attribute[] QueryEventAttributes(int eventCategory, [CanBeNull] out Exception exception)
        {
            return Call(server => server.QueryEventAttributes(eventCategory), out exception);
        }

        [CanBeNull]
        public Condition GetConditionState([NotNull] string sourceName, [NotNull] string conditionName,
            [NotNull] int[] attributeIds, [CanBeNull] out Exception exception)
        {
            return Call(server => server.GetConditionState(sourceName, conditionName, attributeIds), out exception);
        }

        [CanBeNull, ItemNotNull]
        public Opc.ResultID[] AcknowledgeCondition([NotNull] string acknowledgerId, [NotNull] string comment,
            [NotNull, ItemNotNull] EventAcknowledgement[] conditions, [CanBeNull] out Exception exception)
        {
            return Call(server => server.AcknowledgeCondition(acknowledgerId, comment, conditions), out exception);
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Creates a subscription with the given state, filters and returned attributes, and attaches the handler to
        /// it. If a later step fails, the subscription is canceled again and null is returned.
        /// </summary>
        [CanBeNull]
        public ISubscription CreateSubscription([NotNull] SubscriptionState state, [NotNull] SubscriptionFilters filters,
            [NotNull] Dictionary<int, int[]> returnedAttributesByCategory, [NotNull] EventChangedEventHandler eventChangedEventHandler,
            [CanBeNull] out Exception exception)
        {
            return Call(server =>
            {
                ISubscription subscription = server.CreateSubscription(state);
                if (subscription == null)
                    throw new NetApiException("The OPC .NET API has returned a null subscription object.")
                        .SetErrorId("BriviNex.{0B7D6E41}");
                try
                {
                    subscription.SetFilters(filters);
                    foreach (KeyValuePair<int, int[]> pair in returnedAttributesByCategory)
                        subscription.SelectReturnedAttributes(pair.Key, pair.Value);
                    subscription.EventChanged += eventChangedEventHandler;
                }
                catch (Exception)
                {
                    try
                    {
                        server.CancelSubscription(subscription);
                    }
                    catch
                    {
                        // The first error is the one reported.
                    }
                    throw;
                }
                return subscription;
            }, out exception);
        }

        public void CancelSubscription([NotNull] ISubscription subscription,
            [NotNull] EventChangedEventHandler eventChangedEventHandler, [CanBeNull] out Exception exception)
        {
            Call(server =>
            {
                try
                {
                    subscription.EventChanged -= eventChangedEventHandler;
                }
                catch (Exception)
                {
                    // no action
                }
                server.CancelSubscription(subscription);
                return true;
            }, out exception);
        }

        [CanBeNull]
        public SubscriptionState Subscription_ModifyState([NotNull] NetApiOpcAeSubscription subscription, int masks,
            [NotNull] SubscriptionState state, [CanBeNull] out Exception exception)
        {
            return SubscriptionCall(subscription, s =>
            {
                SubscriptionState subscriptionState = s.ModifyState(masks, state);
                if (subscriptionState == null)
                    throw new NetApiException("ISubscription.ModifyState in the OPC .NET API has returned null.")
                        .SetErrorId("BriviNex.{6A2F03D8}");
                return subscriptionState;
            }, out exception);
        }

        public void Subscription_SetFilters([NotNull] NetApiOpcAeSubscription subscription,
            [NotNull] SubscriptionFilters filters, [CanBeNull] out Exception exception)
        {
            SubscriptionCall(subscription, s =>
            {
                s.SetFilters(filters);
                return true;
            }, out exception);
        }

        public void Subscription_Refresh([NotNull] NetApiOpcAeSubscription subscription, [CanBeNull] out Exception exception)
        {
            SubscriptionCall(subscription, s =>
            {
                s.Refresh();
                return true;
            }, out exception);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Runs a server operation under the server lock. The disposed check runs before taking the lock and again
        /// inside it; a bad server status or a failed connection is reported without calling the operation.
        /// </summary>
        private TResult Call<TResult>([NotNull] Func<Opc.Ae.Server, TResult> operation, [CanBeNull] out Exception exception)
        {
            exception = GetDisposedException();
            if (exception == null)
            {
                lock (ServerLock)
                {
                    exception = GetDisposedException() ?? ServerStatusException;
                    Opc.Ae.Server serverObj = (exception != null) ? null : GetServer(out exception);
                    if (exception == null)
                    {
                        try
                        {
                            return operation(serverObj);
                        }
                        catch (Exception e)
                        {
                            exception = e;
                        }
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// Runs an operation on a subscription under the server lock; a subscription that is no longer valid is
        /// reported as ObjectDisposedException.
        /// </summary>
        private TResult SubscriptionCall<TResult>([NotNull] NetApiOpcAeSubscription subscription,
            [NotNull] Func<ISubscription, TResult> operation, [CanBeNull] out Exception exception)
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
                            return operation(subscription.Subscription);
                        }
                        catch (Exception e)
                        {
                            exception = e;
                        }
                    }
                }
            }
            return default;
        }

        [CanBeNull]
        private static Exception InvalidSubscriptionException([NotNull] NetApiOpcAeSubscription subscription)
        {
            return subscription.IsValid
                ? null
                : new ObjectDisposedException(subscription.GetType().FullName).SetErrorId("BriviNex.{E3C14A72}");
        }

        #endregion
    }
}
