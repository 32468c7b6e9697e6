using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Telemetry;

/// <summary>
/// Forwarding <see cref="IEasyAEClient"/> wrapper that collects telemetry.
/// </summary>
/// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.Internal.ForwardingEasyAEClient"/>
internal class TelemeteringEasyAEClient : ForwardingEasyAEClient
{
    /// <summary>
    /// Two sources split the telemetry: this one carries the record of which servers are contacted,
    /// and the profiling source below carries one span per operation.
    /// </summary>
    [ActivitySource("BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.OtherParty",
        ServiceName = "EasyAEClient", ServiceNamespace = "BriviNex.EasyOpc.AlarmsAndEvents",
        TelemetryArea = "OtherParty"), NotNull]
    private static ActivitySource OtherPartyActivitySource { get; } =
        ActivitySourceManager.Instance.ProtectedGetActivitySource(OtherPartyActivitySourceName);

    [ActivitySource("BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.Profiling",
        ServiceName = "EasyAEClient", ServiceNamespace = "BriviNex.EasyOpc.AlarmsAndEvents",
        TelemetryArea = "Profiling"), NotNull]
    private static ActivitySource ProfilingActivitySource { get; } =
        ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

    /// <summary>
    /// Activity source name.
    /// </summary>
    private const string OtherPartyActivitySourceName = "BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.OtherParty";
    /// <summary>
    /// Constants are compile-time values, so the static properties above can use them although they
    /// are declared later. Each name must stay equal to the string in its ActivitySource attribute.
    /// </summary>
    private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.AlarmAndEvents.IEasyAEClient.Profiling";

    /// <summary>
    /// Server database object that is serving this particular client object.
    /// </summary>
    [NotNull]
    private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;

    /// <summary>
    /// Initializes a new instance of the <see cref="TelemeteringEasyAEClient"/> class.
    /// This constructor
    /// specifies the inner client directly.
    /// </summary>
    public TelemeteringEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    /// <summary>
    /// Acknowledges the condition, specified by attributes returned by GetConditionState
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public override void AcknowledgeCondition(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime,
        [ValueLimits(0L, UInt32.MaxValue)] long cookie, string acknowledgerId, string comment)
    {
        // StartActivity returns null when nothing listens to the source, and a using on null is
        // allowed, hence the null-conditional tagging in the methods below. Without an explicit
        // name the activity takes the calling method's name, here AcknowledgeCondition.
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            // Recorded before the inner call, while the profiling activity is current, so the
            // server is recorded even if the operation then throws.
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "AcknowledgeCondition");
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }
    }

    /// <summary>
    /// Gets the list of available servers. Uses advises for continuous updates.
    /// </summary>
    public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Pairs with RecordServerElements after the activity closes; if BrowseServers throws, that
        // recording step never runs.
        ClientTelemetry.PrepareRecordServerElements();

        ServerElementCollection returnValue;
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            returnValue = base.BrowseServers(location, technologies);
            activity?.AddTag("Count", returnValue.Count);
        }

        // Runs after the profiling activity is disposed, so its cost is not counted in the
        // BrowseServers span.
        ClientTelemetry.RecordServerElements(OtherPartyActivitySource, returnValue, ServerFamilies.OpcAlarmsAndEvents, _serverDatabase);
        return returnValue;
    }

    /// <summary>
    /// Browses the AE server's address space, fetching the elements organized under the specified parent element.
    /// </summary>
    public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "BrowseNodes");
            var returnValue = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
            // Same as the null-conditional form elsewhere: no tag is added when nothing listens.
            if (activity != null)
                activity.AddTag("Count", returnValue.Count);
            return returnValue;
        }
    }

    /// <summary>
    /// Changes an event subscription for a previously subscribed set
    /// of events.
    /// </summary>
    public override void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
        bool active)
    {
        // Validated before any activity starts, so an invalid rate throws without leaving a span
        // behind.
        AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");

        // Subscription management uses Consumer, request-style calls use Server, and callbacks
        // raised by the inner client use Client.
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer))
        {
            base.ChangeEventSubscription(handle, notificationRate, filter, active);
        }
    }

    /// <summary>
    /// For the specified condition, provides the complete list of attributes required
    /// for managing the condition (acknowledging, enabling, etc.).
    /// </summary>
    public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "GetConditionState");
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }
    }

    ///  <summary>
    ///  Returns the arguments that were used when an events subscription was created using
    ///  <see cref="BriviNex.EasyOpc.AlarmsAndEvents.Generic.IEasyAEClientT1.SubscribeEvents(EasyAEEventsSubscriptionArguments)"/>.
    ///  </summary>
    /// <exception cref="ArgumentException"><paramref name="handle"/> is not a known handle of an existing
    /// subscription.</exception>
    public override EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            return base.GetEventsSubscriptionArguments(handle);
        }
    }

    ///  <summary>
    ///  Determines whether the handle is a handle of a known subscription.
    ///  </summary>
    public override bool IsKnownEventsSubscriptionHandle(int handle)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            return base.IsKnownEventsSubscriptionHandle(handle);
        }
    }

    /// <summary>
    /// Pulls multiple notifications from the internal queue.
    /// This method waits until the queue is non-empty, then
    /// it pulls up to the specified number of notifications and returns them as an array.
    /// </summary>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            // Tagged before the call, which can wait up to the timeout, so the value is on the
            // span also when the call throws.
            activity?.AddTag("Timeout", millisecondsTimeout);
            var returnValue = base.PullMultipleNotifications(maximumCount, millisecondsTimeout);
            // A null result tags Count with null instead of throwing.
            activity?.AddTag("Count", returnValue?.Length);
            return returnValue;
        }
    }

    /// <summary>
    /// Queries for all event categories from the event server. Only event categories
    /// of the indicated event type or types will be included in the list.
    /// </summary>
    public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
        AEEventType eventTypes)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "QueryEventCategories");
            var returnValue = base.QueryEventCategories(serverDescriptor, eventTypes);
            activity?.AddTag("Count", returnValue.Count);
            return returnValue;
        }
    }

    /// <summary>
    /// Retrieves the list of conditions associated with a given source element.
    /// </summary>
    public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server))
        {
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "QuerySourceConditions");
            var returnValue = base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
            activity?.AddTag("Count", returnValue.Count);
            return returnValue;
        }
    }

    /// <summary>
    /// Refreshes the conditions being watched on an event server.
    /// </summary>
    public override void RefreshEventSubscription(int handle)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer))
        {
            base.RefreshEventSubscription(handle);
        }
    }

    /// <summary>
    /// Subscribes to a set of alarms and events.
    /// </summary>
    public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer))
        {
            // arguments must be non-null: it is dereferenced here, before the inner client sees
            // it.
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, arguments.ServerDescriptor, "SubscribeEvents");
            return base.SubscribeEvents(arguments);
        }
    }

    /// <summary>
    /// Unsubscribes all external subscriptions. Does not clears the notification queue.
    /// </summary>
    /// <remarks>
    /// This method unsubscribes subscriptions that were subscribed using SubscribeEvents,
    /// i.e. subscriptions that installed notification callbacks. A subscription can
    /// also be initiated directly in EasyAEClientT&lt;T&gt;'s constructor;
    /// such subscription is not unsubscribed by this method.
    /// </remarks>
    /// <exception cref="OpcException">An internal exception was raised by a server during the execution of this method.
    /// See <see cref="O:OpcException.InnerException"/> for more details.</exception>
    public override void UnsubscribeAllEvents()
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer))
        {
            base.UnsubscribeAllEvents();
        }
    }

    /// <summary>
    /// Unsubscribes an external subscription existing on a specified handle. Does not clears the notification queue.
    /// </summary>
    public override void UnsubscribeEvents(int handle)
    {
        using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Consumer))
        {
            base.UnsubscribeEvents(handle);
        }
    }

    /// <summary>
    /// Subscription fails aesynchronously.
    /// </summary>
    protected override void InnerClientOnEventingFailure(object sender, FailureEventArgs failureEventArgs)
    {
        // Named explicitly; otherwise the activity would take the override's name,
        // InnerClientOnEventingFailure.
        using (ProfilingActivitySource.StartActivity("EventingFailure", ActivityKind.Client))
        {
            base.InnerClientOnEventingFailure(sender, failureEventArgs);
        }
    }

    /// <summary>
    /// Notification.
    /// </summary>
    protected override void InnerClientOnNotification(object sender,
        EasyAENotificationEventArgs notificationEventArgs)
    {
        // Named explicitly for the same reason; one activity per notification delivered by the
        // inner client.
        using (ProfilingActivitySource.StartActivity("Notification", ActivityKind.Client))
        {
            base.InnerClientOnNotification(sender, notificationEventArgs);
        }
    }

    /// <summary>
    /// Dispose the instance.
    /// </summary>
    /// <param name="disposing">If <c>true</c>, managed resources should be disposed; otherwise, only unmanaged
    /// resources should be disposed.</param>
    protected override void InnerDispose(bool disposing)
    {
        // Call the inherited (which references the inner client)
        base.InnerDispose(disposing);

        // And then flush the collected telemetry
        ClientTelemetry.Flush();
    }
}
