/*
 * Compares OPC UA user token policy collections position by position with
 * UserTokenPolicyEqualityComparer. It hashes them from their elements through the same comparer,
 * so hashing agrees with equality. A null collection equals only another null.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class UserTokenPolicyCollectionEqualityComparer : IEqualityComparer<Opc.Ua.UserTokenPolicyCollection>
    {
        public bool Equals(
            [ItemCanBeNull] Opc.Ua.UserTokenPolicyCollection x,
            [ItemCanBeNull] Opc.Ua.UserTokenPolicyCollection y)
        {
            if (x == null || y == null)
                return x == y;
            // Order matters here, so [A, B] and [B, A] are unequal.
            return x.SequenceEqual(y, UserTokenPolicyEqualityComparer.Default);
        }

        public int GetHashCode([ItemCanBeNull] Opc.Ua.UserTokenPolicyCollection obj)
        {
            return obj.HashCodeOfElements(UserTokenPolicyEqualityComparer.Default);
        }

        [NotNull]
        public static readonly UserTokenPolicyCollectionEqualityComparer Default = new UserTokenPolicyCollectionEqualityComparer();
    }
}
