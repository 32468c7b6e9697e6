/*
 * Stores every notification raised by the inner client in a bounded queue, so callers can fetch
 * notifications by pulling them as well as by handling events. When the inner client raises a
 * notification, it is first passed on through the base handler and then pushed into the Enqueuer.
 * PullMultipleNotifications removes up to the requested number from that same queue, waiting at
 * most the given timeout. The queue's overflow and overflow-clearing events are logged to
 * EasyAEClientEventSource.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    [DisplayName("Enqueuing Easy OPC-A&E Client")]
    public class EnqueuingEasyAEClient : ForwardingEasyAEClient
    {
        #region Construction

        public EnqueuingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            // The capacity is passed as a delegate rather than a value, so the Enqueuer reads
            // PullNotificationQueueCapacity each time it invokes the delegate, not once here.
            this._notificationEnqueuer = new Enqueuer<EasyAENotificationEventArgs>(() => PullNotificationQueueCapacity);
            // These two handlers are attached only to this Enqueuer, and that makes the casts of
            // sender in the handlers valid.
            this._notificationEnqueuer.Overflow += this.NotificationEnqueuerOnOverflow;
            this._notificationEnqueuer.OverflowClearing += this.NotificationEnqueuerOnOverflowClearing;
        }

        #endregion

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyAENotificationEventArgs[] PullMultipleNotifications(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // A count of 0 or less is rejected. The declared range for maximumCount is 1 to
            // int.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // The declared limits for the timeout are -1 to int.MaxValue. Whether a value is
            // accepted is decided by TimeoutUtilities.IsValidTimeout.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // Returns the notifications taken from the queue that the inner client's notifications
            // were pushed into.
            return this._notificationEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        protected override void InnerClientOnNotification(object sender, EasyAENotificationEventArgs notificationEventArgs)
        {
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

            // The notification is handed to the base handler before it is queued, so event
            // subscribers see it regardless of what happens to the queue.
            base.InnerClientOnNotification(sender, notificationEventArgs);
            this._notificationEnqueuer.Push(notificationEventArgs);
        }

        #region Event handling

        private void NotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The sender is the Enqueuer built in the constructor. Its bounded capacity at the
            // moment of overflow is written to the log.
            int queueCapacity = ((Enqueuer<EasyAENotificationEventArgs>)sender).BoundedQueueCapacity;
            EasyAEClientEventSource.Log.EnqueuingNotificationOverflow(queueCapacity);
        }

        private void NotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Logs how many notifications overflowed, as counted by the Enqueuer when the overflow
            // condition clears.
            long overflowCount = ((Enqueuer<EasyAENotificationEventArgs>)sender).OverflowCount;
            EasyAEClientEventSource.Log.EnqueuingNotificationOverflowClearing(overflowCount);
        }

        #endregion

        #region Utilities

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Attribute and Status fields

        /// <summary>
        /// This is the single queue shared by the push path (InnerClientOnNotification) and the
        /// pull path (PullMultipleNotifications).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Enqueuer<EasyAENotificationEventArgs> _notificationEnqueuer;

        #endregion
    }
}
