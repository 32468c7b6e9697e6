/*
 * Compares OPC item identifiers by item path and name, leaving the decision to the helper, with
 * two nulls equal and a single null unequal; hashes mix the path and name hashes.
 */
using System.Collections.Generic;
using System.Security;
using JetBrains.Annotations;
using Opc;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class OpcDaItemEqualityComparer: IEqualityComparer<ItemIdentifier>
    {
        [SecuritySafeCritical]
        public bool Equals([CanBeNull] ItemIdentifier x, [CanBeNull] ItemIdentifier y)
        {
            if ((x == null) && (y == null))
                return true;
            if ((x == null) || (y == null))
                return false;
            if (ReferenceEquals(x, y))
                return true;
            return OpcNetApiHelper.AreSameByPathName(x, y);
        }

        [SecuritySafeCritical]
        public int GetHashCode([CanBeNull] ItemIdentifier obj)
        {
            if (obj != null)
                return ((obj.ItemPath?.GetHashCode() ?? 0) * 397) ^ (obj.ItemName?.GetHashCode() ?? 0);
            return 0;
        }
    }
}
