using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Debugger type proxy for the <see cref="ThreadBackground{T}"/> class.
/// </summary>
internal sealed class ThreadBackgroundDebuggerTypeProxy<T>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadBackgroundDebuggerTypeProxy{T}"/> class.
    /// </summary>
    public ThreadBackgroundDebuggerTypeProxy([NotNull] ThreadBackground<T> threadBackground)
    {
        // The target is checked once at construction, so the debugger getters do not need null
        // checks.
        _threadBackground = Check.PassThroughNonNull(threadBackground, nameof(threadBackground));
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating whether the value for this <see cref="ThreadBackgroundDebuggerTypeProxy{T}"/> instance has been created.
    /// </summary>
    public bool IsValueCreated => _threadBackground.IsValueCreated;

    /// <summary>
    /// Gets the value of the current <see cref="ThreadBackgroundDebuggerTypeProxy{T}"/> instance.
    /// </summary>
    [CanBeNull]
    public T Value => _threadBackground.ValueForDebugDisplay;

    /// <summary>
    /// Gets threading behavior (isThreadSafe mode) of the current <see cref="ThreadBackgroundDebuggerTypeProxy{T}"/> instance.
    /// </summary>
    public LazyThreadSafetyMode ThreadSafetyMode => _threadBackground.ThreadSafetyMode;

    #endregion

    #region Private fields

    /// <summary>
    /// The <see cref="ThreadBackground{T}"/> instance being displayed.
    /// </summary>
    [NotNull]
    private readonly ThreadBackground<T> _threadBackground;

    #endregion
}
