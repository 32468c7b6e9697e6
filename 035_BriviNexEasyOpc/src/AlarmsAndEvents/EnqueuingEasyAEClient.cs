using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// An implementation of <see cref="IEasyAEClient"/> that enqueues all callback notifications
    /// and makes them available in the <see cref="IEasyAEClient.PullNotification"/>() method.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [InheritTesters(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
    public class EnqueuingEasyAEClient : DelegatingEasyAEClient, IEasyAEClientEnqueuing
    {
        /// <summary>
        /// Default value of the <see cref="PullNotificationQueueCapacity"/> property.
        /// </summary>
        public const int DefaultPullNotificationQueueCapacity = 0;

        /// <summary>
        /// The enqueuer delegate.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyAENotificationEventArgs> _notificationEnqueuer;

        /// <summary>
        /// The object invariant requires this capacity to be non-negative; the test attributes
        /// expect negative values to throw ArgumentOutOfRangeException.
        /// </summary>
        private int _pullNotificationQueueCapacity;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseClient">A <see cref="IEasyAEClient"/> object used for the base implementation.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EnqueuingEasyAEClient([NotNull] IEasyAEClient baseClient)
            : base(baseClient)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

            _notificationEnqueuer = new Enqueuer<EasyAENotificationEventArgs>(() => PullNotificationQueueCapacity);
            _notificationEnqueuer.Overflow += NotificationEnqueuerOnOverflow;
            _notificationEnqueuer.OverflowClearing += NotificationEnqueuerOnOverflowClearing;
            baseClient.Notification += BaseClientOnNotification;
        }

        /// <summary>
        /// Asynchronously pulls current event subscription notifications.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        /// <returns>Array of notifications.</returns>
        public override EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            // The enqueuer's queue serves this call, not the base client, so the notifications
            // come from this instance's queue.
            return _notificationEnqueuer.PullMultiple(millisecondsTimeout);
        }

        /// <summary>
        /// Pulls a single event subscription notification.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        /// <returns>Notification.</returns>
        public override EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            // The timeout is passed unchanged to the enqueuer, which decides what happens when the
            // queue stays empty.
            return _notificationEnqueuer.Pull(millisecondsTimeout);
        }

        /// <summary>
        /// Capacity of the event pull queue for notifications.
        /// </summary>
        [DefaultValue(DefaultPullNotificationQueueCapacity)]
        [DataMember]
        [Description("Capacity of the event pull queue for notifications.")]
        // For testing
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int PullNotificationQueueCapacity
        {
            // The default is DefaultPullNotificationQueueCapacity, which is 0.
            get { return _pullNotificationQueueCapacity; }
            // The invariant requires a value of at least 0; int.MaxValue is listed as a valid
            // value.
            set { _pullNotificationQueueCapacity = value; }
        }
        #region !! Public Methods !!

        #region overrides of DelegatingEasyAEClient

        /// <summary>
        /// IEasyAEClientEnqueuing resolves to this instance; every other type is left to the
        /// delegating base.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IEasyAEClientEnqueuing))
                return this;
            return base.GetService(serviceType);
        }

        #endregion

        /// <summary>
        /// A delegate to DC-specific notification event and forwarder for a generic notification event.
        /// </summary>
        private void BaseClientOnNotification([NotNull] object sender,
            [NotNull] EasyAENotificationEventArgs notificationEventArgs)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

            // Queued as the caller's own notification, the same as the pull methods of the base
            // return it.
            _notificationEnqueuer.Push(Undelegate(notificationEventArgs));
        }

        /// <summary>
        /// A delegate to internal notifications enqueuer overflow.
        /// </summary>
        private void NotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // The handler validates its arguments; nothing else happens on overflow.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// A delegate to internal notifications enqueuer overflow clearing.
        /// </summary>
        private void NotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // The handler validates its arguments; nothing else happens when the overflow clears.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        #endregion

        #region !! Contract Invariants !!

        /// <summary>
        /// This invariant requires the enqueuer to be non-null and the capacity to be non-negative.
        /// </summary>
        [ContractInvariantMethod]

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_notificationEnqueuer != null);
            Contract.Invariant(_pullNotificationQueueCapacity >= 0);
        }

        #endregion
    }
}
