using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{

////////////////////////////////////////////////////////////////////////////////////////////

#region ForwardingEasyAEClient class

/// <summary>
/// Client for OPC Alarms&amp;Events that forwards its functionality to a base client.
/// </summary>
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ForwardingEasyAEClient : IDisposable, IEasyAEClient, IServiceProvider
{
    #region Fields

    /// <summary>
    /// Written only through BaseClient, which also moves the event hookups; assigning the field
    /// directly would skip them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private IEasyAEClient _baseClient;

    private bool _disposed;

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Finalizer.
    /// </summary>
    ~ForwardingEasyAEClient()
    {
        // Passes false, so only unmanaged cleanup applies on the finalizer thread.
        Dispose(false);
    }

    /// <summary>
    /// Forwarding client constructor.
    /// </summary>
    /// <param name="baseClient">Base client to which the functionality is forwarded.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ForwardingEasyAEClient([NotNull] IEasyAEClient baseClient)
    {
        ContractUtils.RequiresNotNull(baseClient, "baseClient");

        // Assigning through the property hooks the base client's EventingFailure and Notification
        // events from the start.
        BaseClient = baseClient;
    }

    #endregion

    #region Inherited (IEasyAEClient)

    #region Properties

    /// <summary>
    /// Base client to which the functionality is forwarded.
    /// </summary>
    /// <exception cref="ArgumentNullException">Value was null.</exception>
    [Description("Base client to which the functionality is forwarded.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IEasyAEClient BaseClient
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEasyAEClient>();

            return _baseClient;
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // A null value fails here, before any handler moves, so the old client stays hooked.
            ContractUtils.RequiresNotNull(value, "value");

            // The old client is unhooked before the new one is hooked, so each event keeps exactly
            // one handler. This holds even when the same client is assigned again. Only the
            // current base client's events reach this client's subscribers.
            if (_baseClient != null)
                _baseClient.EventingFailure -= BaseClientOnEventingFailure;

            value.EventingFailure += BaseClientOnEventingFailure;
            if (_baseClient != null)
                _baseClient.Notification -= BaseClientOnNotification;
            value.Notification += BaseClientOnNotification;

            _baseClient = value;
        }
    }

    #endregion
    #endregion

    #region Inherited (other)

    #region IDisposable

    #region Methods

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Neither Dispose path disposes the base client or unhooks its events.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #endregion

    #region IServiceProvider

    #region Properties

    /// <summary>
    /// Infrastructure. Gets the handle ranges allocated by this client.
    /// </summary>
    [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public virtual IEnumerable<Int32Range> HandleRanges
    {
        // Handles come from the base client, so its ranges are reported as they are.
        get { return BaseClient.HandleRanges; }
    }

    #endregion

    #region Methods

    [CanBeNull]
    object IServiceProvider.GetService([JetBrains.Annotations.NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, "serviceType");

        // Routes to the virtual overload so that derived classes can change the lookup.
        return GetService(serviceType);
    }

    #endregion

    #endregion
    #endregion

    #region Members of IEasyAEClient

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [Description("Gets the OPC technologies supported.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public virtual OpcTechnologies SupportedTechnologies
    {
        get { return BaseClient.SupportedTechnologies; }
    }

    /// <summary>
    /// Determines whether the specified handle is a known event subscription handle.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <returns>Whether the handle is known.</returns>
    public bool IsKnownEventSubscriptionHandle(int handle)
    {
        return BaseClient.IsKnownEventSubscriptionHandle(handle);
    }

    /// <summary>
    /// Gets condition state of an OPC event source.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="sourceDescriptor">OPC source descriptor.</param>
    /// <param name="conditionName">Condition name.</param>
    /// <param name="attributes">List of attributes to retrieve; can be null to retrieve everything available.</param>
    /// <returns>Condition state.</returns>
    public virtual AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, long[] attributes)
    {
        return BaseClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    /// <summary>
    /// Acknowledges an alarm condition. Corresponds to OPCAE interface method Acknowledge.
    /// </summary>
    /// <param name="serverDescriptor">The OPC server descriptor.</param>
    /// <param name="sourceDescriptor">OPC source descriptor.</param>
    /// <param name="conditionName">Condition name.</param>
    /// <param name="activeTime">Active time of the condition.</param>
    /// <param name="cookie">Subscription cookie.</param>
    /// <param name="acknowledgerId">Acknowledger ID.</param>
    /// <param name="comment">Comment.</param>
    public virtual void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, long cookie, string acknowledgerId,
        string comment)
    {
        BaseClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
            acknowledgerId, comment);
    }

    /// <summary>
    /// Browses OPC servers.
    /// </summary>
    /// <param name="location">Location (machine name).</param>
    /// <param name="technologies">OPC technologies to browse for.</param>
    /// <returns>OPC server descriptors.</returns>
    public virtual ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        return BaseClient.BrowseServers(location, technologies);
    }

    /// <summary>
    /// Browses nodes in an OPC alarms&amp;events server.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="parentNodeDescriptor">Parent node, or null to browse root elements.</param>
    /// <param name="browseParameters">Browse parameters (such as specific filters and browse type).</param>
    /// <returns>Node elements.</returns>
    public virtual AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        return BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <summary>
    /// Queries event categories.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="eventTypes">Event types.</param>
    /// <returns>Category elements.</returns>
    public virtual AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        return BaseClient.QueryEventCategories(serverDescriptor, eventTypes);
    }

    /// <summary>
    /// Queries the names of a condition attributes and their supported categories.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="sourceNodeDescriptor">Source descriptor.</param>
    /// <returns>Condition elements.</returns>
    public virtual AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
        AENodeDescriptor sourceNodeDescriptor)
    {
        return BaseClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    /// <summary>
    /// Starts subscribing to events.
    /// </summary>
    /// <param name="serverDescriptor">OPC server descriptor.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <param name="refreshWhenActive">Whether a refresh is made before subscription becomes active.</param>
    /// <param name="callback">Callback method to be called following the IOPCEventSink::OnEvent method.</param>
    /// <param name="state">Client-specified state; will be saved and provided to the callback.</param>
    /// <returns>Handle to subscription, to be used when unsubscribing.</returns>
    /// <exception cref="ArgumentException">
    /// <paramref name="serverDescriptor" /> contains not enough specification --
    /// either ProgID or server class ID must be provided.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="serverDescriptor" /> is already specified by
    /// <see cref="EasyAEClientSIO" />.ServerDescriptor.
    /// </exception>
    /// <!-- The following comments "CX220:XxxNeedOnlyOne are to silent the VSI Analyzer
    ///               by unrecognized reason (*XXX attributes are not counted). -->
    /// <!-- CX220:EventsNeedOnlyOne -->
    /// <!-- CX220:DataChangedNeedOnlyOne -->
    /// <!-- CX220:StatusesNeedOnlyOne -->
    public virtual int SubscribeEvents(ServerDescriptor serverDescriptor,
        AESubscriptionParameters subscriptionParameters,
        bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
    {
        // The base client is never given the caller's callback directly; in this class it travels
        // only inside the wrapped state built by Delegate.
        var arguments = new EasyAEEventsSubscriptionArguments(serverDescriptor, subscriptionParameters,
            refreshWhenActive, callback, state);
        // The handle returned is the base client's, unchanged.
        return BaseClient.SubscribeEvents(Delegate(arguments));
    }

    /// <summary>
    /// Changes an event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    /// <param name="notificationRate">Requested notification rate; expressed in milliseconds.</param>
    /// <param name="filter">New event subscription filter.</param>
    /// <param name="active">Whether subscription should be active.</param>
    public virtual void ChangeEventSubscription(int handle,  int notificationRate, 
        AESubscriptionFilter filter, bool active)
    {
        BaseClient.ChangeEventSubscription(handle, notificationRate, filter, active);
    }

    /// <summary>
    /// Refresh an event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    public virtual void RefreshEventSubscription(int handle)
    {
        BaseClient.RefreshEventSubscription(handle);
    }

    /// <summary>
    /// Stop subscribing to an OPC event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle.</param>
    public virtual void UnsubscribeEvents(int handle)
    {
        BaseClient.UnsubscribeEvents(handle);
    }

    /// <summary>
    /// Stop subscribing to all OPC event subscriptions opened by this instance of the object.
    /// </summary>
    public virtual void UnsubscribeAllEvents()
    {
        BaseClient.UnsubscribeAllEvents();
    }

    /// <summary>
    /// Synchronously waits for one event callback. Number of milliseconds to wait for an event is specified.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <returns>OPC event data structure filled with the data; or null to indicate timeout.</returns>
    public virtual EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        var eventArgs = BaseClient.PullNotification(millisecondsTimeout);
        // A null result means timeout and is passed through without conversion.
        if (eventArgs == null)
            return null;
        return Undelegate(eventArgs);
    }

    /// <summary>
    /// Synchronously waits for one ore more event callbacks. Number of milliseconds to wait for an event is specified.
    /// Returns all events that are in the queue at one time snapshot.
    /// </summary>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <returns>Array of OPC event descriptors filled with the data; or null to indicate timeout.</returns>
    public virtual EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        var eventArgs = BaseClient.PullMultipleNotifications(millisecondsTimeout);
        // A null array means timeout; otherwise each element is converted.
        if (eventArgs != null)
            return Undelegate(eventArgs);
        return null;
    }

    /// <summary>
    /// Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this
    /// is a refresh or standard event notification.
    /// </summary>
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_SubscribeEvents")]
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    #endregion

    #region Protected methods

    /// <summary>
    /// Delegates the specified arguments.
    /// </summary>
    /// <param name="arguments">The arguments.</param>
    /// <returns>
    /// Arguments to be passed on the inner level.
    /// </returns>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
    [JetBrains.Annotations.NotNull]
    protected virtual EasyAEEventsSubscriptionArguments Delegate(
        [JetBrains.Annotations.NotNull] EasyAEEventsSubscriptionArguments arguments)
    {
        // Wraps the caller's subscription for the base client. The inner arguments keep the
        // server, the parameters and the refresh flag. Their callback is a private method of this
        // client that passes the converted notification to the caller's callback, and their state
        // is the caller's arguments, which Undelegate recovers later.
        ContractUtils.RequiresNotNull(arguments, "arguments");
        ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();

        // A subscription without a callback goes to the base client unwrapped, with the caller's
        // own arguments and State.
        if (arguments.Callback == null)
            return arguments;

        // From here on, a subscription with a callback always has a non-null State; a null one is
        // replaced by a fresh placeholder object.
        if (arguments.State == null)
            arguments.State = new object();

        // Return the inner object
        return new EasyAEEventsSubscriptionArguments(arguments.ServerDescriptor, arguments.SubscriptionParameters,
            arguments.RefreshWhenActive, new EasyAENotificationEventHandler(BaseClientOnCallback), arguments);
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected virtual void Dispose(bool disposing)
    {
        Contract.Ensures(_disposed);
    }

    /// <summary>
    /// Infrastructure. Forwards a service request.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    [CanBeNull]
    protected virtual object GetService([JetBrains.Annotations.NotNull] Type serviceType)
    {
        ContractUtils.RequiresNotNull(serviceType, "serviceType");

        // The base client is asked first, so its services take precedence over this wrapper. It
        // must implement IServiceProvider, or the cast throws InvalidCastException.
        var service = ((IServiceProvider)_baseClient).GetService(serviceType);
        if (service != null)
            return service;

        // Fallback used when the base client returned null: requests for IEasyAEClient,
        // ForwardingEasyAEClient or any other type this instance satisfies return the wrapper
        // itself.
        if (serviceType.IsInstanceOfType(this))
            return this;

        return null;
    }

    /// <summary>
    /// Invokes the EventingFailure event.
    /// </summary>
    protected void InvokeEventingFailure([JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
    {
        ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");

        // This is an event raiser.

        // Copy a reference to the delegate field now into a temporary field for thread safety
        var temp = EventingFailure;

        // If any method registered in the delegate...
        if (temp != null)
        {
            // Call the delegate...
            temp(this, failureEventArgs);
        }
    }

    /// <summary>
    /// Raises the Notification event.
    /// </summary>
    /// <param name="notificationEventArgs">The <see cref="EasyAENotificationEventArgs"/> instance containing the notification event data.</param>
    protected void InvokeNotification([JetBrains.Annotations.NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        ContractUtils.RequiresNotNull(notificationEventArgs, "notificationEventArgs");

        // This is an event raiser.

        // Copy a reference to the delegate field now into a temporary field for thread safety
        EasyAENotificationEventHandler handler = Notification;

        // If any method registered in the delegate...
        if (handler != null)
        {
            // Call the delegate(s)...
            handler(this, notificationEventArgs);
        }
    }

    /// <summary>
    /// Converts the specified event arguments.
    /// </summary>
    /// <param name="eventArgs">The event arguments.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    [JetBrains.Annotations.NotNull]
    protected virtual EasyAENotificationEventArgs Undelegate([JetBrains.Annotations.NotNull] EasyAENotificationEventArgs eventArgs)
    {
        // Reverses Delegate by reading the inner arguments' State as the caller's arguments. The
        // rebuilt notification carries those arguments, plus the base client's handle,
        // subscription state, events, exception and error code copied unchanged. If State holds
        // any other type, the cast throws InvalidCastException.
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        // Precondition: if the inner arguments have a callback, their State must be non-null.
        Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Arguments.Callback == null) ||
            (eventArgs.Arguments.State != null));
        ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();

        if (eventArgs == null)
            return null;

        // Subscriptions without a callback were passed to the base client unwrapped.
        if (eventArgs.Arguments.Callback == null)
            return eventArgs;

        EasyAEEventsSubscriptionArguments arguments = (EasyAEEventsSubscriptionArguments)eventArgs.Arguments.State;
        return new EasyAENotificationEventArgs(arguments, eventArgs.SubscriptionHandle, eventArgs.SubscriptionState,
            eventArgs.Events, eventArgs.Exception, eventArgs.ErrorCode);
    }

    /// <summary>
    /// Converts the specified event arguments.
    /// </summary>
    /// <param name="eventArgsArray">The event arguments array.</param>
    [JetBrains.Annotations.NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    protected EasyAENotificationEventArgs[] Undelegate([JetBrains.Annotations.NotNull] EasyAENotificationEventArgs[] eventArgsArray)
    {
        ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
        ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs[]>();

        // The result has the same length and order as the input.
        var result = new EasyAENotificationEventArgs[eventArgsArray.Length];
        for (int i = 0; i < eventArgsArray.Length; i++)
            result[i] = Undelegate(eventArgsArray[i]);

        return result;
    }

    #endregion

    #region Private methods

    private void BaseClientOnCallback(object sender, EasyAENotificationEventArgs eventArgs)
    {
        EasyAENotificationEventArgs outerEventArgs = Undelegate(eventArgs);
        outerEventArgs.Arguments.Callback(this, outerEventArgs);
    }

    private void BaseClientOnEventingFailure([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");

        // Re-raised with this client as the sender; the failure arguments pass unchanged.
        InvokeEventingFailure(failureEventArgs);
    }

    private void BaseClientOnNotification([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyAENotificationEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

        // Notifications from the base client are converted through Undelegate before being
        // re-raised, with this client as the sender.
        InvokeNotification(Undelegate(eventArgs));
    }

    #endregion

    #region Object invariant

    [ContractVerification(false)]
    private bool HasBaseClient()
    {
        return _baseClient != null;
    }

    /// <summary>
    /// Having this method fail defines the object invariant, see:
    /// http://research.microsoft.com/en-us/projects/specsharp/manual/object_invariant.htm
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private void ObjectInvariant()
    {
        // The constructor always assigns through the null-rejecting setter, so the base client is
        // set from construction on.
        Contract.Invariant(_baseClient != null);
    }

    #endregion
}

#endregion
}
