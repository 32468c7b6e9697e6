using System;
using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading;


namespace BriviNex.EasyOpc.Implementation.NetApi
{

/// <summary>
/// Implements a ticks count with a period.
/// </summary>
internal class TickCountWithPeriod : IComparable
{
    // ------
    // Data
    // ------

    private long _tickCount;
    private int _period;

    // -------------
    // Constructors
    // -------------

    public TickCountWithPeriod(long tickCount, int period)
    {
        _tickCount = tickCount;
        _period = period;
    }

    // ---------
    // Methods
    // ---------

    /// <summary>
    /// Recalculates the stored parameters with a new tick count value.
    /// </summary>
    /// <param name="tickCount">
    /// The ticks count limit to recalculate to.
    /// </param>
    public void Recalculate(long tickCount)
    {
        // The stored pair is turned into the time that still remains at the new tick count. A
        // negative result means the deadline has already passed and is clamped to zero, so the
        // period never goes negative.
        long newPeriod = TickCountUtilities.TimeoutSince(_tickCount, _period, tickCount);
        _tickCount = tickCount;
        // The long result is cast to int only after the clamp; the cast keeps the int range that
        // _period requires.
        _period = newPeriod < 0 ? 0 : (int) newPeriod;
    }

    /// <summary>
    /// Gets the period recalculated to the ticks count value.
    /// </summary>
    /// <param name="tickCount">
    /// The ticks count limit to recalculate to.
    /// </param>
    public long GetRecalculatedPeriod(long tickCount)
    {
        return TickCountUtilities.TimeoutSince(_tickCount, _period, tickCount);
    }

    #region IComparable Members

    public int CompareTo([CanBeNull] object obj)
    {
        if (obj == null)
        {
            // Any instance sorts after null, as IComparable requires.
            return 1;
        }
        var otherTickCount = obj as TickCountWithPeriod;
        if (otherTickCount != null)
        {
            // When both share a start tick, the periods can be compared directly without
            // recalculation.
            if (_tickCount == otherTickCount._tickCount)
            {
                return _period.CompareTo(otherTickCount._period);
            }
            // This period is re-based onto the other start tick and then compared with the other
            // period, so both deadlines are measured from the same point.
            return TickCountUtilities.TimeoutSince(_tickCount, _period, otherTickCount._tickCount).CompareTo(otherTickCount._period);
        }
        throw new ArgumentException("Object is not a TickCountWithPeriod").SetErrorId("BriviNex.{5CEE73AF}");
    }

    #endregion
}

} // BriviNex.EasyOpc.Implementation.NetApi
