using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// A class for decorating a <see cref="IEasyUAClient"/>.
/// </summary>
[ComVisible(false)]
[DisplayName("Forwarding AlleRo Client")]
public class ForwardingEasyUAClient : IEasyUAClient
{
    // Intentionally not through property, to prevent endless recursion
    private bool _disposed;

    /// <summary>
    /// Hidden from the debugger so the InnerClient property shows instead of this field too.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyUAClient _innerClient;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="innerClient">The inner client.</param>
    public ForwardingEasyUAClient([NotNull] IEasyUAClient innerClient)
    {
        // Checked here as well as in the setter so the failure names the constructor argument.
        Always.RequiresNotNull(innerClient);
        // Goes through the setter so the inner client's events get hooked from the start.
        InnerClient = innerClient;
    }

    /// <summary>
    /// The destructor.
    /// </summary>
    ~ForwardingEasyUAClient()
    {
        // Called with false, so the inner client is neither unhooked nor disposed from the
        // finalizer, since it may already be finalized.
        Dispose(false);
    }

    /// <summary>
    /// Inner client to which the functionality is delegated.
    /// </summary>
    [DisplayName("Inner Client")]
    [Description("Inner client to which the functionality is delegated.")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public IEasyUAClient InnerClient
    {
        // Never null after construction, because the setter rejects null and the constructor
        // always assigns it.
        get => _innerClient;
        // Protected so derived classes can swap the inner client while events stay wired to the
        // current one.
        protected set
        {
            // Null is refused, so _innerClient stays non-null once set.
            Always.RequiresNotNull(value);
            // Setting the same client again returns early; rehooking would subscribe the handlers
            // twice and double every notification.
            if (ReferenceEquals(value, _innerClient))
                return;

            // Unhook at the old client if any.
            if (HasInnerClient())
                UnhookInnerClientEvents();

            // Safely change the value
            _innerClient = value;

            // Hook at the (new) inner client
            _innerClient.DataChangeNotification +=
                InnerClientOnDataChangeNotification;
            // The three subscriptions here must stay matched with the three removals in
            // UnhookInnerClientEvents.
            _innerClient.EventingFailure +=
                InnerClientOnEventingFailure;
            // Notifications from the inner client re-raise this wrapper's events with this wrapper
            // as sender.
            _innerClient.EventNotification +=
                InnerClientOnEventNotification;
        }
    }

    /// <summary>
    /// Dispose the instance.
    /// </summary>
    public void Dispose()
    {
        // Releases managed state, which includes disposing the inner client; the wrapper owns it.
        Dispose(true);
        // Nothing is left for the finalizer once Dispose(true) has run.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Capacity of the queue for pulled data change notifications, as maintained by the inner client.
    /// </summary>
    public int PullDataChangeNotificationQueueCapacity
    {
        // No local state; the capacity lives only in the inner client.
        get => _innerClient.PullDataChangeNotificationQueueCapacity;
        set
        {
            // Zero is allowed; negative values are refused before reaching the inner client.
            Always.Requires(value >= 0, nameof(value));
            _innerClient.PullDataChangeNotificationQueueCapacity = value;
        }
    }

    /// <summary>
    /// Capacity of the queue for pulled event notifications, as maintained by the inner client.
    /// </summary>
    public int PullEventNotificationQueueCapacity
    {
        get => _innerClient.PullEventNotificationQueueCapacity;
        set
        {
            // Same rule as the data change queue: zero or more.
            Always.Requires(value >= 0, nameof(value));
            _innerClient.PullEventNotificationQueueCapacity = value;
        }
    }

    /// <summary>
    /// A synchronous version of the <see cref="BrowseMultipleAsync" /> method.
    /// </summary>
    /// <param name="browseArgumentsArray">An array of values, each one containing arguments for the operation.</param>
    /// <returns>
    /// An array of values, each one containing information about the result of the corresponding element of the
    /// <paramref name="browseArgumentsArray" />.
    /// </returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
    {
        // Refuses a null array or null elements here, before the inner client is called.
        browseArgumentsArray.RequiresAllNotNull();

        // Results come back from the inner client without change, one per argument in the same
        // order.
        return InnerClient.BrowseMultiple(browseArgumentsArray);
    }

    /// <summary>
    /// A synchronous version of the <see cref="CallMultipleMethodsAsync" /> method.
    /// </summary>
    /// <param name="callArgumentsArray">An array of values, each one containing arguments for the operation.</param>
    /// <returns>
    /// An array of values, each one containing information about the result of the corresponding element of the
    /// <paramref name="callArgumentsArray" />.
    /// </returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
    {
        // Same null rule as the other multiple-item calls.
        callArgumentsArray.RequiresAllNotNull();

        return InnerClient.CallMultipleMethods(callArgumentsArray);
    }

    /// <summary>
    /// Changes subscription dynamic properties for given monitored items.
    /// </summary>
    /// <param name="subscriptionChangeArgumentsArray">
    /// An array of values, each one specifying identifier and new properties of one subscription.
    /// </param>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual void ChangeMultipleMonitoredItemSubscriptions(
        EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // Every element must be non-null; the inner client gets the array as given.
        subscriptionChangeArgumentsArray.RequiresAllNotNull();

        InnerClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
    }

    /// <inheritdoc/>
    public virtual UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
    {
        // Only the query is checked for null; the inner client does the rest.
        Always.RequiresNotNull(discoveryQuery);

        return InnerClient.Discover(discoveryQuery);
    }

    /// <summary>
    /// Gets the arguments of a monitored item based on its handle.
    /// </summary>
    /// <param name="handle">Handle of the monitored item.</param>
    /// <returns>Arguments of the monitored item.</returns>
    /// <remarks>
    /// <para>
    /// Note that for automatically subscribed monitored items (see
    /// <see cref="EasyUADataChangeGroupingModes.ByCategoryAndParameters" />), the arguments may not exactly be those
    /// specified by the client when the monitored item was subscribed, due to minor parameter differences that are
    /// forgiven for the sake of better performance. However, this shouldn't create a problem for you. If you are
    /// looking for your subscription, look it up as any subscription that has the length of its
    /// <see cref="EasyUADataChangeNotificationEventArguments.ReadReplySubsetArray"/> array nonzero is your
    /// subscription.
    /// </para>
    /// </remarks>
    public virtual EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        // Handle validity is left entirely to the inner client.
        return InnerClient.GetMonitoredItemArguments(handle);
    }

    /// <summary>
    /// Gets the dictionary of handle-indexed monitored item arguments.
    /// </summary>
    /// <returns>The dictionary of handle-indexed monitored item arguments.</returns>
    public virtual EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        return InnerClient.GetMonitoredItemArgumentsDictionary();
    }

    #region IServiceProvider Members

    /// <inheritdoc/>
    [CanBeNull]
    object? IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // Explicit interface path always asks for an optional service, so a missing one yields
        // null, not an exception.
        Always.RequiresNotNull(serviceType);
        return GetService(serviceType, false);
    }

    #endregion

    /// <summary>
    /// Checks that the monitored item subscription handle is known, that is, has been returned by
    /// <see cref="SubscribeMonitoredItem" /> (or any related methods) earlier, but not unsubscribed yet.
    /// </summary>
    /// <param name="handle">The given monitored item subscription handle.</param>
    public virtual bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        // Answers from the inner client's own handle bookkeeping.
        return InnerClient.IsKnownMonitoredItemSubscriptionHandle(handle);
    }

    /// <summary>
    /// A synchronous version of the <see cref="PullMultipleDataChangeNotificationsAsync" /> method.
    /// </summary>
    /// <param name="maximumCount">Maximum number of notification structures to pull.</param>
    /// <param name="millisecondsTimeout">
    /// Time-out (in milliseconds) to wait for a reply, or
    /// <see cref="TimeoutKind.Infinite" /> (-1) to wait indefinitely.
    /// </param>
    /// <returns>Array of notification structures that were pulled.</returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public virtual EasyUADataChangeNotificationEventArgs[]
        PullMultipleDataChangeNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(Timeout.Infinite, int.MaxValue)]
        int millisecondsTimeout)
    {
        // At least one notification must be asked for, so zero is refused.
        Always.Requires(maximumCount >= 1, nameof(maximumCount));
        // Timeout.Infinite (-1) or any non-negative value passes, per the ValueLimits range.
        Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        return InnerClient.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// A synchronous version of the <see cref="PullMultipleEventNotificationsAsync" /> method.
    /// </summary>
    /// <param name="maximumCount">Maximum number of notification structures to pull.</param>
    /// <param name="millisecondsTimeout">
    /// Time-out (in milliseconds) to wait for a reply, or
    /// <see cref="TimeoutKind.Infinite" /> (-1) to wait indefinitely.
    /// </param>
    /// <returns>Array of notification structures that were pulled.</returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public virtual EasyUAEventNotificationEventArgs[]
        PullMultipleEventNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(Timeout.Infinite, int.MaxValue)]
        int millisecondsTimeout)
    {
        Always.Requires(maximumCount >= 1, nameof(maximumCount));
        Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // Same limits as the data change pull; both are checked before delegating.
        return InnerClient.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// A synchronous version of the <see cref="ReadMultipleAsync" /> method.
    /// </summary>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
    {
        // Null array or null element fails here rather than in the inner client.
        readArgumentsArray.RequiresAllNotNull();

        return InnerClient.ReadMultiple(readArgumentsArray);
    }

    /// <summary>
    /// Subscribes several monitored items to notifications (data change events), and sets up a callback to be executed
    /// as the callback of the associated <see cref="EasyUADataChangeNotificationCallback" />.
    /// </summary>
    /// <param name="monitoredItemArgumentsArray">
    /// An array of values, each one containing arguments for the subscription operation.
    /// </param>
    /// <returns>
    /// An array of integers, each one being the opaque "handle" of the monitored item assigned by the
    /// <see cref="EasyUAClient" /> (or 0 if an error occurred).
    /// </returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual int[] SubscribeMultipleMonitoredItems(
        EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // Returned handles come from the inner client; 0 marks an item that failed.
        monitoredItemArgumentsArray.RequiresAllNotNull();

        return InnerClient.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
    }

    /// <summary>
    /// Unsubscribes several monitored items from notifications (data change events), meaning that any active
    /// subscriptions are dissolved automatically by the client.
    /// </summary>
    /// <param name="handlesToUnsubscribe">
    /// An enumeration of values, each one being the opaque "handle" of the monitored item assigned by the
    /// <see cref="IEasyUAClient" /> (or 0 if an error occurred).
    /// </param>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // This may seem strange, but without this we get a validation error from Intellisense
        Always.RequiresNotNull(handlesToUnsubscribe);
        // Only the sequence itself is checked; its handles are passed through as given.
        InnerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
    }

    /// <summary>
    /// Unsubscribes all the monitored items from notifications (data change events), meaning that any active
    /// subscriptions are dissolved automatically by the client.
    /// </summary>
    public virtual void UnsubscribeAllMonitoredItems()
    {
        // Acts on every handle the inner client holds, including ones subscribed directly on it.
        InnerClient.UnsubscribeAllMonitoredItems();
    }

    /// <summary>
    /// A synchronous version of the <see cref="WriteMultipleAsync" /> method.
    /// </summary>
    /// <param name="writeArgumentsArray">An array of values, each one containing arguments for the operation.</param>
    /// <returns>
    /// An array of values, each one containing information about the result of the corresponding element of the
    /// <paramref name="writeArgumentsArray" />.
    /// </returns>
    /// <exception cref="EasyUAException">Any exception thrown by this method has always the type <see cref="EasyUAException"/>
    /// (or derived). <see cref="EasyUAException"/> has two or three important properties related to details of the
    /// exception:
    /// <see cref="EasyUAException.Error" />, and
    /// <see cref="ComponentException.Component"/>, and
    /// <see cref="E:BriviNex.BaseLib.ObjectModel.ComponentException.ErrorFormattingProvider" />
    /// (in constructors with a parameter of type <see cref="ErrorInfo"/>).
    /// If <see cref="EasyUAException.Component"/> is not <see langword="null"/>, then it is going to be some an inner
    /// component such as <see cref="UAClient"/>.
    /// </exception>
    public virtual UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
    {
        // Writes go straight through after the null check.
        writeArgumentsArray.RequiresAllNotNull();

        return InnerClient.WriteMultiple(writeArgumentsArray);
    }

    /// <summary>
    /// Occurs when a notification (data change event) from an OPC-UA server arrives.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This event should not be used by client code that runs on the user interface thread. The reason is, that the
    /// event handlers are invoked on background threads, not on the thread that created the engine. Instead, you
    /// should use the <see cref="PullMultipleDataChangeNotifications" /> method for pulling notifications.
    /// </para>
    /// </remarks>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    [field: NonSerialized]
    public event EasyUADataChangeNotificationEventHandler? DataChangeNotification;

    /// <summary>
    /// Occurs when a failure occurs in the eventing mechanism.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The subscription is still intact, the <see cref="EventingFailure" /> event just allows the client to be
    /// notified of the failure. Failures mean that the subscription process encountered some exceptions, but it still
    /// keep monitoring.
    /// </para>
    /// <para>
    /// This event should not be used by client code that runs on the user interface thread. The reason is, that the
    /// event handlers are invoked on background threads, not on the thread that created the engine. Instead, you
    /// should use the <see cref="PullMultipleDataChangeNotifications" /> method for pulling notifications.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    public event FailureEventHandler? EventingFailure;

    /// <summary>
    /// Occurs when a notification (event notification) from an OPC-UA server arrives.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This event should not be used by client code that runs on the user interface thread. The reason is, that the
    /// event handlers are invoked on background threads, not on the thread that created the engine. Instead, you
    /// should use the <see cref="PullMultipleEventNotifications" /> method for pulling notifications.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    public event EasyUAEventNotificationEventHandler? EventNotification;

    /// <summary>
    /// Disposes the object, releasing all the associated unmanaged resources.
    /// </summary>
    /// <param name="disposing">
    /// If set to <see langword="true" /> the method has been called directly or indirectly by a user's code, so both
    /// managed and unmanaged resources can be released; if set to <see langword="false" /> the method has been called
    /// by the runtime from inside the finalizer and only unmanaged resources can be released.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        // Repeat calls do nothing, so Dispose and the finalizer can both run safely.
        if (_disposed)
            return;
        if (disposing)
        {
            // Unhook before disposing, so notifications raised during the inner client's shutdown
            // do not reach this disposed wrapper.
            UnhookInnerClientEvents();
            // The wrapper owns its inner client; disposing one disposes the other.
            InnerClient.Dispose();
        }
        // Set on both paths, so a later Dispose after finalization is also skipped.
        _disposed = true;
    }

    /// <inheritdoc/>
    [CanBeNull]
    protected virtual object? GetService([NotNull] Type serviceType, bool isRequired)
    {
        Always.RequiresNotNull(serviceType);

        // IDisposable and IEasyUAClient resolve to the wrapper, so callers dispose and use it
        // rather than bypassing it.
        if (serviceType == typeof(IDisposable))
            return this;
        if (serviceType == typeof(IEasyUAClient))
            return this;

        // Optional lookups fall through to the inner client and may give null.
        if (!isRequired)
            return InnerClient.GetService(serviceType);
        // Required lookups throw through GetRequiredService when the inner client has no such
        // service.
        return ((IServiceProvider)InnerClient).GetRequiredService(serviceType);
    }

    /// <summary>
    /// Invoked when an inner client's <see cref="EasyUAClientBase.DataChangeCallback "/> is executed.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="dataChangeNotificationEventArgs">The data change notification event arguments.</param>
    protected virtual void InnerClientOnDataChangeNotification(
        [NotNull] object sender,
        [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        sender.RequiresNotNull();
        dataChangeNotificationEventArgs.RequiresNotNull();
        // Raises only this wrapper's event; the per-item callback is not called on this path.
        InvokeDataChangeNotificationEventHandler(DataChangeNotification, dataChangeNotificationEventArgs);
    }

    /// <summary>
    /// Invoked when an inner client's <see cref="EasyUAClientBase.EventCallback "/> is executed.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="eventNotificationEventArgs">The event notification event arguments.</param>
    protected virtual void InnerClientOnEventNotification(
        [NotNull] object sender,
        [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        sender.RequiresNotNull();
        eventNotificationEventArgs.RequiresNotNull();
        // Only the wrapper's EventNotification is raised here, not the item's EventCallback.
        InvokeEventNotificationEventHandler(EventNotification, eventNotificationEventArgs);
    }

    /// <summary>
    /// Invoked when an inner client's <see cref="EasyUAClientBase.EventingFailure"/> occurs.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="failureEventArgs">The failure event arguments.</param>
    protected virtual void InnerClientOnEventingFailure(
        [NotNull] object sender,
        [NotNull] FailureEventArgs failureEventArgs)
    {
        sender.RequiresNotNull();
        failureEventArgs.RequiresNotNull();
        // Failures go to this wrapper's subscribers with this wrapper as sender.
        InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
    }

    /// <summary>
    /// Invokes specified <see cref="EasyUADataChangeNotificationEventHandler" /> instance, or a decoy instance if it
    /// is <see langword="null" />.
    /// </summary>
    /// <param name="dataChangeNotificationEventArgs">
    /// A <see cref="EasyUADataChangeNotificationEventArgs" /> instance containing the event data.
    /// </param>
    protected void InvokeDataChangeNotificationEventAndCallback(
        [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        // Order matters to subscribers: the shared event fires first, then the item's own
        // DataChangeCallback.
        dataChangeNotificationEventArgs.RequiresNotNull();
        InvokeDataChangeNotificationEventHandler(DataChangeNotification, dataChangeNotificationEventArgs);
        // A null callback on the arguments is skipped by the handler method, not treated as an
        // error.
        InvokeDataChangeNotificationEventHandler(
            dataChangeNotificationEventArgs.Arguments.DataChangeCallback, dataChangeNotificationEventArgs);
    }

    /// <summary>
    /// Invokes specified <see cref="EasyUADataChangeNotificationEventHandler" /> instance, or a decoy instance if it
    /// is <see langword="null" />.
    /// </summary>
    /// <param name="dataChangeNotificationEventHandler">
    /// The delegate to be invoked; it is usually <see cref="E:DataChangeNotification" />.
    /// </param>
    /// <param name="dataChangeNotificationEventArgs">
    /// A <see cref="EasyUADataChangeNotificationEventArgs" /> instance containing the event data.
    /// </param>
    protected virtual void InvokeDataChangeNotificationEventHandler(
        [CanBeNull] EasyUADataChangeNotificationEventHandler? dataChangeNotificationEventHandler,
        [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
    {
        // A null handler means no subscribers and is skipped silently.
        dataChangeNotificationEventArgs.RequiresNotNull();
        // The delegate is a parameter, so testing and calling it use the same captured value even
        // if subscribers change meanwhile.
        if (dataChangeNotificationEventHandler != null)
            dataChangeNotificationEventHandler(this, dataChangeNotificationEventArgs);
    }

    /// <summary>
    /// Invokes specified <see cref="EasyUAEventNotificationEventHandler" />, or a decoy instance if it is
    /// <see langword="null" />.
    /// </summary>
    /// <param name="eventNotificationEventArgs">
    /// A <see cref="EasyUAEventNotificationEventArgs" /> instance containing the event data.
    /// </param>
    protected void InvokeEventNotificationEventAndCallback(
        [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        // As with data changes, the shared event fires before the per-item EventCallback.
        eventNotificationEventArgs.RequiresNotNull();
        InvokeEventNotificationEventHandler(EventNotification, eventNotificationEventArgs);
        InvokeEventNotificationEventHandler(
            eventNotificationEventArgs.Arguments.EventCallback, eventNotificationEventArgs);
    }

    /// <summary>
    /// Invokes specified <see cref="EasyUAEventNotificationEventHandler" />, or a decoy instance if it is
    /// <see langword="null" />.
    /// </summary>
    /// <param name="eventNotificationEventHandler">
    /// The delegate to be invoked; it is usually <see cref="E:EventNotification" />.
    /// </param>
    /// <param name="eventNotificationEventArgs">
    /// A <see cref="EasyUAEventNotificationEventArgs" /> instance containing the event data.
    /// </param>
    protected virtual void InvokeEventNotificationEventHandler(
        [CanBeNull] EasyUAEventNotificationEventHandler? eventNotificationEventHandler,
        [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
    {
        eventNotificationEventArgs.RequiresNotNull();
        // Sender is always this wrapper, never the inner client.
        if (eventNotificationEventHandler != null)
            eventNotificationEventHandler(this, eventNotificationEventArgs);
    }

    /// <summary>
    /// Invokes specified <see cref="FailureEventHandler" />, or a decoy instance if it is
    /// <see langword="null" />.
    /// </summary>
    /// <param name="eventingFailureEventHandler">
    /// The delegate to be invoked; it is usually <see cref="E:EventingFailure" />.
    /// </param>
    /// <param name="failureEventArgs">
    /// A <see cref="FailureEventArgs" /> instance containing the event data.
    /// </param>
    protected virtual void InvokeEventingFailureEventHandler(
        [CanBeNull] FailureEventHandler? eventingFailureEventHandler,
        [NotNull] FailureEventArgs failureEventArgs)
    {
        failureEventArgs.RequiresNotNull();
        // No subscribers means the failure is dropped here.
        if (eventingFailureEventHandler != null)
            eventingFailureEventHandler(this, failureEventArgs);
    }

    /// <summary>
    /// Only the first assignment from the constructor sees a null field; afterwards this is always
    /// true.
    /// </summary>
    private bool HasInnerClient()
    {
        return _innerClient != null;
    }

    /// <summary>
    /// Empty and kept for tooling that finds it by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Removes exactly the three handlers the InnerClient setter adds; unsubscribing one that was
    /// never added does nothing.
    /// </summary>
    private void UnhookInnerClientEvents()
    {
        // Acts on the current field, so the setter must call this before assigning the new client.
        _innerClient.DataChangeNotification -=
            InnerClientOnDataChangeNotification;
        _innerClient.EventingFailure -=
            InnerClientOnEventingFailure;
        // Called from both the setter and Dispose, so it must not assume it runs only once.
        _innerClient.EventNotification -=
            InnerClientOnEventNotification;
    }
}
