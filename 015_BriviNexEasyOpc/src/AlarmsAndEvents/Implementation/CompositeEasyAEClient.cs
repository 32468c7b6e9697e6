/*
 * Implements the client interface by forwarding every member to an IEasyAEClient resolved from the
 * composite service provider base, while disposal goes to a separately resolved IDisposable. The
 * constructor resolves both services, and OnServiceProvidersChanged resolves them again whenever
 * the set of providers changes. Notifications and eventing failures from the current inner client
 * are raised again with this object as the sender. Subscribers to this object therefore keep their
 * handlers when the inner client is swapped.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class CompositeEasyAEClient : BriviNex.BaseLib.CompositeServiceProvider, IEasyAEClient
    {
        /// <summary>
        /// The current composed client that all interface members forward to. UpdateClient replaces
        /// it and moves this object's event handlers from the old instance to the new one.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyAEClient _client;

        /// <summary>
        /// The target of Dispose. UpdateDisposable resolves it separately from _client, so disposal
        /// does not go through the forwarded client.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDisposable _disposable;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeEasyAEClient"/> class.
        /// </summary>
        public CompositeEasyAEClient()
            : base(AttributeBasedInterfaceCompositorFactory.Instance)
        {
            // The client is resolved first, while _client is still null, so UpdateClient skips the
            // detach step and only attaches handlers.
            UpdateClient();
            UpdateDisposable();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Implements the <see cref="IDisposable"/> interface for the current object.
        /// </summary>
        public void Dispose()
        {
            // Disposal is delegated wholly to the composed IDisposable service; this method does
            // not detach the handlers on _client.
            this._disposable.Dispose();
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object
        /// to get.</param>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>. <c>null</c> if there is
        /// no service object of type <paramref name="serviceType"/>.
        /// </returns>
        public override object GetService(Type serviceType)
        {
            // Answering both types with this object keeps the wrapper in front of the composed
            // services, so callers get its event re-raising and rate validation. Any other type
            // falls through to the base lookup.
            if (serviceType == typeof(IDisposable))
                return this;
            if (serviceType == typeof(IEasyAEClient))
                return this;

            return base.GetService(serviceType);
        }

        #endregion

        #region Interface IEasyAEClient

        /// <summary>
        /// Reads and writes go straight to the current inner client; this class keeps no copy of
        /// the value, so it does not carry it over when the client is replaced.
        /// </summary>
        public int PullNotificationQueueCapacity
        {
            get => _client.PullNotificationQueueCapacity;
            set => _client.PullNotificationQueueCapacity = value;
        }

        public OpcTechnologies SupportedTechnologies
        {
            get { return _client.SupportedTechnologies; }
        }

        public BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(
            int handle)
        {
            return _client.GetEventsSubscriptionArguments(handle);
        }

        public bool IsKnownEventsSubscriptionHandle(int handle)
        {
            return _client.IsKnownEventsSubscriptionHandle(handle);
        }

        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            return _client.GetConditionState(serverDescriptor,
                sourceDescriptor, conditionName, attributes);
        }

        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            _client.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime,
                cookie, acknowledgerId, comment);
        }

        public ServerElementCollection BrowseServers(
            [BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.BaseLib.ValueDomains.LocationValueDomain))] string location,
            OpcTechnologies technologies)
        {
            return _client.BrowseServers(location, technologies);
        }

        public BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection QueryEventCategories(
            ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            return _client.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElementCollection QuerySourceConditions(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            return _client.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public int SubscribeEvents(BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArguments arguments)
        {
            return _client.SubscribeEvents(arguments);
        }

        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // This is the only member here that checks an argument before forwarding, so an
            // invalid rate fails before the inner client is called.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            _client.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        public void RefreshEventSubscription(int handle)
        {
            _client.RefreshEventSubscription(handle);
        }

        public void UnsubscribeEvents(int handle)
        {
            _client.UnsubscribeEvents(handle);
        }

        public void UnsubscribeAllEvents()
        {
            _client.UnsubscribeAllEvents();
        }

        public BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs[] PullMultipleNotifications(
            int maximumCount, int millisecondsTimeout)
        {
            return _client.PullMultipleNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Field-targeted NonSerialized keeps the subscriber delegates stored in the event backing
        /// fields out of this object's serialized state.
        /// </summary>
        [field: NonSerialized]
        public event BriviNex.BaseLib.FailureEventHandler EventingFailure;
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        #endregion

        #region Event Handling

        private void ClientOnEventingFailure([NotNull] object sender,
            [NotNull] BriviNex.BaseLib.FailureEventArgs failureEventArgs)
        {
            // The sender is replaced with this object, so handlers never see the inner client,
            // which may change over the object's lifetime.
            EventingFailure?.Invoke(this, failureEventArgs);
        }

        private void ClientOnNotification([NotNull] object sender, [NotNull] BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs e)
        {
            Notification?.Invoke(this, e);
        }

        #endregion

        private void UpdateClient()
        {
            // Detaching from the old client before replacing it stops that client from still
            // raising events through this object afterwards.
            if (_client != null)
            {
                _client.EventingFailure -= ClientOnEventingFailure;
                _client.Notification -= ClientOnNotification;
            }

            // The client is looked up from the composite providers on each call, so it reflects
            // the providers registered at that moment.
            var client = GetComposedService<IEasyAEClient>();
            _client = client;

            _client.EventingFailure += ClientOnEventingFailure;
            _client.Notification += ClientOnNotification;
        }

        private void UpdateDisposable()
        {
            // Resolved independently of the client, so the disposed object is whatever the
            // providers currently compose for IDisposable.
            var disposable = GetComposedService<IDisposable>();
            _disposable = disposable;
        }

        /// <summary>
        /// Handles the <see cref="BriviNex.BaseLib.CompositeServiceProvider.ServiceProvidersChanged"/> event.
        /// </summary>
        protected override void OnServiceProvidersChanged()
        {
            // The base handling runs first, then both services are resolved again in the same
            // order as in the constructor.
            base.OnServiceProvidersChanged();
            UpdateClient();
            UpdateDisposable();
        }
    }
}
