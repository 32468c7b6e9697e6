/*
 * Collects notifications raised by the inner client into a bounded queue so callers can pull them
 * in batches. The constructor creates an Enqueuer and gives it a delegate that reads
 * PullNotificationQueueCapacity, rather than a fixed number. InnerClientOnNotification lets the
 * base class handle each notification and then pushes it. PullMultipleNotifications drains the
 * queue. Overflow and the clearing of an overflow are reported only as event-source log entries.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{

//
// Definitions
//

///<summary>
/// A client component (streaming AE version) that, when piped to, enqueues the notifications.
///</summary>
[ComVisible(false)]
[DisplayName(@"Enqueuing Easy OPC-A&E Client")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
public class EnqueuingEasyAEClient : ForwardingEasyAEClient
{

    // A component enqueuing the notifications.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Enqueuer<EasyAENotificationEventArgs> _notificationEnqueuer;


    ///<summary>
    /// An initializing constructor.
    ///</summary>
    ///<param name="innerClient">
    /// The client object to be accessed.
    ///</param>
    ///
    ///<exception cref="ArgumentNullException">
    /// The <paramref name="innerClient"/> argument is a null reference (<c>Nothing</c> in Visual Basic).
    /// </exception>
    public EnqueuingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The capacity is passed as a lambda, so the Enqueuer obtains it from the property instead
        // of holding a value copied at construction.
        _notificationEnqueuer = new Enqueuer<EasyAENotificationEventArgs>(() => PullNotificationQueueCapacity);
        _notificationEnqueuer.Overflow += NotificationEnqueuerOnOverflow;
        _notificationEnqueuer.OverflowClearing += NotificationEnqueuerOnOverflowClearing;
    }


    /// <seealso cref="IEasyAEClient.PullMultipleNotifications"/>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyAENotificationEventArgs[] PullMultipleNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // A maximumCount of zero or less raises ArgumentOutOfRangeException instead of returning
        // an empty array.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        // The annotation admits -1 through int.MaxValue. IsValidTimeout decides, and a value it
        // rejects raises ArgumentOutOfRangeException naming the parameter.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        return _notificationEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
    }


    protected override void InnerClientOnNotification(object sender, EasyAENotificationEventArgs notificationEventArgs)
    {
        Always.RequiresNotNull(sender, nameof(sender));
        Always.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        // The base handling runs first, so a notification is queued only if
        // base.InnerClientOnNotification returns without throwing.
        base.InnerClientOnNotification(sender, notificationEventArgs);

        _notificationEnqueuer.Push(notificationEventArgs);
    }

    private void NotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // This handler is attached only to _notificationEnqueuer, so the sender is that Enqueuer
        // and the cast holds.
        int capacity = ((Enqueuer<EasyAENotificationEventArgs>)sender).BoundedQueueCapacity;
        Diagnostics.EasyAEClientEventSource.Log.EnqueuingNotificationOverflow(capacity);
    }

    private void NotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // Logs how many notifications overflowed, as read from the Enqueuer's OverflowCount when
        // it raises OverflowClearing.
        long overflowCount = ((Enqueuer<EasyAENotificationEventArgs>)sender).OverflowCount;
        Diagnostics.EasyAEClientEventSource.Log.EnqueuingNotificationOverflowClearing(overflowCount);
    }


    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
