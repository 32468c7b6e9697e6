using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.DataAccess.Internal;

/// <summary>
/// Inner-level implementation of the <see cref="IEasyDAClient"/> interface that enqueues event calls onto a queue.
/// </summary>
/// <remarks>
/// <para>Wraps around another implementation, but collects occurrences of events which can only be pulled.</para>
/// </remarks>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EnqueuingEasyDAClient : ForwardingEasyDAClient
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerClient">The instance of an <see cref="IEasyDAClient"/> to be wrapped by this instance.</param>
    public EnqueuingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
        // Instantiate enqueuers.
        _itemChangedEnqueuer = new Enqueuer<EasyDAItemChangedEventArgs>(
            () => PullItemChangedQueueCapacity);
        // Overflow and clearing are logged only; the handlers do not alter the queue.
        _itemChangedEnqueuer.Overflow += ItemChangedEnqueuerOnOverflow;
        _itemChangedEnqueuer.OverflowClearing += ItemChangedEnqueuerOnOverflowClearing;
    }

    #endregion

    #region Public Methods

    /// <summary>Pulls the container of item changes (waits timeout if empty).</summary>
    /// <remarks>
    /// Item changes must have previously been subscribed to on this client.
    /// </remarks>
    /// <param name="maximumCount">The maximum count of item changes to be pulled.</param>
    /// <param name="millisecondsTimeout">The maximum time to wait for changes if the container is empty, in
    /// milliseconds. Negative value means infinity.</param>
    /// <returns>Returns container of pulled item changes (can be empty).</returns>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // A count of zero or less is rejected, because pulling nothing would still wait out the
        // timeout.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        // -1 is allowed and means wait without limit; other negatives are rejected.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
        // Returns at most maximumCount changes; an empty array is returned when nothing arrives
        // within the timeout.
        return _itemChangedEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method that is called when inner client invokes the <see cref="ForwardingEasyDAClient.ItemChanged"/> event.
    /// </summary>
    /// <param name="sender">The source of the event. Normally, this is the inner client.</param>
    /// <param name="itemChangedEventArgs">An <see cref="EasyDAItemChangedEventArgs"/> that contains the event data.</param>
    protected override void InnerClientOnItemChanged(object sender,
        EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        // Both are checked before the base call so a bad notification is neither forwarded nor
        // enqueued.
        sender.RequiresNotNull(nameof(sender));
        itemChangedEventArgs.RequiresNotNull(nameof(itemChangedEventArgs));

        // Call the base method.
        base.InnerClientOnItemChanged(sender, itemChangedEventArgs);

        // Enqueue.
        _itemChangedEnqueuer.Push(itemChangedEventArgs);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Called when <see cref="Enqueuer{T}.Overflow"/> event is raised on <see cref="_itemChangedEnqueuer"/>.
    /// </summary>
    // ReSharper disable UnusedParameter.Local
    private void ItemChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The cast holds because this handler is subscribed only to _itemChangedEnqueuer.
        var itemChangedEnqueuer = (Enqueuer<EasyDAItemChangedEventArgs>)sender;
        // Capacity is read from the enqueuer at the time of overflow, as it is supplied by a
        // delegate and may change.
        int dataAccessQueueCapacity = itemChangedEnqueuer.BoundedQueueCapacity;
        // ReSharper restore UnusedParameter.Local
        EasyDAClientEventSource.Log.EnqueuingItemChangedOverflow(dataAccessQueueCapacity);
    }

    /// <summary>
    /// Called when <see cref="Enqueuer{T}.OverflowClearing"/> event is raised on <see cref="_itemChangedEnqueuer"/>.
    /// </summary>
    // ReSharper disable UnusedParameter.Local
    private void ItemChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        var itemChangedEnqueuer = (Enqueuer<EasyDAItemChangedEventArgs>)sender;
        // Reports how many changes were lost while the queue was full.
        long overflowCount = itemChangedEnqueuer.OverflowCount;
        // ReSharper restore UnusedParameter.Local
        EasyDAClientEventSource.Log.EnqueuingItemChangedOverflowClearing(overflowCount);
    }

    #endregion

    #region Invariants

    /// <summary>
    /// Defines invariants that always hold eg. by the <c>Code Contracts</c> tool.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Required by Code Contracts
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Enqueuer<EasyDAItemChangedEventArgs> _itemChangedEnqueuer;

    #endregion
}
