/*
 * Compares key/array pairs, treating each array as an unordered set of IDs. Keys must match; the
 * same array reference, including both null, is equal, a lone null is not, and other arrays go to
 * the set comparer.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    internal class AEAttributeSetKeyValuePairEqualityComparer: IEqualityComparer<KeyValuePair<long, long[]>>
    {
        public bool Equals(KeyValuePair<long, long[]> x, KeyValuePair<long, long[]> y)
        {
            if (x.Key != y.Key)
                return false;
            if (x.Value == y.Value)
                return true;

            if (x.Value == null || y.Value == null) 
                return false;
            return _attributeIdSetEqualityComparer.Equals(x.Value, y.Value);
        }

        public int GetHashCode(KeyValuePair<long, long[]> obj)
        {
            // XORs the key hash with the array's set hash, null counting as 0, so pairs that
            // Equals accepts hash alike.
            return obj.Key.GetHashCode() ^
                   (obj.Value == null ? 0 : _attributeIdSetEqualityComparer.GetHashCode(obj.Value)) ^
                   0;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull]
        private readonly Int64ArraySetEqualityComparer _attributeIdSetEqualityComparer =
            new Int64ArraySetEqualityComparer();
    }
}
