/*
 * Builds PointChangedObservable streams for points on top of an ISubscribePointService.
 * Observables call back through RequestSubscribe, which returns a non-null object, and through
 * RequestUnsubscribe, which takes a non-null id. Requests are described by SubscriberRequest
 * records of kind Subscribe or Unsubscribe and held in a pending list. A System.Threading.Timer
 * callback flushes all of the pending requests. AssureActivate guarantees that the object is
 * active and has both a timer and a point subscriber. Activation and the request queue each have
 * their own lock object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
    /// <exclude/>
    [ComVisible(false)]
    public partial class SubscribePointReactive
    {
        /// <summary>
        /// Constructor that takes a <see cref="ISubscribePointService"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SubscribePointReactive([NotNull] ISubscribePointService subscribePointService)
        {
            ContractUtils.RequiresNotNull(subscribePointService, "subscribePointService");
        }

        /// <summary>
        /// Names a default buffering interval of 100 milliseconds. BufferTimeSpan is a separate,
        /// settable TimeSpan property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TimeSpan")]
        public const int DefaultBufferTimeSpanMilliseconds = 100;

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TimeSpan")]
        public TimeSpan BufferTimeSpan { get; set; }

        [NotNull]
        public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");

            // The postcondition is stated on IObservable of object, which PointChangedObservable
            // implements, so it promises a non-null observable.
            Contract.Ensures(Contract.Result<IObservable<object>>() != null);

            return default(PointChangedObservable);
        }

        /// <summary>
        /// This overload also takes a success selector and a failure selector, each required
        /// non-null. These are the same kinds of selectors that the PointChangedObservable
        /// constructor requires.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters,
                [NotNull] Func<object, object> successSelector, [NotNull] Func<object, object> failureSelector)
        {
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(successSelector, "successSelector");
            ContractUtils.RequiresNotNull(failureSelector, "failureSelector");

            Contract.Ensures(Contract.Result<IObservable<object>>() != null);

            return default(PointChangedObservable);
        }

        /// <summary>
        /// Receives the requesting observable together with its point, parameters and arguments,
        /// all required non-null, and promises a non-null result.
        /// </summary>
        [NotNull]
        internal object RequestSubscribe([NotNull] PointChangedObservable observable, [NotNull] object point,
            [NotNull] object parameters, [NotNull] object arguments)
        {
            ContractUtils.RequiresNotNull(observable, "observable");
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            Contract.Ensures(Contract.Result<object>() != null);

            return default(object);
        }

        internal void RequestUnsubscribe([NotNull] object id)
        {
            ContractUtils.RequiresNotNull(id, "id");
        }

        /// <summary>
        /// On return, the object must be active and must hold both a flush timer and a point
        /// subscriber. This satisfies the invariant's rule that an active object has a subscriber.
        /// </summary>
        private void AssureActivate()
        {
            Contract.Ensures(_isActive);
            Contract.Ensures(_flushTimer != null);
            Contract.Ensures(_pointSubscriber != null);
        }

        [NotNull]
        private readonly ISubscribePointService _subscribePointService;

        private bool _isActive;

        [CanBeNull]
        private System.Threading.Timer _flushTimer;

        [CanBeNull]
        private IPointSubscriber _pointSubscriber;

        /// <summary>
        /// Activation and request handling use two separate lock objects, both read-only and
        /// created together with the instance.
        /// </summary>
        [NotNull]
        private readonly object _synchronizeActivation = new object();

        [NotNull]
        private readonly object _synchronizeRequests = new object();

        #region "Queueing subscribe/unsubscribe requests to server-side pointSubscriber"

        /// <summary>
        /// Tells apart the two kinds of queued request.
        /// </summary>
        private enum SubscriberRequestType
        {
            Subscribe,
            Unsubscribe
        }

        /// <summary>
        /// One queued request holds a required, read-only wrapper, plus public fields for the
        /// request kind and its observable, point, parameters and arguments, each of which may be
        /// null.
        /// </summary>
        private class SubscriberRequest
        {
            public SubscriberRequest([NotNull] Wrapper<object> wrapper)
            {
                ContractUtils.RequiresNotNull(wrapper, "wrapper");
            }

            [InvalidValue(null, typeof(ArgumentNullException))]
            [NotNull]
            public Wrapper<object> Wrapper
            {
                get
                {
                    Contract.Ensures(Contract.Result<Wrapper<object>>() != null);

                    return default(Wrapper<object>);
                }
            }

            [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly Wrapper<object> _wrapper;

            [CanBeNull]
            public object Arguments;

            [CanBeNull]
            public PointChangedObservable Observable;

            [CanBeNull]
            public object Parameters;

            [CanBeNull]
            public object Point;

            public SubscriberRequestType RequestType;

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_wrapper != null);
            }
        }

        /// <summary>
        /// Takes a request, which must not be null.
        /// </summary>
        private void EnqueueRequest([NotNull] SubscriberRequest subscriberRequest)
        {
            ContractUtils.RequiresNotNull(subscriberRequest, "subscriberRequest");
        }

        #endregion

        /// <summary>
        /// The field is not read-only, yet the invariant requires this list to stay non-null,
        /// including whenever it is replaced.
        /// </summary>
        [NotNull]
        private List<SubscriberRequest> _pendingRequestList = new List<SubscriberRequest>();

        /// <summary>
        /// Handles a point subscriber's change event. The sender and the event arguments must both
        /// be non-null.
        /// </summary>
        private void PointSubscriberOnPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(pointChangedEventArgs, "pointChangedEventArgs");
        }

        private void TimerCallback([CanBeNull] object state)
        {
            // The timer state is not used; each tick flushes all pending requests.
            FlushAllRequests();
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Together, these two lines make the point subscriber non-null exactly when the object
            // is active. For example, _isActive false with a subscriber set, or _isActive true
            // with no subscriber, breaks the invariant.
            Contract.Invariant(_isActive || (_pointSubscriber == null));
            Contract.Invariant(!_isActive || (_pointSubscriber != null));
            Contract.Invariant(_pendingRequestList != null);
            Contract.Invariant(_subscribePointService != null);
            Contract.Invariant(_synchronizeActivation != null);
            Contract.Invariant(_synchronizeRequests != null);
        }
    }
}
