using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Mechanism for executing a method on a <c>ThreadPool</c> thread (MSDN).
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantNameQualifier")]
public sealed class Timer2 : MarshalByRefObject, ITimerAbstraction, IDisposable
{
    /// <summary>
    /// The wrapper owns the timer; disposing either the wrapper or the timer stops callbacks.
    /// </summary>
    [NotNull] private readonly System.Threading.Timer _timer;
        
    [Throws(typeof(ArgumentNullException))]
    internal Timer2([NotNull] System.Threading.Timer timer)
    {
        _timer = timer;
    }
        
    [ThrowsNothing]
    public void Dispose()
    {
        _timer.Dispose();
    }
    
    /// <summary>
    /// Changes the start time and the interval between method invocations for this timer, using 64-bit
    /// signed integers to measure time intervals.
    /// </summary>
    /// <param name="dueTime">
    /// The amount of time before the this.TimerCallback (specified in the constructor) is
    /// invoked on a ThreadPool thread.
    /// </param>
    /// <param name="period">
    /// The time interval between invocations of callback(specified in the constructor).
    /// </param>
    /// <returns>
    /// true if the timer was successfully updated; otherwise, false.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// The dueTime or period parameter is less than negative one (-1) milliseconds, or is out of the range supported by the timer.
    /// </exception>
    /// <exception cref="System.ObjectDisposedException">
    /// Timer has been disposed.
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(NotSupportedException))]
    public bool Change(
        [ValueLimits(-1, long.MaxValue)] long dueTime,
        [ValueLimits(-1, long.MaxValue)] long period
    )
    {
        // Passes values through unchecked; the underlying timer enforces the range and the
        // disposed state.
        return _timer.Change(dueTime, period);
    }

    /// <summary>
    /// Releases all resources used by the current instance of System.Threading.Timer
    /// and signals when the timer has been disposed.
    /// </summary>
    /// <param name="notifyObject">The WaitHandle to be signaled when the timer has been
    /// disposed.</param>
    /// <returns>
    /// true if the function succeeds; otherwise, false.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">notifyObject is null</exception>
    [Throws(typeof(ArgumentNullException))]
    public bool Dispose(WaitHandle notifyObject)
    {
        Always.RequiresNotNull(notifyObject);

        // The handle is signalled once callbacks already queued have finished, which plain Dispose
        // does not wait for.
        return _timer.Dispose(notifyObject);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
