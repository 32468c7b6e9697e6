namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	#region Using directives
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.Generic;
	using BriviNex.BaseLib.Collections.Generic.Extensions;
	using BriviNex.BaseLib.Diagnostics;
	#endregion

	/// -summary-
	/// An observable that notifies its observers about changes of a point.
	/// -summary-
	/// -remarks-
	/// The type T is not available for the class, as <see cref="SubscribePointReactive"/> cannot provide the type with its interface.
	/// -remarks-
	[ComVisible(false)]
	public sealed class PointChangedObservable : IObservable<object>
	{
		/// -summary-
		/// Creates a new instance of the <see cref="PointChangedObservable"/> class.
		/// -summary-
		/// <param name="reactive">The reactive subscriber.</param>
		/// <param name="point">The point.</param>
		/// <param name="parameters">The parameters.</param>
		/// <param name="arguments">The arguments.</param>
		/// <param name="successSelector">The function to use when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.</param>
		/// <param name="failureSelector">The function to use when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.</param>
		public PointChangedObservable([NotNull] SubscribePointReactive reactive, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments, [NotNull] Func<object, object> successSelector, [NotNull] Func<object, object> failureSelector)
		{
			// Every piece is checked here because the observable later passes them unchanged to
			// RequestSubscribe.
			Always.RequiresNotNull(reactive, nameof(reactive));
			Always.RequiresNotNull(point, nameof(point));
			Always.RequiresNotNull(parameters, nameof(parameters));
			Always.RequiresNotNull(arguments, nameof(arguments));
			Always.RequiresNotNull(successSelector, nameof(successSelector));
			Always.RequiresNotNull(failureSelector, nameof(failureSelector));

			_reactive = reactive;
			_point = point;
			_parameters = parameters;
			_arguments = arguments;
			_successSelector = successSelector;
			_failureSelector = failureSelector;
		}

		/// -summary-
		/// Gets the Arguments.
		/// -summary-
		[NotNull]
		public object Arguments
		{
			get { return _arguments; }
		}

		/// -summary-
		/// Gets the function used when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.
		/// -summary-
		[NotNull]
		public Func<object, object> FailureSelector
		{
			get { return _failureSelector; }
		}

		/// -summary-
		/// Gets the reactive subscriber.
		/// -summary-
		[NotNull]
		public SubscribePointReactive Reactive
		{
			get { return _reactive; }
		}

		/// -summary-
		/// Gets the parameters.
		/// -summary-
		[NotNull]
		public object Parameters
		{
			get { return _parameters; }
		}

		/// -summary-
		/// Gets the point.
		/// -summary-
		[NotNull]
		public object Point
		{
			get { return _point; }
		}

		/// -summary-
		/// Gets the function used when calling <see cref="BriviNex.BaseLib.Connectivity.Point.ISubscribePointService.Succeeded" />.
		/// -summary-
		[NotNull]
		public Func<object, object> SuccessSelector
		{
			get { return _successSelector; }
		}

		/// -summary-
		/// Subscribes an observer to the observable sequence.
		/// -summary-
		/// <param name="observer">Observer to notify in case of change.</param>
		/// -returns-
		/// Disposable which must be disposed to unsubscribe.
		/// -returns-
		[NotNull]
		public IDisposable Subscribe([NotNull] IObserver<object> observer)
		{
			Always.RequiresNotNull(observer, nameof(observer));

			// Ensure synchronized access to all subscriptions
			lock (_subscriptions)
			{
				// Are we the first?
				if (_subscriptions.Count == 0)
				{
					// Subscribe inside the service
					_subscribeId = _reactive.RequestSubscribe(this, _point, _parameters, _arguments);
				}

				// Create a subscription
				var subscription = new PointChangedSubscription(this, observer);

				// Register the subscription
				_subscriptions.AddNew(subscription);

				// Done
				return subscription;
			}
		}

		/// <summary>
		/// Called from the point subscriber's change event; the selector chosen by success maps the
		/// raw arguments to the value observers receive.
		/// </summary>
		internal void PointChanged([NotNull] object arguments, bool success)
		{
			// Select the value
			Func<object, object> selector = success ? _successSelector : _failureSelector;
			// The selector runs outside the lock, so a slow selector does not block new
			// subscriptions.
			object value = selector(arguments);

			// Ensure synchronized access to all subscriptions
			lock (_subscriptions)
			{
				// Notify all observers
				foreach(PointChangedSubscription subscription in new List<PointChangedSubscription>(_subscriptions))
				{
					// OnNext runs while holding the lock, so an observer disposing its
					// subscription from inside OnNext re-enters the same lock on the same thread.
					subscription.PointChanged(value);
				}
			}
		}

		/// <summary>
		/// The last removal queues the unsubscribe; a new first subscriber later gets a fresh id
		/// from a new subscribe request.
		/// </summary>
		internal void SubscriptionDisposed([NotNull] PointChangedSubscription subscription)
		{
			// Ensure synchronized access to all subscriptions
			lock (_subscriptions)
			{
				// Remove the subscription
				_subscriptions.RemoveExisting(subscription);

				// Are we the last?
				if (_subscriptions.Count == 0)
				{
					// Cancel the subscription inside the service
					_reactive.RequestUnsubscribe(_subscribeId);
				}
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _arguments;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly Func<object, object> _failureSelector;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _parameters;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _point;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly SubscribePointReactive _reactive;
		/// <summary>
		/// Reference equality keeps two subscriptions with the same observer as separate entries.
		/// </summary>
		[ElementsNotNull][NotNull][DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly HashSet<PointChangedSubscription> _subscriptions =
				new HashSet<PointChangedSubscription>(ReferenceEqualityComparer<PointChangedSubscription>.Default);
		/// <summary>
		/// Set by the first subscriber and passed to RequestUnsubscribe when the last one leaves.
		/// </summary>
		[CanBeNull][DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _subscribeId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly Func<object, object> _successSelector;
	}
}
