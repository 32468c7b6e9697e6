/*
 * Wraps a UA client so that each forwarded operation and each relayed notification runs inside a
 * profiling activity from one shared ActivitySource. Every override starts an activity, may tag it
 * with a request count, timeout or query type, then calls the base forwarding implementation. The
 * using declaration disposes the activity when the method returns, so the recorded span covers the
 * base call. When nothing listens to the source, StartActivity returns null, and the
 * null-conditional calls skip all tagging, including evaluation of the tag values.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;


#pragma warning disable SA1313 // Parameters should begin with lower-case letter
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Telemetry
{
    internal class TelemeteringEasyUAClient : ForwardingEasyUAClient
    {
        /// <summary>
        /// Name under which the source is created and by which listeners select it.
        /// </summary>
        private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.UA.IEasyUAClient.Profiling";

        /// <summary>
        /// Created once for the type and shared by all instances, so every wrapper reports into the
        /// same source.
        /// </summary>
        [ActivitySource(ProfilingActivitySourceName, ServiceNamespace = "BriviNex.EasyOpc.UA",
            ServiceName="EasyUAClient", TelemetryArea="Profiling")]
        [NotNull]
        private static ActivitySource ProfilingActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

        /// <summary>
        /// Only null-checks the inner client; all behavior comes from the overrides below.
        /// </summary>
        public TelemeteringEasyUAClient([NotNull] IEasyUAClient innerClient) : base(Check.PassThroughNonNull(innerClient, "innerClient"))
        {
        }

        public override UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            // Request-style calls use ActivityKind.Server, and each activity is named through
            // nameof, so its name always matches the overriding method.
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(BrowseMultiple));
            // Tags the number of requested items, for example 3 for a three-element array; Length
            // is read only when an activity was started.
            activity?.AddTag("Count", browseArgumentsArray.Length);
            return base.BrowseMultiple(browseArgumentsArray);
        }

        public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(CallMultipleMethods));
            activity?.AddTag("Count", callArgumentsArray.Length);
            return base.CallMultipleMethods(callArgumentsArray);
        }

        public override void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            // Subscription changes are recorded with ActivityKind.Consumer, unlike the read,
            // write, browse and call operations.
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer,
                name: nameof(ChangeMultipleMonitoredItemSubscriptions));
            activity?.AddTag("Count", subscriptionChangeArgumentsArray.Length);
            base.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        public override UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(Discover));
            // Tags the runtime type name of the query object, so different query subclasses can be
            // told apart in traces.
            activity?.AddTag("DiscoveryQueryType", discoveryQuery.GetType().Name);
            return base.Discover(discoveryQuery);
        }

        public override EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(GetMonitoredItemArguments));
            // No tag is added here, so only the duration and name of the lookup are recorded.
            return base.GetMonitoredItemArguments(handle);
        }

        public override EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(GetMonitoredItemArgumentsDictionary));
            return base.GetMonitoredItemArgumentsDictionary();
        }

        public override bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(IsKnownMonitoredItemSubscriptionHandle));
            return base.IsKnownMonitoredItemSubscriptionHandle(handle);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(PullMultipleDataChangeNotifications));
            // The timeout is tagged before the pull, so it is recorded even if the base call
            // throws.
            activity?.AddTag("Timeout", millisecondsTimeout);
            var result = base.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
            // Tagged after the call because the count is only known then; a null result gives a
            // null tag value rather than an exception.
            activity?.AddTag("Count", result?.Length);
            return result;
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(PullMultipleEventNotifications));
            activity?.AddTag("Timeout", millisecondsTimeout);
            EasyUAEventNotificationEventArgs[] result = base.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
            activity?.AddTag("Count", result?.Length);
            return result;
        }

        public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(ReadMultiple));
            activity?.AddTag("Count", readArgumentsArray.Length);
            return base.ReadMultiple(readArgumentsArray);
        }

        public override int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // Subscribing new items is also a Consumer activity, and its Count tag is the number
            // of item arguments passed in.
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer,
                name: nameof(SubscribeMultipleMonitoredItems));
            activity?.AddTag("Count", monitoredItemArgumentsArray.Length);
            return base.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        public override void UnsubscribeAllMonitoredItems()
        {
            // No tag here, because the call has no arguments to count.
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer,
                name: nameof(UnsubscribeAllMonitoredItems));
            base.UnsubscribeAllMonitoredItems();
        }

        public override void UnsubscribeMultipleMonitoredItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer,
                name: nameof(UnsubscribeMultipleMonitoredItems));
            // Counting enumerates the handles once here, and the base call enumerates them again.
            // Because of the null-conditional call, this counting pass happens only when an
            // activity exists.
            activity?.AddTag("Count", System.Linq.Enumerable.Count(handlesToUnsubscribe));
            base.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
        }

        public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: nameof(WriteMultiple));
            activity?.AddTag("Count", writeArgumentsArray.Length);
            return base.WriteMultiple(writeArgumentsArray);
        }

        protected override void InnerClientOnDataChangeNotification(object sender, EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // Notification relays use the overload that takes a fixed name first, and they use
            // ActivityKind.Client, so the activity spans the base handler's processing of the
            // notification.
            using var activity = ProfilingActivitySource.StartActivity("DataChangeNotification",
                ActivityKind.Client);
            base.InnerClientOnDataChangeNotification(sender, dataChangeNotificationEventArgs);
        }

        protected override void InnerClientOnEventingFailure(object sender, FailureEventArgs failureEventArgs)
        {
            // Same pattern for failures: the span covers only the base handler call for the
            // failure arguments.
            using var activity = ProfilingActivitySource.StartActivity("EventingFailure",
                ActivityKind.Client);
            base.InnerClientOnEventingFailure(sender, failureEventArgs);
        }

        protected override void InnerClientOnEventNotification(object sender, EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            // Same pattern for event notifications, with its own fixed activity name.
            using var activity = ProfilingActivitySource.StartActivity("EventNotification",
                ActivityKind.Client);
            base.InnerClientOnEventNotification(sender, eventNotificationEventArgs);
        }
    }
}
#pragma warning restore 1591
#pragma warning restore SA1313 // Parameters should begin with lower-case letter
