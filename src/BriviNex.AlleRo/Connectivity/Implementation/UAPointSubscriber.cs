using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA point subscriber.
    /// </summary>
    [InheritTesters(false)]
    internal class UAPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {
        /// <summary>
        /// Never null after construction: the constructor obtains a client, and the Client setter
        /// rejects null, so every later operation can use it without a null check.
        /// </summary>
        [NotNull]
        private IEasyUAClient _client;

        /// <summary>
        /// Set when the configuration changes while points are still subscribed; the actual client
        /// swap is deferred to OnLastUnsubscribePerformed so existing monitored items stay on the
        /// client that created them.
        /// </summary>
        private bool _needNewClient;

        // ----------------------------------------------------------------------
        // Construction
        // ----------------------------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">Connectivity providing this service.</param>
        public UAPointSubscriber([NotNull] UAConnectivityCore connectivity)
        {
            // Connectivity must be assigned before subscribing to its event and before
            // RenewClient, because both read it.
            Connectivity = connectivity;
            // Subscribing before the first RenewClient means a configuration change raised during
            // construction still leads to a renewal rather than being lost.
            Connectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            // Can throw a licensing exception, in which case the subscriber is never fully
            // constructed.
            RenewClient();
        }


        // ----------------------------------------------------------------------
        // Connectivity
        // ----------------------------------------------------------------------

        /// <summary>
        /// Connectivity providing this service.
        /// </summary>
        [NotNull]
        public UAConnectivityCore Connectivity { get; }


        // ----------------------------------------------------------------------
        // Subscribe
        // ----------------------------------------------------------------------

        /// <summary>
        /// Subscribes to a new point.
        /// </summary>
        /// <param name="state">State that will be passed back to the callback.</param>
        /// <param name="attributePoint">Point to subscribe to.</param>
        /// <param name="attributePointSubscribeParameters">Parameters of the point subscription.</param>
        /// <param name="attributePointSubscribeArguments">Arguments of the point  subscription.</param>
        /// <returns>Cookie that can be used to later <see cref="CumulativePointSubscriber.Unsubscribe"/>.</returns>
        [CanBeNull]
        public object Subscribe([CanBeNull] object state,
            [NotNull] UAAttributePoint attributePoint,
            [NotNull] UAAttributePointSubscribeParameters attributePointSubscribeParameters,
            [NotNull] UAAttributePointSubscribeArguments attributePointSubscribeArguments)
        {
            // Routes through the interface implementation so the typed overload gets the same
            // point-type check as untyped callers.
            return ((IPointSubscriber)this).Subscribe(state, attributePoint,
                attributePointSubscribeParameters, attributePointSubscribeArguments);
        }


        // ----------------------------------------------------------------------
        // PointChanged event
        // ----------------------------------------------------------------------

        /// <summary>
        /// Occurs when a subscribed point has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>>
            PointChanged;


        // ----------------------------------------------------------------------
        // IPointSubscriber implementation
        // ----------------------------------------------------------------------

        /// <summary>
        /// Subscribes to a new point.
        /// </summary>
        /// <param name="state">State that will be passed back to the callback.</param>
        /// <param name="point">Point to subscribe to.</param>
        /// <param name="parameters">Parameters of the point subscription.</param>
        /// <param name="arguments">Arguments of the point subscription.</param>
        /// <returns>Cookie that can be used to later <see cref="CumulativePointSubscriber.Unsubscribe"/>.</returns>
        object IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            // Only attribute points are handled; anything else is rejected before the base class
            // records the subscription. A null point also fails this test, and point.GetType() in
            // the message then throws NullReferenceException instead.
            if (!(point is UAAttributePoint))
            {
                throw new NotSupportedException(
                    $"The OPC-UA point subscriber does not support subscribing to a point of type \"{point.GetType()}\".").
                    SetErrorId("BriviNex.{7E848AFD}");
            }

            // The base class collects subscriptions and later calls PerformSubscribes, which is
            // where the monitored items are created.
            return base.Subscribe(state, point, parameters, arguments);
        }


        // ----------------------------------------------------------------------
        // Other protected members
        // ----------------------------------------------------------------------


        /// <summary>
        /// When overridden in a derived class, tries to execute the "last unsubscription has been performed" action.
        /// </summary>
        /// <remarks>
        /// Do not call this method.
        /// </remarks>
        protected override void OnLastUnsubscribePerformed()
        {
            // Taken so the renewal decision cannot interleave with
            // ConnectivityOnConfigurationPartsChanged, which reads IsSubscribed and sets
            // _needNewClient under the same lock.
            lock (Serialize)
            {
                // The base bookkeeping runs first; only after that are there no monitored items
                // left on the old client, so swapping it is harmless.
                base.OnLastUnsubscribePerformed();

                // If client should be changed, do it now
                if (_needNewClient)
                {
                    // Applies a renewal requested while subscriptions were active; clears
                    // _needNewClient through RenewClient.
                    RenewClient();
                }
            }
        }


        /// <summary>
        /// Perform subscription of multiple points.
        /// </summary>
        /// <param name="subscribes">Enumerable containing subscription records for which to perform subscriptions.</param>
        /// <returns>Collection of cookies that can be used to later <see cref="CumulativePointSubscriber.Unsubscribe"/>.</returns>
        protected override IEnumerable<object> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
        {
            // One monitored item per subscribe record, collected so all are sent to the client in
            // a single call.
            var monitoredItemArgumentsList = new List<EasyUAMonitoredItemArguments>();
            foreach (var subscribe in subscribes)
            {
                // The casts rely on IPointSubscriber.Subscribe having accepted only attribute
                // points; the parameters must be subscribe parameters or the cast throws.
                var point = (UAAttributePoint)subscribe.Point;
                var parameters = (UAAttributePointSubscribeParameters)subscribe.Parameters;
                // Explicit conversion from the point to the attribute arguments that identify the
                // node and attribute to monitor.
                var attributeArguments = (UAAttributeArguments)point;
                var monitoringParameters = parameters.MonitoringParameters;
                var subscriptionParameters = parameters.SubscriptionParameters;
                // The subscribe record is stored as State so the data change callback can find the
                // point, parameters and arguments it belongs to.
                var monitoredItemArguments = new EasyUAMonitoredItemArguments(attributeArguments, monitoringParameters, subscriptionParameters)
                {
                    State = subscribe,
                    DataChangeCallback = ClientDataChangeNotificationCallback,
                };
                // Order of this list determines the order of the returned cookies, which must
                // match the order of the records passed in.
                monitoredItemArgumentsList.Add(monitoredItemArguments);
            }

            var monitoredItemArgumentsArray = monitoredItemArgumentsList.ToArray();
            // The returned values are monitored item handles, used as cookies; PerformUnsubscribes
            // casts them back to int.
            return Client.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray).Cast<object>();
        }


        /// <summary>
        /// Perform unsubscription of multiple points.
        /// </summary>
        /// <param name="unsubscribes">Enumerable containing cookies for which to perform unsubscriptions.</param>
        protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
        {
            // Cookies must be the int handles produced by PerformSubscribes; any other type makes
            // Cast<int> throw.
            var monitoredItemIdList = unsubscribes.Cast<int>().ToList();
            Client.UnsubscribeMultipleMonitoredItems(monitoredItemIdList);
        }


        // ----------------------------------------------------------------------
        // Private members
        // ----------------------------------------------------------------------

        /// <summary>
        /// The client.
        /// </summary>
        [NotNull]
        private IEasyUAClient Client
        {
            // Pure: reading the client has no side effects, so callers may read it repeatedly.
            [Pure]
            get => _client;
            // Rejects null so the non-null invariant of _client holds even when GetClient returns
            // null.
            set => _client = BaseLib.Diagnostics.Check.PassThroughNonNull(value, "value");
        }


        /// <summary>
        /// Callback for change of subscribed point.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="easyUADataChangeNotificationEventArgs">Event arguments.</param>
        private void ClientDataChangeNotificationCallback([NotNull] object sender,
            [NotNull] EasyUADataChangeNotificationEventArgs easyUADataChangeNotificationEventArgs)
        {
            // The State set in PerformSubscribes is the subscribe record, so this cast holds for
            // every notification from monitored items this class created.
            var subscribeRecord = (SubscribeRecord)easyUADataChangeNotificationEventArgs.Arguments.State;

            // Fill arguments
            var arguments = (UAAttributePointSubscribeArguments)subscribeRecord.Arguments;
            // The same arguments object is reused and overwritten for each notification of this
            // subscription, so handlers see the latest values only.
            arguments.Assign(easyUADataChangeNotificationEventArgs, (UAAttributePoint) subscribeRecord.Point);

            // Call the event
            var eventArgs = new PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments>(subscribeRecord.State,
                (UAAttributePoint)subscribeRecord.Point, (UAAttributePointSubscribeParameters)subscribeRecord.Parameters, arguments);
            // Raises both the untyped base event and the typed PointChanged event.
            OnPointChanged(eventArgs);
        }


        /// <summary>
        /// Callback for <see cref="UAConnectivityCore.ConfigurationPartsChanged"/> event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void ConnectivityOnConfigurationPartsChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Same lock as OnLastUnsubscribePerformed, so a change cannot slip in between the last
            // unsubscribe and the renewal check.
            lock (Serialize)
            {
                if (IsSubscribed)
                {
                    // Renew the client only after all points have been unsubscribed; see OnLastUnsubscribePerformed
                    _needNewClient = true;
                    // Leaving now keeps the current client while any monitored item still lives on
                    // it.
                    return;
                }

                // OK, client can be renewed now
                RenewClient();
            }
        }


        /// <summary>
        /// Raises the <see cref="PointChanged"/> event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void OnPointChanged([NotNull] PointChangedEventArgs<UAAttributePoint, UAAttributePointSubscribeParameters, UAAttributePointSubscribeArguments> e)
        {
            // Call base (containing event)
            base.OnPointChanged(new PointChangedEventArgs(e.State, e.Point, e.Parameters, e.Arguments));

            // Call the event
            PointChanged?.Invoke(this, e);
        }


        /// <summary>
        /// Renew client.
        /// </summary>
        [Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
        private void RenewClient()
        {
            // Can throw a licensing exception; in that case _needNewClient is left unchanged.
            Client = Connectivity.GetClient();
            // Cleared only after the new client has been assigned successfully.
            _needNewClient = false;
        }

        // ----------------------------------------------------------------------
        // Object invariant
        // ----------------------------------------------------------------------

        /// <summary>
        /// This method must not be called (from code carefully written by humans).
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
