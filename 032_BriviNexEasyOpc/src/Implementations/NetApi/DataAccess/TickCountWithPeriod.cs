using System;
using JetBrains.Annotations;

using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// This class is used to express time in [ms] since the tick count was last updated.
    /// The main purpose is to allow using the tick count from outside of the lock and
    /// it still stay correct.
    /// A typical usage is to create <see cref="TickCountWithPeriod"/> object and put it
    /// to a collection, for later sorting and best bet selecting (both operations can be
    /// done outside of the lock).
    /// </summary>
    internal class TickCountWithPeriod : IComparable
    {
        /// <summary>
        /// Tick count value when the object is created or value <see cref="Recalculate"/> method was called.
        /// </summary>
        private int _tickCount;

        /// <summary>
        /// Original timeout when <see cref="TickCountWithPeriod"/> object was created or value <see cref="Recalculate"/> method was called.
        /// </summary>
        private int _period;

        /// <summary>
        /// Initializes a new instance of the <see cref="TickCountWithPeriod"/> class.
        /// </summary>
        /// <param name="tickCount">Tick count of the time of initialization.</param>
        /// <param name="period">Wait time in [ms].</param>
        public TickCountWithPeriod(int tickCount, int period)
        {
            _tickCount = tickCount;
            _period = period;
        }

        /// <summary>
        /// Recalculate with a new tick count value.
        /// This method needs to be executed within a lock.
        /// </summary>
        /// <param name="tickCount">New tick count value.</param>
        public void Recalculate(int tickCount)
        {
            // The remaining time is measured from the stored tick count and stored period to the
            // new tick count. A negative result means the period has already run out.
            int recalculatedValue = TimePlus.TimeoutSince(_tickCount, _period, tickCount);

            // The tick count and the period are rebased together, so the pair still describes the
            // same deadline. For example, tick 1000 with period 500 recalculated at 1200 becomes
            // tick 1200 with period 300.
            _tickCount = tickCount;
            // An expired timeout is clamped to 0 so that overdue entries all sort first and never
            // carry a negative wait.
            _period = (recalculatedValue < 0) ? 0 : recalculatedValue;
        }

        /// <summary>
        /// Returns period after it is recalculated with a given new tick count value.
        /// </summary>
        /// <param name="tickCount">New tick count value.</param>
        /// <returns>Updated period.</returns>
        public int GetRecalculatedPeriod(int tickCount)
        {
            // Unlike Recalculate, this neither stores state nor clamps the result, so it can be
            // negative for an already expired timeout.
            return TimePlus.TimeoutSince(_tickCount, _period, tickCount);
        }

        /// <summary>Compares the current instance with another object of the same type and returns an integer that indicates
        /// whether the current instance occurs earlier, later, or in the same position in the sort order
        /// as the other object.</summary>
        /// <param name="obj"> A <see cref="T:System.Object"></see> to compare with this instance. </param>
        /// <returns>A value that indicates whether the current instance occurs earlier, later, or in the same position in the sort order
        /// as the other object, as shown in the following table. 
        /// Less than zero: This instance that occurs earlier in the sort order than other. 
        /// Zero: This instance that occurs in the same position in the sort order as other. 
        /// Greater than zero: This instance that occurs later in the sort order than other.
        /// </returns>
        /// <exception cref="T:System.ArgumentException"><paramref name="obj">obj</paramref> is not the same type as this instance. </exception><filterpriority>2</filterpriority>
        public int CompareTo([CanBeNull] object obj)
        {
            // Same as null
            if (obj == null)
                return 1;

            TickCountWithPeriod other = obj as TickCountWithPeriod;

            if (other != null)
            {
                // With equal base ticks, the periods compare directly.
                if (_tickCount == other._tickCount)
                    return _period.CompareTo(other._period);

                // This instance's remaining time is expressed relative to the other's tick count,
                // so the two deadlines are compared on a common base. For example, this (1000,
                // 500) against other (1200, 400) gives 300 compared to 400, so this instance sorts
                // first.
                return TimePlus.TimeoutSince(_tickCount, _period, other._tickCount).CompareTo(other._period);
            }
            else
                throw new ArgumentException("Object is not a TickCountWithPeriod");
        }
    }
}
