using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Threading;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    // a tick count with period - can be used as a timeout to wait
    internal class TickCountWithPeriod : IComparable
    {
        private int _tickCount;
        private int _period;

        public TickCountWithPeriod(int tickCount, int period)
        {
            _tickCount = tickCount;
            _period = period;
        }

        /// <summary>
        /// Rebases the remaining period to the new tick count; an elapsed timeout is clamped to
        /// zero, so the stored period is never negative.
        /// </summary>
        public void Recalculate(int tickCount)
        {
            int period = TimePlus.TimeoutSince(_tickCount, _period, tickCount);
            _tickCount = tickCount;
            _period = period < 0 ? 0 : period;
        }

        public int GetRecalculatedPeriod(int tickCount)
        {
            // Unlike Recalculate, this does not clamp, so the result can be negative once the
            // timeout has passed.
            return TimePlus.TimeoutSince(_tickCount, _period, tickCount);
        }

        /// <summary>
        /// Ordering is by remaining time at a common tick count; null sorts first, and any other
        /// type throws.
        /// </summary>
        public int CompareTo([CanBeNull] object obj)
        {
            if (obj == null)
                return 1;

            var other = obj as TickCountWithPeriod;

            if (other != null)
            {
                // both were taken at the same tick count; the greater period is "greater than"
                if (_tickCount == other._tickCount)
                    return _period.CompareTo(other._period);

                // recalculate this period to the other object's tick count
                int myPeriodRecalculatedToOtherTickCount = TimePlus.TimeoutSince(_tickCount, _period, other._tickCount);
                return myPeriodRecalculatedToOtherTickCount.CompareTo(other._period);
            }

            throw new ArgumentException("Object is not a TickCountWithPeriod");
        }
    }
}
