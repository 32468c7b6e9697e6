using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Provides utility methods for the tick count.
/// </summary>
[ComVisible(false)]
public static class TickCountUtilities
{
    /// <summary>
    /// Determines whether a specified time interval (probably a timer interval)
    /// has passed in the current time.
    /// </summary>
    /// <param name="startTick">
    /// The starting tick count.
    /// </param>
    /// <param name="interval">
    /// Amount of milliseconds that constitute the whole expected interval,
    /// or <see cref="uint.MaxValue"/> for an indefinite interval.
    /// </param>
    /// <param name="tickCount">
    /// The actual tick count.
    /// </param>
    /// <returns>
    /// <c>true</c> if the interval has passed (in other words if the underlying tick count
    /// has passed from the current point in time to the end of the interval); <c>false</c> if the interval
    /// is still running at the moment.
    /// </returns>
    public static bool IsIntervalOver(long startTick, uint interval, long tickCount)
    {
        // The uint.MaxValue sentinel makes an infinite interval never over. Summing in long cannot
        // overflow for a uint interval.
        return (interval != uint.MaxValue) &&
            (tickCount >= startTick + interval);
    }

    /// <summary>
    /// Determines whether a specified time interval (probably a timer interval)
    /// has passed in the current time.
    /// </summary>
    /// <param name="startTick">
    /// The starting tick count.
    /// </param>
    /// <param name="interval">
    /// Amount of milliseconds that constitute the whole expected interval,
    /// or -1 for an indefinite interval. It is assumed that the interval
    /// does not exceed the 32-bit range.
    /// </param>
    /// <param name="tickCount">
    /// The actual tick count.
    /// </param>
    /// <returns>
    /// <c>true</c> if the interval has passed (in other words if the underlying tick count
    /// has passed from the current point in time to the end of the interval); <c>false</c> if the interval
    /// is still running at the moment.
    /// </returns>
    public static bool IsIntervalOver(long startTick, long interval, long tickCount)
    {
        // Any negative interval other than -1 ends before the start, so it reports over as soon as
        // the tick reaches that point.
        return (interval != -1) &&
            (tickCount >= startTick + interval);
    }

    /// <summary>
    /// Returns the remaining time until a specified interval (probably a timer interval)
    /// is over, considering current point in time.
    /// </summary>
    /// <param name="startTick">
    /// The starting tick count.
    /// </param>
    /// <param name="interval">
    /// Amount of milliseconds that constitute the whole expected interval,
    /// or -1 for an indefinite interval. It is assumed that the interval
    /// does not exceed the 32-bit range.
    /// </param>
    /// <param name="tickCount">
    /// The actual tick count.
    /// </param>
    /// <returns>
    /// The remaining interval, 0 in case the interval has passed, or -1 if the interval is infinite.
    /// </returns>
    public static long TimeoutSince(long startTick, long interval, long tickCount)
    {
        // Only -1 counts as infinite; other negative intervals give an end before the start and
        // yield 0.
        if (interval == -1)
        {
            // Infinite interval
            return -1;
        }
        else
        {
            // Estimate timeout remaining.
            long end = startTick + interval;
            if (tickCount < end)
            {
                // E.g. start 1000, interval 500, now 1200: the end is 1500, leaving 300.
                return end - tickCount;
            }
            else
            {
                // Already elapsed
                return 0;
            }
        }
    }

}
