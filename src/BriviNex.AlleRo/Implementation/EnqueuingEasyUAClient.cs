using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Implementation
{
    // ReSharper disable UnusedMember.Global
    // ReSharper disable MemberCanBeProtected.Global
    // ReSharper disable MemberCanBePrivate.Global

    /// <summary>
    /// <see cref="IEasyUAClient"/> that implements tap enqueuing.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Designable(false)]
    internal class EnqueuingEasyUAClient : ForwardingEasyUAClient
    {
        #region Construction and Destruction

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="innerClient"/> is a <see langword="null" />.</exception>
        public EnqueuingEasyUAClient([NotNull] IEasyUAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The capacity is passed as a delegate, not a value, so the enqueuer reads
            // PullDataChangeNotificationQueueCapacity each time it calls it, and later changes to
            // that property can reach the queue without rebuilding it.
            _dataChangeNotificationEnqueuer = new Enqueuer<EasyUADataChangeNotificationEventArgs>(
                () => this.PullDataChangeNotificationQueueCapacity);
            // Handlers are attached in the constructor, before any notification can be pushed, so
            // the first overflow is already logged.
            _dataChangeNotificationEnqueuer.Overflow += this.DataChangeNotificationEnqueuerOnOverflow;
            _dataChangeNotificationEnqueuer.OverflowClearing += this.DataChangeNotificationEnqueuerOnOverflowClearing;

            // Same pattern as the data-change queue; the two queues have separate capacities,
            // overflow counts and logging.
            _eventNotificationEnqueuer = new Enqueuer<EasyUAEventNotificationEventArgs>(
                () => this.PullEventNotificationQueueCapacity);
            _eventNotificationEnqueuer.Overflow += this.EventNotificationEnqueuerOnOverflow;
            _eventNotificationEnqueuer.OverflowClearing += this.EventNotificationEnqueuerOnOverflowClearing;
        }

        #endregion

        #region Overridden Object_

        /// <summary>
        /// Gets a service object of the specified type, or a <see langword="null" /> reference if the service
        /// is not available.
        /// </summary>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>, or a <see langword="null" /> reference is the service is not available.
        /// </returns>
        /// <remarks>
        /// Overridden to also check client methods for <see cref="T:BriviNex.BaseLib.Algorithms.Internal.IEnqueuingSupport"/> availability.
        /// </remarks>
        protected override object? GetService(Type serviceType, bool isRequired)
        {
            // A service the base cannot supply stays null and is never wrapped.
            var result = base.GetService(serviceType, isRequired);
            if (result == null)
                return null;

            // The service is wrapped in a transformed proxy that exposes IEnqueuingSupport on its
            // methods. When the factory returns null, the base service is returned unchanged, so
            // callers never get null for a service that exists.
            return AttributeBasedTransformedInterfaceFactory.Instance.Create(
                serviceType,
                new[] { serviceType },
                typeof(IEnqueuingSupport),
                result,
                EnqueuingSupport.Default,
                this) ?? result;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pulls multiple <see cref="EasyUADataChangeNotificationEventArgs"/> objects from the object's internal queue,
        /// or, if the queue is empty and the specified <paramref name="millisecondsTimeout"/> is nonzero, waits for 
        /// corresponding data-change notification results up to the specified time-out duration.
        /// </summary>
        /// <remarks>
        /// See here for details on the event tap queue: <see cref="BriviNex.EasyOpc.UA.Design.EventTaps.EventTapsHowTo"/>.
        /// Note that the queue needs to be staffed by calling one of the <b>Start</b> methods (such as
        /// <see cref="StartDataChangeNotifications"/>) having the <paramref name="enablePull"/> parameter set to <see langword="true" />.
        /// To verify whether the queue is staffed, check the <see cref="PullsDataChangeNotifications" /> property.
        /// Note that the queue is independent of the <see cref="DataChangeNotification" /> event. Use the <see cref="StartDataChangeNotifications"/>
        /// overload that specifies the <paramref name="enableEvent"/> if you need any combination of these.
        /// <para>For invalid values of input arguments, throws an exception without accessing the queue.</para>
        /// </remarks>
        /// <param name="maximumCount">The maximum number of objects to pull from the queue.Must be positive, including <see cref="Int32.MaxValue"/>.</param>
        /// <param name="millisecondsTimeout">
        /// The maximum time (in milliseconds) to wait if the queue is empty.
        /// Specify 0 to return immediately if there are no data-change notifications in the queue (non-blocking operation).
        /// Specify <see cref="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// An array of <see cref="EasyUADataChangeNotificationEventArgs" /> objects pulled.
        /// Multiple data-change notifications may be retrieved; it is even possible to retrieve all data-change notifications that are in the queue.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="maximumCount" /> argument is nonpositive.
        /// or
        /// The <paramref name="millisecondsTimeout" /> argument is less than -1.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Simple delegation without any arguments-related processing
            return _dataChangeNotificationEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Pulls multiple <see cref="EasyUAEventNotificationEventArgs"/> objects from the object's internal queue,
        /// or, if the queue is empty and the specified <paramref name="millisecondsTimeout"/> is nonzero, waits for 
        /// corresponding event notification results up to the specified time-out duration.
        /// </summary>
        /// <remarks>
        /// See here for details on the event tap queue: <see cref="BriviNex.EasyOpc.UA.Design.EventTaps.EventTapsHowTo"/>.
        /// Note that the queue needs to be staffed by calling one of the <b>Start</b> methods (such as
        /// <see cref="StartEventNotifications"/>) having the <paramref name="enablePull"/> parameter set to <see langword="true" />.
        /// To verify whether the queue is staffed, check the <see cref="PullsEventNotifications" /> property.
        /// Note that the queue is independent of the <see cref="EventNotification" /> event. Use the <see cref="StartEventNotifications"/>
        /// overload that specifies the <paramref name="enableEvent"/> if you need any combination of these.
        /// <para>For invalid values of input arguments, throws an exception without accessing the queue.</para>
        /// </remarks>
        /// <param name="maximumCount">The maximum number of objects to pull from the queue.Must be positive, including <see cref="Int32.MaxValue"/>.</param>
        /// <param name="millisecondsTimeout">
        /// The maximum time (in milliseconds) to wait if the queue is empty.
        /// Specify 0 to return immediately if there are no event-notifications in the queue (non-blocking operation).
        /// Specify <see cref="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// An array of <see cref="EasyUAEventNotificationEventArgs" /> objects pulled.
        /// Multiple event notifications may be retrieved; it is even possible to retrieve all event notifications that are in the queue.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The <paramref name="maximumCount" /> argument is nonpositive.
        /// or
        /// The <paramref name="millisecondsTimeout" /> argument is less than -1.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Simple delegation without any arguments-related processing
            return _eventNotificationEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles the <see cref="ForwardingEasyUAClient.DataChangeNotification"/> event of the inner client object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="dataChangeNotificationEventArgs">The <see cref="EasyUADataChangeNotificationEventArgs" /> instance containing the event data.</param>
        protected override void InnerClientOnDataChangeNotification(
            object sender,
            EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            // The base call runs first, so subscribers of the forwarded event see each
            // notification before it goes into the pull queue. If the base call throws, the
            // notification is not queued.
            base.InnerClientOnDataChangeNotification(sender, dataChangeNotificationEventArgs);

            // Enqueue the event.
            _dataChangeNotificationEnqueuer.Push(dataChangeNotificationEventArgs);
        }

        /// <summary>
        /// Handles the <see cref="ForwardingEasyUAClient.EventNotification"/> event of the inner client object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventNotificationEventArgs">The <see cref="EasyUAEventNotificationEventArgs" /> instance containing the event data.</param>
        protected override void InnerClientOnEventNotification(
            object sender,
            EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            // Same order as for data changes: forward the event first, then queue it. An exception
            // from the base call skips the queuing.
            base.InnerClientOnEventNotification(sender, eventNotificationEventArgs);

            // Enqueue the event.
            _eventNotificationEnqueuer.Push(eventNotificationEventArgs);
        }

        /// <summary>
        /// Handles the <see cref="Overflow"/> event of the data-change notification enqueuer.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void DataChangeNotificationEnqueuerOnOverflow(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            // The cast relies on this handler being attached only to
            // _dataChangeNotificationEnqueuer. Attaching it to any other event source would throw
            // InvalidCastException here.
            var eventArgsEnqueuer = (Enqueuer<EasyUADataChangeNotificationEventArgs>) sender;
            // The capacity is read when the overflow is raised, so the log shows the limit in
            // force at that moment, not the one at construction.
            int capacity = eventArgsEnqueuer.BoundedQueueCapacity;
            EasyUAClientEventSource.Log.EnqueuingDataChangeNotificationOverflow(
                capacity);
        }

        /// <summary>
        /// Handles the <see cref="OverflowClearing"/> event of the data-change notification enqueuer.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void DataChangeNotificationEnqueuerOnOverflowClearing(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            // As in the overflow handler, the sender must be the data-change enqueuer, or the cast
            // throws.
            var eventArgsEnqueuer = (Enqueuer<EasyUADataChangeNotificationEventArgs>) sender;
            // The overflow count is a long, so a long burst of dropped items is logged in full.
            // The value is read from the enqueuer when clearing is raised.
            long overflowCount = eventArgsEnqueuer.OverflowCount;
            EasyUAClientEventSource.Log.EnqueuingDataChangeNotificationOverflowClearing(
                overflowCount);
        }

        /// <summary>
        /// Handles the <see cref="Overflow"/> event of the event notification enqueuer.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EventNotificationEnqueuerOnOverflow(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            // The sender must be _eventNotificationEnqueuer, the only source this handler is
            // attached to; any other sender makes the cast throw.
            var eventArgsEnqueuer = (Enqueuer<EasyUAEventNotificationEventArgs>) sender;
            // The capacity is read when the overflow happens, so it reflects the current
            // PullEventNotificationQueueCapacity.
            int capacity = eventArgsEnqueuer.BoundedQueueCapacity;
            EasyUAClientEventSource.Log.EnqueuingEventNotificationOverflow(
                capacity);
        }

        /// <summary>
        /// Handles the <see cref="OverflowClearing"/> event of the event notification enqueuer.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EventNotificationEnqueuerOnOverflowClearing(
            [NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            // The cast depends on this handler being attached only to the event-notification
            // enqueuer.
            var eventArgsEnqueuer = (Enqueuer<EasyUAEventNotificationEventArgs>) sender;
            // The count is read from the enqueuer at the moment clearing is raised and logged as a
            // long.
            long overflowCount = eventArgsEnqueuer.OverflowCount;
            EasyUAClientEventSource.Log.EnqueuingEventNotificationOverflowClearing(
                overflowCount);
        }

        #endregion

        #region Private Data

        /// <summary>
        /// The queue (enqueuer) for data-change notifications.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyUADataChangeNotificationEventArgs>
            _dataChangeNotificationEnqueuer;
 
        /// <summary>
        /// The queue (enqueuer) for event notifications.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyUAEventNotificationEventArgs>
            _eventNotificationEnqueuer;

        #endregion

        #region Object Invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
