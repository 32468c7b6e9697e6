using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Threading.Tasks;

/// <summary>
/// Implements a scheduler with a fixed thread priority, that uses specified maximum concurrency level.
/// </summary>
/// <remarks>
/// <para>
/// The scheduler creates dedicated background threads with the given priority on demand.
/// The maximum concurrency level is regulated by limiting the number of these threads.
/// </para>
/// </remarks>
[ComVisible(false)]
public class PriorityScheduler : TaskScheduler
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="priority">Thread priority.</param>
    public PriorityScheduler(ThreadPriority priority)
    {
        // Priority is stored before anything else so every worker thread created later starts at
        // it and is reset to it after each task.
        Priority = priority;
        // Tasks are keyed by reference, so two tasks that compare equal by value still get
        // separate entries for their running threads.
        _threadConcurrentDictionary = new ConcurrentDictionary<Task, Thread>(ReferenceEqualityComparer<Task>.Default);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Creates a new <see cref="Thread"/>.
    /// </summary>
    /// <param name="baseName">Base name of the new thread.</param>
    [NotNull]
    private Thread CreateThread([CanBeNull] string baseName)
    {
        // A wrapper is needed to guarantee the thread is code is not executed before the result thread object is fully constructed.
        var threadWrapper =
            new Wrapper<Thread>();

        // The delegate runs forever on this thread, taking tasks from the shared queue one at a
        // time; it ends only if the queue is completed for adding, which nothing in this class
        // does.
        var thread = ThreadFactory.Instance.Create(
            delegate
            {
                // The field is thread-static, so this marks this worker thread as created by this
                // scheduler, which allows tasks to be inlined on it.
                _creator = this;

                foreach (var task in _taskBlockingCollection.GetConsumingEnumerable())
                {
                    // The wrapper is read inside the loop, not captured earlier, because it holds
                    // the thread only after CreateThread has stored it.
                    var thread = threadWrapper.Wrapped;

                    // Recording the thread before running the task is what lets
                    // SetRunningTaskPriority find it and counts it toward ConcurrencyLevel.
                    _threadConcurrentDictionary[task] = thread;
                    Interlocked.Decrement(ref _tasksInQueue);

                    TryExecuteTask(task);

                    // The entry is removed under the thread's lock so SetRunningTaskPriority
                    // cannot change the priority while the entry is being removed; the reset below
                    // then undoes any change made during the task.
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(thread, ref lockTaken);
                        _threadConcurrentDictionary.TryRemove(task, out _);
                    }
                    finally
                    {
                        if (lockTaken)
                            Monitor.Exit(thread);
                    }

                    // Restore the original priority if it has been changed by a task.
                    thread.Priority = Priority;
                }
            }
        );

        // Set before Start, so the first task already runs at the scheduler's priority.
        thread.Priority = Priority;

        thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, baseName);

        // Thread should be background (not foreground) because we don't want to prevent application exit.
        thread.IsBackground = true;

        // Store the thread into the wrapper. This must be done after the thread method was hooked to the thread,
        // but before the thread is actually started to run.
        threadWrapper.Wrapped = thread;

        return thread;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Increases or decreases the priority of a currently running task.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="priority">The priority.</param>
    /// <returns>
    /// True if the task was running and its priority was successfully changed; False if the task was not running.
    /// </returns>
    /// <remarks>
    /// <para>
    /// <b>Warning: </b>
    /// This feature should rarely be used: It might cause the "prompt scheduling" to degrade substantially when all
    /// <see cref="TaskScheduler"/> threads are busy but there are some <i>high-priority</i> tasks waiting.
    /// </para>
    /// </remarks>
    public bool SetRunningTaskPriority([NotNull] Task task, ThreadPriority priority)
    {
        // A task counts as running only while it has an entry mapping it to its thread.
        Always.RequiresNotNull(task, nameof(task));

        // If we cannot read the thread, the task is not running.
        if (!_threadConcurrentDictionary.TryGetValue(task, out var thread))
            return false;

        bool lockTaken = false;
        try
        {
            // TryEnter does not wait: if the worker holds the lock because it is removing the
            // task, the call returns false instead of blocking.
            Monitor.TryEnter(thread, ref lockTaken);
            if (!lockTaken)
                return false;

            // Re-read to check if the task has, meanwhile, terminated its execution.
            if (!_threadConcurrentDictionary.TryGetValue(task, out _))
                return false;

            // As we have the lock, the task is running and we can change the priority.
            thread.Priority = priority;
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(thread);
        }

        // Reached only after the priority was set with the lock held and the entry still present.
        return true;
    }

    /// <summary>
    /// Starts a task if the scheduler has not exceeded its maximum concurrency level,
    /// or returns null.
    /// </summary>
    /// <param name="function">The function to associate with the task.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="creationOptions">Task creation options.</param>
    /// <returns>
    /// The new <see cref="Task"/> task, or null.
    /// </returns>
    [CanBeNull]
    public Task<TResult>? TryStartPromptTask<TResult>(
        [NotNull] Func<TResult> function, CancellationToken cancellationToken, TaskCreationOptions creationOptions)
    {
        Always.RequiresNotNull(function, nameof(function));
        // A prompt task is refused when queued work already fills the free concurrency. Example:
        // with 8 as the maximum, 6 tasks running and 2 queued, 2 <= 2, so null is returned.
        if (RemainingConcurrency <= TasksInQueue)
            return null;
        return Task<TResult>.Factory.StartNew(function, cancellationToken, creationOptions, this);
    }

    /// <summary>
    /// Returns human-readable representation of the object.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{this.GetType().Name}({Priority})";
    }

    #endregion

    #region Implementation of base class members

    /// <summary>
    /// This method is called when a <see cref="Task"/> is scheduled by the <see cref="TaskScheduler"/>.
    /// </summary>
    /// <param name="task">The <see cref="Task"/> to be queued.</param>
    protected override void QueueTask(Task task)
    {
        // The task goes into the queue first so TasksInQueue includes it when deciding whether a
        // new thread is needed.
        Always.RequiresNotNull(task, nameof(task));

        Interlocked.Increment(ref _tasksInQueue);
        _taskBlockingCollection.Add(task);

        // Attempt to create enough threads to allow up to available concurrency.
        lock (_threadCountLock)
        {
            while (AvailableThreads < TasksInQueue && _threadCount < _maximumConcurrencyLevel)
            {
                CreateThread($"BriviNex.{this}").Start();
                _threadCount++;
            }
        }
    }

    /// <summary>
    /// When overridden in a derived class, provides an array of <see cref="Task"/> objects that are queued
    /// to the scheduler.
    /// </summary>
    protected override IEnumerable<Task> GetScheduledTasks()
    {
        // The blocking collection is returned directly, so callers see a moving snapshot of the
        // tasks still waiting.
        return _taskBlockingCollection;
    }

    /// <summary>
    /// Determines whether a <see cref="Task"/> may be inlined.
    /// </summary>
    /// <param name="task">The task to be executed.</param>
    /// <param name="taskWasPreviouslyQueued">Whether the task was previously queued.</param>
    /// <returns>Whether the task was executed inline.</returns>
    protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
    {
        Always.RequiresNotNull(task, nameof(task));
        // Inlining is allowed only on a thread whose thread-static creator field is this
        // scheduler; on any other thread the task waits in the queue.
        if (this != _creator)
            return false; // This task scheduler cannot execute the task inline.
        return TryExecuteTask(task);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Thread priority.
    /// </summary>
    public ThreadPriority Priority { get; }

    /// <summary>
    /// Gets the maximum concurrency level supported by this instance.
    /// </summary>
    public override int MaximumConcurrencyLevel => _maximumConcurrencyLevel;
    #endregion

    #region Private properties

    /// <summary>
    /// Count of available, unused threads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int AvailableThreads => _threadCount - ConcurrencyLevel;

    /// <summary>
    /// Actual concurrency level, which is the number of threads actually running tasks.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int ConcurrencyLevel => _threadConcurrentDictionary.Count;

    /// <summary>
    /// The remaining concurrency.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int RemainingConcurrency => _maximumConcurrencyLevel - ConcurrencyLevel;

    /// <summary>
    /// Tasks queued in this scheduler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int TasksInQueue => Volatile.Read(ref _tasksInQueue);
    #endregion

    #region Factory methods

    /// <summary>
    /// Returns (possibly new) instance from <see cref="ThreadPriority" />.
    /// </summary>
    /// <param name="priority">Thread priority.</param>
    [NotNull]
    public static PriorityScheduler GetShared(ThreadPriority priority)
    {
        // Only the five defined ThreadPriority values map to shared instances; any other value
        // throws.
        switch (priority)
        {
            case ThreadPriority.Lowest: return Lowest;
            case ThreadPriority.BelowNormal: return BelowNormal;
            case ThreadPriority.Normal: return Normal;
            case ThreadPriority.AboveNormal: return AboveNormal;
            case ThreadPriority.Highest: return Highest;
        }
        throw new ArgumentOutOfRangeException(nameof(priority), priority, null).
            SetErrorId("BriviNex.{F7E9690D}");
    }

    #endregion

    #region Instance Field declarations

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private readonly BlockingCollection<Task> _taskBlockingCollection = new();

    /// <summary>
    /// Creator scheduler.
    /// </summary>
    [ThreadStatic]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private static PriorityScheduler? _creator;

    /// <summary>
    /// Number of threads, assigned to the scheduler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _threadCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _threadCountLock = new();

    /// <summary>
    /// Queued tasks not yet mapped to a worker; a taken task stays counted until it is mapped, so it
    /// is always counted as queued or running and QueueTask does not take its thread for an idle one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _tasksInQueue;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    private readonly ConcurrentDictionary<Task, Thread> _threadConcurrentDictionary;

    /// <summary>
    /// At least one thread is always allowed, even if the processor count reports zero.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _maximumConcurrencyLevel = Math.Max(1, Environment.ProcessorCount);

    #endregion

    #region Private static fields

    /// <summary>
    /// Each Lazy is read at once by the public static field below, so the instance is built when
    /// the type initializes, not on first use.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PriorityScheduler> LazyAboveNormal = new (
        () => new PriorityScheduler(ThreadPriority.AboveNormal)
            );

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PriorityScheduler> LazyBelowNormal = new (
        () => new PriorityScheduler(ThreadPriority.BelowNormal)
            );

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PriorityScheduler> LazyHighest = new (
        () => new PriorityScheduler(ThreadPriority.Highest)
            );

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PriorityScheduler> LazyLowest = new (
        () => new PriorityScheduler(ThreadPriority.Lowest)
            );

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PriorityScheduler> LazyNormal = new (
        () => new PriorityScheduler(ThreadPriority.Normal)
            );

    #endregion

    #region Public static properties

    // ReSharper disable InconsistentNaming

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly PriorityScheduler AboveNormal = LazyAboveNormal.Value;

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly PriorityScheduler BelowNormal = LazyBelowNormal.Value;

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly PriorityScheduler Highest = LazyHighest.Value;

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly PriorityScheduler Lowest = LazyLowest.Value;

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly PriorityScheduler Normal = LazyNormal.Value;

    /// <summary>
    /// Gets a default task scheduler instance that can be used to schedule tasks to this scheduler.
    /// </summary>
    /// <value>A task scheduler instance.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static PriorityScheduler Default => Normal;

    // ReSharper restore InconsistentNaming
    #endregion
}
