/*
 * Batches subscribe and unsubscribe requests for one subscribe point service and runs them on a
 * single lazily created point subscriber. The request that makes the queue non-empty arms a flush
 * timer for BufferTimeSpan. The timer callback swaps out the queue and creates the subscriber on
 * first use. It then replays the requests in order, wrapped in freeze and thaw when there are two
 * or more. Callers get a Wrapper at once, and its handle is filled in at flush time. Change
 * notifications are routed back to the PointChangedObservable passed as subscription state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Connectivity.Point.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
{
    [ComVisible(false)]
    public class SubscribePointReactive
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ISubscribePointService _subscribePointService;

        /// <summary>
        /// Requests waiting for the next flush, in arrival order; each flush replaces the list with
        /// a new one, so the field is not readonly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private List<SubscriberRequest> _pendingRequestList = new List<SubscriberRequest>();

        /// <summary>
        /// Guards the one-time creation and hooking of _pointSubscriber.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _synchronizeActivation = new object();

        /// <summary>
        /// Guards _pendingRequestList and _flushTimer; it is not held while the requests of a batch
        /// run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _synchronizeRequests = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isActive;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITimerAbstraction? _flushTimer;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IPointSubscriber? _pointSubscriber;

        /// <summary>
        /// Default delay between the first queued request and its flush.
        /// </summary>
        public const int DefaultBufferTimeSpanMilliseconds = 100;

        public SubscribePointReactive([NotNull] ISubscribePointService subscribePointService)
        {
            Always.RequiresNotNull(subscribePointService, nameof(subscribePointService));

            _subscribePointService = subscribePointService;
            BufferTimeSpan = TimeSpan.FromMilliseconds(DefaultBufferTimeSpanMilliseconds);
        }

        /// <summary>
        /// Read when the timer is armed, so a change affects only the next batch.
        /// </summary>
        public TimeSpan BufferTimeSpan { get; set; }

        [NotNull]
        public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters)
        {
            Always.RequiresNotNull(point);
            Always.RequiresNotNull(parameters);

            // Identity selectors pass success and failure values through unchanged.
            return CreatePointChangedObservable(point, parameters, success => success, failure => failure);
        }

        [NotNull]
        public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters,
            [NotNull] Func<object, object?> successSelector, [NotNull] Func<object, object?> failureSelector)
        {
            Always.RequiresNotNull(point);
            Always.RequiresNotNull(parameters);
            Always.RequiresNotNull(successSelector);
            Always.RequiresNotNull(failureSelector);

            // The arguments object is built from the type the service reports for the point's
            // runtime type; the caller does not pass it in.
            var argumentsType = _subscribePointService.GetArgumentsType(point.GetType());
            var instance = ObjectUtilities.Instantiate(argumentsType);
            return new PointChangedObservable(this, point, parameters, instance, successSelector, failureSelector);
        }

        [NotNull]
        internal object RequestSubscribe([NotNull] PointChangedObservable observable, [NotNull] object point,
            [NotNull] object parameters, [NotNull] object arguments)
        {
            // The empty wrapper is both the id returned to the caller and the slot that
            // FlushAllRequests fills with the subscriber's handle.
            var wrapper = new Wrapper<object?>(null);
            var subscriberRequest = new SubscriberRequest(wrapper)
            {
                RequestType = SubscriberRequestType.Subscribe,
                Observable = observable,
                Point = point,
                Parameters = parameters,
                Arguments = arguments
            };
            EnqueueRequest(subscriberRequest);
            return wrapper;
        }

        internal void RequestUnsubscribe([NotNull] object id)
        {
            // The id must be the wrapper from RequestSubscribe, or the cast throws
            // InvalidCastException. Its handle is read at flush time, so an unsubscribe queued
            // after its subscribe in the same batch still sees the handle.
            var subscriberRequest = new SubscriberRequest((Wrapper<object?>)id)
            {
                RequestType = SubscriberRequestType.Unsubscribe
            };
            EnqueueRequest(subscriberRequest);
        }

        private void AssureActivate()
        {
            // Checking _isActive under the lock keeps the subscriber from being created twice.
            lock (_synchronizeActivation)
            {
                if (!_isActive)
                {
                    _pointSubscriber = _subscribePointService.CreateSubscriber();
                    _pointSubscriber.PointChanged += PointSubscriberOnPointChanged;
                    _isActive = true;
                }
            }
        }

        private void EnqueueRequest([NotNull] SubscriberRequest subscriberRequest)
        {
            lock (_synchronizeRequests)
            {
                _pendingRequestList.Add(subscriberRequest);
                // Only the request that makes the list non-empty arms the timer; e.g. three
                // requests within 100 ms share one flush.
                if (_pendingRequestList.Count == 1)
                {
                    // The timer is created on first need and reused for later batches.
                    _flushTimer ??= TimerUtilities.Create(FlushAllRequestsTimerCallback).AsAbstraction();
                    _flushTimer.Once(BufferTimeSpan);
                }
            }
        }

        private void FlushAllRequests()
        {
            List<SubscriberRequest> oldPendingRequestList;
            lock (_synchronizeRequests)
            {
                // Make sure there are pending requests, else just leave.
                if (_pendingRequestList.Count == 0)
                    return;

                // Switch pending lists.
                oldPendingRequestList = _pendingRequestList;
                // After the swap, new requests go to the fresh list and arm the timer again while
                // this batch runs outside the lock.
                _pendingRequestList = [];
            }

            // The subscriber is created at the first flush rather than in the constructor.
            AssureActivate();

            // With 1 request the subscriber is not frozen; with 2 or more it is frozen around the
            // whole batch.
            _pointSubscriber!.OptimizedFreezePerformAndThaw(oldPendingRequestList.Count, () =>
            {
                foreach (var subscriberRequest in oldPendingRequestList)
                {
                    var wrapper = subscriberRequest.Wrapper;
                    switch (subscriberRequest.RequestType)
                    {
                        case SubscriberRequestType.Subscribe:
                            // The observable is passed as state, and PointSubscriberOnPointChanged
                            // later casts it back to deliver changes.
                            wrapper.Wrapped = _pointSubscriber.Subscribe(subscriberRequest.Observable!, subscriberRequest.Point!,
                                subscriberRequest.Parameters!, subscriberRequest.Arguments!);
                            break;
                        case SubscriberRequestType.Unsubscribe:
                            _pointSubscriber.Unsubscribe(wrapper.Wrapped!);
                            break;
                    }
                }
            });
        }

        private enum SubscriberRequestType
        {
            Subscribe,
            Unsubscribe
        }

        /// <summary>
        /// One queued operation: Subscribe requests fill every field, and Unsubscribe requests set
        /// only the wrapper and the type.
        /// </summary>
        private class SubscriberRequest
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [NotNull]
            private readonly Wrapper<object?> _wrapper;

            public SubscriberRequest([NotNull] Wrapper<object?> wrapper)
            {
                _wrapper = wrapper;
            }

            [Testing.InvalidValue((string?)null, typeof(ArgumentNullException))]
            [NotNull]
            public Wrapper<object?> Wrapper
            {
                get => _wrapper;
            }

            public SubscriberRequestType RequestType;
            [CanBeNull]
            public PointChangedObservable? Observable;
            [CanBeNull]
            public object? Point;
            [CanBeNull]
            public object? Parameters;
            [CanBeNull]
            public object? Arguments;

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        private void PointSubscriberOnPointChanged([NotNull] object sender,
            [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            var arguments = pointChangedEventArgs.Arguments;
            // The service decides success from the point and the event's arguments.
            var success = _subscribePointService.Succeeded(pointChangedEventArgs.Point, arguments);

            // The cast relies on the state being the observable given to Subscribe in
            // FlushAllRequests.
            var state = (PointChangedObservable)pointChangedEventArgs.State;
            state.PointChanged(arguments, success);
        }

        /// <summary>
        /// Timer entry point; it runs the flush through ActionExtension.SafeInvoke.
        /// </summary>
        private void FlushAllRequestsTimerCallback([CanBeNull] object? state)
        {
            ActionExtension.SafeInvoke(FlushAllRequests);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
