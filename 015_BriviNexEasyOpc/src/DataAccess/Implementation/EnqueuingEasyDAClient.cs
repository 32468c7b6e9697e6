using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using System;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Enumerations

#endregion


#region Interfaces

#endregion


#region Delegates

#endregion


#region Classes


/// <summary>
/// Decorator implementing an internal enqueuing and dequeuing
/// mechanism for <see cref="IEasyDAClient.PullItemChangedQueueCapacity"/> and <see cref="IEasyDAClient.PullMultipleItemChanges"/>,
/// respectively, and also thread-safe <see cref="EasyDAClient.ItemChanged" /> event.
/// </summary>
/// <remarks>
/// The decorator must be placed over the new Net API client implementation,
/// but not over the old Net API client implementation, because
/// the behavior is already provided by the underlying client.
/// Also, the decorator must not be placed over the native client (unless you want to implement
/// the behavior for the native client externally as well).
/// </remarks>
[Designable(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class EnqueuingEasyDAClient : ForwardingEasyDAClient
{
    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">
    ///   Client to wrap around and delegate its functionality to.
    /// </param>
    public EnqueuingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The capacity is read through a lambda each time it is needed, so a later change to
        // PullItemChangedQueueCapacity applies to the existing queue.
        _itemChangedEnqueuer = new Enqueuer<EasyDAItemChangedEventArgs>(() => PullItemChangedQueueCapacity);

        // Both handlers only write to the event log; overflow drops no more and no fewer changes
        // because of them.
        _itemChangedEnqueuer.Overflow += ItemChangedEnqueuerOnOverflow;
        _itemChangedEnqueuer.OverflowClearing += ItemChangedEnqueuerOnOverflowClearing;
    }

    #endregion

    #region Runtime helpers

    /// <summary>
    /// Retrieve multiple change notifications stored in the internal queue.
    /// Optional timeout.
    /// </summary>
    /// <param name="maximumCount">
    /// Maximum number of items to return.
    /// Use <b>int.MaxValue</b> to get all items. If zero is returned, no items are returned.
    /// </param>
    /// <param name="millisecondsTimeout">
    ///   The amount of time to wait in case the queue is empty (has no items to return) at the beginning when the method is called.
    /// If <see cref="Timeout.DelayForever"/> (-1) is specified, the method waits indefinitely.
    /// If 0 is given, the method returns immediately.
    /// All other values represent time in milliseconds.
    /// </param>
    /// <returns>
    /// Array (single-dimensional) of <see cref="EasyDAItemChangedEventArgs"/> objects.
    /// </returns>
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
    {
        // Reads from this object's own queue and never reaches the inner client's pull method.
        return _itemChangedEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// A protected overridden method.
    /// Can be overridden in the derived classes.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="itemChangedEventArgs">
    /// An <see cref="EasyDAItemChangedEventArgs"/> object that contains the event data.
    /// </param>
    protected override void InnerClientOnItemChanged(object? sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        // The base event is raised before the change is queued, so handlers see a change before a
        // concurrent pull can return it.
        base.InnerClientOnItemChanged(sender, itemChangedEventArgs);

        // Push, so that it is can be pulled later on.
        _itemChangedEnqueuer.Push(itemChangedEventArgs);
    }

    #endregion

    #region Private methods

    private void ItemChangedEnqueuerOnOverflow(
        [NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The sender is cast directly, which assumes only this object's enqueuer raises the event.
        int capacity = ((Enqueuer<EasyDAItemChangedEventArgs>) sender).BoundedQueueCapacity;
        EasyDAClientEventSource.Log.EnqueuingItemChangedOverflow(capacity);
    }

    private void ItemChangedEnqueuerOnOverflowClearing(
        [NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The overflow count is logged when the overflow condition clears, giving the number of
        // changes counted during that episode.
        long count = ((Enqueuer<EasyDAItemChangedEventArgs>) sender).OverflowCount;
        EasyDAClientEventSource.Log.EnqueuingItemChangedOverflowClearing(count);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Private Fields

    [NotNull]
    private readonly Enqueuer<EasyDAItemChangedEventArgs> _itemChangedEnqueuer;

    #endregion
}

#endregion
}
