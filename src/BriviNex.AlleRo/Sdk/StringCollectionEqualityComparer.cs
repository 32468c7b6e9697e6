/*
 * Compares OPC UA string collections element by element in order, so the same strings in another
 * order differ, and derives the hash from the elements; a null collection equals only another
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class StringCollectionEqualityComparer : IEqualityComparer<Opc.Ua.StringCollection>
    {
        public bool Equals([ItemCanBeNull] Opc.Ua.StringCollection x,
            [ItemCanBeNull] Opc.Ua.StringCollection y)
        {
            if (x == null || y == null)
                return x == y;
            // Uses the default string equality, which is ordinal and case-sensitive.
            return x.SequenceEqual(y);
        }

        public int GetHashCode([ItemCanBeNull] Opc.Ua.StringCollection obj)
        {
            return obj.HashCodeOfElements();
        }

        [NotNull]
        public static readonly StringCollectionEqualityComparer Default = new StringCollectionEqualityComparer();
    }
}
