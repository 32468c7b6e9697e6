using System.Collections.Generic;
using System.Security;
using JetBrains.Annotations;
using Opc;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    // ReSharper disable InconsistentNaming
    // ReSharper enable InconsistentNaming

    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantCast
    /// <summary>
    /// Equality comparer for OPC items.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class OpcDaItemEqualityComparer : IEqualityComparer<ItemIdentifier>
    {
        /// <summary>
        /// Determines whether the specified item identifiers are equal.
        /// </summary>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        [System.Security.SecuritySafeCritical]
        // ReSharper disable once SuggestBaseTypeForParameter
        public bool Equals([CanBeNull] ItemIdentifier x, [CanBeNull] ItemIdentifier y)
        {
            // Two nulls count as equal. Otherwise identity is decided by item path and name, so
            // this must match GetHashCode below.
            if (x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;
            if (ReferenceEquals(x, y))
                return true;
            return OpcNetApiHelper.AreSameByPathName(x, y);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the <see cref="T:System.Object"/>.
        /// </returns>
        [System.Security.SecuritySafeCritical]
        public int GetHashCode([CanBeNull] ItemIdentifier obj)
        {
            // Hashes only ItemPath and ItemName, with null treated as 0. Example: a null path with
            // a name that hashes to h gives (0 * 397) ^ h, which is h. unchecked lets the multiply
            // wrap around instead of throwing.
            return obj == null ? 0 : unchecked(((obj.ItemPath?.GetHashCode() ?? 0) * 397) ^ (obj.ItemName?.GetHashCode() ?? 0));
        }
    }
    // ReSharper restore RedundantCast
    // ReSharper restore RedundantNameQualifier
}
