using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Provides support for lazy initialization, as <see cref="Lazy{T}"/> but backed by a background
    /// thread.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A <see cref="ThreadBackground{T}"/> instance is initialized with a <see cref="Func{T}"/> delegate.
    /// The delegate is used to produce the value when it is needed. This value is then cached by the
    /// <see cref="ThreadBackground{T}"/> instance, so that the delegate is never executed more than once.
    /// </para>
    /// <para>
    /// In addition, <see cref="ThreadBackground{T}"/> starts up a background thread to invoke the delegate,
    /// so that the value is ready right away.
    /// </para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>

    [PublicAPI]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DebuggerDisplay("ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
    [DebuggerTypeProxy(typeof(ThreadBackgroundDebuggerTypeProxy<>))]
    [HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]

    public class ThreadBackground<T> : ThreadBackground, IInitialize<T>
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

        public ThreadBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
            : this(Always.PassThroughNonNull(valueFactory, nameof(valueFactory)), threadSafetyMode, ThreadPriority.Normal)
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
        /// A value specifying the priority for the background thread.
        /// </param>

        public ThreadBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, ThreadPriority priority)
        {
            Always.RequiresNotNull(valueFactory, nameof(valueFactory));
            this.ThreadSafetyMode = threadSafetyMode;

            // If concurrency level reached, just create a plain Lazy.

            if (!EnterConcurrencyLevel())
            {
                // Over the limit, the factory runs on whichever thread first reads Value, using
                // the requested mode.
                this._lazy = new Lazy<T>(valueFactory, threadSafetyMode);
                // This undoes the increment from EnterConcurrencyLevel, because no thread was
                // started.
                LeaveConcurrencyLevel();
                return; // A bit confusing: success, but does not count towards the concurrency level.
            }

            // Start a thread
            T value = default;
            ExceptionDispatchInfo error = null;
            // The captured local is written by the spawned thread and read only after Join, which
            // makes the write visible.
            Thread thread = ThreadFactory.Instance.Create(obj =>
            {
                try
                {
                    ThreadBackground _ = (ThreadBackground) obj;
                    value = valueFactory(); // Calculate the value
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    // This runs even if the factory throws, so the concurrency count is always
                    // released.
                    LeaveConcurrencyLevel();
                }
            });
            thread.Priority = priority;
            // Marking the thread as background means an unfinished factory does not keep the
            // process alive at exit.
            thread.IsBackground = true;
            thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, $"BriviNex.{nameof(ThreadBackground)}");
            thread.Start(this);

            // The delegate only joins and reads the value, so running it on several threads
            // returns the same result. For example, ExecutionAndPublication becomes
            // PublicationOnly, while None stays None.
            LazyThreadSafetyMode producerThreadSafetyMode =
                threadSafetyMode == LazyThreadSafetyMode.ExecutionAndPublication ? LazyThreadSafetyMode.PublicationOnly : threadSafetyMode;
            this._lazy = new Lazy<T>(delegate
                {
                    // The first reader blocks here until the factory thread ends.
                    thread.Join();
                    error?.Throw();
                    return value; // Will be assigned by the time we use it.
                }, producerThreadSafetyMode);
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
            // Checking first avoids forcing creation, which would block on the factory thread.
            if (!this.IsValueCreated)
                return "Value initialized on thread background has not yet been created.";
            return Value?.ToString() ?? "";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a <see cref="Boolean"/> value that indicates whether a value has been created
        /// for this <see cref="ThreadBackground{T}"/> instance.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> value that indicates whether a value has been created
        /// for this <see cref="ThreadBackground{T}"/> instance.
        /// </value>

        public bool IsValueCreated
        {
            get => this._lazy.IsValueCreated;
        }

        /// <summary>
        /// Gets the lazily initialized value of this <see cref="ThreadBackground{T}"/> instance.
        /// </summary>
        /// <value>
        /// The <typeparamref name="T"/> instance that is being managed.
        /// </value>

        public T Value
        {
            // The first read blocks until the background thread has finished computing the value.
            get => this._lazy.Value;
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
            // Returns default until the value exists, so the debugger never blocks on the join.
            get => IsValueCreated ? Value : default;
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<T> _lazy;


        #endregion
    }
}
