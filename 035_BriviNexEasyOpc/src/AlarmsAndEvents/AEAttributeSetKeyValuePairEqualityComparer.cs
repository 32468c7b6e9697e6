using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// IEqualityComparer specialization for comparing KeyValuePair&lt;long, long[]&gt; values, including comparing arrays
    /// regardless of the ordering of their members.
    /// </summary>
    internal class AEAttributeSetKeyValuePairEqualityComparer : IEqualityComparer<KeyValuePair<long, long[]>>
    {
        /// <summary>Equality comparer for arrays of Int64 values.</summary>
        [NotNull]
        private readonly Int64ArraySetEqualityComparer _attributeIdSetEqualityComparer = new Int64ArraySetEqualityComparer();

        /// <summary>
        /// Returns whether the two given object are equal.
        /// </summary>
        public bool Equals(KeyValuePair<long, long[]> x, KeyValuePair<long, long[]> y)
        {
            // Keys are category IDs, and differing keys decide the result before the arrays are
            // examined.
            if (x.Key != y.Key) return false;
            // This covers both arrays being null, which means no attributes for the category, and
            // the same array being used twice.
            if (ReferenceEquals(x.Value, y.Value)) return true;
            // A null array never equals a non-null one, including an empty array.
            if (x.Value == null || y.Value == null) return false;
            // Arrays compare as sets, so attribute order does not matter.
            return _attributeIdSetEqualityComparer.Equals(x.Value, y.Value);
        }

        /// <summary>
        /// Returns the hash code for the given object.
        /// </summary>
        public int GetHashCode(KeyValuePair<long, long[]> obj)
        {
            // A null array contributes 0, which keeps the hash consistent with the null handling
            // in Equals.
            return (obj.Key.GetHashCode()) ^
                (obj.Value == null ? 0 : _attributeIdSetEqualityComparer.GetHashCode(obj.Value)) ^
                0;
        }

        /// <summary>Ensures object invariant.</summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The comparer field is created at construction and never reassigned, so Equals and
            // GetHashCode can use it without null checks.
            Contract.Invariant(_attributeIdSetEqualityComparer != null);
        }
    }
}
