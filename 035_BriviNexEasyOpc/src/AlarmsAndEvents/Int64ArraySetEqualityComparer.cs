using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Equality comparer for arrays of Int64 values.
    /// </summary>
    internal class Int64ArraySetEqualityComparer : System.Collections.Generic.IEqualityComparer<long[]>
    {
        /// <summary>
        /// Returns whether the two arrays of Int64 values are equal, regardless of the ordering of their members.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public bool Equals([NotNull] long[] x, [NotNull] long[] y)
        {
            NoContract.RequiresNotNull(x, "x");
            NoContract.RequiresNotNull(y, "y");
            // Both arrays are turned into sets, so order and repeated members are ignored. For
            // example, {3, 1, 1} equals {1, 3}.
            var set1 = new System.Collections.Generic.HashSet<long>(x);
            var set2 = new System.Collections.Generic.HashSet<long>(y);
            return set1.SetEquals(set2);
        }

        /// <summary>
        /// Returns the hash code for the given array of Int64 values.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public int GetHashCode([NotNull] long[] obj)
        {
            NoContract.RequiresNotNull(obj, "obj");
            // The hash XORs the values truncated to int, so it is independent of order. For
            // example, {1, 2} and {2, 1} both hash to 3.
            return obj.Distinct().Aggregate(0, (current, value) => current ^ (int)value);
        }
    }
}
