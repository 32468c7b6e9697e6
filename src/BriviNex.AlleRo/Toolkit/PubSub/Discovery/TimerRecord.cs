namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;

/// <summary>
/// Implements a record in <see cref="TimerTable"/>.
/// </summary>
internal struct TimerRecord
{
    /// <summary></summary>
    public TimerRecord([NotNull] ITimerAbstraction timer, long dueTime)
    {
        // DueTime is the tick at which the timer is due.
        this.DueTime = dueTime;
        // The timer must not be null; the struct does not check this.
        this.Timer = timer;
    }


    /// <summary>
    /// Get the current due time.
    /// </summary>
    public long DueTime { get; }

    /// <summary>
    /// Gets the timer instance.
    /// </summary>
    [NotNull]
    public ITimerAbstraction Timer { get; }
}
