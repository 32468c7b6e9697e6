using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// An almost thorough implementation of <see cref="IEasyDAClient"/> that delegates all the calls,
    /// adding pulling queues for events.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    [DesignableAttribute(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EnqueuingEasyDAClient : ForwardingEasyDAClient
    {
        #region Constructor and Finalizer

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">The "inner client", i.e. the client to delegate the calls to.</param>
        public EnqueuingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The capacity is passed as a delegate, so the enqueuer reads
            // PullItemChangedQueueCapacity at the time it needs it and sees later changes to that
            // property.
            this._itemChangedEnqueuer = new Enqueuer<EasyDAItemChangedEventArgs>(() => this.PullItemChangedQueueCapacity);

            // Handlers are attached in the constructor, so every overflow is logged from the first
            // event on.
            this._itemChangedEnqueuer.Overflow += this.ItemChangedEnqueuerOnOverflow;
            this._itemChangedEnqueuer.OverflowClearing += this.ItemChangedEnqueuerOnOverflowClearing;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only logs the overflow through the event source. The cast holds because this handler is
        /// attached only to the item-changed enqueuer.
        /// </summary>
        private void ItemChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The bound in force when the overflow happened, which is reported in the log entry.
            int boundedQueueCapacity = ((Enqueuer<EasyDAItemChangedEventArgs>)sender).BoundedQueueCapacity;
            EasyDAClientEventSource.Log.EnqueuingItemChangedOverflow(boundedQueueCapacity);
        }

        /// <summary>
        /// Logs how many events were lost once the overflow state ends.
        /// </summary>
        private void ItemChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // OverflowCount is a long, so a long-lasting overflow can count past the Int32 range.
            long overflowCount = ((Enqueuer<EasyDAItemChangedEventArgs>)sender).OverflowCount;
            EasyDAClientEventSource.Log.EnqueuingItemChangedOverflowClearing(overflowCount);
        }

        #endregion

        #region Implementation of IEasyDAClient

        /// <summary>
        /// Pulls multiple item change events that were queued.
        /// </summary>
        /// <param name="maximumCount">Maximum number of event objects that are to be returned.</param>
        /// <param name="millisecondsTimeout">
        /// The method will wait for the specified time interval if no queued events are immediately available.
        /// Specify <see cref="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// An array of <see cref="EasyDAItemChangedEventArgs"/> objects representing event arguments of each of the queued events.
        /// May be empty if the wait timed out.
        /// </returns>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Zero or a negative count is rejected, so a pull always asks for at least one event.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, "maximumCount");
            // Timeout.Infinite (-1) and values of zero or more are accepted. Any other negative
            // value throws.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");

            // Returns fewer than maximumCount events, or none, when the wait ends first.
            return this._itemChangedEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Callback called when the item has changed.
        /// </summary>
        /// <param name="sender">Object that represents the client.</param>
        /// <param name="itemChangedEventArgs">Event arguments.</param>
        protected override void InnerClientOnItemChanged(object sender,
            EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            Always.RequiresNotNull(sender, nameof(sender));
            Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));

            // Regular subscribers are notified before the event is queued, so push delivery does
            // not wait for queuing.
            base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
            // Every event that reaches this handler is also queued, whether or not anyone ever
            // pulls it.
            this._itemChangedEnqueuer.Push(itemChangedEventArgs);
        }

        #endregion

        #region Private Methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Owned by this wrapper alone. Events are pushed from the inner client's change callback
        /// and pulled by callers of PullMultipleItemChanges.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Enqueuer<EasyDAItemChangedEventArgs> _itemChangedEnqueuer;

        #endregion
    }
}
