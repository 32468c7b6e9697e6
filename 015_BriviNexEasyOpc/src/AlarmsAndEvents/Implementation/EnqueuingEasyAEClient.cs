using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{

/// <summary>
/// Implementation of the OPC Alarms&amp;Events client that layers enqueueing functionality in
/// front of an inner client.
/// </summary>
/// <remarks>
/// If you have pull notifications enabled and using the inner client directly and not using this class, when you use
/// the <see cref="IEasyAEClient.PullNotificationQueueCapacity"/> property to obtain the capacity of the bounded queue
/// in the inner client, you are accepting that the outstanding pull requests will fail (will throw an exception)
/// when you change the queue capacity in the inner client, or call a method that does it (such as
/// <see cref="IEasyAEClient.UnsubscribeAllEvents"/>).
/// If you want to avoid this, and also to have a way of detecting an overflow of the queue, you can use
/// this class to enqueue notifications as they come, so that the queue capacity in the inner client has one less
/// constraint.
/// </remarks>
[DisplayName("Enqueuing Easy OPC-A&E Client")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class EnqueuingEasyAEClient : ForwardingEasyAEClient
{
    // Private fields

    [NotNull]
    private readonly Enqueuer<EasyAENotificationEventArgs> _notificationEnqueuer;


    /// <summary>
    /// Initializes a new instance of the <see cref="EnqueuingEasyAEClient"/>.
    /// </summary>
    /// <param name="innerClient">An instance of an OPE Alarms&amp;Events client that will be wrapped by this newly
    ///  created one.</param>
    public EnqueuingEasyAEClient([NotNull] IEasyAEClient innerClient)
        : base(BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The capacity is read through a delegate rather than copied, so later changes to
        // PullNotificationQueueCapacity reach the enqueuer without rebuilding it.
        _notificationEnqueuer = new Enqueuer<EasyAENotificationEventArgs>(() => this.PullNotificationQueueCapacity);
        _notificationEnqueuer.Overflow += NotificationEnqueuerOnOverflow;
        _notificationEnqueuer.OverflowClearing += NotificationEnqueuerOnOverflowClearing;
    }

    /// <summary>
    /// Pulls come from this layer's own queue, not the inner client's, so changing the inner queue
    /// capacity does not affect outstanding pulls here.
    /// </summary>
    public override EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        return _notificationEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
    }

    protected override void InnerClientOnNotification(object sender, EasyAENotificationEventArgs notificationEventArgs)
    {
        // The base handler runs first so that event subscribers see the notification before it is
        // queued for pulling.
        base.InnerClientOnNotification(sender, notificationEventArgs);
        _notificationEnqueuer.Push(notificationEventArgs);
    }

    private void NotificationEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The sender is always the enqueuer created in the constructor, because these handlers are
        // attached only there, so the cast holds.
        int capacity = ((Enqueuer<EasyAENotificationEventArgs>)sender).BoundedQueueCapacity;
        EasyAEClientEventSource.Log.EnqueuingNotificationOverflow(capacity);
    }

    private void NotificationEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // OverflowCount is logged when the overflow clears, recording how many notifications were
        // lost while the queue was full.
        long overflowCount = ((Enqueuer<EasyAENotificationEventArgs>)sender).OverflowCount;
        EasyAEClientEventSource.Log.EnqueuingNotificationOverflowClearing(overflowCount);
    }

    /// <summary>
    /// Invariant method required by code contracts.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
