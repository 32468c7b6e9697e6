using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Provides support for lazy initialization, as <see cref="Lazy{T}"/> but backed by a background <see cref="Task"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A <see cref="TaskBackground{T}"/> instance is initialized with a <see cref="Func{T}"/> delegate.
    /// The delegate is used to produce the value when it is needed. This value is then cached by the
    /// <see cref="TaskBackground{T}"/> instance, so that the delegate is never executed more than once.
    /// </para>
    /// <para>
    /// In addition, <see cref="TaskBackground{T}"/> starts up a background <see cref="Task"/> to invoke the delegate,
    /// so that the value is ready right away.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>

    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DebuggerDisplay("ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
    [DebuggerTypeProxy(typeof(TaskBackgroundDebuggerTypeProxy<>))]
    [HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]

    public class TaskBackground<T> : Background, IInitialize<T>
    {
        #region Constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed.
        /// </param>
        /// <param name="threadSafetyMode">
        /// One of the enumeration values that specifies the thread safety mode.
        /// </param>

        public TaskBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode, null)
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="valueFactory">
        /// The delegate that is invoked to produce the lazily initialized value when it is needed.
        /// </param>
        /// <param name="threadSafetyMode">
        /// One of the enumeration values that specifies the thread safety mode.
        /// </param>
        /// <param name="priority">
        /// A value specifying the priority for the background task. Pass null to use the standard priority.
        /// </param>

        [SuppressMessage("ReSharper", "LocalizableElement")]
        public TaskBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, ThreadPriority? priority)
        {
            Always.RequiresNotNull(valueFactory, nameof(valueFactory));

            // The source must exist before the task starts, so that Value can cancel a task that
            // has not run yet.
            this._cancellationTokenSource = new CancellationTokenSource();
            this.ThreadSafetyMode = threadSafetyMode;

            // The background task and the caller may both read the Lazy, so None is not usable
            // there. For example, None becomes ExecutionAndPublication, while PublicationOnly
            // stays unchanged.
            LazyThreadSafetyMode threadSafetyModeForBackgroundTask =
                threadSafetyMode == LazyThreadSafetyMode.None ? LazyThreadSafetyMode.ExecutionAndPublication : threadSafetyMode;
            this._lazy = new Lazy<T>(valueFactory, threadSafetyModeForBackgroundTask);

            // The token is copied into a local so the task lambda reads only the token, not the
            // source.
            CancellationToken cancellationToken = this._cancellationTokenSource.Token;
            if (priority.HasValue)
            {
                // Start a high-priority task
                PriorityScheduler priorityScheduler = PriorityScheduler.GetShared(priority.GetValueOrDefault());
                // TryStartPromptTask may return null, and that case is handled just below.
                this._task =
                    priorityScheduler.TryStartPromptTask(() =>
                        {
                            // If Value has already cancelled before the task runs, the task ends
                            // as cancelled without calling the factory.
                            cancellationToken.ThrowIfCancellationRequested();
                            return this._lazy.Value; // Calculate the value
                        }, cancellationToken, TaskCreationOptions.None);

                // With no task, _taskScheduler stays null and Value reads the Lazy directly. The
                // requested mode is then enough, because no background thread shares the Lazy.
                if (this._task == null)
                {
                    // Task could not be started.
                    // Revert to default lazy values. By doing this, avoid bunch of checks when the value is retrieved.
                    if (threadSafetyModeForBackgroundTask != threadSafetyMode)
                        this._lazy = new Lazy<T>(valueFactory, threadSafetyMode); // Because value factory will be called from main thread
                    return;
                }

                // The scheduler is stored so that Value can compare thread priorities later.
                this._taskScheduler = priorityScheduler;
            }
            else
            {
                this._taskScheduler = TaskScheduler.Default;

                // Start a normal task
                this._task =
                    Task.Factory.StartNew(() =>
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            return this._lazy.Value; // Calculate the value
                        }, cancellationToken, TaskCreationOptions.None, this._taskScheduler);
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a <see cref="string"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string"/> that represents this instance.
        /// </returns>

        public override string ToString()
        {
            // Checking first avoids forcing creation, which would block on or cancel the
            // background task.
            if (!this.IsValueCreated)
                return "Value initialized on task background has not yet been created.";
            return Value?.ToString() ?? "";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a <see cref="Boolean"/> value that indicates whether a value has been created
        /// for this <see cref="TaskBackground{T}"/> instance.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> value that indicates whether a value has been created
        /// for this <see cref="TaskBackground{T}"/> instance.
        /// </value>

        public bool IsValueCreated
        {
            get => this._lazy.IsValueCreated;
        }

        /// <summary>
        /// Gets the lazily initialized value of the current <see cref="TaskBackground{T}"/> instance.
        /// </summary>
        /// <value>
        /// The <typeparamref name="T"/> instance that is being managed.
        /// </value>

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public T Value
        {
            get
            {
                // This is the fast path: no task was started, or the value already exists, so
                // nothing needs to wait.
                if (this._task == null || this._lazy.IsValueCreated)
                {
                    return this._lazy.Value;
                }

                // Cancel background task
                // Note that this does not stop the producing function if it is already running.

                this._cancellationTokenSource.Cancel();

                T result;

                try
                {
                    // Result blocks until the task finishes. Cancellation or a factory exception
                    // arrives here wrapped in an AggregateException.
                    result = this._task.Result;
                }
                catch (AggregateException)
                {
                    // A cancelled task never reached the factory, so the value is produced on this
                    // thread below.
                    if (this._task.IsCanceled)
                    {
                        // If this thread has higher priority than the background task, raise the background task to the priority of this thread.
                        if (this._taskScheduler is PriorityScheduler priorityScheduler)
                        {
                            ThreadPriority thisThreadPriority = Thread.CurrentThread.Priority;
                            // The priority is only ever raised, never lowered.
                            if (thisThreadPriority > priorityScheduler.Priority)
                            {
                                priorityScheduler.SetRunningTaskPriority(this._task, thisThreadPriority);
                            }
                        }

                        return this._lazy.Value;
                    }

                    // Factory failures are rethrown as the AggregateException, not as the original
                    // exception type.
                    throw;
                }

                // Later reads take the IsValueCreated path, so the disposed task is never touched
                // again.
                this._task.Dispose();

                return result;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// This holds the mode the caller asked for, which can differ from the mode the Lazy
        /// actually uses.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LazyThreadSafetyMode ThreadSafetyMode { get; private set; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        internal T ValueForDebugDisplay
        {
            // Returns default until the value exists, so the debugger never triggers cancellation
            // or waiting.
            get => IsValueCreated ? Value : default;
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CancellationTokenSource _cancellationTokenSource;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<T> _lazy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly TaskScheduler _taskScheduler;

        /// <summary>
        /// This is null when the priority scheduler could not start a task.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private readonly Task<T> _task;

        #endregion
    }
}
