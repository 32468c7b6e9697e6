using System.Collections.Generic;
using System.Security;
using JetBrains.Annotations;
using Opc;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>Equality comparer for OPC DA item identifiers.</summary>
    [SecuritySafeCritical]
    internal class OpcDaItemEqualityComparer : IEqualityComparer<ItemIdentifier>
    {
        /// <summary>
        /// Returns a value indicating whether two objects are equal.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        [SecuritySafeCritical]
        public bool Equals([CanBeNull] ItemIdentifier x, [CanBeNull] ItemIdentifier y)
        {
            if (x == null && y == null)
                return true;
            if (x == null || y == null)
                return false;
            // The reference check is only a shortcut. Different instances with the same path and
            // name still compare equal through the helper.
            if (ReferenceEquals(x, y))
                return true;
            return OpcNetApiHelper.AreSameByPathName(x, y);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        [SecuritySafeCritical]
        public int GetHashCode([CanBeNull] ItemIdentifier obj)
        {
            if (obj == null)
                return 0;
            // Multiplying the path hash by 397 keeps swapped path and name values from always
            // producing the same hash. A null part contributes 0, so a null path with name "A"
            // hashes the same as an empty-path item only if the string hash of empty is 0.
            return ((obj.ItemPath == null) ? 0 : obj.ItemPath.GetHashCode()*397) ^
                   ((obj.ItemName == null) ? 0 : obj.ItemName.GetHashCode());
        }
    }
}
