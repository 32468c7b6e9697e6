using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Identification;
namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <summary>
/// A wrapping client that does monitoring of method calls with API call instrumentation.
/// </summary>
[CLSCompliant(false)]
internal class ApiMonitoringEasyDAClient : DelegatingEasyDAClient, IApiMonitoring
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">The client object to wrap.</param>
    /// <param name="lineage">Lineage to be inherited.</param>
    public ApiMonitoringEasyDAClient([NotNull] IEasyDAClient innerClient, Luid lineage)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The monitor reports each entry through MonitorApi with this wrapper as sender; the event
        // is read at raise time, so handlers added after construction are still called, and with
        // no handler the entry is dropped.
        _apiMonitor = new ApiMonitor(
            entry => MonitorApi?.Invoke(this, new DataEventArgs<ApiMonitoringEntry>(entry)), lineage, innerClient);
    }

    #endregion

    #region Event handling

    /// <summary>
    /// Event.
    /// </summary>
    /// <remarks>
    /// Occurs when API call is logged.
    /// </remarks>
    [CLSCompliant(false)]
    [field: NonSerialized]
    public event DataEventHandler<ApiMonitoringEntry>? MonitorApi;

    #endregion

    #region Overridden Base Class Methods

    /// <summary>
    /// Gets the set of technologies supported by the client.
    /// </summary>
    public override OpcTechnologies SupportedTechnologies =>
        _apiMonitor.MonitorCall(SupportedTechnologiesGetMethodInfo, () => base.SupportedTechnologies);

    /// <summary>
    /// Browses for access paths that can be used to access the item identified by <paramref name="nodeDescriptor"/>
    /// using <paramref name="serverDescriptor"/>.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>Array of discovered access paths.</returns>
    public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        // Each monitored call passes the interface member's MethodInfo, a delegate that runs the
        // base implementation, and the call's arguments in parameter order, so the logged entry
        // can show which member ran and with what inputs.
        return _apiMonitor.MonitorCallNonNull(BrowseAccessPathsMethodInfo,
            () => base.BrowseAccessPaths(serverDescriptor, nodeDescriptor),
            serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses for nodes in the OPC server address space using client arguments.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor.</param>
    public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
    {
        // The arguments listed after the delegate must match the member's parameters in number and
        // order; adding a parameter to the override without adding it here leaves it out of the
        // log.
        return _apiMonitor.MonitorCallNonNull(BrowseNodesMethodInfo,
            () => base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters),
            serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <summary>
    /// Browses for properties that are available on a particular node/item in the server address space.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>Collection of properties.</returns>
    public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
        DANodeDescriptor nodeDescriptor)
    {
        // MonitorCallNonNull is used for members whose result is a reference that must not be
        // null; value-typed or nullable results go through MonitorCall.
        return _apiMonitor.MonitorCallNonNull(BrowsePropertiesMethodInfo,
            () => base.BrowseProperties(serverDescriptor, nodeDescriptor),
            serverDescriptor, nodeDescriptor);
    }

    /// <summary>
    /// Browses for available OPC servers at a given location.
    /// </summary>
    /// <param name="location">Location, such as the computer name.</param>
    /// <param name="technologies">Technologies whose servers will be discovered.</param>
    /// <returns>Collection of elements describing available servers.</returns>
    public override ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        // The location string is logged as passed, before any check the inner client may apply.
        return _apiMonitor.MonitorCallNonNull(BrowseServersMethodInfo,
            () => base.BrowseServers(location, technologies),
            location, technologies);
    }

    /// <summary>
    /// Performs an operation on a number of OPC item subscriptions.
    /// </summary>
    /// <param name="argumentsArray">Arguments identifying the subscriptions and the changes to make.</param>
    public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        // A void member is monitored the same way, with a delegate that returns nothing.
        _apiMonitor.MonitorCall(ChangeMultipleItemSubscriptionsMethodInfo,
            () => base.ChangeMultipleItemSubscriptions(argumentsArray),
            argumentsArray);
    }

    /// <summary>
    /// Reads properties of multiple items.
    /// </summary>
    /// <param name="argumentsArray">Arguments identifying the item and the properties to read.</param>
    /// <returns>
    /// An array of results, corresponding to elements of <paramref name="argumentsArray"/>;
    /// no array element is <c>null</c>.
    /// </returns>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // The array is passed to the monitor as one argument, not spread into separate arguments.
        return _apiMonitor.MonitorCallNonNull(GetMultiplePropertyValuesMethodInfo,
            () => base.GetMultiplePropertyValues(argumentsArray),
            argumentsArray);
    }

    /// <summary>
    /// Gets the item subscription arguments for the item subscription specified by <paramref name="handle"/>.
    /// </summary>
    /// <param name="handle">Handle of the item subscription.</param>
    /// <returns>The item subscription arguments.</returns>
    public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        // The handle is logged even when it is unknown, so calls that fail are still recorded.
        return _apiMonitor.MonitorCallNonNull(GetItemSubscriptionArgumentsMethodInfo,
            () => base.GetItemSubscriptionArguments(handle),
            handle);
    }

    /// <summary>
    /// Returns a value indicating whether <paramref name="handle"/> represents a known item subscription handle.
    /// </summary>
    /// <param name="handle">Handle of the item subscription.</param>
    public override bool IsKnownItemSubscriptionHandle(int handle)
    {
        // The bool result is a value type, hence MonitorCall rather than MonitorCallNonNull.
        return _apiMonitor.MonitorCall(IsKnownItemSubscriptionHandleMethodInfo,
            () => base.IsKnownItemSubscriptionHandle(handle),
            handle);
    }

    /// <summary>
    /// Dequeues at maximum <paramref name="maximumCount"/> item change events from the queue, waiting up to
    /// <paramref name="millisecondsTimeout"/> milliseconds for the event if the queue is empty.
    /// </summary>
    /// <param name="maximumCount">Maximum number of events to obtain with the call.</param>
    /// <param name="millisecondsTimeout">
    /// Total time to wait for new events, in milliseconds.
    /// A negative value means infinity.
    /// </param>
    /// <returns>Array of item change event arguments objects that were dequeued.</returns>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(ValueLimits.MinimumOne, int.MaxValue)] int maximumCount,
        [ValueLimits(ValueLimits.UnlimitedByNegativeValue, int.MaxValue)] int millisecondsTimeout)
    {
        // Pulling is logged each time it is called, including calls that wait up to
        // millisecondsTimeout or that return nothing.
        return _apiMonitor.MonitorCall(PullMultipleItemChangesMethodInfo,
            () => base.PullMultipleItemChanges(maximumCount, millisecondsTimeout),
            maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// Performs a read operation in order to retrieve the value, timestamp, and quality of a number of items.
    /// </summary>
    /// <param name="argumentsArray">Arguments identifying the items to read.</param>
    /// <returns>
    /// An array of results, corresponding to elements of <paramref name="argumentsArray"/>;
    /// no array element is <c>null</c>.
    /// </returns>
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // Reads are logged with the whole arguments array, so large batches produce large entries.
        return _apiMonitor.MonitorCallNonNull(ReadMultipleItemsMethodInfo,
            () => base.ReadMultipleItems(argumentsArray),
            argumentsArray);
    }

    /// <summary>
    /// Subscribes to data change notifications for a group of items.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">Arguments of the item subscriptions.</param>
    /// <returns>
    /// Array of handles of the subscriptions;
    /// corresponding to elements of <paramref name="itemSubscriptionArgumentsArray"/>
    /// </returns>
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // Subscriptions made through this wrapper are logged here; the change notifications they
        // lead to are logged separately in InvokeItemChangedEventHandler.
        return _apiMonitor.MonitorCallNonNull(SubscribeMultipleItemsMethodInfo,
            () => base.SubscribeMultipleItems(itemSubscriptionArgumentsArray),
            itemSubscriptionArgumentsArray);
    }

    /// <summary>
    /// Unsubscribes all item subscriptions.
    /// </summary>
    public override void UnsubscribeAllItems()
    {
        // An empty argument array is passed explicitly because this member takes no parameters.
        _apiMonitor.MonitorCall(UnsubscribeAllItemsMethodInfo,
            () => base.UnsubscribeAllItems(),
            System.Array.Empty<object>());
    }

    /// <summary>
    /// Unsubscribes item subscriptions identified by <paramref name="handlesToUnsubscribe"/>.
    /// </summary>
    /// <param name="handlesToUnsubscribe">Handles of subscriptions to be unsubscribed.</param>
    public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // The enumerable is handed to the monitor and to the base call as the same instance; a
        // sequence that can be enumerated only once may already be consumed by whichever reads it
        // first.
        _apiMonitor.MonitorCall(UnsubscribeMultipleItemsMethodInfo,
            () => base.UnsubscribeMultipleItems(handlesToUnsubscribe),
            handlesToUnsubscribe);
    }

    /// <summary>
    /// Performs a write operation in order to assign the value, timestamp, and quality of a number of items.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the item VTQ write operation.</param>
    /// <returns>
    /// An array of results, corresponding to elements of <paramref name="argumentsArray"/>;
    /// no array element is <c>null</c>.
    /// </returns>
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        // Writes of full value, timestamp and quality are logged separately from value-only writes
        // below.
        return _apiMonitor.MonitorCallNonNull(WriteMultipleItemsMethodInfo,
            () => base.WriteMultipleItems(argumentsArray),
            argumentsArray);
    }

    /// <summary>
    /// Performs a write operation in order to assign the values, and optionally also the timestamp and quality,
    /// of a number of items.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the item value write operation.</param>
    /// <returns>
    /// An array of results, corresponding to elements of <paramref name="argumentsArray"/>;
    /// no array element is <c>null</c>.
    /// </returns>
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        // Value-only writes use their own MethodInfo, so the two write kinds stay distinct in the
        // log.
        return _apiMonitor.MonitorCallNonNull(WriteMultipleItemValuesMethodInfo,
            () => base.WriteMultipleItemValues(argumentsArray),
            argumentsArray);
    }

    /// <summary>
    /// Gets a value indicating whether this client class must intercept and postprocess
    /// <see cref="EasyClientBase.ItemChanged">ItemChanged</see> event.
    /// </summary>
    protected override bool DoesInterceptItemChanged => true;

    /// <summary>
    /// Gets a value indicating whether the item subscription argument transformation can fail,
    /// throwing either an <see cref="System.ArgumentOutOfRangeException"/> or
    /// <see cref="System.InvalidOperationException"/>.
    /// </summary>
    [SuppressMessage("ReSharper", "ValueParameterNotUsed")]
    protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

    /// <summary>
    /// Returns an object that is an implementation of the requested service.
    /// </summary>
    /// <param name="serviceType">The service to be retrieved.</param>
    /// <returns>
    /// An object that is an implementation of the service identified by <paramref name="serviceType"/>,
    /// or <c>null</c> if no such service can be found.
    /// </returns>
    protected override object? GetService(Type serviceType)
    {
        // No arguments are passed here, so the requested service type is not recorded in the
        // entry.
        return _apiMonitor.MonitorCall(GetServiceMethodInfo, () => base.GetService(serviceType));
    }

    /// <summary>
    /// Invokes <paramref name="eventingFailureEventHandler"/> in a context appropriate for this class.
    /// </summary>
    /// <param name="eventingFailureEventHandler">Event handler that needs to be invoked.</param>
    /// <param name="failureEventArgs">Event argument data.</param>
    protected override void InvokeEventingFailureEventHandler(FailureEventHandler eventingFailureEventHandler,
        FailureEventArgs failureEventArgs)
    {
        // Event raising is logged as well, with this wrapper and the event data as the arguments,
        // the same shape a handler receives.
        _apiMonitor.MonitorCall(EventingFailureEventInfo,
            () => base.InvokeEventingFailureEventHandler(eventingFailureEventHandler, failureEventArgs),
            this, failureEventArgs);
    }

    /// <summary>
    /// Invokes <paramref name="itemChangedEventHandler"/> in a context appropriate for this class.
    /// </summary>
    /// <param name="itemChangedEventHandler">Event handler that needs to be invoked.</param>
    /// <param name="itemChangedEventArgs">Event argument data.</param>
    protected override void InvokeItemChangedEventHandler(EasyDAItemChangedEventHandler itemChangedEventHandler,
        EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        // Each ItemChanged notification delivered to a handler produces one entry;
        // DoesInterceptItemChanged returning true is what routes the event through this override.
        _apiMonitor.MonitorCall(ItemChangedEventInfo,
            () => base.InvokeItemChangedEventHandler(itemChangedEventHandler, itemChangedEventArgs),
            this, itemChangedEventArgs);
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Created once in the constructor and used by every monitored member.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ApiMonitor _apiMonitor;

    #endregion

    #region Private Fields - Kept externally to conserve potentially costly resources.

    /// <summary>
    /// The MethodInfo objects are looked up by reflection once per type rather than on every call.
    /// The lookups name IEasyDAClient members, so a renamed or overloaded interface member makes
    /// GetMethod fail or throw when the type is first initialized.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo BrowseAccessPathsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(BrowseAccessPaths))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo BrowseNodesMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(BrowseNodes))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo BrowsePropertiesMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(BrowseProperties))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo BrowseServersMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(BrowseServers))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo ChangeMultipleItemSubscriptionsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(ChangeMultipleItemSubscriptions))!;

    /// <summary>
    /// Events are looked up with GetEvent, so the entry identifies the event rather than a method.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly EventInfo EventingFailureEventInfo =
        typeof(IEasyDAClient).GetEvent(nameof(EventingFailure))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo GetMultiplePropertyValuesMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(GetMultiplePropertyValues))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo GetItemSubscriptionArgumentsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(GetItemSubscriptionArguments))!;

    /// <summary>
    /// This is taken from IServiceProvider, not IEasyDAClient, because GetService is declared
    /// there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo GetServiceMethodInfo =
        typeof(IServiceProvider).GetMethod(nameof(GetService))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo IsKnownItemSubscriptionHandleMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(IsKnownItemSubscriptionHandle))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly EventInfo ItemChangedEventInfo =
        typeof(IEasyDAClient).GetEvent(nameof(ItemChanged))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo PullMultipleItemChangesMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(PullMultipleItemChanges))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo ReadMultipleItemsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(ReadMultipleItems))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo SubscribeMultipleItemsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(SubscribeMultipleItems))!;

    /// <summary>
    /// The property getter is monitored, so the lookup goes through the property to its get method.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo SupportedTechnologiesGetMethodInfo =
        typeof(IEasyDAClient).GetProperty(nameof(SupportedTechnologies))!.GetGetMethod()!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo UnsubscribeAllItemsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(UnsubscribeAllItems))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo UnsubscribeMultipleItemsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(UnsubscribeMultipleItems))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo WriteMultipleItemsMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(WriteMultipleItems))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo WriteMultipleItemValuesMethodInfo =
        typeof(IEasyDAClient).GetMethod(nameof(WriteMultipleItemValues))!;

    #endregion
}
