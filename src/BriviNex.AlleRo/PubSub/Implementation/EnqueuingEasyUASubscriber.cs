/*
 * Wraps an inner subscriber and turns its pushed events into pull-style queues. Each of the three
 * notification kinds (dataset messages, resolver accesses and subscription-resolved notifications)
 * is first forwarded through the base handler and then pushed into its own bounded Enqueuer. The
 * matching PullMultiple method drains that queue. Each queue's capacity comes from a delegate over
 * a Pull…QueueCapacity property. When a queue overflows, or its overflow state clears, a handler
 * only writes the capacity or the overflow count to the subscriber event source log.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable(false)]
    internal class EnqueuingEasyUASubscriber : ForwardingEasyUASubscriber
    {
        public EnqueuingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
            : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
        {
            // Capacity is passed as a lambda, not a number. The enqueuer therefore reads the
            // property's value at the moment it invokes the delegate, not a value fixed in this
            // constructor.
            _dataSetMessageEnqueuer = new Enqueuer<EasyUADataSetMessageEventArgs>(() => PullDataSetMessageQueueCapacity);
            // The overflow handlers are attached right after construction so that no overflow on
            // this queue goes unlogged.
            _dataSetMessageEnqueuer.Overflow += this.DataSetMessageEnqueuerOnOverflow;
            _dataSetMessageEnqueuer.OverflowClearing += this.DataSetMessageEnqueuerOnOverflowClearing;

            _resolverAccessEnqueuer = new Enqueuer<EasyUAResolverAccessEventArgs>(() => PullResolverAccessQueueCapacity);
            _resolverAccessEnqueuer.Overflow += this.ResolverAccessEnqueuerOnOverflow;
            _resolverAccessEnqueuer.OverflowClearing += this.ResolverAccessEnqueuerOnOverflowClearing;

            _subscriptionResolvedEnqueuer = new Enqueuer<EasyUASubscriptionResolvedEventArgs>(() => PullSubscriptionResolvedQueueCapacity);
            _subscriptionResolvedEnqueuer.Overflow += this.SubscriptionResolvedEnqueuerOnOverflow;
            _subscriptionResolvedEnqueuer.OverflowClearing += this.SubscriptionResolvedEnqueuerOnOverflowClearing;
        }

        /// <summary>
        /// The ValueLimits attributes give the accepted ranges: maximumCount from 1 upward, and
        /// millisecondsTimeout from -1 upward. The Throws attribute names
        /// ArgumentOutOfRangeException for arguments outside them.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // The result is whatever the dataset message queue yields for these limits. It is at
            // most maximumCount items.
            return _dataSetMessageEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUAResolverAccessEventArgs[] PullMultipleResolverAccesses(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // This drains the resolver access queue under the same limits as the dataset message
            // pull.
            return _resolverAccessEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUASubscriptionResolvedEventArgs[] PullMultipleSubscriptionResolvedNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // This drains the subscription-resolved queue under the same limits as the other two
            // pulls.
            return _subscriptionResolvedEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// The base handler runs before the push. Event handlers therefore see the notification
        /// before it becomes available to a pull, and the same event args instance goes to both.
        /// </summary>
        protected override void InnerSubscriberOnDataSetMessage(object sender, EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            base.InnerSubscriberOnDataSetMessage(sender, dataSetMessageEventArgs);
            _dataSetMessageEnqueuer.Push(dataSetMessageEventArgs);
        }

        protected override void InnerSubscriberOnResolverAccess(object sender, EasyUAResolverAccessEventArgs resolverAccessEventArgs)
        {
            // The order is the same as for dataset messages: forward first, then queue.
            base.InnerSubscriberOnResolverAccess(sender, resolverAccessEventArgs);
            _resolverAccessEnqueuer.Push(resolverAccessEventArgs);
        }

        protected override void InnerSubscriberOnSubscriptionResolved(object sender, EasyUASubscriptionResolvedEventArgs subscriptionResolvedEventArgs)
        {
            // The order is the same as for dataset messages: forward first, then queue.
            base.InnerSubscriberOnSubscriptionResolved(sender, subscriptionResolvedEventArgs);
            _subscriptionResolvedEnqueuer.Push(subscriptionResolvedEventArgs);
        }

        private void DataSetMessageEnqueuerOnOverflow(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The cast holds because this handler is attached only to the dataset message
            // enqueuer. The capacity in effect at overflow is logged.
            var boundedQueueCapacity = ((Enqueuer<EasyUADataSetMessageEventArgs>)sender).BoundedQueueCapacity;
            EasyUASubscriberEventSource.Log.EnqueuingDataSetMessageOverflow(boundedQueueCapacity);
        }


        private void DataSetMessageEnqueuerOnOverflowClearing(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // When the overflow condition clears, the number of overflows counted by the enqueuer
            // is logged.
            var overflowCount = ((Enqueuer<EasyUADataSetMessageEventArgs>)sender).OverflowCount;
            EasyUASubscriberEventSource.Log.EnqueuingDataSetMessageOverflowClearing(overflowCount);
        }

        private void ResolverAccessEnqueuerOnOverflow(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This handler is attached only to the resolver access enqueuer, so the cast holds.
            var boundedQueueCapacity = ((Enqueuer<EasyUAResolverAccessEventArgs>)sender).BoundedQueueCapacity;
            EasyUASubscriberEventSource.Log.EnqueuingResolverAccessOverflow(boundedQueueCapacity);
        }


        private void ResolverAccessEnqueuerOnOverflowClearing(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This logs the resolver access queue's overflow count when its overflow clears.
            var overflowCount = ((Enqueuer<EasyUAResolverAccessEventArgs>)sender).OverflowCount;
            EasyUASubscriberEventSource.Log.EnqueuingResolverAccessOverflowClearing(overflowCount);
        }

        private void SubscriptionResolvedEnqueuerOnOverflow(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This handler is attached only to the subscription-resolved enqueuer, so the cast
            // holds.
            var boundedQueueCapacity = ((Enqueuer<EasyUASubscriptionResolvedEventArgs>)sender).BoundedQueueCapacity;
            EasyUASubscriberEventSource.Log.EnqueuingSubscriptionResolvedOverflow(boundedQueueCapacity);
        }


        private void SubscriptionResolvedEnqueuerOnOverflowClearing(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // This logs the subscription-resolved queue's overflow count when its overflow clears.
            var overflowCount = ((Enqueuer<EasyUASubscriptionResolvedEventArgs>)sender).OverflowCount;
            EasyUASubscriberEventSource.Log.EnqueuingSubscriptionResolvedOverflowClearing(overflowCount);
        }

        /// <summary>
        /// This is an empty invariant method, kept only for the CodeContracts convention.
        /// </summary>
        [SuppressMessage("Microsoft.Style", "IDE1006:Naming Styles", Justification = "Method dictated by 'CodeContracts'")]
        [UsedImplicitly]
        private void ObjectInvariant() {}

        /// <summary>
        /// Each enqueuer is created once in the constructor and is owned by this instance for its
        /// lifetime.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyUADataSetMessageEventArgs> _dataSetMessageEnqueuer;

        [NotNull]
        private readonly Enqueuer<EasyUAResolverAccessEventArgs> _resolverAccessEnqueuer;

        [NotNull]
        private readonly Enqueuer<EasyUASubscriptionResolvedEventArgs> _subscriptionResolvedEnqueuer;
    }
}
