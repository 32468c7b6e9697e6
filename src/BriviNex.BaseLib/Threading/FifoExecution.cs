using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Queues items for execution on any thread. Items are executed in a FIFO (first in, first out) order.
/// </summary>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FifoExecution : AbstractExecution
{
	/// <summary>
	/// FIFO queue of tasks for threads from the thread pool.
	/// </summary>
	[NotNull, ItemNotNull]
	private readonly Queue<WorkItem> _workItems = new Queue<WorkItem>();

	/// <summary>
	/// Whether a call to <see cref="ThreadPool.UnsafeQueueUserWorkItem"/> has been made yet but the corresponding
	/// task has not completed yet. Protected by <see cref="_workItems"/>.
	/// </summary>
	private bool _delegateQueuedOrRunning;

	/// <summary>
	/// Initializes a new instance of the <see cref="FifoExecution"/> class.
	/// </summary>
	/// <remarks>
	/// Initializes the instance to allow unlimited number of items in the queue.
	/// </remarks>
	/// ------------------------------------------------------------------------
	public FifoExecution()
		: this(int.MaxValue)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="FifoExecution"/> class with a maximum queue size.
	/// </summary>
	/// <param name="queueSize">The maximum number of items that may be in the queue at any one
	/// time. The <see cref="QueueUserWorkItem(WaitCallback, object)"/> method enforces this limit.</param>
	/// ------------------------------------------------------------------------
	public FifoExecution(int queueSize)
	{
		// A size of at least 1 is required because an overflowing queue drops its oldest item to
		// make room, which is impossible with a size of zero.
		Always.Requires<ArgumentOutOfRangeException>(queueSize >= 1, nameof(queueSize));

		QueueSize = queueSize;
	}

	/// <summary>
	/// The maximum number of items allowed in the queue at any one time. The
	/// <see cref="QueueUserWorkItem(WaitCallback, object)"/> method enforces this limit.
	/// </summary>
	/// ------------------------------------------------------------------------
	public int QueueSize { get; }

	/// <summary>
	/// Queues a callback method for execution on a thread pool thread.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method to
	/// be executed.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object Queue([NotNull] WaitCallback callback)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		return Queue(callback, null);
	}

	/// <summary>
	/// Queues a callback method and state object for execution on a thread
	/// pool thread.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method
	/// to be executed.</param>
	/// <param name="state">An object containing information to be used by the callback
	/// method.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object Queue([NotNull] WaitCallback callback, [CanBeNull] object state)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		// When StaticEnvironment.Protect is set, each callback is wrapped so that its exceptions
		// are intercepted and not raised to the pump.
		if (!StaticEnvironment.Protect)
			return QueueUserWorkItem(callback, state);
		return QueueProtected(callback, state);
	}

	/// <summary>
	/// Queues a callback method for execution on a thread pool thread.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method to
	/// be executed.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object QueueProtected([NotNull] WaitCallback callback)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		return QueueProtected(callback, null);
	}

	/// <summary>
	/// Queues a callback method and state object for execution on a thread
	/// pool thread. Exceptions are intercepted and processed.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method
	/// to be executed.</param>
	/// <param name="state">An object containing information to be used by the callback
	/// method.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object QueueProtected([NotNull] WaitCallback callback, [CanBeNull] object state)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		// The wrapper captures callback, and SafeInvoke handles exceptions inside the item, so the
		// pump's catch block is not reached for this item.
		return QueueUserWorkItem(s => new Action(() => callback(s)).SafeInvoke(), state);
	}

	/// <summary>
	/// Queues a callback method for execution on a thread pool thread.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method to
	/// be executed.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object QueueUserWorkItem([NotNull] WaitCallback callback)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		return QueueUserWorkItem(callback, null);
	}

	/// <summary>
	/// Queues a callback method and state object for execution on a thread
	/// pool thread.
	/// </summary>
	/// <param name="callback">A <see cref="WaitCallback"/> delegate that represents the method
	/// to be executed.</param>
	/// <param name="state">An object containing information to be used by the callback
	/// method.</param>
	/// <returns>
	/// <para>
	/// The state object of the work item that was dequeued to make room for the new work item,
	/// or null if no work item was dequeued.
	/// </para>
	/// </returns>
	[CanBeNull]
	public object QueueUserWorkItem([NotNull] WaitCallback callback, [CanBeNull] object state)
	{
		Always.RequiresNotNull(callback, nameof(callback));

		WorkItem workItem = null;
		// The caller's execution context is captured here, on the queuing thread, because the item
		// later runs on a pool thread that has its own context.
		var newWorkItem = new WorkItem(callback, state, ExecutionContext.Capture());
		lock (_workItems)
		{
			// When the queue is full, the oldest item is dropped and its state returned. For
			// example, with a size of 2 holding A and B, queuing C drops A.
			if (_workItems.Count >= QueueSize)
				workItem = _workItems.Dequeue();
			_workItems.Enqueue(newWorkItem);

			// At most one pump runs at a time, which is what keeps execution in FIFO order. The
			// flag is read and set under the same lock as the queue.
			if (!_delegateQueuedOrRunning)
			{
				_delegateQueuedOrRunning = true;
				// UnsafeQueueUserWorkItem does not flow the caller's context. Each item restores
				// its own captured context instead.
				ThreadPool.UnsafeQueueUserWorkItem(ProcessQueuedItems, null);
			}
		}

		// State is read outside the lock, which is fine because the dropped item no longer belongs
		// to the queue.
		return workItem?.State;
	}

	/// <summary>
	/// Object invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Processes the queued work items.
	/// </summary>
	/// <param name="ignored">An object containing data to be used by the method.</param>
	/// ------------------------------------------------------------------------
	private void ProcessQueuedItems([CanBeNull] object ignored)
	{
		for (; ;)
		{
			// Get next work item
			WorkItem workItem;
			lock (_workItems)
			{
				// The flag is cleared under the lock in the same step as finding the queue empty,
				// so an item queued concurrently either is seen here or starts a new pump.
				if (_workItems.Count == 0)
				{
					_delegateQueuedOrRunning = false;
					break;
				}
				workItem = _workItems.Dequeue();
			}

			// Process work item and dispatch exceptions
			try
			{
				// The item runs outside the lock, so new items can be queued while a callback is
				// running.
				workItem.Execute();
			}
			catch (Exception exception)
			{
				// Subscribers are notified before the pump restarts and the exception is rethrown.
				OnExecutionFailure(new FailureEventArgs(exception));

				// Try to restart the pump
				ThreadPool.UnsafeQueueUserWorkItem(ProcessQueuedItems, null);

				// The exception is propagated further.
				throw;
			}
		}
	}
}
