using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Forwarding AlleRo Client.
    /// </summary>
    /// <remarks>
    /// <para>This class can be used as a base class for subclassing when implementing AlleRo Client that delegates all its functionality to an existing
    /// AlleRo Client.</para>
    /// </remarks>
    [DisplayName("Forwarding AlleRo Client")]
    internal class ForwardingEasyUAClient : IEasyUAClient 
    {
        /// <summary>
        /// Finalizes the instance.
        /// </summary>
        ~ForwardingEasyUAClient()
        {
            // Only the disposing flag is false here, so the inner client is neither unhooked nor
            // disposed from the finalizer; it may already have been finalized itself, and touching
            // it from this thread is not allowed.
            Dispose(false);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner AlleRo Client.</param>
        public ForwardingEasyUAClient([NotNull] IEasyUAClient innerClient)
        {
            // Going through the property setter rather than the field makes the constructor hook
            // the three inner events the same way a later replacement does.
            InnerClient = innerClient;
        }

        /// <summary>
        /// Gets the inner client to which the functionality is delegated.
        /// </summary>
        /// <value>
        /// Inner client to which the functionality is delegated.
        /// </value>
        [DisplayName("Inner Client")]
        [Description("Inner client to which the functionality is delegated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEasyUAClient InnerClient 
        {
            get { return _innerClient; }
            protected set 
            {
                // Assigning the same client again returns early; without this check the handlers
                // would be removed and added once more, which is harmless but wasted work.
                if (value == _innerClient)
                    return;

                // Unhook from old object
                if (HasInnerClient())
                    UnhookInnerClientEvents();

                // The old client is unhooked before the field changes, because afterwards only the
                // new reference is left and the old subscriptions could never be removed, so the
                // old client would keep this object alive and keep raising into it.
                _innerClient = value;

                // Hook up to new object
                _innerClient.DataChangeNotification += InnerClientOnDataChangeNotification;
                // Each of the three inner events is hooked once per assignment; a value that is
                // null throws here, after the field has already changed and the old client has
                // been unhooked.
                _innerClient.EventingFailure += InnerClientOnEventingFailure;
                _innerClient.EventNotification += InnerClientOnEventNotification;
            } 
        }

        #region Implementation of IEasyUAClient

        /// <summary>
        /// Occurs when a notification about value change is received from an OPC-UA server as a result of data subscription.
        /// </summary>
        [field: NonSerialized]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        /// <summary>
        /// Occurs when a notification about an event is received from an OPC-UA server as a result of event monitored item subscription.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAEventNotificationEventHandler EventNotification;

        /// <summary>
        /// Occurs when there is a failure related to subscribing to events with an OPC-UA server.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after the full dispose keeps the finalizer from running
            // again later with the flag false.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The initial capacity of the pull queue for data change notifications.
        /// </summary>
        public int PullDataChangeNotificationQueueCapacity
        {
            // The capacities are not stored here, so a value set before the inner client is
            // replaced is lost and the getter then reports the new client's value.
            get { return _innerClient.PullDataChangeNotificationQueueCapacity; }
            set { _innerClient.PullDataChangeNotificationQueueCapacity = value; }
        }

        /// <summary>
        /// The initial capacity of the pull queue for event notifications.
        /// </summary>
        public int PullEventNotificationQueueCapacity
        {
            get { return _innerClient.PullEventNotificationQueueCapacity; }
            set { _innerClient.PullEventNotificationQueueCapacity = value; }
        }

        /// <summary>
        /// Browses multiple browse operations.
        /// </summary>
        /// <param name="browseArgumentsArray">Array of browse arguments.</param>
        /// <returns>Array of results.</returns>
        public virtual UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            return InnerClient.BrowseMultiple(browseArgumentsArray);
        }

        /// <summary>
        /// Calls multiple method operations.
        /// </summary>
        /// <param name="callArgumentsArray">Array of call arguments packages.</param>
        /// <returns>Array of results types.</returns>
        public virtual ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            return InnerClient.CallMultipleMethods(callArgumentsArray);
        }

        /// <summary>
        /// Changes monitored item subscriptions of multiple arguments.
        /// </summary>
        /// <param name="subscriptionChangeArgumentsArray">Array of subscription change arguments.</param>
        public virtual void ChangeMultipleMonitoredItemSubscriptions
            (EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            InnerClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        /// <summary>
        /// Discovers UA discovery elements.
        /// </summary>
        /// <param name="discoveryQuery">Query specifying what elements to discover.</param>
        /// <returns>Collection of discovery elements.</returns>
        public virtual UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            return InnerClient.Discover(discoveryQuery);
        }

        /// <summary>
        /// Gets data change arguments of an active monitored item already subscribed, identified by its handle.
        /// </summary>
        /// <param name="handle">Monitored item handle.</param>
        /// <returns>Data change arguments object.</returns>
        public virtual EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            return InnerClient.GetMonitoredItemArguments(handle);
        }

        /// <summary>
        /// Gets a dictionary of data change arguments of currently subscribed monitored items.
        /// </summary>
        /// <returns>Dictionary object.</returns>
        public virtual EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            return InnerClient.GetMonitoredItemArgumentsDictionary();
        }

        /// <summary>
        /// Gets the object for the given service type provided by this provider.
        /// </summary>
        /// <param name="serviceType">The service type to retrieve.</param>
        /// <returns>An object that has been registered as providing the specified service; or a null reference if no service was registered
        /// for this service type.</returns>
        /// <seealso cref="ServiceProviderServiceExtensions.GetRequiredService(IServiceProvider, Type)"/>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // The explicit interface implementation routes to the overridable method with the
            // not-required flag, so a missing service gives null instead of an exception.
            return GetService(serviceType, false);
        }

        /// <summary>
        /// Determines whether there is a monitored item subscribed under the given handle.
        /// </summary>
        /// <param name="handle">Monitored item handle.</param>
        /// <returns>Boolean value.</returns>
        public virtual bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            return InnerClient.IsKnownMonitoredItemSubscriptionHandle(handle);
        }

        /// <summary>
        /// Pulls zero or more data change notifications from the queue in a non-thread-blocking manner.
        /// </summary>
        /// <param name="maximumCount">The maximum number of notifications to return.</param>
        /// <param name="millisecondsTimeout">The timeout to wait if the queue is initially empty.</param>
        /// <returns>The notifications; the array is empty if no notifications are available.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public virtual EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications
            ([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            return InnerClient.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Pulls zero or more event notifications from the queue in a non-thread-blocking manner.
        /// </summary>
        /// <param name="maximumCount">The maximum number of notifications to return.</param>
        /// <param name="millisecondsTimeout">The timeout to wait if the queue is initially empty.</param>
        /// <returns>The notifications; the array is empty if no notifications are available.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public virtual EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications
            ([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            return InnerClient.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Reads multiple packages of read arguments in a non-subscribed manner.
        /// </summary>
        /// <param name="readArgumentsArray">Array of read arguments.</param>
        /// <returns>Array of read results.</returns>
        public virtual UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            return InnerClient.ReadMultiple(readArgumentsArray);
        }

        /// <summary>
        /// Subscribes multiple monitored items.
        /// </summary>
        /// <param name="monitoredItemArgumentsArray">Array of arguments of monitored items.</param>
        /// <returns>Array of assigned monitored item handles.</returns>
        public virtual int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            return InnerClient.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        /// <summary>
        /// Unsubscribes all monitored items that are identified by the specified handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Enumeration of handles to unsubscribe.</param>
        public virtual void UnsubscribeMultipleMonitoredItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
        {
            InnerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Unsubscribes all monitored items that were subscribed so far.
        /// </summary>
        public virtual void UnsubscribeAllMonitoredItems()
        {
            InnerClient.UnsubscribeAllMonitoredItems();
        }

        /// <summary>
        /// Writes multiple values.
        /// </summary>
        /// <param name="writeArgumentsArray">Array of packages of write arguments.</param>
        /// <returns>Array of results.</returns>
        public virtual UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            return InnerClient.WriteMultiple(writeArgumentsArray);
        }

        #endregion

        #region Protected event invoking

        /// <summary>
        /// Raises the <see cref="DataChangeNotification"/> event and the related callback event in the given package of arguments.
        /// </summary>
        /// <param name="dataChangeNotificationEventArgs">Data change arguments.</param>
        protected void InvokeDataChangeNotificationEventAndCallback(
            [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // The shared event is raised before the per-item callback taken from the
            // notification's own arguments; if a handler of the shared event throws, the callback
            // is never reached.
            InvokeDataChangeNotificationEventHandler(DataChangeNotification, dataChangeNotificationEventArgs);
            // A notification whose arguments carry no callback gives a null handler here, which
            // the invoker skips.
            InvokeDataChangeNotificationEventHandler(dataChangeNotificationEventArgs.Arguments.DataChangeCallback,
                dataChangeNotificationEventArgs);
        }

        /// <summary>
        /// Raises the relevant event handler.
        /// </summary>
        /// <param name="dataChangeNotificationEventHandler">The event handler.</param>
        /// <param name="dataChangeNotificationEventArgs">Event arguments.</param>
        protected virtual void InvokeDataChangeNotificationEventHandler(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeNotificationEventHandler,
            [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // A null handler means no subscribers, so nothing is raised and no exception is
            // thrown.
            if (dataChangeNotificationEventHandler != null)
                dataChangeNotificationEventHandler(this, dataChangeNotificationEventArgs);
        }

        /// <summary>
        /// Raises the <see cref="EventNotification"/> event and the related callback event in the given event arguments package.
        /// </summary>
        /// <param name="eventNotificationEventArgs">Event arguments.</param>
        protected void InvokeEventNotificationEventAndCallback(
            [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            InvokeEventNotificationEventHandler(EventNotification, eventNotificationEventArgs);
            // The same order holds as for data changes: the shared event first, then the per-item
            // callback.
            InvokeEventNotificationEventHandler(eventNotificationEventArgs.Arguments.EventCallback, eventNotificationEventArgs);
        }

        /// <summary>
        /// Raises the relevant event handler.
        /// </summary>
        /// <param name="eventNotificationEventHandler">The event handler.</param>
        /// <param name="eventNotificationEventArgs">Event arguments.</param>
        protected virtual void InvokeEventNotificationEventHandler(
            [CanBeNull] EasyUAEventNotificationEventHandler eventNotificationEventHandler,
            [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            if (eventNotificationEventHandler != null)
                eventNotificationEventHandler(this, eventNotificationEventArgs);
        }

        /// <summary>
        /// Raises the the <see cref="EventingFailure"/> event.
        /// </summary>
        /// <param name="eventingFailureEventHandler">The event handler.</param>
        /// <param name="failureEventArgs">Event arguments.</param>
        protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler eventingFailureEventHandler,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            if (eventingFailureEventHandler != null)
                eventingFailureEventHandler(this, failureEventArgs);
        }

        #endregion

        #region Protected virtual event handlers attached to _innerClient's events

        /// <summary>
        /// Called when a notification about value change is received from the _innerClient as a result of data subscription, and relays it to own event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="dataChangeNotificationEventArgs">Event arguments.</param>
        protected virtual void InnerClientOnDataChangeNotification([NotNull] object sender,
            [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // Only the shared event is relayed here, not the per-item callback, so a notification
            // coming from the inner client reaches the callback only through the inner client
            // itself.
            InvokeDataChangeNotificationEventHandler(DataChangeNotification, dataChangeNotificationEventArgs);
        }

        /// <summary>
        /// Called when a notification about an event is received from the _innerClient as a result of event monitored item subscription, and relays it to own event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="eventNotificationEventArgs">Event arguments.</param>
        protected virtual void InnerClientOnEventNotification([NotNull] object sender,
            [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            InvokeEventNotificationEventHandler(EventNotification, eventNotificationEventArgs);
        }

        /// <summary>
        /// Called when there is a failure related to subscribing to events with an OPC-UA server, and relays it to own event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="failureEventArgs">Event arguments.</param>
        protected virtual void InnerClientOnEventingFailure([NotNull] object sender,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            // The failure is raised with this object as sender, not the inner client, so
            // subscribers see the outer client.
            InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally disposes managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; False to release only unmanaged resources.</param>
        /// <remarks>
        /// <para>When disposing, the events of the inner client are unhooked and the inner client is disposed.</para>
        /// <para>It is recommended that <see cref="Dispose(Boolean)"/> action is idempotent.</para>
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing, so the inner client is disposed at most
            // once, even when both the public method and an override call this method.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Unhooking is done before disposing, so nothing the inner client raises while
                    // it shuts down is relayed through this object.
                    UnhookInnerClientEvents(); // To free references to our delegate methods; not really needed, but cleaner.
                    // This object owns the inner client: disposing the outer one always disposes
                    // the inner one, so the inner client must not be shared with code that
                    // outlives this object.
                    InnerClient.Dispose();
                }

                _disposed = true;
            }

            // Derived classes:
            //  - Must call the base class' Dispose(bool) method at the end of overrides of this method.
        }

        /// <summary>
        /// Gets an object that provides custom support to other objects.
        /// </summary>
        /// <param name="serviceType">The service type to retrieve.</param>
        /// <param name="isRequired">If the service is required.</param>
        /// <returns>An object that has been registered as providing the specified service; or a null reference if no service was registered
        /// for this service type.</returns>
        [CanBeNull]
        protected virtual object GetService([NotNull] System.Type serviceType, bool isRequired)
        {
            // We recognize our own type(s):
            if (serviceType == typeof(IDisposable))
                return this;
            // These two interface types resolve to this wrapper rather than the inner client, so a
            // lookup for them returns the outer object and its overrides, licensing included.
            if (serviceType == typeof(IEasyUAClient))
                return this;

            // Any other type is passed to the inner client, which throws when required and returns
            // null otherwise.
            if (!isRequired)
                return InnerClient.GetService(serviceType);
            else
                return InnerClient.GetRequiredService(serviceType);
        }

        #endregion

        #region Private state

        /// <summary>
        /// Inner client to which the functionality is delegated.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyUAClient _innerClient;

        /// <summary>
        /// Has Dispose method been called?
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Determines whether inner client is not null.
        /// </summary>
        /// <returns>Boolean value.</returns>
        private bool HasInnerClient()
        {
            // ReferenceEquals is used so the test is a plain reference check; it matters only on
            // the first assignment from the constructor, when the field is still null.
            return !ReferenceEquals(_innerClient, null);
        }

        /// <summary>
        /// Unhooks the events attached in the setter of the InnerClient property.
        /// </summary>
        private void UnhookInnerClientEvents()
        {
            // These removals must match the additions in the property setter one for one, or a
            // stale handler stays on the old client.
            _innerClient.DataChangeNotification -= InnerClientOnDataChangeNotification;
            _innerClient.EventingFailure -= InnerClientOnEventingFailure;
            _innerClient.EventNotification -= InnerClientOnEventNotification;
        }

        #endregion
    }
}
