namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	#region Using directives
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Abstract;
	using BriviNex.BaseLib.Connectivity.Point.Extensions;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Testing;
	using BriviNex.BaseLib.Threading;
	using BriviNex.BaseLib.Threading.Extensions;
	using BriviNex.BaseLib.Threading.Utilities;
	using BriviNex.BaseLib.Utilities;
	#endregion

	/// <summary>
	/// Empty holder type for the namespace; it carries no behavior.
	/// </summary>
	internal class NamespaceDoc
	{
	}

	/// -summary-
	/// A class that provides subscriptions to points, similar to what a polling-based point subscriber does, but through reactive subscriptions.
	/// -summary-
	/// -remarks-
	/// This class offers subscriptions using the <see cref="IObservable{T}"/>/<see cref="IObserver{T}"/> interface.
	/// -remarks-
	[ComVisible(false)]
	public class SubscribePointReactive
	{
		/// -summary-
		/// Create a new instance of the <see cref="SubscribePointReactive"/> class.
		/// -summary-
		/// <param name="subscribePointService">The point subscription service to subscribe to.</param>
		public SubscribePointReactive([NotNull] ISubscribePointService subscribePointService)
		{
			// The service is required because every later subscribe, argument type lookup and
			// success check goes through it.
			Always.RequiresNotNull(subscribePointService, nameof(subscribePointService));

			_subscribePointService = subscribePointService;
			// Each instance starts at the shared default of 100 ms; changing BufferTimeSpan later
			// only affects flushes scheduled after the change.
			BufferTimeSpan = TimeSpan.FromMilliseconds(DefaultBufferTimeSpanMilliseconds);
		}

		private class SubscriberRequest
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			[NotNull] private readonly Wrapper<object> _wrapper;

			/// <summary>
			/// The wrapper is the shared identity between a subscribe request and its later
			/// unsubscribe request.
			/// </summary>
			public SubscriberRequest([NotNull] Wrapper<object> wrapper)
			{
				_wrapper = wrapper;
			}

			[InvalidValue(null, typeof(ArgumentNullException))]
			[NotNull]
			public Wrapper<object> Wrapper
			{
				get { return _wrapper; }
			}

			[CanBeNull]
			public object Arguments;
			[CanBeNull]
			public PointChangedObservable Observable;
			[CanBeNull]
			public object Parameters;
			[CanBeNull]
			public object Point;
			public SubscriberRequestType RequestType;

			[UsedImplicitly]
			private void ObjectInvariant()
			{
			}
		}

		private enum SubscriberRequestType
		{
			Subscribe,
			Unsubscribe
		}

		/// -summary-
		/// The default buffer time span, used when requests to (un)subscribe are buffered, in milliseconds.
		/// -summary-
		/// -remarks-
		/// This value is used by all instances of the <see cref="SubscribePointReactive" /> class.
		/// -remarks-
		public const int DefaultBufferTimeSpanMilliseconds = 100;

		/// -summary-
		/// Gets or sets the "buffer" time span, that is, the time to wait before servicing subscribe/unsubscribe requests.
		/// -summary-
		/// -remarks-
		/// The default value is that of the <see cref="DefaultBufferTimeSpanMilliseconds"/> field/property.
		/// -remarks-
		public TimeSpan BufferTimeSpan { get; set; }

		/// -summary-
		/// Creates a new instance of the <see cref="BriviNex.BaseLib.Connectivity.Point.Reactive.PointChangedObservable" /> class, for the specified <paramref name="point" />.
		/// -summary-
		/// <param name="point">The point.</param>
		/// <param name="parameters">The parameters.</param>
		/// -returns-The newly created observable.
		[NotNull]
		public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters)
		{
			Always.RequiresNotNull(point, nameof(point));
			Always.RequiresNotNull(parameters, nameof(parameters));

			return CreatePointChangedObservable(point, parameters, o => o, o => o);
		}

		/// -summary-
		/// Creates a new instance of the <see cref="BriviNex.BaseLib.Connectivity.Point.Reactive.PointChangedObservable" /> class with a specified <paramref name="successSelector" /> and <paramref name="failureSelector" />, for the specified <paramref name="point" />.
		/// -summary-
		/// <param name="point">The point.</param>
		/// <param name="parameters">The parameters.</param>
		/// <param name="successSelector">The function to use when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.</param>
		/// <param name="failureSelector">The function to use when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.</param>
		/// -returns-The newly created observable.
		[NotNull]
		public PointChangedObservable CreatePointChangedObservable([NotNull] object point, [NotNull] object parameters,
				[NotNull] Func<object, object> successSelector, [NotNull] Func<object, object> failureSelector)
		{
			Always.RequiresNotNull(point, nameof(point));
			Always.RequiresNotNull(parameters, nameof(parameters));
			Always.RequiresNotNull(successSelector, nameof(successSelector));
			Always.RequiresNotNull(failureSelector, nameof(failureSelector));

			// Create a new arguments instance
			object arguments = ObjectUtilities.Instantiate(_subscribePointService.GetArgumentsType(point.GetType()));

			// Create the observable
			return new PointChangedObservable(this, point, parameters, arguments, successSelector, failureSelector);
		}

		[NotNull]
		internal object RequestSubscribe([NotNull] PointChangedObservable observable, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
		{
			// Create a wrapper for the id
			var wrapper = new Wrapper<object>(null);

			// Create a subscribe request
			var subscriberRequest = new SubscriberRequest(wrapper)
			{
				RequestType = SubscriberRequestType.Subscribe,
				Observable = observable, Point = point, Parameters = parameters, Arguments = arguments
			};

			// Enqueue the request
			EnqueueRequest(subscriberRequest);

			// Return the wrapper as the id
			return wrapper;
		}

		internal void RequestUnsubscribe([NotNull] object id)
		{
			// Create an unsubscribe request
			var subscriberRequest = new SubscriberRequest((Wrapper<object>)id) {RequestType = SubscriberRequestType.Unsubscribe};

			// Enqueue the request
			EnqueueRequest(subscriberRequest);
		}

		/// -summary-
		/// This method assures that the underlying <see cref="_pointSubscriber"/> is activated.
		/// -summary-
		private void AssureActivate()
		{
			// Ensure serialized access to activation/deactivation
			lock (_synchronizeActivation)
			{
				// Check if active
				if (_isActive)
				{
					// Yes? OK!
					return;
				}

				// Create the subscriber
				_pointSubscriber = _subscribePointService.CreateSubscriber();

				// Subscribe for events
				_pointSubscriber.PointChanged += PointSubscriberOnPointChanged;

				// Mark as active
				_isActive = true;
			}
		}

		/// -summary-
		/// Adds a request to the pending requests, and schedules their flushing when the request is the first one pending.
		/// -summary-
		private void EnqueueRequest([NotNull] SubscriberRequest subscriberRequest)
		{
			// Adding to the list and deciding whether to arm the timer happen under one lock, so
			// exactly one flush is scheduled per batch.
			lock (_synchronizeRequests)
			{
				// Add the request
				_pendingRequestList.Add(subscriberRequest);

				// If this is the first pending request, start the flush timer
				if (_pendingRequestList.Count == 1)
				{
					// The timer is created lazily on the first request and then reused for every
					// later batch.
					if (_flushTimer == null)
					{
						_flushTimer = TimerUtilities.Create(new System.Threading.TimerCallback(TimerCallback)).AsAbstraction();
					}

					// Requests arriving within BufferTimeSpan of the first one join the same
					// batch; with the 100 ms default, ten requests in 40 ms are flushed together.
					_flushTimer.Once(BufferTimeSpan);
				}
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// -summary-
		/// Invoked when the underlying <see cref="_pointSubscriber"/> notifies that a point has changed.
		/// -summary-
		private void PointSubscriberOnPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
		{
			// Get the arguments
			object arguments = pointChangedEventArgs.Arguments;

			// Use the service to determine whether the change was a success
			bool success = _subscribePointService.Succeeded(pointChangedEventArgs.Point, arguments);

			// Send OnNext message via the observable
			PointChangedObservable observable = (PointChangedObservable)pointChangedEventArgs.State;
			// State carries the observable passed to Subscribe, so the cast recovers the
			// observable that requested this point.
			observable.PointChanged(arguments, success);
		}

		/// -summary-
		/// This method is invoked when the <see cref="_flushTimer"/> timer elapses.
		/// -summary-
		private void TimerCallback([CanBeNull] object state)
		{
			// Flush all requests
			FlushAllRequests();
		}

		/// -summary-
		/// The point subscription service.
		/// -summary-
		[NotNull] private readonly ISubscribePointService _subscribePointService;
		/// <summary>
		/// Null until the first flush activates it; after that it is kept for the lifetime of this
		/// instance.
		/// </summary>
		[CanBeNull] private IPointSubscriber _pointSubscriber;
		[CanBeNull] private ITimerAbstraction _flushTimer;
		/// <summary>
		/// Replaced, not cleared, on each flush, so the field is not readonly.
		/// </summary>
		[ElementsNotNull][NotNull] private List<SubscriberRequest> _pendingRequestList = new List<SubscriberRequest>();
		[NotNull] private readonly object _synchronizeActivation = new object();
		[NotNull] private readonly object _synchronizeRequests = new object();
		private bool _isActive;

		/// -summary-
		/// Processes all pending subscribe and unsubscribe requests.
		/// -summary-
		private void FlushAllRequests()
		{
			// Get a copy of the request queue
			List<SubscriberRequest> oldPendingRequestList;
			lock (_synchronizeRequests)
			{
				// If nothing...
				if (_pendingRequestList.Count == 0)
				{
					// All done
					return;
				}

				// Switch to a new queue (thus avoiding copying all the elements);
				// this will immediately allow new requests to be added
				oldPendingRequestList = _pendingRequestList;
				// The lock is released before subscribing, so enqueuing never waits on the point
				// subscriber.
				_pendingRequestList = new List<SubscriberRequest>();
			}

			// Activate all (necessary for freezing!)
			AssureActivate();

			// Freeze the processing
			_pointSubscriber.OptimizedFreezePerformAndThaw(oldPendingRequestList.Count, () =>
			{
				// Process all pending requests
				foreach (SubscriberRequest subscriberRequest in oldPendingRequestList)
				{
					// Get the wrapper
					Wrapper<object> wrapper = subscriberRequest.Wrapper;

					// Requests run in enqueue order, so a subscribe followed by its unsubscribe in
					// one batch fills the wrapper before it is read.
					switch (subscriberRequest.RequestType)
					{
						case SubscriberRequestType.Subscribe:
						{
							// Subscribe for the actual event
							wrapper.Wrapped = _pointSubscriber.Subscribe(subscriberRequest.Observable, subscriberRequest.Point, subscriberRequest.Parameters,
								subscriberRequest.Arguments);
							break;
						}
						case SubscriberRequestType.Unsubscribe:
						{
							// Unsubscribe from the actual event
							_pointSubscriber.Unsubscribe(wrapper.Wrapped);
							break;
						}
					}
				}
			});
		}
	}
}
