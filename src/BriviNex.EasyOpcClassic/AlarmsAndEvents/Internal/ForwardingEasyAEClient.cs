using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Forwarding implementation of the <see cref="IEasyAEClient"/> interface.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[DisplayName("Forwarding Easy OPC-A&E Client")]
public class ForwardingEasyAEClient : Object2, IEasyAEClient, IDisposable
{
    #region IDisposable Members // Dispose pattern

    /// <summary>
    /// Whether the object has already been disposed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _disposed;

    ~ForwardingEasyAEClient()
    {
        // Passing false skips the inner client entirely; the finalizer never unhooks or disposes
        // it.
        Dispose(false);
    }

    #endregion

    /// <summary>
    /// The inner client to which all calls are forwarded.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyAEClient _innerClient;

    /// <summary>
    /// Constructor for wrapping an existing client.
    /// </summary>
    /// <param name="innerClient">
    /// The "inner client" to which functionality will be forwarded.
    /// </param>
    public ForwardingEasyAEClient([NotNull] IEasyAEClient innerClient)
    {
        // Checked here as well, so a null argument is reported under the constructor parameter's
        // name rather than the setter's.
        Always.RequiresNotNull(innerClient, nameof(innerClient));

        // Assigning through the property rather than the field is what subscribes the forwarding
        // handlers.
        InnerClient = innerClient;
    }

    #region Inner Client

    /// <summary>
    /// The client to which the functionality is forwarded.
    /// </summary>
    [Description("Inner client to which the functionality is forwarded.")]
    [DisplayName("Inner Client")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public IEasyAEClient InnerClient
    {
        get => _innerClient;

        protected set
        {
            Always.RequiresNotNull(value, nameof(value));

            // Reassigning the same client returns early, so its handlers are never subscribed
            // twice and each notification is forwarded only once.
            if (ReferenceEquals(value, _innerClient))
            {
                return;
            }

            // _innerClient is still null during the first assignment from the constructor, so
            // there is nothing to unhook then.
            if (HasInnerClient())
            {
                // The previous client is only unhooked, not disposed: replacing it leaves its
                // lifetime to whoever holds it.
                UnhookInnerClientEvents();
            }

            // Handlers are hooked only after the field changes, so they attach to the new client
            // and never to the old one.
            _innerClient = value;

            // These handlers keep this wrapper reachable from the inner client until they are
            // unhooked on replacement or disposal.
            _innerClient.EventingFailure += InnerClientOnEventingFailure;
            _innerClient.Notification += InnerClientOnNotification;

        }
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // If Dispose(true) throws, SuppressFinalize is not reached and the finalizer still runs
        // later, doing nothing to the inner client.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region IServiceProvider Members

    /// <summary>
    /// Returns an object that represents a service provided by the <see cref="IEasyAEClient"/>.
    /// </summary>
    /// <param name="serviceType">
    /// A <see cref="Type"/> object that represents the service type that is being requested.
    /// </param>
    /// <returns>
    /// A service object that implements the service specified by the <paramref name="serviceType"/> parameter,
    /// or <b>null</b> if no object could be found that implements the requested <paramref name="serviceType"/>.
    /// </returns>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Is type look-up done directly in this provider?
        if (serviceType == typeof(IEasyAEClient))
            return this;

        // Delegate to the inherited service provider
        return GetService(serviceType);
    }

    #endregion

    #region Client Methods and Properties

    #region Notification Processing

    /// <inheritdoc cref="IEasyAEClient.PullNotificationQueueCapacity"/>
    public int PullNotificationQueueCapacity
    {
        get => InnerClient.PullNotificationQueueCapacity;

        set
        {
            // Negative values are rejected here; zero is passed through, and what zero means is up
            // to the inner client.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

            InnerClient.PullNotificationQueueCapacity = value;
        }
    }

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [Description("Gets the OPC technologies supported.")]
    [DisplayName("Supported Technologies")]
    public virtual OpcTechnologies SupportedTechnologies => InnerClient.SupportedTechnologies;

    #endregion

    #region Event Subscription Information

    /// <inheritdoc cref="IEasyAEClient.GetEventsSubscriptionArguments(int)"/>
    public virtual EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        // The handle is passed through unchecked; an unknown handle is handled by the inner
        // client.
        return InnerClient.GetEventsSubscriptionArguments(handle);
    }

    /// <inheritdoc cref="IEasyAEClient.IsKnownEventsSubscriptionHandle(int)"/>
    public virtual bool IsKnownEventsSubscriptionHandle(int handle)
    {
        return InnerClient.IsKnownEventsSubscriptionHandle(handle);
    }

    #endregion

    #region Methods performed on A&E Conditions

    /// <inheritdoc />
    public virtual AEConditionState GetConditionState(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, long[] attributes)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        Always.RequiresNotNull(attributes, nameof(attributes));

        return InnerClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }

    /// <inheritdoc cref="IEasyAEClient.AcknowledgeCondition" />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(OpcException))]
    public virtual void AcknowledgeCondition(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime,
        [ValueLimits(0, uint.MaxValue)] long cookie,
        string acknowledgerId, string comment)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
        Always.RequiresNotNull(conditionName, nameof(conditionName));
        // Local and Unspecified kinds are rejected even when they denote the same instant, so
        // callers must convert with ToUniversalTime first.
        Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        // The cookie is a long so the whole declared range 0 to uint.MaxValue fits; for example
        // 4294967295 lies inside that range and -1 lies outside it.
        AEUtilities.ValidateCookie(cookie, nameof(cookie));
        Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
        Always.RequiresNotNull(comment, nameof(comment));

        InnerClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor,
            conditionName, activeTime, cookie,
            acknowledgerId, comment);
    }

    #endregion

    #region Accessing Descriptor Elements

    /// <inheritdoc cref="IEasyAEClient.BrowseServers" />
    public virtual ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        Always.RequiresNotNull(location, nameof(location));

        return InnerClient.BrowseServers(location, technologies);
    }

    /// <inheritdoc cref="IEasyAEClient.BrowseNodes" />
    public virtual AENodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    /// <inheritdoc cref="IEasyAEClient.QueryEventCategories" />
    public virtual AECategoryElementCollection QueryEventCategories(
        ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(eventTypes, nameof(eventTypes));

        return InnerClient.QueryEventCategories(serverDescriptor, eventTypes);
    }

    /// <inheritdoc cref="IEasyAEClient.QuerySourceConditions" />
    public virtual AEConditionElementCollection QuerySourceConditions(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
        // A descriptor that is present but has no QualifiedName is also rejected, since conditions
        // are looked up for a named source.
        Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

        return InnerClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }

    #endregion

    #region OPC Events Subscriptions

    /// <inheritdoc cref="IEasyAEClient.SubscribeEvents" />
    public virtual int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        Always.RequiresNotNull(arguments, nameof(arguments));

        return InnerClient.SubscribeEvents(arguments);
    }

    /// <inheritdoc cref="IEasyAEClient.ChangeEventSubscription" />
    public virtual void ChangeEventSubscription(int handle, int notificationRate,
        AESubscriptionFilter filter, bool active)
    {
        // The handle is not checked here; whether it names a live subscription is left to the
        // inner client.
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        Always.RequiresNotNull(filter, nameof(filter));

        InnerClient.ChangeEventSubscription(handle, notificationRate, filter, active);
    }

    /// <inheritdoc />
    public virtual void RefreshEventSubscription(int handle)
    {
        InnerClient.RefreshEventSubscription(handle);
    }

    /// <inheritdoc cref="IEasyAEClient.UnsubscribeEvents" />
    public virtual void UnsubscribeEvents(int handle)
    {
        InnerClient.UnsubscribeEvents(handle);
    }

    /// <inheritdoc cref="IEasyAEClient.UnsubscribeAllEvents" />
    public virtual void UnsubscribeAllEvents()
    {
        InnerClient.UnsubscribeAllEvents();
    }

    #endregion

    #region OPC Notifications Processing

    /// <summary>
    /// Successively calls the <see cref="PullNotification"/> method, and obtains all notifications queued on this client.
    /// </summary>
    /// <param name="maximumCount">
    /// The maximum number of notifications to get. Must be 1 or greater.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The time-out in milliseconds. Must be non-negative or -1 (<see cref="Timeout.Infinite"/>).<br/>
    /// If <b>0</b>, the method will obtain notifications already in the queue, if any were there,
    /// otherwise it will return <b>null</b> immediately (without waiting).<br/>
    /// If greater than <b>0</b>, the method will obtain existing notifications from the queue and continue to
    /// wait for new arriving notifications until the time-out elapses or the maximum count is reached.<br/>
    /// If <b>-1</b> (<see cref="Timeout.Infinite"/>), the method will wait indefinitely until at least one notification is available,
    /// or until the <see cref="WakeUpNotificationPull"/> method is called (in which case <b>null</b> is returned).
    /// </param>
    /// <returns>
    /// An array of <see cref="EasyAENotificationEventArgs"/>, or <b>null</b> if the maximum count is achieved or a
    /// time-out ocurred, or the <see cref="WakeUpNotificationPull"/> method was called.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The caller is responsible for examining the <b>NotificationData</b> property whether it, in fact,
    /// contains a notification (if <b>PerformedReadDuringRefresh</b> is <b>true</b>).
    /// </para>
    /// </remarks>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public virtual EasyAENotificationEventArgs[] PullMultipleNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
    {
        // Zero is rejected; at least one notification must be allowed per call.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        // Per the parameter description, -1 (Timeout.Infinite) means wait without limit and 0
        // means return at once; other negative values are out of range.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        return InnerClient.PullMultipleNotifications(maximumCount, millisecondsTimeout);
    }

    /// <inheritdoc cref="IEasyAEClient.Notification" />
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    [DisplayName("Notification")]
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    /// <inheritdoc cref="IEasyAEClient.EventingFailure" />
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [DisplayName("Eventing Failure")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    #endregion

    #endregion

    #region Internal protected methods

    /// <summary>
    /// Implements the core of the I.Dispose pattern - releases the resources.
    /// </summary>
    /// <param name="disposing">
    /// True if called from Dispose(); false if called from the finalizer. If set to false, do not reference
    /// other objects.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        // The flag is set only after InnerDispose returns, so if cleanup throws, a later Dispose
        // call runs it again; after a success every further call does nothing.
        if (!_disposed)
        {
            InnerDispose(disposing);
            _disposed = true;
        }
    }

    /// <summary>
    /// Disposes the inner client.
    /// </summary>
    protected virtual void DisposeInnerClient()
    {
        // A derived class can override this to keep the inner client alive when the wrapper is
        // disposed.
        (InnerClient as IDisposable)?.Dispose();
    }

    /// <summary>
    /// Returns an object that represents a service provided by the <see cref="ForwardingEasyAEClient"/>
    ///  or by its parent (the inner client, in particular).
    /// </summary>
    /// <param name="serviceType">
    /// A <see cref="Type"/> object that represents the service type that is being requested.
    /// </param>
    /// <returns>
    /// A service object that implements the service specified by the <paramref name="serviceType"/> parameter,
    /// or <b>null</b> if no object could be found that implements the requested <paramref name="serviceType"/>.
    /// </returns>
    [CanBeNull]
    protected virtual object GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Is type look-up done directly in this object?
        if (serviceType == typeof(IDisposable))
            return this;
        // Only IDisposable and IEasyAEClient are answered by this object; every other type goes to
        // the inner client, which may return null.
        if (serviceType == typeof(IEasyAEClient))
            return this;

        // Delegate to the inherited service provider
        return InnerClient.GetService(serviceType);
    }

    /// <summary>
    /// Handles the <see cref="IEasyAEClient.EventingFailure"/> event of the inner client.
    /// </summary>
    protected virtual void InnerClientOnEventingFailure([NotNull] object sender,
        [NotNull] FailureEventArgs failureEventArgs)
    {
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));

        // The event field is read once into an argument, so an unsubscribe on another thread
        // between the null check and the call cannot make the call hit null.
        InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
    }

    /// <summary>
    /// Handles the <see cref="IEasyAEClient.Notification"/> event of the inner client.
    /// </summary>
    protected virtual void InnerClientOnNotification([NotNull] object sender,
        [NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        // Re-raised with this wrapper as sender; the inner client's sender argument is only
        // checked, not passed on.
        InvokeNotificationEventHandler(Notification, notificationEventArgs);
    }

    /// <summary>
    /// Performs object cleanup.
    /// </summary>
    /// <param name="disposing">
    /// True if called from Dispose(); false if called from the finalizer. If set to false, do not reference
    /// other objects.
    /// </param>
    /// <remarks>
    /// This method may be called multiple times.
    /// </remarks>
    protected virtual void InnerDispose(bool disposing)
    {
        // From the finalizer the inner client is left alone, since it may already have been
        // finalized itself.
        if (disposing)
        {
            // Release event-related references
            UnhookInnerClientEvents();
            // Release the inner client itself
            DisposeInnerClient();
        }
    }

    /// <summary>
    /// Calls the specified <paramref name="eventingFailureEventHandler"/>, passing it the specified
    /// <paramref name="failureEventArgs"/>.
    /// </summary>
    /// <param name="eventingFailureEventHandler">
    /// The event handler to call. Can be <b>null</b>.
    /// </param>
    /// <param name="failureEventArgs">
    /// The <see cref="FailureEventArgs"/> to pass to the event handler.
    /// </param>
    protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler eventingFailureEventHandler,
        [NotNull] FailureEventArgs failureEventArgs)
    {
        Always.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));

        if (eventingFailureEventHandler != null)
        {
            // The sender is this wrapper, not the inner client, so subscribers never see the
            // wrapped object.
            eventingFailureEventHandler(this, failureEventArgs);
        }
    }

    /// <summary>
    /// Calls the specified <see cref="EasyAENotificationEventHandler"/>, passing it the specified
    /// <see cref="EasyAENotificationEventArgs"/>, then calls the callback associated with <see cref="EasyAEEventsSubscriptionArguments"/>.
    /// </summary>
    protected void InvokeNotificationEventAndCallback([NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        // The client-wide Notification event always fires before the per-subscription callback; a
        // null callback is skipped by the null check in the invoker.
        InvokeNotificationEventHandler(Notification, notificationEventArgs);
        InvokeNotificationEventHandler(notificationEventArgs.Arguments.Callback, notificationEventArgs);
    }

    /// <summary>
    /// Calls the specified <paramref name="notificationEventHandler"/>, passing it the specified
    /// <paramref name="notificationEventArgs"/>.
    /// </summary>
    /// <param name="notificationEventHandler">
    /// The event handler to call. Can be <b>null</b>.
    /// </param>
    /// <param name="notificationEventArgs">
    /// The <see cref="EasyAENotificationEventArgs"/> to pass to the event handler.
    /// </param>
    protected virtual void InvokeNotificationEventHandler([CanBeNull] EasyAENotificationEventHandler notificationEventHandler,
        [NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        if (notificationEventHandler != null)
        {
            notificationEventHandler(this, notificationEventArgs);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Release event-related references.
    /// </summary>
    private void UnhookInnerClientEvents()
    {
        _innerClient.EventingFailure -= InnerClientOnEventingFailure;
        _innerClient.Notification -= InnerClientOnNotification;
    }

    /// <summary>
    /// Returns whether the object has an inner client.
    /// </summary>
    private bool HasInnerClient()
    {
        // False only before the constructor's first assignment, because the setter rejects null.
        return _innerClient != null;
    }

    #endregion

    #region ObjectInvariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

}
