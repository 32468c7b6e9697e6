using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib.Identification;
using BriviNex.EasyOpc.OperationModel;
using System.ComponentModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// Base class for implementation of failing OPC Alarms&amp;Events client.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal abstract class FailingEasyAEClient : IEasyAEClient
{
    // Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager;

    /// <summary>
    /// The lock serializes every access to the handle manager, which this code never touches
    /// without holding it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    private int _pullNotificationQueueCapacity;


    /// <summary>
    /// Gets the offset of the client's handles.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected abstract int HandleOffset { get; }


    /// <summary>
    /// Constructs and returns a new inner exception derived from <see cref="Exception"/>.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor.</param>
    [NotNull]
    protected abstract Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor);


    /// <summary>
    /// Initializes a new instance of the <see cref="FailingEasyAEClient"/>.
    /// </summary>
    /// <param name="supportedTechnologies">Supported technologies.</param>
    protected FailingEasyAEClient(OpcTechnologies supportedTechnologies)
    {
        this.SupportedTechnologies = supportedTechnologies;
        // HandleOffset is an abstract property read inside the base constructor, so a derived
        // override runs before the derived constructor body. It must not depend on fields set
        // there.
        _handleManager = new HandleManager<EasyAEEventsSubscriptionArguments>(this.HandleOffset);
    }

    #region IServiceProvider Members

    /// <summary>
    /// Gets a service object of the specified type.
    /// </summary>
    /// <param name="serviceType">The type of service object to retrieve.</param>
    /// <returns>A service object of the specified type; or <b>null</b>, if the service is not supported.</returns>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Only IEasyAEClient is answered, which makes this client its own innermost client when
        // wrappers search the chain.
        if (serviceType == typeof(IEasyAEClient))
            return this;
        return null;
    }

    #endregion

    #region IEasyAEClient Members

    public int PullNotificationQueueCapacity
    {
    get { return _pullNotificationQueueCapacity; }
    set { _pullNotificationQueueCapacity = value; }
    }

    /// <summary>
    /// Gets the OPC technologies supported by this client.
    /// </summary>
    /// <returns>
    /// <para>Bit set of supported client technologies.</para>
    /// <para>The actual OPC/UA client wrapper might support more than one OPC technology,
    /// that can be used alternatively.</para>
    /// </returns>
    public OpcTechnologies SupportedTechnologies { get; private set; }

    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        lock (_serialize)
        {
            EasyAEEventsSubscriptionArguments arguments;
            // An unknown or already-freed handle throws instead of returning null arguments.
            if (!_handleManager.FindObject(handle, out arguments))
                throw new ArgumentException($"Attempt to get event subscription arguments using an unknown handle {handle} in failing OPC Alarms&Events client.");
            return arguments;
        }
    }

    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime,
        long cookie, string acknowledgerId, string comment)
    {
        throw CreateOpcException(serverDescriptor);
    }

    public ServerElementCollection BrowseServers([ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location, OpcTechnologies technologies)
    {
        // Browsing servers does not fail; it returns an empty collection, so discovery just finds
        // nothing.
        return ServerElementCollection.Empty;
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
        // Allocate a new handle
        int handle;
        lock (_serialize)
        {
            // The handle is allocated before the failure notification is raised, so handlers and
            // callbacks can already query it, and the caller receives a handle it must later
            // unsubscribe.
            handle = _handleManager.AllocateHandle(arguments);
        }

        // Simulate an event with an exception
        var exception = CreateInnerException(arguments.ServerDescriptor);
        var notificationEventArgs = new EasyAENotificationEventArgs(arguments) { Exception = exception };
        // Both the Notification event and the per-subscription callback receive the same event
        // args instance.
        Notification?.Invoke(this, notificationEventArgs);
        notificationEventArgs.Arguments.Callback?.Invoke(this, notificationEventArgs);

        return handle;
    }

    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // The notification rate is validated before the handle check, so a bad rate is reported
        // even for an unknown handle.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));

        // Check whether the specified handle is known
        if (!this.IsKnownEventsSubscriptionHandle(handle))
        {
            throw new ArgumentException($"Attempt to change events subscription using an unknown handle {handle} in failing OPC Alarms&Events client.");
        }
    }

    /// <summary>
    /// Refresh only validates the handle; no events are replayed.
    /// </summary>
    public void RefreshEventSubscription(int handle)
    {
        // Check whether the specified handle is known
        if (!this.IsKnownEventsSubscriptionHandle(handle))
        {
            throw new ArgumentException($"Attempt to refresh event subscription using an unknown handle {handle} in failing OPC Alarms&Events client.");
        }
    }

    public void UnsubscribeEvents(int handle)
    {
        lock (_serialize)
        {
            // Check whether the specified handle is known
            if (!this.IsKnownEventsSubscriptionHandle(handle))
            {
                throw new ArgumentException($"Attempt to unsubscribe events using an unknown handle {handle} in failing OPC Alarms&Events client.");
            }

            // Free the specified handle
            _handleManager.FreeHandle(handle);
        }
    }

    public void UnsubscribeAllEvents()
    {
        lock (_serialize)
        {
            // Free all handles
            _handleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Gets multiple notifications.
    /// </summary>
    /// <param name="maximumCount">Maximum count of notifications to pull.
    /// <b>Int32.MaxValue</b> effectively means there is no limit.</param>
    /// <param name="millisecondsTimeout">Maximum time to wait for the first notification to arrive, in milliseconds.
    /// Use 0 to poll: pull only such notifications, which have already arrived, and no notification will now
    /// block for longer than this time.
    /// Use <see cref="Timeout.Infinite"/> to wait indefinitely.</param>
    /// <returns>Pulled notifications.</returns>
    /// <remarks>
    /// Due to the nature of notifications obtained by polling, no synchronization object can be
    /// passed into this method.
    /// </remarks>
    public EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        // Pulling is never supported here; notifications are delivered only through the event and
        // callbacks.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    /// <summary>
    /// The EventingFailure event is never raised by this class; only Notification is raised, from
    /// SubscribeEvents.
    /// </summary>
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    #endregion

    [NotNull]
    private OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
    {
        // A fresh inner exception is built on every call, so repeated failures never share one
        // exception instance.
        var innerException = CreateInnerException(serverDescriptor);
        return OpcException.Create(innerException);
    }

    /// <summary>
    /// Invariant method required by code contracts.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
