// The Alarms and Events part of the EasyOPC implementation on the OPC .NET API, like NetApiEasyToOpcNetApiDa for
// Data Access (used by NetApiEasyAEClient and NetApiAeSubscriptions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ae;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// Implementation of the EasyOPC .NET API on top of the OPC .NET API.
    /// This particular class contains the Alarms and Events-related parts.
    /// </summary>
    internal class NetApiEasyToOpcNetApiAe :
        NetApiEasyToOpcNetApiWithSubscriptions<NetApiOpcAeServer, NetApiAeSubscriptions, EasyAENotificationEventArgs, EasyAENotificationEventHandler>
    {
        /// <summary>
        /// Sets the URL schemes of the base class: the technology-neutral "dcom" scheme means "opcae" here.
        /// </summary>
        static NetApiEasyToOpcNetApiAe()
        {
            Schemes = new[] { "dcom", "opcae" };
            PatchSchemes = new[] { "opcae", "opcae" };
        }

        public NetApiEasyToOpcNetApiAe([NotNull] NetApiEasyAEClient netApiEasyAEClient,
            [NotNull] NetApiSubscriptionHandleManager<NetApiAeSubscriptions> subscriptionHandleManager)
            : base(Check.PassThroughNonNull(netApiEasyAEClient, nameof(netApiEasyAEClient)),
                Check.PassThroughNonNull(subscriptionHandleManager, nameof(subscriptionHandleManager)))
        {
        }

        #region Address space and queries

        [NotNull, ItemNotNull]
        public ServerElementCollection BrowseComServers([NotNull] string location)
        {
            // Browsing Windows COM servers is only possible on Windows OS, just return empty collection on other platforms.
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
                return new ServerElementCollection();

            ServerElementCollection result = BrowseComServers(location, new[] { Opc.Specification.COM_AE_10 },
                NetApiEasyClient.EasyClientConnectDataParameters, out Exception exception);
            NetApiEasyClient.TryCheckException(exception, true);
            return result;
        }

        [NotNull, ItemNotNull]
        public AENodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] AEBrowseParameters browseParameters)
        {
            var result = new AENodeElementCollection();
            return OnServer(serverDescriptor, NetApiEasyAEClient.TryCheckNodeDescriptor(parentNodeDescriptor, true), server =>
            {
                string areaId = parentNodeDescriptor.QualifiedName ?? "";
                string filter = browseParameters.VendorFilter;
                foreach (BrowseType browseType in new[] { BrowseType.Area, BrowseType.Source })
                {
                    if ((browseParameters.BrowseFilter & (browseType == BrowseType.Area ? AEBrowseFilter.Areas : AEBrowseFilter.Sources)) == 0)
                        continue;
                    BrowseElement[] elements = server.Browse(areaId, browseType, filter, out Exception exception);
                    if (exception != null)
                        return (result, exception);
                    foreach (BrowseElement element in elements ?? Array.Empty<BrowseElement>())
                    {
                        if (element == null)
                            continue;
                        BrowsePath browsePath = parentNodeDescriptor.BrowsePath == null
                            ? null
                            : new BrowsePath(parentNodeDescriptor.BrowsePath, element.Name);
                        result.Add(new AENodeElement(element.Name, browsePath, element.QualifiedName,
                            browseType == BrowseType.Area, browseType == BrowseType.Source, element.HasChildren));
                    }
                }
                return (result, null);
            }, result);
        }

        [NotNull, ItemNotNull]
        public AECategoryElementCollection QueryEventCategories([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AEEventType eventTypes)
        {
            var result = new AECategoryElementCollection();
            return OnServer(serverDescriptor, null, server =>
            {
                Category[] categories = server.QueryEventCategories((int)eventTypes.InternalValue, out Exception exception);
                if (exception != null)
                    return (result, exception);
                foreach (Category category in categories ?? Array.Empty<Category>())
                {
                    var conditionElements = new AEConditionElementCollection();
                    string[] conditionNames = server.QueryConditionNames(category.ID, out exception);
                    if (exception != null)
                        return (result, exception);
                    foreach (string conditionName in conditionNames ?? Array.Empty<string>())
                    {
                        string[] subconditionNames = server.QuerySubConditionNames(conditionName, out exception);
                        if (exception != null)
                            return (result, exception);
                        conditionElements.Add(new AEConditionElement(conditionName, subconditionNames ?? Array.Empty<string>()));
                    }

                    var attributeElements = new AEAttributeElementCollection();
                    Opc.Ae.Attribute[] attributes = server.QueryEventAttributes(category.ID, out exception);
                    if (exception != null)
                        return (result, exception);
                    foreach (Opc.Ae.Attribute attribute in attributes ?? Array.Empty<Opc.Ae.Attribute>())
                        attributeElements.Add(new AEAttributeElement(ToAECategoryId(attribute.ID), ToVarType(attribute.DataType),
                            attribute.Name ?? ""));

                    result.Add(new AECategoryElement(ToAECategoryId(category.ID), category.Name ?? "", conditionElements,
                        attributeElements));
                }
                return (result, null);
            }, result);
        }

        [NotNull, ItemNotNull]
        public AEConditionElementCollection QuerySourceConditions([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceNodeDescriptor)
        {
            var result = new AEConditionElementCollection();
            return OnServer(serverDescriptor, NetApiEasyAEClient.TryCheckNodeDescriptor(sourceNodeDescriptor, false), server =>
            {
                string[] conditionNames = server.QueryConditionNames(sourceNodeDescriptor.QualifiedName, out Exception exception);
                if (exception != null)
                    return (result, exception);
                foreach (string conditionName in conditionNames ?? Array.Empty<string>())
                {
                    string[] subconditionNames = server.QuerySubConditionNames(conditionName, out exception);
                    if (exception != null)
                        return (result, exception);
                    result.Add(new AEConditionElement(conditionName, subconditionNames ?? Array.Empty<string>()));
                }
                return (result, null);
            }, result);
        }

        [CanBeNull]
        public AEConditionState GetConditionState([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, [NotNull] long[] attributes)
        {
            return OnServer<AEConditionState>(serverDescriptor, NetApiEasyAEClient.TryCheckNodeDescriptor(sourceDescriptor, false), server =>
            {
                Condition condition = server.GetConditionState(sourceDescriptor.QualifiedName, conditionName,
                    ToIntArray(attributes), out Exception exception);
                if (exception != null)
                    return (null, exception);
                if (condition == null)
                    return (null, new NetApiException("The OPC .NET API has returned a null condition state.")
                        .SetErrorId("BriviNex.{47B1D2E0}"));
                return (ToAEConditionState(condition, attributes), null);
            }, null);
        }

        public void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            OnServer(serverDescriptor, NetApiEasyAEClient.TryCheckNodeDescriptor(sourceDescriptor, false), server =>
            {
                var acknowledgement = new EventAcknowledgement
                {
                    SourceName = sourceDescriptor.QualifiedName,
                    ConditionName = conditionName,
                    ActiveTime = activeTime,
                    Cookie = ToInt(cookie)
                };
                Opc.ResultID[] results = server.AcknowledgeCondition(acknowledgerId, comment, new[] { acknowledgement },
                    out Exception exception);
                if (exception == null && results != null && results.Length > 0 && results[0].Failed())
                    exception = new NetApiResultException(string.Format(CultureInfo.InvariantCulture,
                        "The OPC-A&E server has refused to acknowledge condition \"{0}\" of source \"{1}\": {2}.",
                        conditionName, sourceDescriptor.QualifiedName, results[0]), results[0], null).SetErrorId("BriviNex.{B82E5A14}");
                return (true, exception);
            }, false);
        }

        #endregion

        #region Subscriptions

        public void SubscribeEventsFromOneServer([NotNull] KeyValuePair<int, EasyAEEventsSubscriptionArguments>[] handleArgumentsArray,
            [NotNull] ServerDescriptor serverDescriptor, Guid subscriptionSetId)
        {
            if (Disposing || Disposed)
                return;
            // Do not proceed if the requested subscription set is no longer active.
            if (ActiveSubscriptionSetId != subscriptionSetId)
                return;

            ServerDescriptor actualServerDescriptor = new ServerDescriptor(serverDescriptor);
            Exception permanentException = NetApiEasyClient.TryCheckException(
                NetApiEasyClient.TryCheckServerDescriptor(actualServerDescriptor), false);

            // Retry up to three times if the subscription gets canceled while the events subscriptions are being added.
            NetApiAeSubscriptions subscriptions;
            int tryCounter = 3;
            bool subscriptionCanceled;
            do
            {
                tryCounter--;
                lock (Subscriptions)
                {
                    if (Disposing || Disposed)
                        return;
                    // With an error at the server level, the subscriptions end up in the set of the Null server
                    // descriptor, and each of them gets the error.
                    if (permanentException != null)
                        actualServerDescriptor = ServerDescriptor.Null;
                    if (!Subscriptions.TryGetValue(actualServerDescriptor, out subscriptions))
                    {
                        subscriptions = new NetApiAeSubscriptions(subscriptionSetId, actualServerDescriptor, NetApiEasyClient,
                            SubscriptionHandleManager, OpcServerCache, OnSubscriptionCanceled);
                        Subscriptions.Add(actualServerDescriptor, subscriptions);
                    }
                }

                subscriptions.AddObjects(ToOpcEventsSubscriptionArguments(handleArgumentsArray, actualServerDescriptor, permanentException),
                    out subscriptionCanceled);
                if (subscriptionCanceled)
                    OnSubscriptionCanceled(subscriptions);
            } while (subscriptionCanceled && ActiveSubscriptionSetId == subscriptionSetId && tryCounter > 0);

            // If the subscription set became inactive while we were running, perform an unsubscribe operation.
            if (ActiveSubscriptionSetId != subscriptionSetId)
                UnsubscribeAllEvents(subscriptions.SubscriptionId);
        }

        public void ChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active,
            [NotNull] NetApiAeSubscriptions subscription)
        {
            if (!IsInActiveSet(subscription))
            {
                UnsubscribeAllObjects(subscription);
                return;
            }
            EasyAEEventsSubscriptionArguments arguments = subscription.GetObjectSubscriptionArguments(handle);
            if (arguments == null)
                return;
            arguments.SubscriptionParameters.NotificationRate = notificationRate;
            arguments.SubscriptionParameters.Filter = new AESubscriptionFilter(filter);
            arguments.SubscriptionParameters.Active = active;
            subscription.ModifyItems(new[] { new NetApiAeEventsSubscriptionArguments(arguments, handle) });
        }

        public void RefreshEventSubscription(int handle, [NotNull] NetApiAeSubscriptions subscription)
        {
            if (!IsInActiveSet(subscription))
            {
                UnsubscribeAllObjects(subscription);
                return;
            }
            subscription.RefreshEvents(new[] { handle });
        }

        public void UnsubscribeEvents(int handle, [NotNull] NetApiAeSubscriptions subscription)
        {
            if (!IsInActiveSet(subscription))
            {
                UnsubscribeAllObjects(subscription);
                return;
            }
            subscription.RemoveObjects(new[] { handle });
        }

        /// <summary>
        /// Returns the events subscription arguments as known to the subscription, or null if the subscription is not
        /// in the active set.
        /// </summary>
        [CanBeNull]
        public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle, [NotNull] NetApiAeSubscriptions subscription)
        {
            return IsInActiveSet(subscription) ? subscription.GetObjectSubscriptionArguments(handle) : null;
        }

        public void UnsubscribeAllEvents(Guid subscriptionId)
        {
            if (Disposing || Disposed)
                return;
            lock (Subscriptions)
            {
                if (Disposing || Disposed)
                    return;
                NetApiAeSubscriptions subscriptions = Subscriptions.Values.FirstOrDefault(subscription =>
                    subscription != null && subscription.SubscriptionId == subscriptionId);
                if (subscriptions == null)
                    return;
                UnsubscribeAllObjects(subscriptions);
            }
        }

        #endregion

        #region Value conversion

        /// <summary>
        /// Converts an easy subscription filter to the filters of the OPC .NET API. An area or source given without a
        /// qualified name cannot be converted; the error then comes back in <paramref name="parameterException"/>.
        /// </summary>
        [CanBeNull]
        public static SubscriptionFilters ToAeSubscriptionFilters([NotNull] AESubscriptionFilter filter,
            [CanBeNull] out Exception parameterException)
        {
            parameterException = null;
            AENodeDescriptor[] nodes = filter.Areas.Concat(filter.Sources).ToArray();
            if (nodes.Any(node => string.IsNullOrEmpty(node.QualifiedName)))
            {
                parameterException = new NotSupportedException(
                    "The OPC .NET API client can only filter by areas and sources given by their qualified names.")
                    .SetErrorId("BriviNex.{9E61F4A3}");
                return null;
            }
            return new SubscriptionFilters
            {
                EventTypes = (int)filter.EventTypes.InternalValue,
                Categories = filter.Categories.Select(ToInt).ToList(),
                LowSeverity = filter.LowSeverity,
                HighSeverity = filter.HighSeverity,
                Areas = filter.Areas.Select(area => area.QualifiedName).ToList(),
                Sources = filter.Sources.Select(source => source.QualifiedName).ToList()
            };
        }

        [NotNull]
        public static AEEventType ToAEEventType(EventType eventType)
        {
            return new AEEventType((AEEventTypes)(int)eventType);
        }

        public static long ToAECategoryId(int eventCategory)
        {
            return ToLong(eventCategory);
        }

        /// <summary>
        /// The attribute values of a notification come in the order of the attributes selected for its category.
        /// </summary>
        [NotNull]
        public static AEAttributeValueDictionary ToAEAttributeValueDictionary(int eventCategory,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory, [CanBeNull] object[] attributes)
        {
            var result = new AEAttributeValueDictionary();
            if (attributes == null || !returnedAttributesByCategory.TryGetValue(ToAECategoryId(eventCategory), out long[] attributeIds))
                return result;
            int count = Math.Min(attributeIds.Length, attributes.Length);
            for (int i = 0; i < count; i++)
                result[attributeIds[i]] = attributes[i];
            return result;
        }

        [NotNull]
        public static NetApiOpcServerStatus ToNetApiOpcServerStatus([NotNull] ServerStatus serverStatus)
        {
            NetApiOpcServerState state;
            switch (serverStatus.ServerState)
            {
                case ServerState.CommFault:
                    state = NetApiOpcServerState.CommFault;
                    break;
                case ServerState.Failed:
                    state = NetApiOpcServerState.Failed;
                    break;
                case ServerState.NoConfig:
                    state = NetApiOpcServerState.NoConfig;
                    break;
                case ServerState.Running:
                    state = NetApiOpcServerState.Running;
                    break;
                case ServerState.Suspended:
                    state = NetApiOpcServerState.Suspended;
                    break;
                case ServerState.Test:
                    state = NetApiOpcServerState.Test;
                    break;
                case ServerState.Unknown:
                    state = NetApiOpcServerState.Unknown;
                    break;
                default:
                    state = NetApiOpcServerState.UnexpectedValue;
                    break;
            }
            return new NetApiOpcServerStatus(state, serverStatus.StatusInfo);
        }

        [NotNull]
        private static AEConditionState ToAEConditionState([NotNull] Condition condition, [NotNull] long[] attributes)
        {
            var subconditionElements = new AESubconditionElementCollection();
            foreach (SubCondition subCondition in condition.SubConditions ?? Array.Empty<SubCondition>())
                subconditionElements.Add(ToAESubconditionElement(subCondition));

            var attributeValues = new AEAttributeValueDictionary();
            AttributeValue[] values = condition.Attributes ?? Array.Empty<AttributeValue>();
            for (int i = 0; i < Math.Min(attributes.Length, values.Length); i++)
                attributeValues[attributes[i]] = values[i]?.Value;

            return new AEConditionState(subconditionElements, attributeValues,
                condition.ActiveSubCondition == null ? null : ToAESubconditionElement(condition.ActiveSubCondition),
                (condition.State & (int)ConditionState.Enabled) != 0,
                (condition.State & (int)ConditionState.Active) != 0,
                (condition.State & (int)ConditionState.Acknowledged) != 0,
                NetApiEasyToOpcNetApiDa.ToDAQuality(condition.Quality),
                ToUniversalTimeAndFixLimit1601(condition.CondLastActive),
                ToUniversalTimeAndFixLimit1601(condition.SubCondLastActive),
                ToUniversalTimeAndFixLimit1601(condition.CondLastInactive),
                ToUniversalTimeAndFixLimit1601(condition.LastAckTime),
                condition.AcknowledgerID ?? "", condition.Comment ?? "");
        }

        [NotNull]
        private static AESubconditionElement ToAESubconditionElement([NotNull] SubCondition subCondition)
        {
            return new AESubconditionElement(subCondition.Name ?? "", subCondition.Definition ?? "", subCondition.Severity,
                subCondition.Description ?? "");
        }

        [NotNull]
        private static VarType ToVarType([CanBeNull] Type dataType)
        {
            return dataType != null && VarTypeUtilities.FindVarType(dataType, out var varType) ? varType : VarTypes.Empty;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Runs an operation on the server of the given descriptor, connecting to it first. Errors of the operation
        /// are thrown as OpcException (through TryCheckException); <paramref name="defaultResult"/> is returned when
        /// there is nothing better.
        /// </summary>
        private TResult OnServer<TResult>([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] Exception argumentException,
            [NotNull] Func<NetApiOpcAeServer, (TResult Result, Exception Exception)> operation, TResult defaultResult)
        {
            TResult result = defaultResult;
            Exception exception;
            try
            {
                exception = NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor) ?? argumentException;
                if (exception == null)
                {
                    using (NetApiOpcServerLink<NetApiOpcAeServer> link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
                    {
                        link.Server.Connect(out exception);
                        if (exception == null)
                            (result, exception) = operation(link.Server);
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            NetApiEasyClient.TryCheckException(exception, true);
            return result;
        }

        [NotNull, ItemNotNull]
        private NetApiAeEventsSubscriptionArguments[] ToOpcEventsSubscriptionArguments(
            [NotNull] KeyValuePair<int, EasyAEEventsSubscriptionArguments>[] argumentsArray,
            [NotNull] ServerDescriptor expectedServerDescriptor, [CanBeNull] Exception permanentException)
        {
            var opcArguments = new NetApiAeEventsSubscriptionArguments[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                var arguments = new NetApiAeEventsSubscriptionArguments(argumentsArray[i].Value, argumentsArray[i].Key);
                opcArguments[i] = arguments;

                Exception exception = permanentException;
                if (exception == null && !expectedServerDescriptor.Equals(arguments.Arguments.ServerDescriptor))
                    exception = new InvalidOperationException("The events subscription is not for the expected server.")
                        .SetErrorId("BriviNex.{3D0F7C55}");
                if (exception != null)
                {
                    arguments.Exception = exception;
                    arguments.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                }
            }
            return opcArguments;
        }

        #endregion
    }
}
