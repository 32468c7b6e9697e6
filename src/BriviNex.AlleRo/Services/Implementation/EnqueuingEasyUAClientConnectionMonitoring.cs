/*
 * Passes server condition changes from an inner monitoring object along the usual forwarding path
 * and also stores each one in a bounded queue, so callers can later pull them in batches instead
 * of handling the event. The constructor builds the queue and hooks its overflow notifications to
 * diagnostic log entries. The overridden event handler feeds the queue, and the overridden pull
 * method drains it without consulting the inner object.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Algorithms;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Forwards <see cref="IEasyUAClientConnectionMonitoring"/> functionality, while enqueueing
    /// events upon reception, to be possibly retrieved later using the <see cref="IEasyUAClientConnectionMonitoring.PullMultipleServerConditionChanges"/> method.
    /// </summary>
    internal class EnqueuingEasyUAClientConnectionMonitoring : ForwardingEasyUAClientConnectionMonitoring
    {
        /// <summary>
        /// Holds received event arguments until they are pulled. It is created once in the
        /// constructor and shared by the event handler, which pushes, and by the pull method, which
        /// removes.
        /// </summary>
        [NotNull]
        private readonly Enqueuer<EasyUAServerConditionChangedEventArgs> _serverConditionChangedEnqueuer;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">
        /// Inner instance of the interface to which the actual work is delegated.
        /// </param>
        /// <param name="enqueuingSupport">
        /// Object that supports the enqueueing feature.
        /// </param>
        public EnqueuingEasyUAClientConnectionMonitoring([NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring,
            [NotNull] IEnqueuingSupport enqueuingSupport)
            : base(Check.PassThroughNonNull(innerClientConnectionMonitoring, "innerClientConnectionMonitoring"))
        {
            // The capacity is given as a delegate, so the enqueuer reads the inner object's
            // PullServerConditionChangedQueueCapacity each time it invokes it rather than a value
            // copied here.
            _serverConditionChangedEnqueuer =
                new Enqueuer<EasyUAServerConditionChangedEventArgs>(() => innerClientConnectionMonitoring.PullServerConditionChangedQueueCapacity);

            // Both overflow events go only to log entries, and nothing here changes what the queue
            // keeps or drops.
            _serverConditionChangedEnqueuer.Overflow += ServerConditionChangedEnqueuerOnOverflow;
            _serverConditionChangedEnqueuer.OverflowClearing += ServerConditionChangedEnqueuerOnOverflowClearing;
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUAServerConditionChangedEventArgs[]
            PullMultipleServerConditionChanges([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Results come only from the local queue filled by the handler below; the inner
            // object's own pull method is not called.
            return _serverConditionChangedEnqueuer.PullMultiple(maximumCount, millisecondsTimeout);
        }

        protected override void InnerClientConnectionMonitoringOnServerConditionChanged(object sender, EasyUAServerConditionChangedEventArgs eventNotificationEventArgs)
        {
            base.InnerClientConnectionMonitoringOnServerConditionChanged(sender, eventNotificationEventArgs);
            // The same arguments instance is first forwarded to event subscribers and then queued,
            // so a puller later receives the object that handlers already saw.
            _serverConditionChangedEnqueuer.Push(eventNotificationEventArgs);
        }

        private void ServerConditionChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The cast assumes the enqueuer raises Overflow with itself as sender; the capacity it
            // reports is what gets logged.
            int boundedQueueCapacity = ((Enqueuer<EasyUAServerConditionChangedEventArgs>) sender).BoundedQueueCapacity;
            EasyUAClientEventSource.Log.EnqueuingServerConditionChangedOverflow(boundedQueueCapacity);
        }

        private void ServerConditionChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Same assumption about the sender; the count of overflowed items is logged when the
            // overflow state clears.
            long overflowCount = ((Enqueuer<EasyUAServerConditionChangedEventArgs>) sender).OverflowCount;
            EasyUAClientEventSource.Log.EnqueuingServerConditionChangedOverflowClearing(overflowCount);
        }
    }
}
#pragma warning restore 1591
