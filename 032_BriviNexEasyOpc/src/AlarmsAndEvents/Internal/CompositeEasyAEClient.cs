using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using JetBrains.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region CompositeEasyAEClient class

    /// <summary>
    /// Defines a composition of an <see cref="IEasyAEClient"/>.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public sealed partial class CompositeEasyAEClient: CompositeServiceProvider, IDisposable, IEasyAEClient, IServiceProvider
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of this class, with an empty composite.
        /// </summary>
        public CompositeEasyAEClient() : base(InterfaceCompositorFactory.Instance)
        {
            // Both fields must be set before the constructor returns to satisfy the non-null
            // invariant, even when the composite is empty.
            UpdateClient();
            UpdateDisposable();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // Dispose goes to whatever disposable the composition last produced, not to this
            // object's own resources.
            _disposable.Dispose();
        }

        #endregion

        #region GetService

        /// <summary>
        /// Returns an object that provides support for the specified service.
        /// </summary>
        /// <param name="serviceType">A service that is provided by the service provider.</param>
        /// <returns>
        /// An object that is a <see cref="Type"/> of service that the service provider
        /// provides. Can be null.
        /// </returns>
        public override object GetService(Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // IDisposable and IEasyAEClient resolve to this composite itself, so callers get the
            // combined view rather than a single member provider.
            if (serviceType == typeof(IDisposable))
            {
                return this;
            }

            if (serviceType == typeof(IEasyAEClient))
            {
                return this;
            }

            // All other service types are answered by the composite providers in the base class.
            return base.GetService(serviceType);
        }

        #endregion

        #region IEasyAEClient Members

        /// <summary>
        /// Gets enumeration of ranges representing handles known by this category of instances.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Int32Range> HandleRanges
        {
            // Implements IEasyAEClient.HandleRanges
            get { return _client.HandleRanges; }
        }

        /// <summary>
        /// Gets the server technologies supported by this class.
        /// </summary>
        /// <value>
        /// A bit-coded value indicating the supported OPC technologies.
        /// </value>
        public OpcTechnologies SupportedTechnologies
        {
            get { return _client.SupportedTechnologies; }
        }

        /// <summary>
        /// Indicates whether the specified handle has been subscribed to at
        /// this moment, and did not get unsubscribed.
        /// </summary>
        /// <param name="handle">The event subscription handle being tested.</param>
        /// <returns>True if the specified event subscription handle is currently known; False otherwise.</returns>
        /// <exception cref="EasyHandleBoundsException">
        /// <i>handle</i> is not within the bounds of the handles returned
        /// by last successful call to <see cref="IEasyAEClient.SubscribeEvents" />.
        /// The EasyHandleBoundsException.HandleBounds property returns the bounds.
        /// </exception>
        /// <exception cref="ObjectDisposedException">The current object has been disposed.</exception>
        public bool IsKnownEventSubscriptionHandle(int handle)
        {
            // Every interface member below forwards to _client, which is rebuilt whenever the
            // service providers change, so calls always reach the current composition.
            return _client.IsKnownEventSubscriptionHandle(handle);
        }

        /// <summary>
        /// Gets a snapshot of the state of an alarm condition.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor" /> object containing the parameters identifying the OPC server.</param>
        /// <param name="sourceDescriptor">An <see cref="AENodeDescriptor" /> object containing the parameters identifying
        /// the node where the associated subscription (filter) specified the condition to be considered
        /// applicable.</param>
        /// <param name="conditionName">Name of the condition using fully qualified notation.</param>
        /// <param name="attributes">The IDs of the <see cref="AttributesIds" /> to be queried.</param>
        /// <returns>An <see cref="AEConditionState" /> object containing the
        /// attributes of the condition requested plus a few other properties.</returns>
        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            return _client.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /// <summary>
        /// Acknowledges an alarm condition.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor"/> object containing the parameters identifying the OPC server.</param>
        /// <param name="sourceDescriptor">An <see cref="AENodeDescriptor" /> object containing the parameters identifying 
        /// the originating event source of the condition to be acknowledged.</param>
        /// <param name="conditionName">Name of the condition using fully qualified notation.</param>
        /// <param name="activeTime">The active time of the alarm, as published in a <see cref="EasyAEConditionChangeNotification" />
        /// obtained earlier.</param>
        /// <param name="cookie">A value provided by a <see cref="EasyAECancelNotification" /> or
        /// <see cref="EasyAEConditionChangeNotification" />.</param>
        /// <param name="acknowledgerId">The acknowledger ID (actually, the user identifier of an operator who is taking the action).</param>
        /// <param name="comment">A comment entered by the user.</param>
        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            _client.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }

        /// <summary>
        /// Returns a list of advertised OPC servers.
        /// </summary>
        /// <param name="location">Name of the computer (the "location") to browse the servers at. Can be null (Nothing) or an empty string.</param>
        /// <param name="technologies">The technology flags, indicating the technologies to browse.</param>
        /// <returns>
        /// Enumeration of OPC servers advertised in the computer registry at the specified location,
        /// that belong to the specified component category.
        /// </returns>
        /// <remarks>
        /// Performed by enumerating categories
        /// <see cref="OpcCategories.DA20" />, <see cref="OpcCategories.DA30" />,
        /// <see cref="OpcCategories.XmlDA" />, <see cref="OpcCategories.AE10" />,
        /// and <see cref="OpcCategories.Batch" />, depending on the combination of flags in the
        /// <paramref name="technologies" /> parameter, and selecting the servers belonging to these categories.
        /// Category servers (pseudo-servers) are not included in the result.
        /// Autoregister-only servers are not found by this method
        /// (because they are not advertised in the registry until started or browsed).
        /// </remarks>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return _client.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses server nodes.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor" /> object containing the parameters identifying the OPC server.</param>
        /// <param name="parentNodeDescriptor">
        /// A <see cref="AENodeDescriptor" /> object containing the parameters identifying the node whose children
        /// are to be browsed. If null, the root folder will be browsed.
        /// </param>
        /// <param name="browseParameters">Browsing parameters, or null.</param>
        /// <returns>
        /// Enumeration of child nodes.
        /// </returns>
        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Queries available event categories.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor" /> object containing the parameters identifying the OPC server.</param>
        /// <param name="eventTypes">Bitmask with event types.</param>
        /// <returns>A <see cref="AECategoryElementCollection" /> containing node elements, each of them identifying a category.</returns>
        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            return _client.QueryEventCategories(serverDescriptor, eventTypes);
        }

        /// <summary>
        /// Queries available source conditions.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor" /> object containing the parameters identifying the OPC server.</param>
        /// <param name="sourceNodeDescriptor">An <see cref="AENodeDescriptor" /> object containing the parameters identifying the event source.</param>
        /// <returns>
        /// A <see cref="AEConditionElementCollection" /> containing node elements, each of them identifying a condition.
        /// </returns>
        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            return _client.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        /// <summary>
        /// Adds an event subscription.
        /// </summary>
        /// <param name="serverDescriptor">A <see cref="ServerDescriptor" /> object containing the parameters identifying the OPC server.</param>
        /// <param name="subscriptionParameters">AE event subscription parameters.</param>
        /// <param name="refreshWhenActive">
        /// A value indicating whether to refresh events that are already active.
        /// </param>
        /// <param name="state">User-defined state, to be passed along with various event handlers or callbacks.</param>
        /// <param name="callback">Callback to be invoked upon the reception of any notifications. Can be null.</param>
        /// <returns>Handle used for working with the subscription later.</returns>
        /// <remarks>
        /// Callback gets called on an unspecified thread pool thread,
        /// and asynchronously, even in the case that OPC events are
        /// delivered synchronously.
        /// </remarks>
        public int SubscribeEvents(ServerDescriptor serverDescriptor,
            AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            EasyAENotificationEventHandler callback,
            object state)
        {
            return _client.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state);
        }

        /// <summary>
        /// Changes an event subscription.
        /// </summary>
        /// <param name="handle">Existing AE event subscription handle.</param>
        /// <param name="notificationRate">
        /// Notification rate, in milliseconds.
        /// </param>
        /// <param name="filter">
        /// Client-side filter parameters.
        /// </param>
        /// <param name="active">New value of the active property.</param>
        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            _client.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        /// <summary>
        /// Refreshes an event subscription.
        /// </summary>
        /// <param name="handle">Existing AE event subscription handle.</param>
        public void RefreshEventSubscription(int handle)
        {
            _client.RefreshEventSubscription(handle);
        }

        /// <summary>
        /// Cancels an event subscription.
        /// </summary>
        /// <param name="handle">Existing AE event subscription handle.</param>
        public void UnsubscribeEvents(int handle)
        {
            _client.UnsubscribeEvents(handle);
        }

        /// <summary>
        /// Cancels all event subscription registered with this <see cref="EasyAEClient"/>.
        /// </summary>
        public void UnsubscribeAllEvents()
        {
            _client.UnsubscribeAllEvents();
        }

        /// <summary>
        /// Blocks the current thread until an automation notification is received, or the pull operation times out.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.
        /// </param>
        /// <returns>
        /// A <see cref="EasyAENotificationEventArgs"/> object containing data from the notification (not null),
        /// or null, if the operation timed out.
        /// </returns>
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            return _client.PullNotification(millisecondsTimeout);
        }

        /// <summary>
        /// Blocks the current thread until automation notifications are received, or the pull operation times out.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.
        /// </param>
        /// <returns>
        /// An array of <see cref="EasyAENotificationEventArgs"/> objects containing data from the notifications.
        /// </returns>
        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            return _client.PullMultipleNotifications(millisecondsTimeout);
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        /// <remarks>
        /// Do not subscribe to this event from a component. Instead, override the <see cref="ComponentWrapper.OnFailure" />
        /// method.
        /// </remarks>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Raised upon reception of any notifications.
        /// </summary>
        /// <remarks>
        /// Do not subscribe to this event from a component. Instead, always specify a callback.
        /// </remarks>
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        #endregion

        #region Overrides

        /// <summary>
        /// Raises the <see cref="CompositeServiceProvider.ServiceProvidersChanged" /> event.
        /// </summary>
        /// <remarks>
        /// Classes derived from the CompositeServiceProvider must either override this method,
        /// or delegate their ServiceProvidersChanged event to their own protected method.
        /// </remarks>
        /// <exception cref="T:System.Exception">Any exception thrown by methods called from this method will be propagated.</exception>
        /// <seealso
        ///     cref="CompositeServiceProvider.ServiceProvidersChanged">CompositeServiceProvider.ServiceProvidersChanged Event</seealso>
        protected override void OnServiceProvidersChanged()
        {
            base.OnServiceProvidersChanged();
            // The client and disposable are refreshed after the base raises the change, so later
            // calls see the new provider set.
            UpdateClient();
            UpdateDisposable();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handler for the composed client's failure event; it only enforces non-null arguments.
        /// </summary>
        private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
        }

        /// <summary>
        /// Handler for the composed client's notifications; like the failure handler, it only
        /// checks its arguments.
        /// </summary>
        private void ClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Both fields are assigned in the constructor and again after every provider change, which
        /// keeps these invariants.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_client != null);
            Contract.Invariant(_disposable != null);
        }

        #endregion

        #region Private fields

        [NotNull] private IEasyAEClient _client;
        [NotNull] private IDisposable _disposable;

        #endregion
    }

    #endregion
}
