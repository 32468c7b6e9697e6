using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

// ReSharper disable CheckNamespace


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// An implementation of <see cref="IEasyAEClient"/> that decides which
    /// <see cref="IEasyAEClient"/> service to use at run-time.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    // For testing
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class CompositeEasyAEClient : CompositeServiceProvider, IEasyAEClient
    {
        #region !! Constructors !!

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CompositeEasyAEClient()
            : base(InterfaceCompositorFactory.Instance)
        {
            // The base constructor has already set up the service providers; _client must be
            // assigned here so the invariant holds before any forwarded call.
            UpdateClient();
        }

        #endregion

        #region !! Public Methods (overrides) !!

        /// <summary>
        /// Returns the service object of the specified type.
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        public override object GetService(Type serviceType)
        {
            // Validate argument
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // This instance answers for IEasyAEClient itself, so callers resolve to the composite
            // rather than to the wrapped client.
            if (serviceType == typeof (IEasyAEClient))
                return this;
            return base.GetService(serviceType);
        }

        #endregion

        #region !! IEasyAEClient Members !!

        /// <summary>
        /// Handle ranges that can be returned by the <see cref="IObject.Handle"/> property
        /// of event subscription objects created with methods of this interface.
        /// (This interface dictates how the handles are generated.)
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges => _client.HandleRanges;

        /// <summary>
        /// <see cref="OpcTechnologies"/> supported by the instance.
        /// </summary>
        /// <seealso cref="OpcTechnologies"/>
        public OpcTechnologies SupportedTechnologies => _client.SupportedTechnologies;

        /// <summary>
        /// Determines whether the specified event subscription handle is known, i.e. exists in the object's repository.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public bool IsKnownEventSubscriptionHandle(int handle) =>
            _client.IsKnownEventSubscriptionHandle(handle);

        /// <summary>
        /// Gets the state of the specified condition instance.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceDescriptor">The source node descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="attributes"></param>
        public AEConditionState GetConditionState(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes) =>
                _client.GetConditionState(serverDescriptor, sourceDescriptor, conditionName,
                    attributes);

        /// <summary>
        /// Acknowledges the specified condition.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceDescriptor">The source node descriptor.</param>
        /// <param name="conditionName">The condition name.</param>
        /// <param name="activeTime"></param>
        /// <param name="cookie"></param>
        /// <param name="acknowledgerId"></param>
        /// <param name="comment"></param>
        public void AcknowledgeCondition(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie,
            string acknowledgerId, string comment) =>
                _client.AcknowledgeCondition(
                    serverDescriptor, sourceDescriptor, conditionName,
                    activeTime, cookie, acknowledgerId, comment);

        /// <summary>
        /// Browses the list of servers available on a location.
        /// </summary>
        /// <param name="location">Network location.</param>
        /// <param name="technologies"><see cref="OpcTechnologies"/> of the servers to browse.
        /// By default, this parameter is technologies supported by this object instance.</param>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies) =>
            _client.BrowseServers(location, technologies);

        /// <summary>
        /// Browses the list of nodes available under a specified position in the browse tree.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="parentNodeDescriptor">The node descriptor of the node to browse under.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        public AENodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters) =>
                _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);

        /// <summary>
        /// Queries event categories available on a server.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="eventTypes"></param>
        public AECategoryElementCollection QueryEventCategories(
            ServerDescriptor serverDescriptor, AEEventType eventTypes) =>
                _client.QueryEventCategories(serverDescriptor, eventTypes);

        /// <summary>
        /// Queries source conditions associated with an event source.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="sourceNodeDescriptor">Source node descriptor.</param>
        public AEConditionElementCollection QuerySourceConditions(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor) =>
                _client.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);

        /// <summary>
        /// Creates an event subscription and assigns a callback method
        /// to be called when a notification arrives.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="refreshWhenActive">If true, subscription will be refreshed once it is set
        /// to active state (either from creator state, or afterwards).
        /// In this case, the notification callback (if any) will receive the response with refreshResult=false,
        /// otherwise it must call <see cref="RefreshEventSubscription"/>
        /// to receive initial sate. It is OK to call <see cref="RefreshEventSubscription"/> anytime.
        /// This parameter's value should be false if you want to create an inactive subscription,
        /// for example because you need to call SetSubscriptionDataItems first to set the items.
        /// Use this parameter to state whether you want to get notified about
        /// the changed state (refreshWhenActive == true) or all the states (refreshWhenActive == false)
        /// of the items when the subscription is activated.</param>
        /// <param name="callback">Notification callback method to be called repeatedly
        /// and asynchronously whenever a new notification arrives.</param>
        /// <param name="state">User defined state object.</param>
        public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive, EasyAENotificationEventHandler callback, object state) =>
                _client.SubscribeEvents(
                    serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state);

        /// <summary>
        /// Changes specified event subscription parameters.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        /// <param name="notificationRate">Notification rate, in milliseconds.
        /// A value of zero turns off add subscription-level buffering.</param>
        /// <param name="filter">Subscription filter.</param>
        /// <param name="active">Activity state.</param>
        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active) =>
            _client.ChangeEventSubscription(handle, notificationRate, filter, active);

        /// <summary>
        /// Refreshes event subscription.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public void RefreshEventSubscription(int handle) =>
            _client.RefreshEventSubscription(handle);

        /// <summary>
        /// Removes an event subscription.
        /// </summary>
        /// <param name="handle">Event subscription handle.</param>
        public void UnsubscribeEvents(int handle) =>
            _client.UnsubscribeEvents(handle);

        /// <summary>
        /// Removes all subscriptions.
        /// </summary>
        public void UnsubscribeAllEvents() =>
            _client.UnsubscribeAllEvents();

        /// <summary>
        /// Pulls a single event subscription notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout) =>
            _client.PullNotification(millisecondsTimeout);

        /// <summary>
        /// Asynchronously pulls all pending event subscription notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout) =>
            _client.PullMultipleNotifications(millisecondsTimeout);

        #region !! IEasyAEClient Events !!

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Raised when a notification is received for any event subscription in the repository.
        /// </summary>
        [field: NonSerialized]
        // ReSharper disable once EventNeverInvoked
        public event EasyAENotificationEventHandler Notification;

        /// <summary>
        /// Handler for Client.EventingFailure event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="failureEventArgs"></param>
        private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // The handler validates its arguments but does not re-raise EventingFailure.
            ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
        }

        /// <summary>
        /// A delegate to DC-specific Notification event and forwarder for a generic EasyAENotification event.
        /// </summary>
        protected void ClientOnNotification([NotNull] object sender, [NotNull] EasyAENotificationEventArgs e)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // The handler validates its arguments but does not re-raise Notification, so the
            // composite's own event is never raised from here.
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #endregion // IEasyAEClient Members

        #region !! protected methods !!

        /// <summary>
        /// Called whenever a new service provider is set for this instance.
        /// </summary>
        protected override void OnServiceProvidersChanged()
        {
            // The base bookkeeping runs first, so UpdateClient sees the new provider set when it
            // chooses the client.
            base.OnServiceProvidersChanged();
            // Every forwarding member reads _client, so it is reselected each time the providers
            // change.
            UpdateClient();
        }

        #endregion

        #region !! Private Data Members !!

        /// <summary>
        /// Every IEasyAEClient member forwards here; the field is replaced on provider changes and
        /// never left null.
        /// </summary>
        [NotNull] private IEasyAEClient _client;

        #endregion

        #region !! Contract Invariants !!

        /// <summary>
        /// This invariant checks that _client is never null, which every forwarding member relies
        /// on.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_client != null);
        }

        #endregion
    }
}
