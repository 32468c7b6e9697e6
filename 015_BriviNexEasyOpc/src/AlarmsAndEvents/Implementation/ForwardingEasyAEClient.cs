using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <summary>
    /// Forwarding Easy OPC-A&amp;E Client.
    /// </summary>
    [DisplayName("Forwarding Easy OPC-A&E Client")]
    internal class ForwardingEasyAEClient : IDisposable, IEasyAEClient, IServiceProvider
    {
        /// <summary>
        /// Finalizer.
        /// </summary>
        ~ForwardingEasyAEClient()
        {
            // Runs only when Dispose was never called, since Dispose suppresses finalization; with
            // false the inner client is left alone because it may already be finalized.
            Dispose(false);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client to use.</param>
        public ForwardingEasyAEClient([NotNull] IEasyAEClient innerClient)
        {
            // Goes through the property setter so the inner client's EventingFailure and
            // Notification events are hooked from construction on.
            InnerClient = innerClient;
        }

        /// <summary>
        /// Set once the first Dispose pass finishes, so later calls to Dispose or the finalizer do
        /// nothing.
        /// </summary>
        private bool _disposed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyAEClient _innerClient;

        /// <summary>
        /// Inner client to which the functionality is forwarded.
        /// </summary>
        [Description("Inner client to which the functionality is forwarded.")]
        [DisplayName("Inner Client")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEasyAEClient InnerClient
        {
            get { return _innerClient; }
            protected set
            {
                // Assigning the same client again must not subscribe the handlers a second time,
                // which would raise every forwarded event twice.
                if (ReferenceEquals(value, _innerClient))
                    return;
                // Null only during construction; afterwards the previous client's handlers are
                // removed before switching so it stops feeding this wrapper.
                if (HasInnerClient())
                    UnhookInnerClientEvents();
                _innerClient = value;
                // Handlers are attached to the new client after the field is updated, so an unhook
                // later always targets the client that holds them.
                _innerClient.EventingFailure += InnerClientOnEventingFailure;
                _innerClient.Notification += InnerClientOnNotification;
            }
        }

        /// <summary>
        /// Raised for every OPC event subscribed to by the <see cref="SubscribeEvents" /> method. This method can be called whether this is
        /// a refresh or standard event notification.
        /// </summary>
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. " +
                     "This method can be called whether this is a refresh or standard event notification.")]
        [DisplayName("Notification")]
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        #region Implementation of IDisposable

        /// <summary>
        /// Releases resources held by the object.
        /// </summary>
        public void Dispose()
        {
            // Releases the inner client and removes the handlers, then suppresses the finalizer
            // because nothing remains for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the implementation of the service provider.
        /// </summary>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Answers for IEasyAEClient itself so a lookup through the interface yields this
            // wrapper rather than the inner client.
            if (serviceType == typeof(IEasyAEClient))
                return this;
            return GetService(serviceType);
        }

        #endregion

        /// <summary>
        /// Passes straight through; this wrapper keeps no queue of its own.
        /// </summary>
        public int PullNotificationQueueCapacity
        {
            get { return InnerClient.PullNotificationQueueCapacity; }
            set { InnerClient.PullNotificationQueueCapacity = value; }
        }

        [Description("Gets the OPC technologies supported.")]
        [DisplayName("Supported Technologies")]
        public virtual OpcTechnologies SupportedTechnologies
        {
            get { return InnerClient.SupportedTechnologies; }
        }

        public virtual EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            return InnerClient.GetEventsSubscriptionArguments(handle);
        }

        public virtual bool IsKnownEventsSubscriptionHandle(int handle)
        {
            return InnerClient.IsKnownEventsSubscriptionHandle(handle);
        }

        public virtual AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            return InnerClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        public virtual void AcknowledgeCondition(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, long cookie,
            string acknowledgerId, string comment)
        {
            InnerClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        public virtual ServerElementCollection BrowseServers(
            [ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
        {
            return InnerClient.BrowseServers(location, technologies);
        }

        public virtual AENodeElementCollection
            BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
                AEBrowseParameters browseParameters)
        {
            return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public virtual AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            return InnerClient.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public virtual AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            return InnerClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public virtual int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            return InnerClient.SubscribeEvents(arguments);
        }

        public virtual void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // Checks the rate here, before any inner client is reached, so every subclass that
            // calls base gets the same argument check.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            InnerClient.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        public virtual void RefreshEventSubscription(int handle)
        {
            InnerClient.RefreshEventSubscription(handle);
        }

        public virtual void UnsubscribeEvents(int handle)
        {
            InnerClient.UnsubscribeEvents(handle);
        }

        public virtual void UnsubscribeAllEvents()
        {
            InnerClient.UnsubscribeAllEvents();
        }

        public virtual EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
        {
            return InnerClient.PullMultipleNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Releases resources held by the object.
        /// </summary>
        /// <param name="disposing">Indicates whether the method is called from Dispose (<c>true</c>) or from the finalizer (<c>false</c>).</param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes disposal idempotent; the flag is set after InnerDispose, so a throw there
            // leaves the object able to try again.
            if (!_disposed)
            {
                InnerDispose(disposing);
                _disposed = true;
            }
        }

        /// <summary>
        /// Releases the inner client.
        /// </summary>
        protected virtual void DisposeInnerClient()
        {
            (InnerClient as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Gets the implementation of the service provider.
        /// </summary>
        [CanBeNull]
        protected virtual object GetService([NotNull] Type serviceType)
        {
            // Requests for IDisposable or IEasyAEClient return this wrapper so callers release or
            // use the whole chain; anything else is delegated to the inner client.
            if (serviceType == typeof(IDisposable)) // There is no other way to obtain one than Dispose - so return self.
                return this;
            if (serviceType == typeof(IEasyAEClient))
                return this;
            return InnerClient.GetService(serviceType);
        }

        /// <summary>
        /// Method called in response to the <c>EventingFailure</c> event from the inner client.
        /// </summary>
        /// <remarks>
        /// Forwards the inner event and its arguments.
        /// </remarks>
        protected virtual void InnerClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
        }

        /// <summary>
        /// Method called in response to the <c>Notification</c> event from the inner client.
        /// </summary>
        /// <remarks>
        /// Forwards the inner event and its arguments.
        /// </remarks>
        protected virtual void InnerClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            InvokeNotificationEventHandler(Notification, notificationEventArgs);
        }

        /// <summary>
        /// Releases resources held by the object.
        /// </summary>
        /// <param name="disposing">Indicates whether the method is called from Dispose (<c>true</c>) or from the finalizer (<c>false</c>).</param>
        protected virtual void InnerDispose(bool disposing)
        {
            // Event handlers and the inner client are touched only on explicit Dispose; from the
            // finalizer they may already be collected.
            if (disposing)
            {
                // Unhook before disposing so the inner client cannot raise into this wrapper while
                // it is being torn down.
                UnhookInnerClientEvents();
                DisposeInnerClient();
            }
        }

        /// <summary>
        /// Invokes the specified <c>EventHandler</c> that handles the <c>EventingFailure</c> event.
        /// </summary>
        protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler eventingFailureEventHandler,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            eventingFailureEventHandler?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Invokes event and callback event handlers based on the inner notification event arguments.
        /// </summary>
        /// <remarks>
        /// This method is meant to be used in derived methods that intercept the inner notification event.
        /// </remarks>
        protected void InvokeNotificationEventAndCallback([NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            // Raises the shared Notification event first, then the per-subscription callback
            // carried in the arguments; either may be null and is then skipped.
            InvokeNotificationEventHandler(Notification, notificationEventArgs);
            InvokeNotificationEventHandler(notificationEventArgs.Arguments.Callback, notificationEventArgs);
        }

        /// <summary>
        /// Invokes the specified <c>EventHandler</c> that handles the <c>Notification</c> event.
        /// </summary>
        protected virtual void InvokeNotificationEventHandler([CanBeNull] EasyAENotificationEventHandler notificationEventHandler,
            [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            notificationEventHandler?.Invoke(this, notificationEventArgs);
        }

        /// <summary>
        /// Uses the field directly; callers make sure the field is not null at this point.
        /// </summary>
        private void UnhookInnerClientEvents()
        {
            _innerClient.EventingFailure -= InnerClientOnEventingFailure;
            _innerClient.Notification -= InnerClientOnNotification;
        }

        private bool HasInnerClient()
        {
            return _innerClient != null;
        }

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

    }
}
