namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	#region Using directives
	using System;

	using JetBrains.Annotations;
	#endregion

	/// -summary-
	/// A subscription to an observable of <see cref="BriviNex.BaseLib.Connectivity.Point.Reactive.PointChangedObservable" />.
	/// -summary-
	internal sealed class PointChangedSubscription : IDisposable
	{
		/// -summary-
		/// Creates a new instance of the <see cref="PointChangedSubscription"/> class.
		/// -summary-
		/// <param name="observable">The observable.</param>
		/// <param name="observer">The observer.</param>
		public PointChangedSubscription([NotNull] PointChangedObservable observable, [NotNull] IObserver<object> observer)
		{
			Observable = observable;
			Observer = observer;
		}

		/// <summary>
		/// A subscription that is never disposed is not removed from its observable when it is
		/// finalized; only Dispose removes it.
		/// </summary>
		~PointChangedSubscription()
		{
			Dispose(false);
		}

		/// -summary-
		/// Cancels the subscription.
		/// -summary-
		public void Dispose()
		{
			Dispose(true);
			// After explicit disposal, the finalizer has nothing left to do.
			GC.SuppressFinalize(this);
		}

		/// -summary-
		/// Gets the observable.
		/// -summary-
		[NotNull]
		public PointChangedObservable Observable { get; }

		/// -summary-
		/// Gets the observer.
		/// -summary-
		[NotNull]
		public IObserver<object> Observer { get; }

		internal void PointChanged([CanBeNull] object value)
		{
			Observer.OnNext(value);
		}

		private void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls a no-op, so unsubscribe and OnCompleted happen
			// once.
			if (!_disposed)
			{
				if (disposing)
				{
					// Dispose
					Observable.SubscriptionDisposed(this);
					// Completion is sent only to this observer, after it has been removed from the
					// notified set.
					Observer.OnCompleted();
				}

				// Mark that disposal has been done
				_disposed = true;
			}
		}

		private bool _disposed;
	}
}
