using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    partial class EasyAEClientCore
    {
        [DefaultValue(0)]
        [Description("Capacity of the event pull queue for notifications.")]
        [DisplayName("Pull Notification Queue Capacity")]
        [PropertyBehavior(hasDeclarativeDefault: true)]
        [ValueLimits(0, int.MaxValue)]
        public int PullNotificationQueueCapacity
        {
            [ThrowsNothing]
            get => InnerClient.PullNotificationQueueCapacity;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is allowed. Negative values are rejected before the inner client is
                // touched.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                InnerClient.PullNotificationQueueCapacity = value;
            }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported."), DisplayName("Supported Technologies")]
        public OpcTechnologies SupportedTechnologies
        {
            [ThrowsNothing]
            get { return ((IEasyAEClient)_lazyInnerClient.ValueOrDefault() ?? CreateInnerClient2(onlyForInformation: true)).SupportedTechnologies;  }
            }
        

        /// <exception cref="ArgumentException">There exists no OPC event subscription corresponding to the specified <paramref name="handle"/>.</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            return InnerClient.GetEventsSubscriptionArguments(handle);
        }

        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ObjectDisposedException))]
        public bool IsKnownEventsSubscriptionHandle(int handle)
        {
            return InnerClient.IsKnownEventsSubscriptionHandle(handle);
        }

        /// <exception cref="ArgumentNullException">One of <paramref name="serverDescriptor"/>, <paramref name="sourceDescriptor"/>,
        /// <paramref name="conditionName" /> or <paramref name="attributes" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="attributes" /> contains an attribute ID that is not valid.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public AEConditionState GetConditionState([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, [NotNull] long[] attributes)
        {
            // Contract
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            Always.RequiresNotNull(attributes, nameof(attributes));
            AEUtilities.ValidateAttributeIdList(attributes, nameof(attributes));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /// <exception cref="ArgumentNullException">One of <paramref name="serverDescriptor"/> or <paramref name="sourceDescriptor"/> or <paramref name="conditionName"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One of <paramref name="cookie"/> or <paramref name="activeTime"/> does not represent a valid value.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="acknowledgerId" /> or <paramref name="comment" /> is <see langword="null"/>.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] string conditionName, DateTime activeTime, [ValueLimits(0L, 4294967295L)] long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            // Contract - this has to be done, because we are not calling inner client's method for a small time when object is disposed.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            // Only the UTC kind is checked here, rather than the full ValidateTime used by the
            // shorter overloads.
            Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }

        /// <exception cref="ArgumentNullException"><paramref name="location" /> is <see langword="null" />.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public ServerElementCollection BrowseServers([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
        {
            // Contract
            Always.RequiresNotNull(location, nameof(location));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            return InnerClient.BrowseServers(location, technologies);
        }

        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="parentNodeDescriptor"/> or <paramref name="browseParameters" /> is <see langword="null" />.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public AENodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor parentNodeDescriptor, [NotNull] AEBrowseParameters browseParameters)
        {
            // Contract
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="eventTypes" /> is <see langword="null" />.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public AECategoryElementCollection QueryEventCategories([NotNull] ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            // Contract
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            return InnerClient.QueryEventCategories(serverDescriptor, eventTypes);
        }

        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> or <paramref name="sourceNodeDescriptor" /> is <see langword="null" />.</exception>
        /// <exception cref="ObjectDisposedException">Operation invoked on a component that has already been disposed.</exception>
        /// <exception cref="OpcException">OPC-related error ocurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public AEConditionElementCollection QuerySourceConditions([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // The source descriptor must carry a qualified name.
            Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            return InnerClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        /// <exception cref="ArgumentNullException"><paramref name="arguments" /> is <see langword="null" />.</exception>
        /// <exception cref="ObjectDisposedException">The component has already been disposed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public int SubscribeEvents([NotNull] EasyAEEventsSubscriptionArguments arguments)
        {
            // Contract
            Always.RequiresNotNull(arguments, nameof(arguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            return InnerClient.SubscribeEvents(arguments);
        }

        /// <exception cref="ArgumentException">The argument <paramref name="handle"/> does not identify any previously subscribed event subscription.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="filter" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The argument <paramref name="notificationRate" /> is not valid.</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void ChangeEventSubscription(int handle, int notificationRate, [NotNull] AESubscriptionFilter filter, bool active)
        {
            // The notification rate is validated first, before the null and disposed checks.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            // Contract
            Always.RequiresNotNull(filter, nameof(filter));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Implementation
            InnerClient.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        /// <exception cref="ArgumentException">The argument <paramref name="handle"/> does not identify any previously subscribed event subscription.</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public void RefreshEventSubscription(int handle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerClient.RefreshEventSubscription(handle);
        }

        /// <exception cref="ArgumentException">The argument <paramref name="handle"/> does not identify any previously subscribed event subscription.</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeEvents(int handle)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerClient.UnsubscribeEvents(handle);
        }


        /// <summary>
        /// Unsubscribes from all event subscriptions.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllEvents()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            InnerClient.UnsubscribeAllEvents();
        }

        /// <summary>
        /// Pulls multiple notifications from the queue. Retrieves up to the specified maximum count of notifications
        /// from the notification queue.
        /// </summary>
        /// <param name="maximumCount">The expected maximum count of notifications to retrieve.</param>
        /// <param name="millisecondsTimeout">Timeout interval in milliseconds, or -1 to wait indefinitely.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumCount" /> is less than 1.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="millisecondsTimeout" /> is less than 0
        /// and is different from <see cref="System.Threading.Timeout.Infinite" />.</exception>
        /// <exception cref="ObjectDisposedException">The object has already been disposed.</exception>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyAENotificationEventArgs[] PullMultipleNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // Valid timeouts are zero or more, or -1 for an indefinite wait.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            return InnerClient.PullMultipleNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs."),
         DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            // Adding or removing a handler creates the inner client.
            add => InnerClient.EventingFailure += value;
            remove => InnerClient.EventingFailure -= value;
        }

        /// <summary>
        /// Raised for every OPC event subscribed to by the SubscribeEvents
        /// method. This method can be called whether this is a refresh or
        /// standard event notification.
        /// </summary>
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification."),
         DisplayName("Notification")]
        public event EasyAENotificationEventHandler Notification
        {
            // Adding or removing a handler creates the inner client.
            add => InnerClient.Notification += value;
            remove => InnerClient.Notification -= value;
        }


        /// <summary>
        /// Gets an object implementing the specified service.
        /// </summary>
        /// <param name="serviceType">Type of the service whose reference is wanted.</param>
        /// <returns>An object implementing the service, or <see langword="null" /> if the service is not available.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is <see langword="null" />.</exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public override object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // These services are answered locally before the inner client is consulted, so they
            // work during inner-client creation too.
            if (serviceType == typeof(IAliasProvider))
                return AliasProvider;

            if (serviceType == typeof(IArrangePipeline<IEasyAEClient>))
                return _arrangePipeline;

            if (serviceType == typeof(IComponentHealth))
                return ComponentHealth;

            if (serviceType == typeof(IEasyAEClient))
                return this;

            if (serviceType == typeof(IEasyAEClientSettings))
                return this;

            if (serviceType == typeof(ILicenseInfoProvider))
                return this;

            if (serviceType == typeof(IPluginHost))
                return PluginManager;

            if (serviceType == typeof(IPluginManagement))
                return PluginManager;

            // While the inner client is being created, unknown services return null. Calling
            // InnerClient here would re-enter the lazy holder that is building it.
            if (!_inCreatingInnerClient)
            {
                object serviceObject = InnerClient.GetService(serviceType);
                if (serviceObject == null)
                    return null;
                // A non-null result from the inner client is wrapped for the requested service
                // type before it is returned.
                return serviceObject.WeakWithComInterfaceFor(serviceType);
            }
            else
                return null;
        }

    }
}
