/*
 * Adds client-side diagnostics to an SDK subscription by overriding its notification hooks: the
 * republish announcement, data-change checks, unknown client handles, status changes and
 * publish-time preprocessing. Each hook runs the base implementation first and does the toolkit
 * work only when the ClientSubscription back-reference (and, through it, ClientSession) is set.
 * Anomalies bump a named counter on the client session, and an event is logged only while that
 * counter is at most 1, so repeated occurrences are counted without flooding the log. Publish-time
 * checks can also reject a message, depending on the client subscription's parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Implements a special class of SDK <see cref="Subscription"/> for the Toolkit,
    /// that has additional features.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class ToolkitSubscription : SubscriptionShim
    {
        /// <summary>
        /// Back-reference to the ClientSubscription object.
        /// </summary>
        [CanBeNull]
        public UAClientSubscriptionBase ClientSubscription { get; internal set; }

        /// <summary>
        /// Back-reference to the ClientSession object.
        /// </summary>
        [CanBeNull]
        protected UAClientSession ClientSession => ClientSubscription?.ClientSession;

        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="ToolkitSubscription"/> class.
        /// </summary>
        public ToolkitSubscription()
        {
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="ToolkitSubscription"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public ToolkitSubscription([NotNull] Subscription template) :
            base(template)
        {
            ContractUtils.RequiresNotNull(template, nameof(template));
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="ToolkitSubscription"/> class.
        /// </summary>
        public ToolkitSubscription([CanBeNull] Subscription template, bool copyEventHandlers) :
            base(template, copyEventHandlers)
        {
        }

        /// <summary>
        /// Called just before the republish sequence is started.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void BeforeRepublishMissing([NotNull] IEnumerable<uint> sequenceNumbersToRepublish)
        {
            NoContract.RequiresNotNull(sequenceNumbersToRepublish, nameof(sequenceNumbersToRepublish));

            // The sequence is materialized once because it is then enumerated four times (by the
            // base call, Count, Min and Max), and a lazy source could yield different items or be
            // costly to repeat.
            var sequenceNumbersToRepublishList = sequenceNumbersToRepublish.ToList();

            base.BeforeRepublishMissing(sequenceNumbersToRepublishList);

            // Without a client session there is no counter or endpoint to report to, so only the
            // base behaviour applies.
            if (ClientSession == null)
                return;

            var missingMessageCount = sequenceNumbersToRepublishList.Count;
            // Min and Max are plain numeric bounds; they do not yet account for sequence numbers
            // that wrapped past uint.MaxValue.
            var firstMissingSequenceNumber = sequenceNumbersToRepublishList.Min();
            var lastMissingSequenceNumber = sequenceNumbersToRepublishList.Max();

            // Unwrap to handle overflow.
            if (ToolkitSession.IsPastSequenceNumber(lastMissingSequenceNumber, firstMissingSequenceNumber))
            {
                // Example: missing numbers 4294967295, 0 and 1 give Min 0 and Max 4294967295;
                // IsPastSequenceNumber(4294967295, 0) is true because 0 is below 4294967295 −
                // int.MaxValue, so after the swap the range is reported as 4294967295 to 0. For
                // 10, 11, 12 the check is false and no swap happens.
                ObjectUtilities.Swap(ref firstMissingSequenceNumber, ref lastMissingSequenceNumber);
            }

            // Every republish request is counted, but only the first one is logged.
            var count = ClientSession.Counters.Increment("RepublishMissingMessages");
            if (count <= 1)
            {
                var urlString = ClientSession.EndpointDescriptor.ToString();
                UAEngineEventSource.Log.RepublishMissingMessages(urlString, Id, missingMessageCount,
                    firstMissingSequenceNumber, lastMissingSequenceNumber);
            }
        }

        /// <summary>
        /// Checks the data change notification.
        /// </summary>
        /// <returns><b>True</b> when the processing should continue, <b>false</b> when the data change notification should be ignored.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override bool CheckDataChangeNotification([NotNull] DataChangeNotification dataChangeNotification,
            int notificationDataIndex, [NotNull] NotificationMessage notificationMessage)
        {
            NoContract.RequiresNotNull(dataChangeNotification, nameof(dataChangeNotification));
            NoContract.RequiresNotNull(notificationMessage, nameof(notificationMessage));

            // A notification the base class already rejected is not checked further.
            if (!base.CheckDataChangeNotification(dataChangeNotification, notificationDataIndex, notificationMessage))
                return false;

            if (ClientSession == null)
                return true;

            // A null MonitoredItems collection is treated the same as an empty one.
            var monitoredItems =
                (dataChangeNotification.MonitoredItems == null) ? 0 : dataChangeNotification.MonitoredItems.Count;
            // An empty data change is only counted and logged, not rejected: the method still
            // returns true and processing continues.
            if (monitoredItems == 0)
            {
                var count = ClientSession.Counters.Increment("DataChangeNotificationMonitoredItemsEmpty");
                if (count <= 1)
                {
                    var urlString = ClientSession.EndpointDescriptor.ToString();
                    var subscriptionId = Id;
                    var sequenceNumber = notificationMessage.SequenceNumber;
                    UAEngineEventSource.Log.DataChangeNotificationMonitoredItemsEmpty(urlString, subscriptionId,
                        notificationDataIndex, sequenceNumber);
                }
            }

            return true;
        }

        /// <summary>
        /// Called when a MonitoredItem notification with unknown client handle is encountered.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void OnMonitoredItemNotificationClientHandleUnknown([NotNull] NotificationMessage message,
            [NotNull] DataChangeNotification notifications,
            [NotNull] MonitoredItemNotification notification)
        {
            NoContract.RequiresNotNull(message, nameof(message));
            NoContract.RequiresNotNull(notifications, nameof(notifications));
            NoContract.RequiresNotNull(notification, nameof(notification));

            // The base handler runs before the session check, so SDK behaviour is kept even when
            // no client session is attached.
            base.OnMonitoredItemNotificationClientHandleUnknown(message, notifications, notification);

            if (ClientSession == null)
                return;

            // Duplicate event
            var count = ClientSession.Counters.Increment("MonitoredItemNotificationClientHandleUnknown");
            // The counter is incremented for every unknown handle, but details are logged only for
            // the first, as the counter then exceeds 1.
            if (count <= 1)
            {
                var urlString = ClientSession.EndpointDescriptor.ToString();
                var subscriptionId = Id;
                uint clientHandle = notification.ClientHandle;
                uint sequenceNumber = message.SequenceNumber;
                UAEngineEventSource.Log.MonitoredItemNotificationClientHandleUnknown(urlString, subscriptionId,
                    clientHandle, sequenceNumber);
            }
        }

        /// <summary>
        /// Called when a subscription-related notification is encountered.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void OnStatusChangeNotification([NotNull] StatusChangeNotification statusChangeNotification)
        {
            PublicNoContract.RequiresNotNull(statusChangeNotification, nameof(statusChangeNotification));

            // Base handling comes first so that the SDK subscription state is updated before the
            // client subscription is told.
            base.OnStatusChangeNotification(statusChangeNotification);

            if (ClientSubscription == null)
                return;

            // Forwards only the status code to the client subscription; the rest of the
            // notification is not passed on.
            ClientSubscription.SdkStatusChange(statusChangeNotification.Status);
        }

        /// <summary>
        /// Preprocesses the notification.
        /// </summary>
        /// <returns><b>True</b> when the processing should continue, <b>false</b> when the notificaton message should be ignored.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override bool PreprocessNotification([NotNull] NotificationMessage message)
        {
            NoContract.RequiresNotNull(message, nameof(message));

            // Base preprocessing may veto the message, in which case the publish-time checks are
            // skipped.
            if (!base.PreprocessNotification(message))
                return false;

            if (ClientSession == null)
                return true;

            // Both back-references are needed: counters and the endpoint come from the session,
            // while the Allow flags come from the subscription parameters.
            if (ClientSubscription == null)
                return true;

            // A single snapshot of the current time is used for both thresholds and for the logged
            // values, so the two checks and the log entries agree.
            var currentUtcTime = DateTime.UtcNow;
            var publishTime = message.PublishTime;

            // 82,800,000 milliseconds is 23 hours, so a publish time more than 23 hours after the
            // local UTC clock counts as ahead.
            var publishTimeAheadThreshold = currentUtcTime.AddMilliseconds(82800000);
            if (publishTime > publishTimeAheadThreshold)
            {
                var count = ClientSession.Counters.Increment("PublishTimeAhead");
                if (count <= 1)
                {
                    var urlString = ClientSession.EndpointDescriptor.UrlString;
                    var subscriptionId = Id;
                    uint sequenceNumber = message.SequenceNumber;
                    UAEngineEventSource.Log.PublishTimeAhead(urlString, subscriptionId, sequenceNumber, publishTime,
                        currentUtcTime);
                }

                // The anomaly is counted and possibly logged before this decision, so it is
                // recorded even when the message is then accepted.
                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeAhead)
                    return false;
            }

            // The stale check mirrors the ahead check: a publish time more than 23 hours before
            // the local UTC clock counts as stale.
            var publishTimeStaleThreshold = currentUtcTime.AddMilliseconds(-82800000);
            if (publishTime < publishTimeStaleThreshold)
            {
                var count = ClientSession.Counters.Increment("PublishTimeStale");
                if (count <= 1)
                {
                    var urlString = ClientSession.EndpointDescriptor.UrlString;
                    var subscriptionId = Id;
                    uint sequenceNumber = message.SequenceNumber;
                    UAEngineEventSource.Log.PublishTimeStale(urlString, subscriptionId, sequenceNumber, publishTime,
                        currentUtcTime);
                }

                // Returning false here drops the message; when AllowPublishTimeStale is set, a
                // stale message is only recorded and still processed.
                if (!ClientSubscription.ClientSubscriptionParameters.AllowPublishTimeStale)
                    return false;
            }

            // Reached when neither check fired, or when each anomaly that fired is allowed by the
            // subscription parameters.
            return true;
        }
    }
}
