using System;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a timer.
/// </summary>
/// <remarks>
/// This type is an abstraction of timers such as <see cref="Timer"/>.
/// </remarks>
[ExceptionContractAnnotation(true)]
[ComVisible(false)]
public interface ITimerAbstraction : IDisposable
{
    #region Methods

    /// <summary>
    /// Changes the time when the timer first checks the delegate, and the time interval of the timer.
    /// </summary>
    /// <param name="dueTime">Amount of time in milliseconds to delay before checking the delegate.
    /// Specify <see cref="Timeout.Infinite"/> to prevent the timer from restarting.
    /// Specify zero (0) to restart the timer immediately.</param>
    /// <param name="period">Time interval in milliseconds between invocations of the delegate.
    /// Specify <see cref="Timeout.Infinite"/> to disable periodic signaling.</param>
    /// <returns>
    /// True if the timer was successfully updated; False if the timer has already been canceled.
    /// </returns>
    [Throws(typeof(ArgumentOutOfRangeException))] // Duration is negative
    [Throws(typeof(ObjectDisposedException))] // Object has been disposed
    [Throws(typeof(NotSupportedException))]
    bool Change([ValueLimits(-1, long.MaxValue)] long dueTime, [ValueLimits(-1, long.MaxValue)] long period);

    /// <summary>
    /// Cancels the timer and signals when the timer has been completely canceled.
    /// </summary>
    /// <param name="notifyObject">The WaitHandle to be signaled when the timer has been completely canceled.</param>
    [Throws(typeof(ArgumentNullException))] // Argument is null
    bool Dispose([NotNull] WaitHandle notifyObject);

    #endregion
}
