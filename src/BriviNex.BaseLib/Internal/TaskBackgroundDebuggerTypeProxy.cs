using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Debugger type proxy for the <see cref="TaskBackground{T}"/> class.
/// </summary>
internal sealed class TaskBackgroundDebuggerTypeProxy<T>
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="TaskBackgroundDebuggerTypeProxy{T}"/> class.
    /// </summary>
    public TaskBackgroundDebuggerTypeProxy([NotNull] TaskBackground<T> taskBackground)
    {
        // The target is validated once, so the getters below can read it without checks.
        _taskBackground = Check.PassThroughNonNull(taskBackground, nameof(taskBackground));
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating whether the value for this <see cref="TaskBackgroundDebuggerTypeProxy{T}"/> instance has been created.
    /// </summary>
    public bool IsValueCreated => _taskBackground.IsValueCreated;

    /// <summary>
    /// Gets the value of the current <see cref="TaskBackgroundDebuggerTypeProxy{T}"/> instance.
    /// </summary>
    [CanBeNull]
    public T Value => _taskBackground.ValueForDebugDisplay;

    /// <summary>
    /// Gets threading behavior (isThreadSafe mode) of the current <see cref="TaskBackgroundDebuggerTypeProxy{T}"/> instance.
    /// </summary>
    public LazyThreadSafetyMode ThreadSafetyMode => _taskBackground.ThreadSafetyMode;

    #endregion

    #region Private fields

    /// <summary>
    /// The <see cref="TaskBackground{T}"/> instance being displayed.
    /// </summary>
    [NotNull]
    private readonly TaskBackground<T> _taskBackground;

    #endregion
}
