using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation
{
    /// <summary>
    /// OPC-UA PubSub point subscriber (cumulative).
    /// </summary>
    [InheritTesters(false)]
    // ReSharper disable once InconsistentNaming
    internal class UAPubSubPointSubscriber : CumulativePointSubscriber, IPointSubscriber
    {
        #region Construction

        /// <summary>
        /// A constructor that takes the supplied OPC-UA PubSub connectivity component.
        ///</summary>
        /// <param name="pubSubConnectivity">
        /// OPC-UA PubSub connectivity component that creates the service.
        /// </param>
        public UAPubSubPointSubscriber([NotNull] UAPubSubConnectivityCore pubSubConnectivity)
        {
            // Must be set before subscribing to the event and renewing, as both use this property.
            PubSubConnectivity = pubSubConnectivity;

            // Registered before the first renewal, so a configuration change made in between still
            // triggers a renewal.
            PubSubConnectivity.ConfigurationPartsChanged += ConnectivityOnConfigurationPartsChanged;
            // A licensing failure here escapes the constructor; CreateSubscriber turns it into a
            // failing subscriber.
            RenewSubscriber();
        }

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// OPC-UA PubSub connectivity component.
        /// </summary>
        [NotNull]
        public UAPubSubConnectivityCore PubSubConnectivity { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts a point subscribe operation.
        /// </summary>
        /// <param name="state">
        /// An object that contains state information for this request. Can be null.
        /// </param>
        /// <param name="pubSubDataSetFieldPoint">
        /// OPC-UA PubSub DataSetField point that is subscribed to.
        ///</param>
        /// <param name="pubSubDataSetFieldPointSubscribeArguments">
        /// Arguments for the OPC-UA PubSub DataSetField point subscribe operation.
        ///</param>
        /// <returns>
        /// Void object.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This is an asynchronous operation, that returns true immediately, i.e. it does not wait to check that
        /// the item was actually subscribed to.
        /// When such a check is complete, event <see cref="PointChanged"/> will be raised.
        /// </para>
        /// <para>
        /// <i>This method is typically not used directly. Consider using a <see cref="UAPubSubSubscribePoint"/>
        /// component instead.</i>
        /// </para>
        /// <para>
        ///  <i>Implements</i> property <see cref="IPointSubscriber"/>.
        /// </para>
        /// </remarks>
        // ReSharper disable once SuspiciousTypeConversion.Global
        [CanBeNull]
        // ReSharper disable once InconsistentNaming
        public object Subscribe([CanBeNull] object state,
            [NotNull] UAPubSubDataSetFieldPoint pubSubDataSetFieldPoint,
            [NotNull] UAPubSubDataSetFieldPointSubscribeArguments pubSubDataSetFieldPointSubscribeArguments)
        {
            // Routed through the explicit interface so the point type check applies; parameters
            // are always the void instance.
            return ((IPointSubscriber) this).Subscribe(state, pubSubDataSetFieldPoint, VoidObject.Instance,
                pubSubDataSetFieldPointSubscribeArguments);
        }

        #endregion

        #region Events

        /// <summary>
        /// An event that is signaled whenever point information changes.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <i>Implements</i> property <see cref="IPointSubscriber.PointChanged"/>.
        ///</para>
        /// </remarks>
        [field: NonSerialized]
        // ReSharper disable once InconsistentNaming
        public event EventHandler<PointChangedEventArgs<UAPubSubDataSetFieldPoint, VoidObject, UAPubSubDataSetFieldPointSubscribeArguments>> PointChanged;

        #endregion

        #region Explicit Interface Implementations

        /// <summary>
        /// The point is checked before the base call, so the casts in PerformSubscribes and the
        /// callback hold for every record.
        /// </summary>
        object IPointSubscriber.Subscribe(object state, object point, object parameters, object arguments)
        {
            // Argument validation
            if (!(point is UAPubSubDataSetFieldPoint))
                throw new NotSupportedException($"The OPC-UA point subscriber does not support subscribing to a point of type \"{point.GetType()}\".")
                    .SetErrorId("BriviNex.{7A118295}");

            // This should be safe, as the parameter must be void.
            return base.Subscribe(state, point, parameters, arguments);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// A method handling the event that occurs when the last unsubscribe has been performed.
        /// </summary>
        protected override void OnLastUnsubscribePerformed()
        {
            // Holding the same lock as the configuration handler means a renewal cannot interleave
            // with a deferred one.
            lock (Serialize)
            {
                // The base runs first so the subscribed state is updated before the receiver is
                // replaced.
                base.OnLastUnsubscribePerformed();
                // A renewal deferred by a configuration change is carried out here, once nothing
                // uses the old receiver.
                if (_needNewSubscriber)
                    RenewSubscriber();
            }
        }

        /// <summary>
        /// Performs subscribe operation with the indicated records
        /// </summary>
        /// <param name="subscribes">
        /// The subscribe records to perform.
        /// <para>
        /// Must not be null.
        ///</para>
        /// </param>
        /// <returns>
        /// An enumerable collection of unsubscribe objects.
        /// </returns>
        protected override IEnumerable<object> PerformSubscribes(IEnumerable<SubscribeRecord> subscribes)
        {
            // Handles are returned in the same order as the records, one handle for each record.
            var pubsubSubscribeDescriptors = new List<int>();

            // Perform one by one; PubSub access does not have a "multiple subscribe" method.
            foreach (SubscribeRecord subscribeRecord in subscribes)
            {
                var pubSubDataSetFieldPoint = (UAPubSubDataSetFieldPoint)subscribeRecord.Point;
                // The record itself is passed as the callback state, so each message can be mapped
                // back to its point and arguments.
                var args = new EasyUASubscribeDataSetFieldArguments(SubscriberDataSetFieldMessageCallback, subscribeRecord,
                    pubSubDataSetFieldPoint.DataSetSubscriptionDescriptor,
                    pubSubDataSetFieldPoint.DataSetFieldDescriptor);
                int handle = Subscriber.SubscribeDataSetField(args);
                pubsubSubscribeDescriptors.Add(handle);
            }

            // A copied array is returned, so later changes to the list cannot affect the stored
            // unsubscribe objects.
            return pubsubSubscribeDescriptors.ToArray().Cast<object>();
        }

        /// <summary>
        /// Performs unsubscribes with the indicated unsubscribe objects.
        /// </summary>
        /// <param name="unsubscribes">
        /// An enumerable collection of unsubscribe objects, returned from <see cref="PerformSubscribes"/>.
        /// <para>
        /// Must not be null.
        ///</para>
        /// </param>
        protected override void PerformUnsubscribes(IEnumerable<object> unsubscribes)
        {
            // Each object must be an int handle from PerformSubscribes; any other object makes the
            // cast throw.
            unsubscribes.Cast<int>().ToList().ForAll(handle => Subscriber.UnsubscribeDataSetField(handle));
        }

        #endregion

        #region Private Properties and Indexers

        [NotNull]
        private IEasyUASubscriber _subscriber;

        /// <summary>
        /// OPC-UA PubSub subscriber currently in use.
        /// </summary>
        [NotNull]
        private IEasyUASubscriber Subscriber
        {
            [Pure]
            get => _subscriber;
            // A null receiver is rejected, so the Subscriber getter never returns null once a
            // renewal has succeeded.
            set { _subscriber = Check.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region Private Methods

        private void ConnectivityOnConfigurationPartsChanged(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This handler can run on another thread; the lock keeps the IsSubscribed check and
            // the renewal together.
            lock (Serialize)
            {
                // If there were any active subscriptions, we must defer the subscriber renewal,
                // otherwise we will lose the access to the servers - remote connections that are in use.
                if (IsSubscribed)
                {
                    // The flag is cleared only by RenewSubscriber, which runs after the last
                    // unsubscribe.
                    _needNewSubscriber = true;
                    return;
                }

                // Inactive; we can renew immediately.
                RenewSubscriber();
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnPointChanged([NotNull] PointChangedEventArgs<UAPubSubDataSetFieldPoint, VoidObject, UAPubSubDataSetFieldPointSubscribeArguments> e)
        {
            // Polymorphic call to the base version - report with "non-generic" version internally
            base.OnPointChanged(new PointChangedEventArgs(e.State, e.Point, e.Parameters, e.Arguments));

            // We can partly strongly-type on now
            PointChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Recreates the subscriber.
        /// </summary>
        [Throws(typeof (LicensingException))]
        private void RenewSubscriber()
        {
            // The flag is cleared only after a receiver was obtained; if this throws, a pending
            // renewal stays requested.
            Subscriber = PubSubConnectivity.GetSubscriber();
            _needNewSubscriber = false;
        }

        /// <summary>
        /// Handler of subscription events (in the context of a service-provider thread).
        /// </summary>
        private void SubscriberDataSetFieldMessageCallback([NotNull] object sender, [NotNull] EasyUADataSetFieldMessageEventArgs easyUADataSetFieldMessageEventArgs)
        {
            // Only a successful message without field data is dropped; a failed message still
            // raises a change so the error is reported.
            if (easyUADataSetFieldMessageEventArgs != null && easyUADataSetFieldMessageEventArgs.Succeeded &&
                easyUADataSetFieldMessageEventArgs.FieldData == null)
            {
                // FieldData may be null. We ignore it but the message arrives --> it's empty.
                return;
            }

            // The state is the subscribe record that PerformSubscribes passed in the callback
            // arguments.
            var subscribeRecord = (SubscribeRecord)easyUADataSetFieldMessageEventArgs.Arguments.State;

            var pubSubDataSetFieldPointSubscribeArguments = (UAPubSubDataSetFieldPointSubscribeArguments)subscribeRecord.Arguments;
            // The arguments object of the record is filled in place and reused for every message
            // of this subscription.
            pubSubDataSetFieldPointSubscribeArguments.Assign(easyUADataSetFieldMessageEventArgs,
                (UAPubSubDataSetFieldPoint)subscribeRecord.Point);


            // The same record values are passed again, so the handler receives the state given at
            // subscribe time.
            var e = new PointChangedEventArgs<UAPubSubDataSetFieldPoint, VoidObject, UAPubSubDataSetFieldPointSubscribeArguments>(
                            subscribeRecord.State, (UAPubSubDataSetFieldPoint)subscribeRecord.Point,
                            (VoidObject)subscribeRecord.Parameters, pubSubDataSetFieldPointSubscribeArguments);
            // This runs on the receiver's thread, so PointChanged handlers are raised there too.
            OnPointChanged(e);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set when a configuration change arrives while subscriptions are active.
        /// </summary>
        private bool _needNewSubscriber;
        #endregion
    }
}
