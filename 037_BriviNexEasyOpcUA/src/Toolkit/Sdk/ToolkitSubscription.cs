/*
 * Extends the SDK subscription shim with diagnostics and publish-time screening on behalf of an
 * engine-level client subscription. Each override runs its base first, and the boolean ones stop
 * when the base rejects. Anomalies are counted in the owning session's counters and logged to the
 * engine event source only on their first occurrence. These are republishing of missing messages,
 * empty data change notifications, unknown client handles, and publish times more than 23 hours
 * from the current UTC time. Status changes are forwarded to the client subscription, and far-off
 * publish times can cause a message to be rejected, depending on the subscription's parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using Opc.Ua;
using Opc.Ua.Client;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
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
        /// Assignable only from inside the assembly. While it is null, diagnostics and forwarding
        /// are skipped, and PreprocessNotification accepts whatever the base accepts.
        /// </summary>
        [CanBeNull]
        public UAClientSubscriptionBase ClientSubscription
        {
            get;
            internal set;
        }

        /// <summary>
        /// Null whenever ClientSubscription is null, which is why every use below is guarded.
        /// </summary>
        [CanBeNull]
        protected UAClientSession ClientSession
        {
            get { return ClientSubscription?.ClientSession; }
        }

        protected override void BeforeRepublishMissing([NotNull] IEnumerable<uint> sequenceNumbersToRepublish)
        {
            // Materialized once because the sequence is enumerated several times: by the base,
            // then for Count, Min and Max.
            List<uint> sequenceNumbersToRepublish2 = sequenceNumbersToRepublish.ToList();

            base.BeforeRepublishMissing(sequenceNumbersToRepublish2);

            if (ClientSession == null)
                return; // should not happen

            int missingMessageCount = sequenceNumbersToRepublish2.Count;
            // Min and Max throw on an empty list, so at least one sequence number is expected
            // here. For example, 7, 8, 9 gives a count of 3, a missing number of 7 and an
            // available number of 9.
            uint missingSequenceNumber = sequenceNumbersToRepublish2.Min();
            uint availableSequenceNumber = sequenceNumbersToRepublish2.Max();
            // When ToolkitSession.IsPastSequenceNumber(available, missing) holds, the two values
            // are swapped before they are logged.
            if (ToolkitSession.IsPastSequenceNumber(availableSequenceNumber, missingSequenceNumber))
                ObjectUtilities.Swap(ref missingSequenceNumber, ref availableSequenceNumber);

            // When diagnosing, we want to see this only once.
            int counterValue = ClientSession.Counters.Increment("RepublishMissingMessages");
            // The counter belongs to the session, so the single log entry is shared by
            // subscriptions on the same session. The count keeps rising for later occurrences even
            // though nothing more is logged.
            if (counterValue <= 1)
            {
                string formattedEndpointDescriptor = ClientSession.EndpointDescriptor.ToString();
                UAEngineEventSource.Log.RepublishMissingMessages(formattedEndpointDescriptor, Id,
                     missingMessageCount, missingSequenceNumber, availableSequenceNumber);
            }
        }

        protected override bool CheckDataChangeNotification([NotNull] DataChangeNotification dataChangeNotification,
            int notificationDataIndex, [NotNull] NotificationMessage notificationMessage)
        {
            // Call the base
            if (!base.CheckDataChangeNotification(dataChangeNotification, notificationDataIndex, notificationMessage))
                return false;

            // Without a session the notification is still accepted; only the diagnostic is
            // skipped.
            if (ClientSession == null)
                return true; // should not happen

            // Some servers occasionally send a data change notification with a non-empty array of monitored items which is empty.
            // (For example .NET AXCTT based test server at port 51101 for 20000-30000 tags / 10 threads, observed once in more than 700 iterations.
            // For a Prosys server at port 53530 similar condition happened often.)
            // To the client, this means no changes; but it may still be better to know about a server sending bad data.
            MonitoredItemNotificationCollection monitoredItems = dataChangeNotification.MonitoredItems;
            // A null collection counts as empty, so both null and Count 0 take the logging path.
            int monitoredItemsCount = monitoredItems?.Count ?? 0;
            if (monitoredItemsCount == 0)
            {
                // When diagnosing, we want to see this only first time.
                var counterValue = ClientSession.Counters.Increment("DataChangeNotificationMonitoredItemsEmpty");
                if (counterValue <= 1)
                {
                    string formattedEndpointDescriptor = ClientSession.EndpointDescriptor.ToString();
                    uint sdkSubscriptionId = Id;
                    uint sequenceNumber = notificationMessage.SequenceNumber;
                    UAEngineEventSource.Log.DataChangeNotificationMonitoredItemsEmpty(formattedEndpointDescriptor, sdkSubscriptionId, notificationDataIndex, sequenceNumber);
                }
            }

            // Empty notifications are accepted rather than rejected; they are only counted and
            // logged.
            return true;
        }

        protected override void OnMonitoredItemNotificationClientHandleUnknown([NotNull] NotificationMessage message, [NotNull] DataChangeNotification notifications,
            [NotNull] MonitoredItemNotification notification)
        {
            base.OnMonitoredItemNotificationClientHandleUnknown(message, notifications, notification);

            if (ClientSession == null)
                return; // should not happen

            // When diagnosing, we want to see this only first time.
            var counterValue = ClientSession.Counters.Increment("MonitoredItemNotificationClientHandleUnknown");
            // Same log-once-per-session pattern. Apart from the base call, nothing else happens to
            // the notification with the unknown handle.
            if (counterValue <= 1)
            {
                string formattedEndpointDescriptor = ClientSession.EndpointDescriptor.ToString();
                uint sdkSubscriptionId = Id;
                uint monitoredItemClientHandle = notification.ClientHandle;
                uint sequenceNumber = message.SequenceNumber;
                UAEngineEventSource.Log.MonitoredItemNotificationClientHandleUnknown(formattedEndpointDescriptor, sdkSubscriptionId, monitoredItemClientHandle, sequenceNumber);
            }
        }

        protected override void OnStatusChangeNotification([NotNull] StatusChangeNotification statusChangeNotification)
        {
            base.OnStatusChangeNotification(statusChangeNotification);

            if (ClientSubscription == null)
                return;

            // Forwarded only after the base has processed it. Without a client subscription, the
            // status goes no further.
            ClientSubscription.SdkStatusChange(statusChangeNotification.Status);
        }

        protected override bool PreprocessNotification([NotNull] NotificationMessage message)
        {
            if (!base.PreprocessNotification(message))
                return false;

            // A missing session or client subscription skips both time checks and accepts the
            // message.
            if (ClientSession == null)
                return true;

            if (ClientSubscription == null)
                return true;

            DateTime publishTime = message.PublishTime;
            DateTime nowTime = DateTime.UtcNow;
            // The window is 23 h, which is 82,800,000 ms, on either side of the current UTC time.
            // For example, with now at 10:00 UTC, a publish time of 09:30 the next day is 23.5 h
            // ahead and is flagged.
            DateTime boundTime = nowTime.AddMilliseconds(23.0 * 60 * 60 * 1000); // 23 hours
            if (publishTime > boundTime)
            {
                int counterValue = ClientSession.Counters.Increment("PublishTimeAhead");
                if (counterValue <= 1)
                {
                    string urlString = ClientSession.EndpointDescriptor.UrlString;
                    uint id = Id;
                    uint sequenceNumber = message.SequenceNumber;
                    UAEngineEventSource.Log.PublishTimeAhead(urlString, id, sequenceNumber, publishTime, nowTime);
                }
                // Returning false rejects the message. Even an allowed message has already been
                // counted and possibly logged above.
                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeAhead)
                    return false;
            }

            DateTime boundTime2 = nowTime.AddMilliseconds(-23.0 * 60 * 60 * 1000); // 23 hours
            // Checked independently of the ahead check, with the same log-once and
            // reject-unless-allowed pattern. For example, with now at 10:00 UTC, a publish time of
            // 10:30 the previous day is 23.5 h old and is flagged.
            if (publishTime < boundTime2)
            {
                int counterValue2 = ClientSession.Counters.Increment("PublishTimeStale");
                if (counterValue2 <= 1)
                {
                    string urlString = ClientSession.EndpointDescriptor.UrlString;
                    uint id = Id;
                    uint sequenceNumber = message.SequenceNumber;
                    UAEngineEventSource.Log.PublishTimeStale(urlString, id, sequenceNumber, publishTime, nowTime);
                }
                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeStale)
                    return false;
            }

            return true;
        }
    }
}
