/*
 * Extends the SDK subscription shim so that SDK hooks link back to a client-side subscription and
 * its session. Each hook calls the base implementation first, then uses the session's named
 * counters to write an event only the first time a given condition occurs. Sequence-number
 * republishing, data change notifications with no monitored items, and unknown client handles are
 * only logged. Status changes are passed on to the client subscription. Notification messages with
 * publish times far from the local UTC clock can be discarded, depending on the subscription
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit
// Implementation_Session_Subscription
{
    internal class ToolkitSubscription : SubscriptionShim

    {
        public ToolkitSubscription()
        {
        }

        public ToolkitSubscription([NotNull] Subscription template)
            : base(Check.PassThroughNonNull(template, nameof(template)))
        {
        }

        public ToolkitSubscription([CanBeNull] Subscription template, bool copyEventHandlers)
            : base(template, copyEventHandlers)
        {
        }

        /// <summary>
        /// Link to the owning client subscription, set internally. While it is null, every override
        /// does only the base work and skips logging and filtering.
        /// </summary>
        [CanBeNull]
        public UAClientSubscriptionBase ClientSubscription { get; internal set; }

        [CanBeNull]
        protected UAClientSession ClientSession => ClientSubscription?.ClientSession;

        protected override void BeforeRepublishMissing([NotNull] IEnumerable<uint> sequenceNumbersToRepublish)
        {
            // Materialized once, so the same list can go to the base class and then be read again
            // for Count, Min and Max without enumerating the source a second time.
            var sequenceNumbersToRepublishList = sequenceNumbersToRepublish.ToList();

            base.BeforeRepublishMissing(sequenceNumbersToRepublishList);

            var clientSession = ClientSession;
            if (clientSession == null)
                return;

            // Event logging
            int count = sequenceNumbersToRepublishList.Count;
            uint first = sequenceNumbersToRepublishList.Min();
            uint last = sequenceNumbersToRepublishList.Max();
            // Min and Max are numeric, so they need not give the range in sequence order. When
            // ToolkitSession.IsPastSequenceNumber(last, first) holds, the pair is swapped before
            // logging.
            if (ToolkitSession.IsPastSequenceNumber(last, first))
                ObjectUtilities.Swap(ref first, ref last);
            // Counters belong to the session, so all subscriptions on that session share one
            // logging budget for this condition. Later occurrences still raise the count but are
            // not logged.
            if (clientSession.Counters.Increment("RepublishMissingMessages") <= 1) // Log first time only
            {
                string endpoint = clientSession.EndpointDescriptor.ToString();
                UAEngineEventSource.Log.RepublishMissingMessages(endpoint, Id, count, first, last);
            }
        }

        protected override bool CheckDataChangeNotification([NotNull] DataChangeNotification dataChangeNotification,
            int notificationDataIndex, [NotNull] NotificationMessage notificationMessage)
        {
            // A base rejection is returned as is. The checks below only log and never reject a
            // notification themselves.
            if (!base.CheckDataChangeNotification(dataChangeNotification, notificationDataIndex, notificationMessage))
                return false;

            /////////////////////////////////////////////////////////////////////////
            // custom checking begins here
            /////////////////////////////////////////////////////////////////////////

            if (ClientSession == null)
                return true;

            // A null MonitoredItems collection counts as empty. This if has no braces, so it
            // governs only the nested counter check below. The notification is accepted either
            // way.
            if ((dataChangeNotification.MonitoredItems?.Count ?? 0) == 0)

                // Event logging
                if (ClientSession.Counters.Increment("DataChangeNotificationMonitoredItemsEmpty") <= 1)
                    // Log first time only
                {
                    string endpoint = ClientSession.EndpointDescriptor.ToString();
                    uint subscriptionId = Id;
                    uint sequenceNumber = notificationMessage.SequenceNumber;
                    UAEngineEventSource.Log.DataChangeNotificationMonitoredItemsEmpty(endpoint, subscriptionId,
                        notificationDataIndex, sequenceNumber);
                }

            return true;
        }

        protected override void OnMonitoredItemNotificationClientHandleUnknown([NotNull] NotificationMessage message,
            [NotNull] DataChangeNotification notifications, [NotNull] MonitoredItemNotification notification)
        {
            // The base handling runs before logging, so the event is written even after the base
            // has finished with the unknown handle.
            base.OnMonitoredItemNotificationClientHandleUnknown(message, notifications, notification);

            var clientSession = ClientSession;
            if (clientSession == null)
                return;

            // Event logging
            if (clientSession.Counters.Increment("MonitoredItemNotificationClientHandleUnknown") <= 1) // Log first time only
            {
                string endpoint = clientSession.EndpointDescriptor.ToString();
                uint subscriptionId = Id;
                uint clientHandle = notification.ClientHandle;
                uint sequenceNumber = message.SequenceNumber;
                UAEngineEventSource.Log.MonitoredItemNotificationClientHandleUnknown(endpoint, subscriptionId,
                    clientHandle, sequenceNumber);
            }
        }

        protected override void OnStatusChangeNotification([NotNull] StatusChangeNotification statusChangeNotification)
        {
            base.OnStatusChangeNotification(statusChangeNotification);

            UAClientSubscriptionBase clientSubscription = ClientSubscription;
            if (clientSubscription == null)
                return;

            // Only the status code is passed on. The rest of the notification stays with the SDK.
            clientSubscription.SdkStatusChange(statusChangeNotification.Status);
        }

        protected override bool PreprocessNotification([NotNull] NotificationMessage message)
        {
            // If the base rejects the message, it is dropped without the time checks.
            if (!base.PreprocessNotification(message))
                return false;

            var clientSession = ClientSession;
            if (clientSession == null)
                return true;

            // Both links are needed below. Without them the message is accepted unchecked.
            if (ClientSubscription == null)
                return true;

            DateTime now = DateTime.UtcNow;
            DateTime publishTime = message.PublishTime;

            // Upper bound on the time (23 hours ahead)
            DateTime time1 = now.AddMilliseconds(+82800000d);
            // 82,800,000 ms is 23 hours. For example, with now at 12:00 UTC, any publish time
            // after 11:00 UTC on the next day counts as ahead.
            if (publishTime > time1)
            {
                // Event logging
                if (clientSession.Counters.Increment("PublishTimeAhead") <= 1) // Log first time only
                    UAEngineEventSource.Log.PublishTimeAhead(clientSession.EndpointDescriptor.UrlString, Id,
                        message.SequenceNumber, publishTime, now);

                // When time ahead is allowed, the message has only been logged and still goes on
                // to the stale check below.
                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeAhead)
                    // Discard the notification message
                    return false;
            }

            // Lower bound on the time (23 hours behind)
            DateTime time2 = now.AddMilliseconds(-82800000d);
            // This mirrors the upper bound. With now at 12:00 UTC, a publish time before 13:00 UTC
            // on the previous day counts as stale.
            if (publishTime < time2)
            {
                // Event logging
                if (clientSession.Counters.Increment("PublishTimeStale") <= 1) // Log first time only
                    UAEngineEventSource.Log.PublishTimeStale(clientSession.EndpointDescriptor.UrlString, Id,
                        message.SequenceNumber, publishTime, now);

                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeStale)
                    // Discard the notification message
                    return false;
            }

            // The message is accepted when it is within both bounds, or when each exceeded bound
            // is allowed by the subscription parameters.
            return true;
        }
    }

    // Implementation_Session_Subscription
}
