using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

/// <summary>
/// Implementation of <see cref="IEasyAEClient" /> that forwards all its behavior to another instance.
/// Derive your implementation from this class in order to extend the functionality.
/// </summary>
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class ForwardingEasyAEClient : IDisposable, IEasyAEClient, IServiceProvider
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyAEClient _baseClient;

    private bool _disposed;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseClient">
    /// Base client.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ForwardingEasyAEClient([NotNull] IEasyAEClient baseClient)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
    }


    /// <summary>
    /// Destructor. This destructor gets called when the object is finalized.
    /// </summary>
    ~ForwardingEasyAEClient()
    {
        Dispose(false);
    }


    /// <summary>
    /// Base client to which the functionality is forwarded.
    /// </summary>
    [Description("Base client to which the functionality is forwarded.")]
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IEasyAEClient BaseClient
    {
        get
        {
            Contract.Ensures(Contract.Result<IEasyAEClient>() != null);

            return null;
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected set
        {
            // Contract checks
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }


    /// <summary>
    /// Releases the resources used by this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);
    }


    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType" />; or <b>null</b>, if there is no service object
    /// of type <paramref name="serviceType" />.
    /// </returns>
    [CanBeNull]
    Object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, nameof(serviceType));

        return GetService(serviceType);
    }

    /// <summary>
    /// Infrastructure. Gets the handle ranges allocated by this client.
    /// </summary>
    [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public virtual IEnumerable<Int32Range> HandleRanges
    {
        get
        {
            return BaseClient.HandleRanges;
        }
    }


    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [Description("Gets the OPC technologies supported.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public virtual OpcTechnologies SupportedTechnologies
    {
        get
        {
            return BaseClient.SupportedTechnologies;
        }
    }

    /// <summary>
    /// Returns a value indicating whether the handle is a known handle of a subscription.
    /// </summary>
    /// <param name="handle">
    /// Event subscription handle to test.
    /// </param>
    /// <returns>
    /// <b>true</b> when the handle is known event subscription handle; otherwise <b>false</b>.
    /// </returns>
    public bool IsKnownEventSubscriptionHandle(Int32 handle)
    {
        return BaseClient.IsKnownEventSubscriptionHandle(handle);
    }


    /// <summary>
    /// Retrieves the status of the given alarm or condition.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceDescriptor">
    /// Source descriptor of the source the condition status is requested for.
    /// </param>
    /// <param name="conditionName">
    /// Condition name of the condition the status of which is requested for.
    /// </param>
    /// <param name="attributes">
    /// Attributes which should be retrieved in addition to the event specific attributes.
    /// </param>
    /// <returns>
    /// Object containing collection of condition attributes holding the retrieved condition status.
    /// </returns>
    public virtual AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, String conditionName, Int64[] attributes)
    {
        return BaseClient.GetConditionState(serverDescriptor, sourceDescriptor,
            conditionName, attributes);
    }


    /// <summary>
    /// Acknowledges a single condition.
    /// </summary>
    /// <overloads>
    /// Acknowledges a single condition.
    /// </overloads>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceDescriptor">
    /// Source descriptor of the source the condition to be acknowledged belongs to.
    /// </param>
    /// <param name="conditionName">
    /// Condition name identifying the condition that will be acknowledged.
    /// </param>
    /// <param name="activeTime">
    /// The active time of the condition to be acknowledged.
    /// </param>
    /// <param name="cookie">
    /// The cookie of the condition to be acknowledged
    /// </param>
    /// <param name="acknowledgerId">
    /// The id of the operator acknowledging the condition.
    /// </param>
    /// <param name="comment">
    /// Comment text.
    /// </param>
    public virtual void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, String conditionName,
        DateTime activeTime, Int64 cookie, String acknowledgerId, String comment)
    {
        BaseClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
    }


    /// <summary>
    /// Searches for OPC event servers.
    /// </summary>
    /// <param name="location">
    /// Location to perform the search on.
    /// </param>
    /// <param name="technologies">
    /// OPC technologies to search for.
    /// </param>
    /// <returns>
    /// Array of descriptors of available event servers.
    /// </returns>
    public virtual ServerElementCollection BrowseServers(String location, OpcTechnologies technologies)
    {
        return BaseClient.BrowseServers(location, technologies);
    }


    /// <summary>
    /// Browses the address space of a given event server.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor of the parent node in the event server address space. Use <see cref="AENodeDescriptor.Root" /> to specify the root node.
    /// </param>
    /// <param name="browseParameters">
    /// Additional browse parameters.
    /// </param>
    /// <returns>
    /// Descriptors of subelements lying in the specified subtree.
    /// </returns>
    public virtual AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        return BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }


    /// <summary>
    /// Queries an event server for the list of event categories.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="eventTypes">
    /// Event types to use for filtering.
    /// </param>
    /// <returns>
    /// Containing names and descriptions of the categories.
    /// </returns>
    public virtual AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        return BaseClient.QueryEventCategories(serverDescriptor, eventTypes);
    }


    /// <summary>
    /// Queries an event server for the list of event condition classes supported by a specific source.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="sourceNodeDescriptor">
    /// Descriptor of the source that is to be queried.
    /// </param>
    /// <returns>
    /// Descriptors of event condition classes supported by the specified event source.
    /// </returns>
    public virtual AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        return BaseClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }


    /// <summary>
    /// Subscribes for OPC events.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Descriptor of the event server.
    /// </param>
    /// <param name="subscriptionParameters">
    /// The event subscription parameters.
    /// </param>
    /// <param name="refreshWhenActive">
    /// Indicates whether events should be refreshed if subscription is already active.
    /// </param>
    /// <param name="callback">
    /// Callback for the event notification.
    /// </param>
    /// <param name="state">
    /// Callback arguments.
    /// </param>
    /// <returns>
    /// Numeric handle to be used when modifying or cancelling the subscription.
    /// </returns>
    public virtual Int32 SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters, Boolean refreshWhenActive, EasyAENotificationEventHandler callback, Object state)
    {
        return IEasyAEClientExtension.SubscribeEvents(BaseClient, Delegate(
            new EasyAEEventsSubscriptionArguments(serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state)));
    }


    /// <summary>
    /// Changes notification rate and/or filter of an existing event subscription.
    /// </summary>
    /// <param name="handle">
    /// Handle of the event subscription to modify.
    /// </param>
    /// <param name="notificationRate">
    /// Notification rate to set, or <see cref="Timeout.Subscription">Timeout.Subscription</see>
    /// to leave the notification rate unchanged.
    /// </param>
    /// <param name="filter">
    /// Filter to set, or <b>null</b> to leave the filter unchanged.
    /// </param>
    /// <param name="active">
    /// Whether the subscription should be active.
    /// </param>
    public virtual void ChangeEventSubscription(Int32 handle, Int32 notificationRate, AESubscriptionFilter filter, Boolean active)
    {
        BaseClient.ChangeEventSubscription(handle, notificationRate, filter, active);
    }


    /// <summary>
    /// Issues a subscription refresh of an existing event subscription.
    /// </summary>
    /// <param name="handle">
    /// Handle of the event subscription to refresh.
    /// </param>
    public virtual void RefreshEventSubscription(Int32 handle)
    {
        BaseClient.RefreshEventSubscription(handle);
    }


    /// <summary>
    /// Cancels and frees the given event subscription associated with this client.
    /// </summary>
    /// <param name="handle">
    /// Handle of the event subscription to free.
    /// </param>
    public virtual void UnsubscribeEvents(Int32 handle)
    {
        BaseClient.UnsubscribeEvents(handle);
    }


    /// <summary>
    /// Cancels and frees all existing event subscriptions associated with this client.
    /// </summary>
    public virtual void UnsubscribeAllEvents()
    {
        BaseClient.UnsubscribeAllEvents();
    }


    /// <summary>
    /// Retrieves notification event args. If none are available, blocks until an item becomes available
    /// or until the time-out expires.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Millisecond time-out, or <see cref="Timeout.Subscription" /> to use previously set subscription
    /// time-out, or <see cref="Timeout.Infinite" /> to never time out.
    /// </param>
    /// <returns>
    /// Notification event args, or <b>null</b> if time-out expired.
    /// </returns>
    public virtual EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        // Base method
        EasyAENotificationEventArgs eventArgs = BaseClient.PullNotification(millisecondsTimeout);

        // Undelegate
        if (eventArgs != null)
            return Undelegate(eventArgs);

        // Pass through null
        return null;
    }


    /// <summary>
    /// Retrieves an array of notification event args. If none are available, blocks until at least one item
    /// becomes available or until the time-out expires.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Millisecond time-out, or <see cref="Timeout.Subscription" /> to use previously set subscription
    /// time-out, or <see cref="Timeout.Infinite" /> to never time out.
    /// </param>
    /// <returns>
    /// Array of notification event args, or <b>null</b> if time-out expired.
    /// </returns>
    public virtual EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        // Base method
        EasyAENotificationEventArgs[] eventArgsArray = BaseClient.PullMultipleNotifications(millisecondsTimeout);

        // Undelegate
        if (eventArgsArray != null)
            return Undelegate(eventArgsArray);

        // Pass through null
        return null;
    }


    /// <summary>
    /// Raised for every OPC event subscribed to by the SubscribeEvents method.
    /// This method can be called whether this is a refresh or standard event notification.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;


    /// <summary>
    /// Delegates event subscription arguments.
    /// </summary>
    /// <param name="arguments">
    /// Original event subscription arguments.
    /// </param>
    /// <returns>
    /// Delegated event subscription arguments.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
    protected virtual EasyAEEventsSubscriptionArguments Delegate([NotNull] EasyAEEventsSubscriptionArguments arguments)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(arguments, nameof(arguments));
        Contract.Ensures(Contract.Result<EasyAEEventsSubscriptionArguments>() != null);

        return null;
    }


    /// <summary>
    /// When overridden in a derived class, releases the unmanaged resources used by the object
    /// and, optionally, releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <b>true</b> to release both managed and unmanaged resources; <b>false</b>
    /// to release only unmanaged resources.
    /// </param>

    protected virtual void Dispose(bool disposing)
    {
        Contract.Ensures(_disposed);
    }


    /// <summary>
    /// A helper method for derived classes to dispose the base client.
    /// </summary>
    protected virtual void DisposeBaseClient()
    {
        // Dispose the base client if it implements IDisposable
        IDisposable baseDisposable = BaseClient as IDisposable;
        if (baseDisposable != null)
            baseDisposable.Dispose();
    }


    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType" />; or <b>null</b>, if there is no service object
    /// of type <paramref name="serviceType" />.
    /// </returns>
    [CanBeNull]
    protected virtual Object GetService([NotNull] Type serviceType)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));

        return null;
    }


    /// <summary>
    /// Invokes <see cref="EventingFailure" /> event handlers. Provided for derived classes.
    /// </summary>
    /// <param name="failureEventArgs">
    /// Failure event args.
    /// </param>
    protected void InvokeEventingFailure([NotNull] FailureEventArgs failureEventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
    }


    /// <summary>
    /// Invokes <see cref="Notification"/> event handlers. Provided for derived classes.
    /// </summary>
    /// <param name="notificationEventArgs">
    /// Notification event args.
    /// </param>
    protected void InvokeNotification([NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));
    }


    /// <summary>
    /// Undelegates notification event args.
    /// </summary>
    /// <param name="eventArgs">
    /// Original notification event args.
    /// </param>
    /// <returns>
    /// Undelegated notification event args.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    protected virtual EasyAENotificationEventArgs Undelegate([NotNull] EasyAENotificationEventArgs eventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        Contract.Requires<ArgumentException>(
            (eventArgs == null) || (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));
        Contract.Ensures(Contract.Result<EasyAENotificationEventArgs>() != null);

        return null;
    }


    /// <summary>
    /// Undelegates array of notification event args.
    /// </summary>
    /// <param name="eventArgsArray">
    /// Original array of notification event args.
    /// </param>
    /// <returns>
    /// Undelegated array of notification event args.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    protected EasyAENotificationEventArgs[] Undelegate([NotNull] EasyAENotificationEventArgs[] eventArgsArray)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(eventArgsArray, nameof(eventArgsArray));
        Contract.Ensures(Contract.Result<EasyAENotificationEventArgs[]>() != null);

        return null;
    }


    #region Private Methods

    private void BaseClientOnEventingFailure([NotNull] Object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
    }

    private void BaseClientOnNotification([NotNull] Object sender, [NotNull] EasyAENotificationEventArgs eventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
    }


    [ContractVerification(false)]
    private bool HasBaseClient()
    {
        return (_baseClient != null);
    }

    #endregion

    #region Object Invariant

    /// <summary>
    /// Defines object invariant.
    /// </summary>
#if (CONTRACTS_FULL)

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_baseClient != null);
    }

#endif
    #endregion

}

}
