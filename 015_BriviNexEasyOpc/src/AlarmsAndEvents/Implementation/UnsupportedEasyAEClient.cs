/*
 * Stands in as an Alarms&Events client when the requested technology cannot be served. Each of the
 * five condition, node-browsing and query operations throws an OpcException that wraps a
 * NotSupportedException naming the server's technology, scheme and URL. Browsing servers gives an
 * empty collection instead of failing. Subscriptions are still accepted: SubscribeEvents allocates
 * a handle and at once delivers one notification carrying the same inner exception, first through
 * the Notification event and then through the subscription's own callback. The returned handles
 * can then be checked against the handle manager and freed, always under the single _serialize
 * lock.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
internal sealed class UnsupportedEasyAEClient : IEasyAEClient, IServiceProvider
{
    /// <summary>
    /// Offset given to the handle manager for the handles it allocates;
    /// TechnologyUnsupportedEasyAEClient overrides a different value, 874000000.
    /// </summary>
    private const int HandleOffset = 143000000;

    /// <summary>
    /// The parameterless form reports every technology as supported, passing OpcTechnologies.All.
    /// </summary>
    public UnsupportedEasyAEClient()
        : this(OpcTechnologies.All)
    {
    }

    public UnsupportedEasyAEClient(OpcTechnologies supportedTechnologies)
    {
        SupportedTechnologies = supportedTechnologies;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager = new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Only a request for IEasyAEClient is served, returning this instance; any other service
        // type yields null.
        return serviceType == typeof(IEasyAEClient) ? this : null;
    }

    public int PullNotificationQueueCapacity { get; set; }

    public OpcTechnologies SupportedTechnologies { get; private set; }

    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        long[] attributes)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName,
        DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        lock (_serialize)
        {
            // The handle is allocated before notifying, so a handler on this thread already sees
            // it as known, since the lock is re-entrant; handlers run while the lock is held, so
            // other threads calling into this client wait until they return.
            int result = _handleManager.AllocateHandle(arguments);
            Exception innerException = CreateInnerException(arguments.ServerDescriptor);
            EasyAENotificationEventArgs eventArgs = new EasyAENotificationEventArgs(arguments)
                { Exception = innerException };
            // The shared Notification event fires before the per-subscription callback, and both
            // receive the same event-args instance.
            Notification?.Invoke(this, eventArgs);
            arguments.Callback?.Invoke(this, eventArgs);
            return result;
        }
    }

    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // Validation runs before the lock and the handle check, so a bad rate is reported even for
        // an unknown handle.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        lock (_serialize)
        {
            // A known handle returns without storing the new rate, filter or active flag.
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    "Attempt to change an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    public void RefreshEventSubscription(int handle)
    {
        lock (_serialize)
        {
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    "Attempt to refresh an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
        }
    }

    public void UnsubscribeEvents(int handle)
    {
        lock (_serialize)
        {
            if (!_handleManager.IsKnownHandle(handle))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    "Attempt to unsubscribe an event subscription using an unknown handle {0} in OPC Alarms&Events client for unsupported technologies.", handle));
            // The handle is freed only after the check passes, so an unknown handle throws instead
            // of being ignored.
            _handleManager.FreeHandle(handle);
        }
    }

    public void UnsubscribeAllEvents()
    {
        lock (_serialize)
        {
            _handleManager.FreeAllHandles();
        }
    }

    public EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        // Pull-based delivery is not offered; this throws a plain NotSupportedException, not
        // wrapped in OpcException like the operations above.
        throw new NotSupportedException();
    }

    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.GetObject(handle);
        }
    }

    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    public ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
    {
        // Returns the empty collection for any location and technologies rather than throwing.
        return ServerElementCollection.Empty;
    }

    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    [NotNull]
    private static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
    {
        NotSupportedException result = new NotSupportedException(
            String.Format(CultureInfo.CurrentCulture,
                "The requested OPC Alarms&Events technology '{0}' is not supported. Check the scheme \"{1}\" in server URL string \"{2}\".",
                serverDescriptor.Technology, serverDescriptor.Scheme, serverDescriptor.UrlString));
        // Only COM gets the added detail pointing to .NET Framework; other technologies get the
        // message alone.
        if (serverDescriptor.Technology == OpcTechnologies.Com)
            result.AddDetail("OPC specifications based on COM/DCOM are only supported under .NET Framework.");
        return result;
    }

    [NotNull]
    private static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
    {
        // Callers of the operations catch an OpcException whose inner exception is this
        // NotSupportedException, whereas SubscribeEvents puts the unwrapped inner exception into
        // its notification.
        return OpcException.Create(CreateInnerException(serverDescriptor));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
