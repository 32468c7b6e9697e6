using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Implements <see cref="Lazy{T}"/>-like behavior, but with the value initialized on a task background,
/// and pre-computed ("pre-fetched" or "warmed-up") in a background thread (<see cref="TaskScheduler.Default"/> task scheduler).
/// </summary>
/// <remarks>
/// <para>
/// See course notes for <see cref="Background"/> base class for particular caveats
/// of the use of task-based background pre-fetch of the value, and when it is safe to use.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[DebuggerTypeProxy(typeof(TaskBackgroundDebuggerTypeProxy<>))]
[DebuggerDisplay("ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
[HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]
public class TaskBackground<T>: Background, IInitialize<T>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="TaskBackground{T}"/> class.
    /// </summary>
    public TaskBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
        : this(valueFactory.PassThroughNonNull(nameof(valueFactory)), threadSafetyMode, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TaskBackground{T}"/> class.
    /// </summary>
    public TaskBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, ThreadPriority? priority)
    {
        valueFactory.RequiresNotNull(nameof(valueFactory));

        _cancellationTokenSource = new CancellationTokenSource();
        ThreadSafetyMode = threadSafetyMode;
        // For example, None becomes ExecutionAndPublication, while PublicationOnly and
        // ExecutionAndPublication are kept as they are.
        var innerThreadSafetyMode =
            threadSafetyMode == LazyThreadSafetyMode.None ? LazyThreadSafetyMode.ExecutionAndPublication : threadSafetyMode;
            // When we spawn a task, the value may be retrieved concurrently by the background task and by the caller.
            // For this, actual thread safety mode of the inner retriever must not be None.
        _lazy = new Lazy<T>(valueFactory, innerThreadSafetyMode);

        var cancellationToken = _cancellationTokenSource.Token;
        // The lambda reads the field through a captured local, and cancellation is checked first,
        // so a task that starts after Value was requested does not compute the value a second
        // time.
        var thisBackground = this;
        var func =
            [ExcludeFromCodeCoverage]
            () =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return thisBackground._lazy.Value;
            };

        if (priority is null)
        {
            var taskScheduler = TaskScheduler.Default;
            // This overload with an explicit scheduler is used so the task does not run on
            // whatever scheduler is current for the caller.
            _task = Task.Factory.StartNew(func, cancellationToken, TaskCreationOptions.None, taskScheduler);
            _taskScheduler = taskScheduler;
        }
        else
        {
            var taskScheduler = PriorityScheduler.GetShared(priority.Value);
            // A null result means the prompt start failed; then no task exists and _taskScheduler
            // stays null.
            _task = taskScheduler.TryStartPromptTask(func, cancellationToken, TaskCreationOptions.None);
            if (_task is null)
            {
                // Could not start task. Use the originally requested thread safety mode, since no background task
                // will compete for the value.
                if (innerThreadSafetyMode != threadSafetyMode)
                {
                    // Rebuilding the Lazy gives the caller's original None mode back, because
                    // without a task only the calling thread touches it. This is only possible
                    // from the constructor, since the field is readonly.
                    _lazy = new Lazy<T>(valueFactory, threadSafetyMode);
                }
                return;
            }
            _taskScheduler = taskScheduler;
        }
    }

    #endregion

    #region Object overrides

    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    /// <returns>
    /// A string that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // This check avoids forcing computation, so a ToString call, for example from the
        // debugger, does not block on the value factory.
        if (!IsValueCreated)
        {
            return "Value initialized on task background has not yet been created.";
        }

        return Value?.ToString() ?? "";
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating whether the value for this <see cref="TaskBackground{T}"/> instance has been created.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> if the value has been created; otherwise, <see langword="false"/>.
    /// </returns>
    [System.Diagnostics.Contracts.Pure]
    public bool IsValueCreated => _lazy.IsValueCreated;

    /// <summary>
    /// Gets the value of the current <see cref="TaskBackground{T}"/> instance.
    /// The value will be pre-fetched (computed) by a call to the value factory provided
    /// to the constructor, executed in a background thread
    /// (<see cref="TaskScheduler.Default"/> task scheduler).
    /// </summary>
    [UsedImplicitly]
    public T Value
    {
        get
        {
            // When there is no task, or the value already exists, reading Lazy directly is enough.
            if (_task is null || _lazy.IsValueCreated)
            {
                return _lazy.Value;
            }

            // Cancel the background thread initializer, in case it hadn't been scheduled for run yet.
            _cancellationTokenSource.Cancel();

            // Try to leverage the results of the possibly already finished background thread (task) initializer.
            // However, this allows value to be cached when the original delegate to the value factory would fail, e.g., if not on an STA thread
            try
            {
                // If the task is still running, Result blocks until it finishes. A factory
                // exception arrives here wrapped in an AggregateException, and it is rethrown
                // unless the task was canceled.
                var taskResult = _task.Result;
                // Disposing here is reached only after the task has completed.
                _task.Dispose();

                return taskResult;
            }
            catch (AggregateException)
            {
                // The background task got canceled before it ran; the value is computed on the current thread.
                if (_task.IsCanceled)
                {
                    // The task may still be running with a lower priority than the current thread, and the current thread
                    // may then wait for it. To avoid priority inversion, the priority of the running task is raised
                    // to at least the priority of the current thread.

                    switch (_taskScheduler)
                    {
                        case PriorityScheduler priorityScheduler:
                        {
                            var currentThreadPriority = Thread.CurrentThread.Priority;
                            // The priority is only ever raised, never lowered: for example, an
                            // AboveNormal caller lifts a task scheduled at BelowNormal, while a
                            // Lowest caller leaves it alone.
                            if (currentThreadPriority > priorityScheduler.Priority)
                            {
                                priorityScheduler.SetRunningTaskPriority(_task, currentThreadPriority);
                            }
                            break;
                        }
                    }

                    // This value comes from the same Lazy that the task would use, so a factory
                    // that runs concurrently with a task is still executed only once.
                    return _lazy.Value;
                }

                // Any other exception reason is not normal:
                throw;
            }
        }
    }

    #endregion

    #region Internal properties

    /// <summary>
    /// Gets the thread safety mode for this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal LazyThreadSafetyMode ThreadSafetyMode { get; private set; }

    #endregion

    #region Internal properties (debugger access)

    /// <summary>
    /// Gets the value of the current <see cref="TaskBackground{T}"/> instance, for debugger display purposes only.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal T ValueForDebugDisplay => IsValueCreated ? Value : default;

    #endregion

    #region Private fields

    /// <summary>
    /// The cancellation token source used to cancel the background task.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// The backing <see cref="Lazy{T}"/> variable that represents the value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<T> _lazy;

    /// <summary>
    /// Gets the task scheduler that was used to start the background task.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private readonly TaskScheduler? _taskScheduler;

    /// <summary>
    /// Gets the background task used by this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private readonly Task<T>? _task;

    #endregion
}
