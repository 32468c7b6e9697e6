using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Compares arrays as sets, so order and duplicates are ignored: {1,2,2} equals {2,1}.
    /// </summary>
    internal class Int64ArraySetEqualityComparer : IEqualityComparer<Int64[]>
    {
        public bool Equals([CanBeNull] Int64[] x, [CanBeNull] Int64[] y)
        {
            // Handle null early
            if (x is null || y is null)
                return x == y;

            // Convert to sets, and compare those
            var xSet = new HashSet<Int64>(x);
            // Builds both sets on every call, so the cost grows with the array lengths on each
            // comparison.
            var ySet = new HashSet<Int64>(y);
            return xSet.SetEquals(ySet);
        }

        public int GetHashCode(Int64[] obj)
        {
            // XOR of each value cut to 32 bits does not depend on order, which set equality
            // requires. Duplicates are removed first, so each value of the set counts once and
            // equal sets get equal hashes.
            return obj.Distinct().Aggregate(0, (current, value) => current ^ (int)value);
        }
    }
}
