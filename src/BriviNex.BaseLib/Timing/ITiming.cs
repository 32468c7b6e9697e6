using System;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Represents a provider of timing-relevant operations.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface ITiming
{
    #region Methods

    /// <summary>
    /// dueTime and period are in milliseconds and limited to -1 up to long.MaxValue. -1 is
    /// Timeout.Infinite: a due time of -1 never starts the timer, and a period of -1 fires it only
    /// once.
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentNullException))] // Argument is null
    [Throws(typeof(ArgumentOutOfRangeException))] // Argument value is out of range
    [Throws(typeof(NotSupportedException))] // The caller is not an application
    ITimerAbstraction CreateTimer([NotNull] TimerCallback callback, [CanBeNull] object state, [ValueLimits(-1, long.MaxValue)] long dueTime,
        [ValueLimits(-1, long.MaxValue)] long period);

    /// <summary>
    /// Retrieves the number of milliseconds that have elapsed since the system was started.
    /// </summary>
    long GetTickCount64();

    #endregion
}
