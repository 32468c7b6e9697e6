using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using JetBrains.Annotations;


using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;


namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
/// <summary>
/// Wrapper for <see cref="IEasyAEClient" />
/// that adds pull-style access to notifications.
/// </summary>
/// <remarks>
/// This class implements pull-style event handling, in addition to the out-of-the-box push-style event handling.
/// Using both push- and pull- style handling in the same time is not recommended,
/// and results in "divergent" behavior (this instance is not supposed to be used as <see cref="IEasyAEClient" />,
/// but as <see cref="IEasyAEClientEnqueuing" />).
/// </remarks>
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InheritTesters(false)]
internal class EnqueuingEasyAEClient : DelegatingEasyAEClient, IEasyAEClientEnqueuing
{

    /// <summary>
    /// Default value for the <see cref="PullNotificationQueueCapacity" /> property.
    /// </summary>
    public const int DefaultPullNotificationQueueCapacity = 0;


    [NotNull]
    private readonly Enqueuer<EasyAENotificationEventArgs> _notificationEnqueuer;

    private int _pullNotificationQueueCapacity;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseClient">
    /// Base client.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EnqueuingEasyAEClient([NotNull] IEasyAEClient baseClient)
    : base(baseClient)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

        _notificationEnqueuer = new Enqueuer<EasyAENotificationEventArgs>(GetPullNotificationQueueCapacity);
        _notificationEnqueuer.Overflow += NotificationEnqueuerOnOverflow;
        _notificationEnqueuer.OverflowClearing += NotificationEnqueuerOnOverflowClearing;
        baseClient.Notification += BaseClientOnNotification;
    }




    /// <summary>
    /// Retrieves an array of notification event args. If none are available, blocks until at least one item
    /// becomes available or until the time-out expires.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Millisecond time-out, or <see cref="Timeout.Subscription" /> to use previously set subscription
    /// time-out, or <see cref="Timeout.Infinite" /> to never time out.
    /// </param>
    /// <returns>
    /// Array of notification event args, or <b>null</b> if time-out expired.
    /// </returns>
    public override EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        return _notificationEnqueuer.PullMultiple(millisecondsTimeout);
    }


    /// <summary>
    /// Retrieves notification event args. If none are available, blocks until an item becomes available
    /// or until the time-out expires.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Millisecond time-out, or <see cref="Timeout.Subscription" /> to use previously set subscription
    /// time-out, or <see cref="Timeout.Infinite" /> to never time out.
    /// </param>
    /// <returns>
    /// Notification event args, or <b>null</b> if time-out expired.
    /// </returns>
    public override EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        return _notificationEnqueuer.Pull(millisecondsTimeout);
    }




    /// <summary>
    /// Capacity of the event pull queue for notifications.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultPullNotificationQueueCapacity)]
    [Description("Capacity of the event pull queue for notifications.")]
    [PropertyBehavior(true)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(Int32.MaxValue)]

    public int PullNotificationQueueCapacity
    {
        get { return _pullNotificationQueueCapacity; }
        set { _pullNotificationQueueCapacity = value; }
    }

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType" />; or <b>null</b>, if there is no service object
    /// of type <paramref name="serviceType" />.
    /// </returns>
    protected override Object GetService(Type serviceType)
    {
        // First, check those services that never delegate to base client.
        if (serviceType == typeof(IEasyAEClientEnqueuing))
        {
            return this;
        }

        // All the remaining services are delegated to base client.
        return base.GetService(serviceType);
    }

    #region Private Methods

    private void BaseClientOnNotification([NotNull] Object sender, [NotNull] EasyAENotificationEventArgs notificationEventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(notificationEventArgs, nameof(notificationEventArgs));

        // Queued as the caller's own notification, the same as the pull methods of the base
        // return it.
        _notificationEnqueuer.Push(Undelegate(notificationEventArgs));
    }

    private void NotificationEnqueuerOnOverflow([NotNull] Object sender, [NotNull] EventArgs eventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
    }

    private void NotificationEnqueuerOnOverflowClearing([NotNull] Object sender, [NotNull] EventArgs eventArgs)
    {
        // Contract checks
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
    }

    #endregion

    #region Object Invariant

    /// <summary>
    /// Defines object invariant.
    /// </summary>
#if (CONTRACTS_FULL)

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_notificationEnqueuer != null);
        Contract.Invariant(_pullNotificationQueueCapacity >= 0);
    }

#endif
    #endregion

    #region Dispatch Methods

    private int GetPullNotificationQueueCapacity()
    {
        return PullNotificationQueueCapacity;
    }
    #endregion
}

}
