/*
 * Does arithmetic on a counter that wraps from its maximum back to its minimum. The constructor
 * fixes the range and the signed displacement limits, and the comparison, distance and stepping
 * methods read every difference modulo the number of values.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
    internal class CircularCounterType
    {
        /// <summary>
        /// For UInt32NoZero the range is 1 to 4294967295. That gives 4294967295 values and
        /// displacement limits of +2147483647 and -2147483647 after integer division.
        /// </summary>
        public CircularCounterType(long minimumValue, long maximumValue)
        {
            var valueRange = maximumValue - minimumValue + 1;
            MaximumDisplacement = valueRange / 2;
            MaximumValue = maximumValue;
            MinimumDisplacement = -(valueRange / 2);
            MinimumValue = minimumValue;
            NumberOfValues = valueRange;
        }

        [NotNull]
        public static readonly CircularCounterType UInt32NoZero = new CircularCounterType(1, uint.MaxValue);

        public long MaximumDisplacement { get; }
        public long MinimumDisplacement { get; }
        public long MaximumValue { get; }
        public long MinimumValue { get; }
        public long NumberOfValues { get; }

        [Pure]
        public int Compare(long first, long second)
        {
            var result = first - second;

            // Equals
            if (result == 0)
                return 0;

            // Greater
            if (result > 0)
            {
                // Either greater or "smaller" by wrap, depending on the distance
                if (result <= MaximumDisplacement / 2)
                    return 1;
                return -1;
            }

            // Smaller
            if (result < MinimumDisplacement / 2)
                return 1;
            return -1;
        }

        [Pure]
        public long Displacement(long first, long second)
        {
            long result = first - second;

            // Equals
            if (result == 0)
                return 0;

            // Positive
            if (result > 0)
            {
                // Negative by wrap-around
                if (result > MaximumDisplacement)
                    result = result - NumberOfValues;
            }
            else
            {
                // Positive by wrap-around
                if (result < MinimumDisplacement)
                    result = result + NumberOfValues;
            }
            return result;
        }

        [Pure]
        public long Maximum(long first, long second)
        {
            // On a tie, Maximum returns first and Minimum returns second.
            if (Compare(first, second) < 0)
                return second;
            return first;
        }

        [Pure]
        public long Minimum(long first, long second)
        {
            if (Compare(first, second) >= 0)
                return second;
            return first;
        }

        [Pure]
        public long OffsetBy(long value, long displacement)
        {
            if (displacement == 0)
                return value;
            var result = value + displacement;
            if (displacement > 0)
            {
                if (result > MaximumValue)
                    result -= NumberOfValues;
            }
            else
            {
                if (result <= 0)
                    result += NumberOfValues;
            }
            return result;
        }

        [Pure]
        public long Predecessor(long value)
        {
            var result = value - 1;
            if (result < MinimumValue)
                result = MaximumValue;
            return result;
        }

        [Pure]
        public long Successor(long value)
        {
            var result = value + 1;
            if (result > MaximumValue)
                result = MinimumValue;
            return result;
        }
    }
}
