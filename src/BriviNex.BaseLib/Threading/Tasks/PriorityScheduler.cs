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

// ReSharper disable UseNameofExpression

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Threading.Tasks
{

#region Type Attributes

[ComVisible(false)]

#endregion
public class PriorityScheduler : TaskScheduler
{

#region Construction

/// <summary>
/// Tasks are keyed by reference, so a task maps to its running thread no matter how Task equality
/// is defined.
/// </summary>
public PriorityScheduler(ThreadPriority priority)
{
    Priority = priority;
    _threadConcurrentDictionary = new ConcurrentDictionary<Task, Thread>(ReferenceEqualityComparer<Task>.Default);
}

#endregion

#region Class Properties

//
// Shared (default) instances of each priority
//

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Lazy<PriorityScheduler> LazyAboveNormal = new Lazy<PriorityScheduler>(() => new PriorityScheduler(ThreadPriority.AboveNormal));

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Lazy<PriorityScheduler> LazyBelowNormal = new Lazy<PriorityScheduler>(() => new PriorityScheduler(ThreadPriority.BelowNormal));

/// <summary>
/// Each shared instance is built once; the public static fields below force creation of all five
/// when the type is first used.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Lazy<PriorityScheduler> LazyHighest = new Lazy<PriorityScheduler>(() => new PriorityScheduler(ThreadPriority.Highest));

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Lazy<PriorityScheduler> LazyLowest = new Lazy<PriorityScheduler>(() => new PriorityScheduler(ThreadPriority.Lowest));

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly Lazy<PriorityScheduler> LazyNormal = new Lazy<PriorityScheduler>(() => new PriorityScheduler(ThreadPriority.Normal));

#endregion

#region Public Properties

//
// Default instance.
//

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static PriorityScheduler Default
{
    get { return Normal; }
}

//
// Common instances.
//

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly PriorityScheduler AboveNormal = LazyAboveNormal.Value;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly PriorityScheduler BelowNormal = LazyBelowNormal.Value;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly PriorityScheduler Highest = LazyHighest.Value;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly PriorityScheduler Lowest = LazyLowest.Value;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static readonly PriorityScheduler Normal = LazyNormal.Value;

/// <summary>
/// Only the five named priorities are accepted; any other value throws ArgumentOutOfRangeException.
/// </summary>
[NotNull]
// ReSharper disable once MemberCanBePrivate.Global
public static PriorityScheduler GetShared(ThreadPriority priority)
{
    switch (priority)
    {
        case ThreadPriority.Lowest: return Lowest;
        case ThreadPriority.BelowNormal: return BelowNormal;
        case ThreadPriority.Normal: return Normal;
        case ThreadPriority.AboveNormal: return AboveNormal;
        case ThreadPriority.Highest: return Highest;
        default: throw new ArgumentOutOfRangeException(nameof(priority), priority, null).SetErrorId("BriviNex.{F7E9690D}");
    }
}

#endregion

#region Interface TaskScheduler

/// <summary>
/// Equals the processor count, and is at least 1 even if that count were reported as zero.
/// </summary>
public override int MaximumConcurrencyLevel
{
    get { return _maximumConcurrencyLevel; }
}

#endregion

#region Internal Properties

public ThreadPriority Priority { get; }

#endregion

#region Public Methods

/// <summary>
/// Returns false when the task is not running on one of this scheduler's threads, or when the
/// worker holds the thread's lock while removing the task.
/// </summary>
public bool SetRunningTaskPriority([NotNull] Task task, ThreadPriority priority)
{
    Always.RequiresNotNull(task, nameof(task));

    // Try to get the thread.
    if (!_threadConcurrentDictionary.TryGetValue(task, out var thread))
        return false;

    // The lock on the thread object is the same one the worker takes while removing the task, so
    // the priority cannot be changed after the task has been unmapped.
    var lockTaken = false;
    try
    {
        // Exceptions: SynchronizationLockException
        Monitor.TryEnter(thread, ref lockTaken);
        if (!lockTaken)
            return false;
        // Checked again under the lock because the task may have finished between the first lookup
        // and the lock being taken.
        if (!_threadConcurrentDictionary.TryGetValue(task, out var thread2))
            return false;
        thread.Priority = priority;
    }
    finally
    {
        if (lockTaken)
        {
            Monitor.Exit(thread);
        }
    }
    return true;
}

/// <summary>
/// Returns null instead of queueing when the queued tasks already fill the free concurrency; with 8
/// slots, 3 running and 5 queued, nothing is started.
/// </summary>
[CanBeNull]
public Task<TResult> TryStartPromptTask<TResult>([NotNull] Func<TResult> function, CancellationToken cancellationToken, TaskCreationOptions creationOptions)
{
    Always.RequiresNotNull(function, nameof(function));

    // Do not create new tasks if there is no room.
    if (RemainingConcurrency > TasksInQueue)
    {
        return Task.Factory.StartNew(function, cancellationToken, creationOptions, this);
    }
    return null;
}

[MustUseReturnValue]
public override string ToString()
{
    return $"{GetType().Name}({Priority})";
}

#endregion

#region Interface TaskScheduler

/// <summary>
/// Returns the live collection, so the enumeration reflects tasks that are still being added and
/// taken.
/// </summary>
protected override IEnumerable<Task> GetScheduledTasks()
{
    return _taskBlockingCollection;
}

/// <summary>
/// Threads are started lazily and are never retired, so the thread count only grows, up to the
/// concurrency limit.
/// </summary>
protected override void QueueTask(Task task)
{
    Always.RequiresNotNull(task, nameof(task));

    // Add to our collection, so that the waiting thread(s) can get to it.
    Interlocked.Increment(ref _tasksInQueue);
    _taskBlockingCollection.Add(task);

    // Send signal to create a new thread if needed. Note: The condition is a bit weird but it works.
    // ReSharper disable once RedundantTernaryExpression
    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
    var threadCount = _threadCount;
    // Starts threads until idle threads cover the queue or the limit is reached; with 2 threads, 2
    // busy and 1 queued, one more thread starts.
    lock (_threadCountLock)
    {
        while (AvailableThreads < TasksInQueue && _threadCount < _maximumConcurrencyLevel)
        {
            CreateThread(FormattableString.Invariant($"BriviNex.{this}")).Start();
            _threadCount++;
        }
    }
    // ReSharper disable once UnusedVariable
    var threadCount2 = _threadCount;
}

/// <summary>
/// Inlining is allowed only on a worker thread of this scheduler.
/// </summary>
protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
{
    Always.RequiresNotNull(task, nameof(task));

    // If this thread isn't already processing a task, we don't support inlining
    var creator = _creator;
    if (this != creator)
        return false;

    // TryExecuteTask will return false if task was already executed.
    return TryExecuteTask(task);
}

#endregion

#region Private Properties

/// <summary>
/// Threads that are not currently mapped to a running task.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int AvailableThreads {get {return _threadCount - ConcurrencyLevel;} }

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int ConcurrencyLevel {get {return _threadConcurrentDictionary.Count;} }
    
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int RemainingConcurrency {get {return _maximumConcurrencyLevel - ConcurrencyLevel;} }
    
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private int TasksInQueue { get { return Volatile.Read(ref _tasksInQueue); } }

#endregion

#region Private Methods

#pragma warning disable CA2000 // "Dispose objects before losing scope: new Thread(...)"
/// <summary>
/// The wrapper lets the thread body reach its own Thread object, which exists only after the
/// factory returns.
/// </summary>
[NotNull]
private Thread CreateThread([CanBeNull] String baseName)
{
    var threadWrapper = new Wrapper<Thread>(null);
    
    // Create a new thread.
    var newThread = ThreadFactory.Instance.Create(() =>
    {
        // Mark this worker thread as belonging to this scheduler.
        _creator = this;

        // Operation of a thread.
        foreach (var task in _taskBlockingCollection.GetConsumingEnumerable())
        {
            // Obtain the thread.
            var thread = threadWrapper.Wrapped;

            // Associate this thread with a task.
            _threadConcurrentDictionary[task] = thread;
            Interlocked.Decrement(ref _tasksInQueue);

            // Do the task.
            TryExecuteTask(task);

            // Remove the association.
            var lockTaken = false;
            // Taking the thread's lock keeps the removal from happening while
            // SetRunningTaskPriority is changing this thread's priority.
            try
            {
                // Exceptions: SynchronizationLockException
                Monitor.Enter(thread, ref lockTaken);
                _threadConcurrentDictionary.TryRemove(task, out var thread2);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(thread);
                }
            }

            // If the thread pool thread was downraised (because this was a coding mistake), raise it back.
            // Exceptions:
            // - ThreadStateException The was unstarted.
            thread.Priority = Priority;
        }
    });

    // Set thread's priority according to the scheduler.
    newThread.Priority = Priority;

    // Set thread's name.
    newThread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, baseName);

    // Do not have the thread wait after the work is done -- it is not necessary
    newThread.IsBackground = true;

    // Fill the thread wrapper.
    threadWrapper.Wrapped = newThread;

    // The thread is returned unstarted; the caller starts it.
    return newThread;
}
#pragma warning restore CA2000 // "Dispose objects before losing scope: new Thread(...)"

#endregion

#region Instance Fields

/// <summary>
/// Changed only in QueueTask, under _threadCountLock.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _threadCount; // (not incremented yet)

[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private readonly object _threadCountLock = new object();

/// <summary>
/// Queued tasks not yet mapped to a worker; a taken task stays counted until it is mapped, so it is
/// always counted as queued or running and QueueTask does not take its thread for an idle one.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _tasksInQueue;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull, ElementsNotNull]
private readonly ConcurrentDictionary<Task, Thread> _threadConcurrentDictionary;

/// <summary>
/// Workers block on this collection, so an empty queue leaves them idle rather than ending them.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull, ItemNotNull]
private readonly BlockingCollection<Task> _taskBlockingCollection = new BlockingCollection<Task>();

// The maximum concurrency level allowed by this scheduler.
[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _maximumConcurrencyLevel = Math.Max(1, Environment.ProcessorCount);

#endregion

#region Class Fields

/// <summary>
/// Per-thread, so it marks only this scheduler's worker threads.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[CanBeNull, ThreadStatic]
private static PriorityScheduler _creator;

#endregion
}

}
