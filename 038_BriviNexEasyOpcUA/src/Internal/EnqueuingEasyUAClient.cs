using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Provides a simple access to OPC UA methods.
    /// Supports an enqueuing service that enqueues event notifications not handled by the event handlers.
    /// </summary>
    [BaseLib.Annotations.Designable(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class EnqueuingEasyUAClient : DelegatingEasyUAClient, IEasyUAClientEnqueuing
    {
        #region Constants

        /// <summary>
        /// A capacity of zero is the default for all three pull queues, and the attributes below
        /// list it as a valid value. These constants feed both the field initialisers and the
        /// DefaultValue attributes, so changing one changes both together.
        /// </summary>
        public const int DefaultPullDataChangeNotificationQueueCapacity = 0;
        public const int DefaultPullEventNotificationQueueCapacity = 0;
        public const int DefaultPullServerConditionChangedQueueCapacity = 0;

        #endregion // Constants


        #region EasyUAClient methods

        /// <summary>
        /// Gets the next data change notification.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the change to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Event data, or <c>null</c> when the timeout expired.
        /// </returns>
        /// <seealso cref="EventProvider.PollEvent"/>
        public override EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
        {
            // Blocks for at most millisecondsTimeout (-1 waits forever, 0 does not wait). Returns
            // null when nothing arrives in time, so callers must handle null rather than expect an
            // exception.
            return _dataChangeNotificationEnqueuer.Pull(millisecondsTimeout);
        }


        /// <summary>
        /// Gets the next event event notification.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the event to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Event data, or <c>null</c> when the timeout expired.
        /// </returns>
        /// <seealso cref="EventProvider.PollEvent"/>
        public override EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
        {
            // Same timeout and null-on-timeout rules as PullDataChangeNotification, but reads the
            // separate event-notification queue. Data changes and events never come out of the
            // same queue.
            return _eventNotificationEnqueuer.Pull(millisecondsTimeout);
        }


        /// <summary>
        /// Gets the next collection of all the data change notifications  accumulated in the pull event queue,
        /// up to the pull event queue capacity.
        /// At least one such data change notification is (when the method call succeeds) present.
        /// The cumulated notifications are removed from the queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the change to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Array of data change notifications, or <c>null</c> when the timeout expired
        /// and no data change notifications are available.
        /// </returns>
        /// <seealso cref="EventProvider.PollMultipleEvents"/>
        public override EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
        {
            // Drains what has accumulated in the data-change queue, up to its capacity, in one
            // call. A non-null result holds at least one element; null means the timeout expired
            // with the queue empty.
            return _dataChangeNotificationEnqueuer.PullMultiple(millisecondsTimeout);
        }


        /// <summary>
        /// Gets the next collection of all the event notifications accumulated in the pull event queue,
        /// up to the pull event queue capacity.
        /// At least one such event notification is (when the method call succeeds) present.
        /// The cumulated notifications are removed from the queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the event to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Array of event notifications, or <c>null</c> when the timeout expired
        /// and no event notifications are available.
        /// </returns>
        /// <seealso cref="EventProvider.PollMultipleEvents"/>
        public override EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
        {
            // Like PullMultipleDataChangeNotifications, but reads the event-notification queue.
            // Pulling from one queue leaves the other two untouched.
            return _eventNotificationEnqueuer.PullMultiple(millisecondsTimeout);
        }


        /// <summary>
        /// Gets all the server conditions changes accumulated in the pull queue for server condition changes,
        /// up to the pull queue capacity.
        /// At least one such change is (when the method call succeeds) present.
        /// The changes are removed from the queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the change to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Event data, or <c>null</c> when the timeout expired.
        /// </returns>
        /// <seealso cref="EventProvider.PollMultipleEvents"/>
        public override EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
        {
            // Reads the server-condition queue, the third independent queue. A non-null array is
            // never empty.
            return _serverConditionChangedEnqueuer.PullMultiple(millisecondsTimeout);
        }


        /// <summary>
        /// Gets the next server condition event notification.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout for waiting for the change to happen, in milliseconds.
        /// A value of -1 (<see cref="TimeoutEx.Infinite"/>) specifies an infinite timeout.
        /// A value of zero specifies no wait time.
        /// </param>
        /// <returns>
        /// Event data, or <c>null</c> when the timeout expired.
        /// </returns>
        /// <seealso cref="EventProvider.PollEvent"/>
        public override EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
        {
            // Single-item counterpart of PullMultipleServerConditionChanges, reading the same
            // queue. Mixing single and multiple pulls on one queue is allowed, since both remove
            // what they return.
            return _serverConditionChangedEnqueuer.Pull(millisecondsTimeout);
        }

        #endregion // EasyUAClient methods


        #region // Data members

        #region DefaultPullDataChangeNotificationQueueCapacity Property

        /// <summary>
        /// Serialized as a data member, with its default taken from the constant. The tester
        /// attributes expect -1 and Int32.MinValue to raise ArgumentOutOfRangeException, and zero
        /// through Int32.MaxValue to be accepted; the object invariant requires the value to be
        /// non-negative.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultPullDataChangeNotificationQueueCapacity)]
        [Description("Capacity of the event pull queue for data change notifications.")]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int PullDataChangeNotificationQueueCapacity
        {
            // Returns the stored value unchanged. The enqueuer reads the capacity through
            // GetPullDataChangeNotificationQueueCapacity, so it sees the current value at the time
            // it reads.
            get { return _pullDataChangeNotificationQueueCapacity; }
            set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullDataChangeNotificationQueueCapacity = value; }
        }
        private int _pullDataChangeNotificationQueueCapacity = DefaultPullDataChangeNotificationQueueCapacity;

        #endregion // DefaultPullDataChangeNotificationQueueCapacity Property


        #region DefaultPullEventNotificationQueueCapacity Property

        /// <summary>
        /// Same value rules as the data-change capacity: non-negative. The tester attributes mark
        /// -1 and Int32.MinValue as invalid.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultPullEventNotificationQueueCapacity)]
        [Description("Capacity of the event pull queue for event notifications.")]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int PullEventNotificationQueueCapacity
        {
            get { return _pullEventNotificationQueueCapacity; }
            set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullEventNotificationQueueCapacity = value; }
        }
        private int _pullEventNotificationQueueCapacity = DefaultPullEventNotificationQueueCapacity;

        #endregion // DefaultPullEventNotificationQueueCapacity Property


        #region DefaultPullServerConditionChangedQueueCapacity Property

        /// <summary>
        /// Same value rules as the other two capacities. This one bounds the server-condition queue
        /// only.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultPullServerConditionChangedQueueCapacity)]
        [Description("Capacity of the event pull queue for server condition changes.")]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [PropertyBehavior(true)]
        public int PullServerConditionChangedQueueCapacity
        {
            get { return _pullServerConditionChangedQueueCapacity; }
            set { if (value < 0) throw new ArgumentOutOfRangeException("value"); _pullServerConditionChangedQueueCapacity = value; }
        }
        private int _pullServerConditionChangedQueueCapacity = DefaultPullServerConditionChangedQueueCapacity;

        #endregion // DefaultPullServerConditionChangedQueueCapacity Property

        #endregion


        #region Overridden methods

        #region GetService

        /// <summary>
        /// Gets the first service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of service object to get.</param>
        /// <returns>A service object of specified type, or <c>null</c> if no such service object exists.</returns>
        protected override object GetService(Type serviceType)
        {
            // Exposes the enqueuing service through the service lookup, so callers can find it by
            // interface without a cast. Any other type falls through to the base lookup.
            if (serviceType == typeof(IEasyUAClientEnqueuing))
                return this;
            return base.GetService(serviceType);
        }

        #endregion // GetService

        #endregion // Overridden methods


        #region Implementation

        /// <summary>
        /// These getters are method-shaped so the capacity can be passed as a delegate and read on
        /// each use rather than captured once. With a fixed snapshot, later property changes would
        /// not reach the queues.
        /// </summary>
        private int GetPullDataChangeNotificationQueueCapacity() => PullDataChangeNotificationQueueCapacity;

        private int GetPullEventNotificationQueueCapacity() => PullEventNotificationQueueCapacity;

        private int GetPullServerConditionChangedQueueCapacity() => PullServerConditionChangedQueueCapacity;

        #region Event handlers

        #region BaseClientOnDataChangeNotification

        /// <summary>
        /// Receives notifications from the base client. Both arguments must be non-null, and the
        /// contract check rejects null before any further handling.
        /// </summary>
        private void BaseClientOnDataChangeNotification([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs dataChangeNotificationEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(dataChangeNotificationEventArgs, nameof(dataChangeNotificationEventArgs));
            _dataChangeNotificationEnqueuer.Push(Undelegate(dataChangeNotificationEventArgs));
        }

        #endregion // BaseClientOnDataChangeNotification


        #region BaseClientOnEventNotification

        /// <summary>
        /// Event-notification counterpart of BaseClientOnDataChangeNotification, with the same
        /// non-null preconditions.
        /// </summary>
        private void BaseClientOnEventNotification([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventNotificationEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventNotificationEventArgs, nameof(eventNotificationEventArgs));
            _eventNotificationEnqueuer.Push(Undelegate(eventNotificationEventArgs));
        }

        #endregion // BaseClientOnEventNotification


        #region BaseClientOnServerConditionChanged

        /// <summary>
        /// Server-condition counterpart, with the same non-null preconditions on sender and
        /// arguments.
        /// </summary>
        private void BaseClientOnServerConditionChanged([NotNull] object sender, [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(serverConditionChangedEventArgs, nameof(serverConditionChangedEventArgs));
            _serverConditionChangedEnqueuer.Push(Undelegate(serverConditionChangedEventArgs));
        }

        #endregion // BaseClientOnServerConditionChanged


        #region DataChangeNotificationEnqueuerOnOverflow

        /// <summary>
        /// Raised by the data-change enqueuer when its queue overflows. Sender and arguments must
        /// not be null.
        /// </summary>
        private void DataChangeNotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // DataChangeNotificationEnqueuerOnOverflow


        #region DataChangeNotificationEnqueuerOnOverflowClearing

        /// <summary>
        /// Paired with the overflow handler and raised when the overflow state of the data-change
        /// queue clears.
        /// </summary>
        private void DataChangeNotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // DataChangeNotificationEnqueuerOnOverflowClearing


        #region EventNotificationEnqueuerOnOverflow

        /// <summary>
        /// Overflow handler for the event-notification queue. It is separate from the data-change
        /// one so that each queue reports on its own.
        /// </summary>
        private void EventNotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // EventNotificationEnqueuerOnOverflow


        #region EventNotificationEnqueuerOnOverflowClearing

        private void EventNotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // EventNotificationEnqueuerOnOverflowClearing


        #region ServerConditionChangedEnqueuerOnOverflow

        /// <summary>
        /// Overflow handler for the server-condition queue, with the same preconditions as the
        /// others.
        /// </summary>
        private void ServerConditionChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // ServerConditionChangedEnqueuerOnOverflow


        #region ServerConditionChangedEnqueuerOnOverflowClearing

        private void ServerConditionChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion // ServerConditionChangedEnqueuerOnOverflowClearing

        #endregion // Event handlers

        #endregion // Implementation


        #region Constructors

        /// <summary>
        /// Constructor of <see cref="EnqueuingEasyUAClient"/>.
        /// </summary>
        /// <param name="baseClient">Base client, to which the calls are delegated, is used by default.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EnqueuingEasyUAClient([NotNull] IEasyUAClient baseClient) : base(baseClient)
        {
            // Rejects a null base client. Every call that is not queue-related is delegated to it.
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

            _dataChangeNotificationEnqueuer = new Enqueuer<EasyUADataChangeNotificationEventArgs>(GetPullDataChangeNotificationQueueCapacity);
            _dataChangeNotificationEnqueuer.Overflow += DataChangeNotificationEnqueuerOnOverflow;
            _dataChangeNotificationEnqueuer.OverflowClearing += DataChangeNotificationEnqueuerOnOverflowClearing;
            _eventNotificationEnqueuer = new Enqueuer<EasyUAEventNotificationEventArgs>(GetPullEventNotificationQueueCapacity);
            _eventNotificationEnqueuer.Overflow += EventNotificationEnqueuerOnOverflow;
            _eventNotificationEnqueuer.OverflowClearing += EventNotificationEnqueuerOnOverflowClearing;
            _serverConditionChangedEnqueuer = new Enqueuer<EasyUAServerConditionChangedEventArgs>(GetPullServerConditionChangedQueueCapacity);
            _serverConditionChangedEnqueuer.Overflow += ServerConditionChangedEnqueuerOnOverflow;
            _serverConditionChangedEnqueuer.OverflowClearing += ServerConditionChangedEnqueuerOnOverflowClearing;
            baseClient.DataChangeNotification += BaseClientOnDataChangeNotification;
            baseClient.EventNotification += BaseClientOnEventNotification;
            baseClient.ServerConditionChanged += BaseClientOnServerConditionChanged;
        }

        #endregion // Constructors


        #region Object invariant

        /// <summary>
        /// Checked by the Code Contracts rewriter: all three enqueuers must exist and every
        /// capacity must be zero or more. A zero capacity is allowed by this rule.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            System.Diagnostics.Contracts.Contract.Invariant(_dataChangeNotificationEnqueuer != null);
            System.Diagnostics.Contracts.Contract.Invariant(_eventNotificationEnqueuer != null);
            System.Diagnostics.Contracts.Contract.Invariant(_pullDataChangeNotificationQueueCapacity >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_pullEventNotificationQueueCapacity >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_pullServerConditionChangedQueueCapacity >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_serverConditionChangedEnqueuer != null);
            // ReSharper restore InvocationIsSkipped
        }

        #endregion // Object invariant


        #region Private variables

        /// <summary>
        /// Each notification kind has its own readonly enqueuer. An overflow or drain on one queue
        /// therefore never affects the others.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyUADataChangeNotificationEventArgs> _dataChangeNotificationEnqueuer;
        [NotNull]
        private readonly Enqueuer<EasyUAEventNotificationEventArgs> _eventNotificationEnqueuer;
        [NotNull]
        private readonly Enqueuer<EasyUAServerConditionChangedEventArgs> _serverConditionChangedEnqueuer;

        #endregion // Private variables
    }
}
