using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 169 // ReSharper disable UnusedField.Local


namespace BriviNex.BaseLib.Algorithms
{
	/// <summary>
	/// A <see cref="IDisposable">disposable</see> object that moves (enqueues) entries of type <see cref="T"/>
	/// from a private thread into a bounded queue for asynchronous consumption by the calling thread.
	/// </summary>
	/// <typeparam name="T">
	/// Type of entries.
	/// </typeparam>

	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuer")]
	[Designable(false)]

	// ReSharper disable once PossibleUnintendedReferenceComparison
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
			// The delegate must not be null; the invariant requires the stored field to be
			// non-null.
			ContractUtils.RequiresNotNull(queueCapacityFunction, nameof(queueCapacityFunction));
		}

		/// <summary>
		/// Destructor.
		/// </summary>

		~Enqueuer()
		{
			// Passing false tells Dispose(bool) that the call comes from the finalizer.
			Dispose(false);
		}

		//
		// Properties
		//

		/// <summary>
		/// Gets number of past overflows.
		/// </summary>
		
		public int OverflowCount
		{
			get
			{
				return _overflowCount;
			}
			// ReSharper disable ValueParameterNotUsed
			private set
			{
				// The overflow count is never allowed to go negative, matching the invariant on
				// _overflowCount.
				Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
			}
			// ReSharper restore ValueParameterNotUsed
		}

		/// <summary>
		/// Gets a delegate that gets the bounded capacity of the <see cref="BlockingCollection{T}"/> instance
		/// for queue.
		/// </summary>

		[NotNull]
		public Func<int> QueueCapacityFunction
		{
			get
			{
				// The contract promises callers a non-null delegate.
				ContractUtils.EnsuresNotNullResult<Func<int>>();
				return null;
			}
		}

		//
		// Methods
		//

		/// <summary>
		/// Pushes a point to the queue.
		/// </summary>

		public void Push([NotNull] T entry)
		{
			// Null entries are rejected; T is restricted to reference types.
			ContractUtils.RequiresNotNull(entry, nameof(entry));
		}

		//
		// Events
		//

		/// <summary>
		/// Occurs when overflow has happened for the queue.
		/// </summary>

		[field: NonSerialized]
		// ReSharper disable once EventNeverSubscribedTo.Global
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
			// Suppressing finalization after an explicit dispose prevents Dispose(false) from
			// running again.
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
			// When it returns, _disposed must be set so that repeated calls can be recognised.
			Contract.Ensures(_disposed);
		}

		/// <summary>
		/// Assures that the queue is properly created or destroyed.
		/// </summary>

		private void AssureQueueCreation()
		{
			// A capacity of -1 means it has not been determined yet, and in that state no queue
			// may exist.
			Contract.Requires((_boundedQueueCapacity != -1) || (_queue == null));
			Contract.Ensures(_boundedQueueCapacity >= 0);
			// Afterwards the capacity is at least zero, and any non-zero capacity requires a queue
			// to exist; a capacity of 0 permits having no queue at all.
			Contract.Ensures((_boundedQueueCapacity == 0) || (_queue != null));
		}

		//
		// Invariants
		//

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// -1 is the only negative value allowed, and it marks a capacity that has not been
			// determined yet.
			Contract.Invariant(_boundedQueueCapacity >= -1);
			Contract.Invariant(_overflowCount >= 0);
			Contract.Invariant(_queueCapacityFunction != null);
			Contract.Invariant(_serializeQueueCreation != null);
		}

		private void OnOverflowCountChanged(int oldValue)
		{
			// oldValue must be non-negative, the same rule the invariant applies to the count.
			Contract.Requires<ArgumentOutOfRangeException>(oldValue >= 0, nameof(oldValue));
			// A move up from zero must actually leave the count above zero; any other change
			// carries no extra requirement here.
			Contract.Requires(oldValue != 0 || OverflowCount > 0);
		}

		//
		// Fields serialized
		//

		/// <summary>
		/// Capacity of the bounded queue.
		/// </summary>

		// ReSharper disable once NotAccessedField.Local
		private int _boundedQueueCapacity = -1;

		/// <summary>
		/// A field flagging actual disposing, to recognize repeated calls.
		/// </summary>

		private bool _disposed;

		// ReSharper disable once NotAccessedField.Local
		/// <summary>
		/// Overflow count. Zero if no overflow occurred.
		/// </summary>

		private int _overflowCount;

		//
		// Non-serialized instance variables
		//

		/// <summary>
		/// A <see cref="BlockingCollection{T}"/> instance.
		/// </summary>

		[CanBeNull]
		private BlockingCollection<T> _queue;

		/// <summary>
		/// The capacity delegate is hidden from the debugger view.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly Func<int> _queueCapacityFunction;

		/// <summary>
		/// This object exists only as a lock to serialize queue creation, and the invariant keeps
		/// it non-null.
		/// </summary>
		[NotNull]
		private readonly object _serializeQueueCreation = new object();
		// ReSharper restore NotAccessedField.Local

	}

}
