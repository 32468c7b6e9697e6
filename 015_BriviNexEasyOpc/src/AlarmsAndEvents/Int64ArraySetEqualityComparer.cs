/*
 * Compares long arrays as sets, ignoring element order and repeats; null equals only null.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    internal class Int64ArraySetEqualityComparer : IEqualityComparer<long[]>
    {
        public bool Equals([CanBeNull] long[] x, [CanBeNull] long[] y)
        {
            if ((x == null) || (y == null))
                return x == y;
            var set0 = new HashSet<long>(x);
            var set1 = new HashSet<long>(y);
            return set0.SetEquals(set1);
        }

        public int GetHashCode(long[] obj)
        {
            // Distinct values, truncated to int, are XORed, so {1, 2, 2} and {2, 1} both give 3,
            // matching Equals.
            return obj.Distinct().Aggregate<long, int>(0, (current, value) => current ^ (int) value);
        }
    }
}
