using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms
{
	/// <summary>
	/// A <see cref="IDisposable">disposable</see> object that moves (enqueues) entries of type <typeparamref name="T"/>
	/// from a private thread into a bounded queue for asynchronous consumption by the calling thread.
	/// </summary>
	/// <typeparam name="T">
	/// Type of entries.
	/// </typeparam>
	/// <remarks>
	/// The capacity of the queue is obtained from the capacity delegate when the first entry is pushed or pulled.
	/// With a capacity of zero, no queue is created and the entries are dropped. When the queue is full, the entries
	/// are dropped and counted; <see cref="Overflow"/> is raised when this starts, and <see cref="OverflowClearing"/>
	/// when an entry can be queued again.
	/// </remarks>
	[Designable(false)]
	[ComVisible(false)]
	public class Enqueuer<T> : IDisposable
		where T: class
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="queueCapacityFunction">
		/// A delegate that gets the bounded capacity of the <see cref="BlockingCollection{T}"/> instance for queue.
		/// </param>
		public Enqueuer([NotNull] Func<int> queueCapacityFunction)
		{
			Always.RequiresNotNull(queueCapacityFunction, nameof(queueCapacityFunction));
			_queueCapacityFunction = queueCapacityFunction;
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~Enqueuer()
		{
			Dispose(false);
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets the bounded capacity of the queue (obtained from the capacity delegate when the queue is created).
		/// </summary>
		public int BoundedQueueCapacity
		{
			get
			{
				AssureQueueCreation();
				return _boundedQueueCapacity;
			}
		}

		/// <summary>
		/// Gets number of entries dropped during the current (or last) overflow. Zero if no overflow occurred.
		/// </summary>
		public int OverflowCount => _overflowCount;

		/// <summary>
		/// Gets a delegate that gets the bounded capacity of the <see cref="BlockingCollection{T}"/> instance
		/// for queue.
		/// </summary>
		[NotNull]
		public Func<int> QueueCapacityFunction => _queueCapacityFunction;

		//
		// Methods
		//

		/// <summary>
		/// Pushes an entry to the queue.
		/// </summary>
		public void Push([NotNull] T entry)
		{
			Always.RequiresNotNull(entry, nameof(entry));

			AssureQueueCreation();
			BlockingCollection<T> queue = _queue;
			if (queue == null)
				return;

			bool added;
			try
			{
				added = queue.TryAdd(entry);
			}
			catch (ObjectDisposedException)
			{
				return;
			}

			if (added)
			{
				if (_overflowCount != 0)
				{
					// Handlers of OverflowClearing can still read the count of the dropped entries.
					OverflowClearing?.Invoke(this, EventArgs.Empty);
					_overflowCount = 0;
				}
			}
			else
			{
				if (_overflowCount == 0)
					Overflow?.Invoke(this, EventArgs.Empty);
				_overflowCount++;
			}
		}

		/// <summary>
		/// Pulls multiple entries from the queue, waiting for the first one up to the given timeout.
		/// </summary>
		/// <param name="maximumCount">The maximum number of entries to pull.</param>
		/// <param name="millisecondsTimeout">
		/// The maximum time (in milliseconds) to wait if the queue is empty; 0 to return at once,
		/// <see cref="Timeout.Infinite"/> to wait indefinitely.
		/// </param>
		/// <returns>The entries pulled; an empty array if there were none in time.</returns>
		[NotNull, ItemNotNull]
		public T[] PullMultiple([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
		{
			if (maximumCount <= 0)
				throw new ArgumentOutOfRangeException(nameof(maximumCount), maximumCount, "The maximum count must be positive.");
			if (millisecondsTimeout < Timeout.Infinite)
				throw new ArgumentOutOfRangeException(nameof(millisecondsTimeout), millisecondsTimeout, "The timeout must not be less than -1.");

			AssureQueueCreation();
			BlockingCollection<T> queue = _queue;
			if (queue == null)
				return new T[0];

			var result = new List<T>();
			try
			{
				if (queue.TryTake(out T first, millisecondsTimeout))
				{
					result.Add(first);
					while (result.Count < maximumCount && queue.TryTake(out T next))
						result.Add(next);
				}
			}
			catch (ObjectDisposedException)
			{
			}
			return result.ToArray();
		}

		//
		// Events
		//

		/// <summary>
		/// Occurs when overflow has happened for the queue.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Overflow;

		/// <summary>
		/// Occurs when the overflow condition of the queue is being cleared.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler OverflowClearing;

		//
		// Methods from interfaces
		//

		/// <summary>
		/// From <see cref="IDisposable"/>.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Method of <see cref="IDisposable"/>.
		/// </summary>
		/// <param name="disposing">
		/// True when the method is called as the result of calling the <see cref="Dispose()"/> method
		/// (as opposed to being called from a finalizer).
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			_disposed = true;
			if (disposing)
			{
				lock (_serializeQueueCreation)
				{
					_queue?.Dispose();
					_queue = null;
				}
			}
		}

		/// <summary>
		/// Assures that the queue is created with the capacity given by the capacity delegate (none for zero).
		/// </summary>
		private void AssureQueueCreation()
		{
			if (_boundedQueueCapacity != -1)
				return;
			lock (_serializeQueueCreation)
			{
				if (_boundedQueueCapacity != -1 || _disposed)
					return;
				int capacity = Math.Max(0, _queueCapacityFunction());
				if (capacity != 0)
					_queue = new BlockingCollection<T>(new ConcurrentQueue<T>(), capacity);
				_boundedQueueCapacity = capacity;
			}
		}

		//
		// Fields
		//

		/// <summary>
		/// Capacity of the bounded queue; -1 until it is determined.
		/// </summary>
		private volatile int _boundedQueueCapacity = -1;

		/// <summary>
		/// A field flagging actual disposing, to recognize repeated calls.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Overflow count. Zero if no overflow occurred.
		/// </summary>
		private int _overflowCount;

		/// <summary>
		/// A <see cref="BlockingCollection{T}"/> instance; <see langword="null"/> for zero capacity.
		/// </summary>
		[CanBeNull]
		private volatile BlockingCollection<T> _queue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly Func<int> _queueCapacityFunction;

		[NotNull]
		private readonly object _serializeQueueCreation = new object();
	}
}
