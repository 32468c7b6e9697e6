using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Implements <see cref="Lazy{T}"/>-like behavior, but with the value initialized on a background thread.
/// </summary>
/// <remarks>
/// <para>
/// See course notes for <see cref="Background"/> class for particular caveats
/// of the use of thread-based background pre-fetch of the value, and when it is safe to use.
/// </para>
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[DebuggerTypeProxy(typeof(ThreadBackgroundDebuggerTypeProxy<>))]
[DebuggerDisplay("ThreadSafetyMode={ThreadSafetyMode}, IsValueCreated={IsValueCreated}, Value={ValueForDebugDisplay}")]
[HostProtection(SecurityAction.LinkDemand, Synchronization = true, ExternalThreading = true)]
public class ThreadBackground<T>: ThreadBackground, IInitialize<T>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadBackground{T}"/> class.
    /// </summary>
    public ThreadBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode)
        : this(valueFactory.PassThroughNonNull(nameof(valueFactory)), threadSafetyMode, ThreadPriority.Normal)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadBackground{T}"/> class.
    /// </summary>
    public ThreadBackground([NotNull] Func<T> valueFactory, LazyThreadSafetyMode threadSafetyMode, ThreadPriority priority)
    {
        valueFactory.RequiresNotNull(nameof(valueFactory));

        ThreadSafetyMode = threadSafetyMode;
        // When the limit is reached, the value factory runs lazily on the caller's thread, exactly
        // like a plain Lazy.
        if (!EnterConcurrencyLevel())
        {
            // No thread allowed to run.
            _lazy = new Lazy<T>(valueFactory, threadSafetyMode);
            // The Enter call always increments the counter, so it is undone here even though no
            // thread was created.
            LeaveConcurrencyLevel(); // Since the thread never started.
            return;
        }

        var value = default(T);
        ExceptionDispatchInfo error = null;
        var thread = ThreadFactory.Instance.Create(
            obj =>
            {
                try
                {
                    _ = (ThreadBackground) obj;
                    // The value is written to a captured local that is read only after Join, and
                    // Join orders that write before the read.
                    value = valueFactory.Invoke();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    // Leaving in finally releases the slot even if the factory throws; the
                    // exception itself is captured and rethrown to callers of Value.
                    LeaveConcurrencyLevel();
                }
            });

        thread.Priority = priority;
        // A background thread does not keep the process alive if the value is never requested.
        thread.IsBackground = true;

        thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, FormattableString.Invariant($"BriviNex.{nameof(ThreadBackground)}"));

        // The thread starts before the Lazy is assigned, but the thread never reads the Lazy, so
        // this order is harmless.
        thread.Start(this);

        // Lazy<T>.ExecutionAndPublication mode would be useless, since the thread should have executed the
        // valueFactory delegate by the method Value is called.
        var innerThreadSafetyMode =
            threadSafetyMode == LazyThreadSafetyMode.ExecutionAndPublication ?
            LazyThreadSafetyMode.PublicationOnly :
            threadSafetyMode;

        // Every caller joins the same thread, so the value factory runs only once. If the factory
        // threw, Value rethrows that exception.
        _lazy = new Lazy<T>(() => { thread.Join(); error?.Throw(); return value; }, innerThreadSafetyMode);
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
        if (!IsValueCreated)
        {
            return "Value initialized on thread background has not yet been created.";
        }

        return Value?.ToString() ?? "";
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating whether the value for this <see cref="ThreadBackground{T}"/> instance has been created.
    /// </summary>
    /// <returns>
    /// <see langword="true"/> if the value has been created; otherwise, <see langword="false"/>.
    /// </returns>
    [System.Diagnostics.Contracts.Pure]
    public bool IsValueCreated => _lazy.IsValueCreated;

    /// <summary>
    /// Gets the value of the current <see cref="ThreadBackground{T}"/> instance.
    /// The value will be pre-fetched (computed) by a call to the value factory provided
    /// to the constructor, executed in a separate background thread.
    /// </summary>
    [UsedImplicitly]
    public T Value => _lazy.Value;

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
    /// Gets the value of the current <see cref="ThreadBackground{T}"/> instance, for debugger display purposes only.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal T ValueForDebugDisplay => IsValueCreated ? Value : default;

    #endregion

    #region Private fields

    /// <summary>
    /// The backing <see cref="Lazy{T}"/> variable that represents the value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<T> _lazy;

    #endregion
}
