using System;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Telemetry
{
    /// <summary>
    /// Provides instrumentation wrapper for <see cref="IEasyAEClient"/>.
    /// </summary>
    #region Design-Time Attributes

    #endregion
    internal class TelemeteringEasyAEClient : ForwardingEasyAEClient
    {
        #region Telemetry

        /// <summary>
        /// Name of the activity source for what happened on the other party.
        /// </summary>
        private const string OtherPartyActivitySourceName = "BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.OtherParty";

        /// <summary>
        /// Name of the activity source for profiling activities.
        /// </summary>
        private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.Profiling";

        /// <summary>
        /// Telemetry - activity source for what happened on the other party.
        /// </summary>
        [ActivitySource(OtherPartyActivitySourceName, ServiceName = "EasyAEClient", ServiceNamespace = "BriviNex.EasyOpc.AlarmsAndEvents", TelemetryArea = "OtherParty")]
        [NotNull]
        private static ActivitySource OtherPartyActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(OtherPartyActivitySourceName);

        /// <summary>
        /// Telemetry - activity source for profiling activities.
        /// </summary>
        [ActivitySource(ProfilingActivitySourceName, ServiceName = "EasyAEClient", ServiceNamespace = "BriviNex.EasyOpc.AlarmsAndEvents", TelemetryArea = "Profiling")]
        [NotNull]
        private static ActivitySource ProfilingActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

        #endregion

        /// <summary>
        /// Server database used when recording server elements.
        /// </summary>
        [NotNull]
        private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;

        /// <summary>
        /// Creates an instance of <c>TelemeteringEasyAEClient</c> class.
        /// </summary>
        public TelemeteringEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// Acknowledges the specified condition.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="sourceDescriptor">
        /// Source descriptor.
        /// </param>
        /// <param name="conditionName">
        /// Name of the condition.
        /// </param>
        /// <param name="activeTime">
        /// Active time.
        /// </param>
        /// <param name="cookie">
        /// Cookie.
        /// </param>
        /// <param name="acknowledgerId">
        /// Acknowledger identifier.
        /// </param>
        /// <param name="comment">
        /// Comment.
        /// </param>
        #region Design-Time Attributes

        #endregion
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, [ValueLimits(0, 0xffffffffL)] long cookie, string acknowledgerId, string comment)
        {
            // The profiling activity is started first so that recording the server descriptor and
            // the inner call both fall within its duration; the using declaration ends it when the
            // method returns or throws.
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            // The server descriptor is recorded before the call is forwarded, so the other party
            // is captured even when the acknowledgement then fails with an exception.
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, nameof(AcknowledgeCondition));
            // The cookie is declared within 0 to 0xFFFFFFFF, the range of an unsigned 32-bit
            // value; this override passes it on without checking it.
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Provides brief information about OPC servers available on the specified machine.
        /// </summary>
        /// <param name="location">
        /// Network name (or IP address, or "localhost") of the machine where the servers are requested.
        /// Pass an empty string to obtain information about the local machine.
        /// </param>
        /// <param name="technologies">
        /// Combination of one or more OPC <see cref="T:BriviNex.EasyOpc.OpcTechnologies"/>. Pass <see cref="F:BriviNex.EasyOpc.OpcTechnologies.All"/> to disable filtering by technology.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Preparation happens outside the profiling activity, so its cost does not count
            // toward the browse duration.
            ClientTelemetry.PrepareRecordServerElements();
            ServerElementCollection result;
            // A using block is used here instead of a using declaration so that the profiling
            // activity ends before the server elements are recorded, keeping that recording out of
            // the measured time.
            using (var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
            {
                result = base.BrowseServers(location, technologies);
                // StartActivity returns null when no listener samples the source, hence the
                // null-conditional; result.Count assumes the inner client never returns null.
                profilingActivity?.AddTag("Count", result.Count);
            }
            // Only reached when the browse succeeds; an exception from the inner call skips the
            // recording. Found servers are recorded under the alarms-and-events family.
            ClientTelemetry.RecordServerElements(OtherPartyActivitySource, result, ServerFamilies.AlarmsAndEvents, _serverDatabase);
            return result;
        }

        /// <summary>
        /// Browses an OPC server for the list of variables.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Structure containing all necessary information to connect to the
        /// server.
        /// </param>
        /// <param name="parentNodeDescriptor">
        /// Descriptor of node whose children are to be obtained. "Empty" value means the root node.
        /// </param>
        /// <param name="browseParameters">
        /// Structure with parameters for browsing.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            // Same order as the other descriptor-based calls: start profiling, record the server,
            // then forward.
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, nameof(BrowseNodes));
            var result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            // The count tag is added only after a successful return, so a failed browse leaves the
            // activity without it.
            profilingActivity?.AddTag("Count", result.Count);
            return result;
        }

        /// <summary>
        /// Changes an existing OPC-A&amp;E event subscription.
        /// </summary>
        /// <param name="handle">
        /// Handle of the previously registered subscription.
        /// </param>
        /// <param name="notificationRate">
        /// <para>Nominal time between notifications. Zero (0) means notifications as soon as possible.</para>
        /// <para>Note that some OPC servers do not support specifying zero notification rate.</para>
        /// </param>
        /// <param name="filter">
        /// An optional subscription filter.
        /// </param>
        /// <param name="active">
        /// Identifies whether the events subscription shall be activated or not.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // The notification rate is validated before the activity starts, so an invalid rate
            // throws without producing a profiling activity.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            // Subscription management uses the Consumer kind, while request/response calls use
            // Server.
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer);
            base.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        /// <summary>
        /// Provides information about the current state of the condition.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="sourceDescriptor">
        /// Source descriptor.
        /// </param>
        /// <param name="conditionName">
        /// Name of the condition.
        /// </param>
        /// <param name="attributes">
        /// Attribute flags.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, nameof(GetConditionState));
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /// <summary>
        /// Returns the arguments which were used when an OPC-A&amp;E events subscription with the specified handle was last created. 
        /// </summary>
        /// <param name="handle">
        /// Handle of the previously registered subscription.
        /// </param>
        /// <remarks>
        /// The subscription must not have been unsubscribed.
        /// </remarks>
        #region Design-Time Attributes

        #endregion
        public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            // No server descriptor is recorded because only a handle is given; the call reads
            // client-side subscription state.
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            return base.GetEventsSubscriptionArguments(handle);
        }

        /// <summary>
        /// Checks if the specified handle is known as a handle of a currently active OPC-A&amp;E events subscription. 
        /// </summary>
        /// <param name="handle">
        /// Handle of the previously registered subscription.
        /// </param>
        #region Design-Time Attributes

        /// <exclude/>
        #endregion
        public override bool IsKnownEventsSubscriptionHandle(int handle)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            return base.IsKnownEventsSubscriptionHandle(handle);
        }

        /// <summary>
        /// Pulls multiple OPC-A&amp;E event notifications previously enqueued by the client.
        /// </summary>
        /// <param name="maximumCount">Maximum number of notifications to be returned.</param>
        /// <param name="millisecondsTimeout">Maximum duration of the pulling operation. Can be -1 for infinite timeout.</param>
        #region Design-Time Attributes

        #endregion
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            // The timeout is tagged before the call so it appears even if pulling throws; -1 means
            // an infinite wait.
            profilingActivity?.AddTag("Timeout", millisecondsTimeout);
            var argsCollection = base.PullMultipleNotifications(maximumCount, millisecondsTimeout);
            // The result may be null, in which case the Count tag gets a null value instead of
            // throwing.
            profilingActivity?.AddTag("Count", argsCollection?.Length);
            return argsCollection;
        }

        /// <summary>
        /// Returns the names of condition categories and sub-categories.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="eventTypes">
        /// Event condition types.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, nameof(QueryEventCategories));
            var result = base.QueryEventCategories(serverDescriptor, eventTypes);
            profilingActivity?.AddTag("Count", result.Count);
            return result;
        }

        /// <summary>
        /// Returns the names of event condition classes.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="sourceNodeDescriptor">
        /// Descriptor of the node which will be the source.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Server);
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, nameof(QuerySourceConditions));
            var result = base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
            profilingActivity?.AddTag("Count", result.Count);
            return result;
        }

        /// <summary>
        /// Refreshes the OPC-A&amp;E event subscription.
        /// </summary>
        /// <param name="handle">
        /// Handle of the previously registered subscription.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override void RefreshEventSubscription(int handle)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer);
            base.RefreshEventSubscription(handle);
        }

        /// <summary>
        /// Creates a new OPC-A&amp;E event subscription.
        /// </summary>
        /// <param name="arguments">
        /// A structure containing the arguments.
        /// </param>
        #region Design-Time Attributes

        #endregion
        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer);
            // The descriptor is read from the arguments, so a null arguments object throws a
            // NullReferenceException here, before the base call.
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, arguments.ServerDescriptor, nameof(SubscribeEvents));
            return base.SubscribeEvents(arguments);
        }

        /// <summary>
        /// Cancels all previously registered OPC-A&amp;E events subscriptions.
        /// </summary>
        #region Design-Time Attributes

        #endregion
        public override void UnsubscribeAllEvents()
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer);
            base.UnsubscribeAllEvents();
        }

        /// <summary>
        /// Cancels a previously registered OPC-A&amp;E events subscription.
        /// </summary>
        /// <param name="handle">
        /// Handle of the previously registered subscription.
        /// </param>
        #region Design-Time Attributes

        /// <exclude/>
        #endregion
        public override void UnsubscribeEvents(int handle)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer);
            base.UnsubscribeEvents(handle);
        }

        #region Event handler
        #region InnerClientOnEventingFailure method

        /// <summary>
        /// Called when EventingFailure happens on the underlying inner client.
        /// </summary>
        protected override void InnerClientOnEventingFailure(object? sender, FailureEventArgs failureEventArgs)
        {
            // Event handlers name their activities explicitly and use the Client kind, which sets
            // them apart from activities started by public methods.
            using var profilingActivity = ProfilingActivitySource.StartActivity("EventingFailure", ActivityKind.Client);
            base.InnerClientOnEventingFailure(sender, failureEventArgs);
        }
        #endregion

        #region InnerClientOnNotification method

        /// <summary>
        /// Called when Notification happens on the underlying inner client.
        /// </summary>
        protected override void InnerClientOnNotification(object? sender, EasyAENotificationEventArgs notificationEventArgs)
        {
            using var profilingActivity = ProfilingActivitySource.StartActivity("Notification", ActivityKind.Client);
            base.InnerClientOnNotification(sender, notificationEventArgs);
        }
        #endregion
        #endregion Event handler

        /// <summary>
        /// Performs inner implementation of the client's disposal. 
        /// </summary>
        /// <remarks>
        /// <para>This method is called automatically from <c>Dispose(bool)</c> if the object was not yet disposed.</para>
        /// <para>This method is only called from <c>Dispose(bool)</c>. When overriding this method in a derived class, call the base implementation as the last thing in the disposal.</para>
        /// <note type="inheritinfo">
        /// <para>If a derived class contains an unmanaged resource that needs disposal, override this method, and in the overridden version, destroy the object handle and call the base class implementation. If a derived class contains managed resources that need disposal, also override this method, and in the overridden version, call the <c>Dispose</c> methods on the resources and call the base class implementation. In both cases, call the base class implementation after disposing the derived class resources.</para>
        /// </note>
        /// </remarks>
        #region Design-Time Attributes

        #endregion
        protected override void InnerDispose(bool disposing)
        {
            // Always dispose the base class first.
            base.InnerDispose(disposing);

            // Pending telemetry is flushed after the base disposal completes, so anything recorded
            // while disposing is still included.
            ClientTelemetry.Flush();
        }
    }
}
