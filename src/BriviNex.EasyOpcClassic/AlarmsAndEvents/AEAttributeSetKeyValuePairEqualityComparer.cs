/*
 * Compares key/value pairs whose value is an array of Int64 values, treating each array as an
 * unordered set: two pairs are equal when their keys match and their arrays hold the same distinct
 * values in any order. The hash XORs the key's hash with the set hash, so pairs that compare equal
 * also hash equal.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    internal class AEAttributeSetKeyValuePairEqualityComparer : IEqualityComparer<KeyValuePair<long, Int64[]>>
    {
        public bool Equals(KeyValuePair<long, Int64[]> x, KeyValuePair<long, Int64[]> y)
        {
            if (x.Key != y.Key)
                return false;
            // A shared reference, including two null arrays, counts as equal before the null check
            // below can reject it.
            if (x.Value == y.Value)
                return true;
            if (x.Value is null || y.Value is null)
                return false;
            return _attributeIdSetEqualityComparer.Equals(x.Value, y.Value);
        }

        public int GetHashCode(KeyValuePair<long, Int64[]> obj)
        {
            const int bias = 0;
            return obj.Key.GetHashCode() ^ (obj.Value is null ? 0 : _attributeIdSetEqualityComparer.GetHashCode(obj.Value)) ^
                bias;
        }

        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Not needed
        }

        [NotNull]
        private readonly Int64ArraySetEqualityComparer _attributeIdSetEqualityComparer =
            new Int64ArraySetEqualityComparer();
    }
}
