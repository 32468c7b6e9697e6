using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Implementation
{
    /// <summary>
    /// Compares node Ids by their normalized forms, so that the standard namespace given by index 0 equals the same
    /// namespace given by its URI, and a namespace given by URI equals the same namespace regardless of the index.
    /// </summary>
    internal sealed class UANormalizedNodeIdEqualityComparer : IEqualityComparer<UANodeId>
    {
        /// <summary>
        /// The default instance.
        /// </summary>
        [NotNull]
        public static readonly UANormalizedNodeIdEqualityComparer Default = new UANormalizedNodeIdEqualityComparer();

        public bool Equals([CanBeNull] UANodeId x, [CanBeNull] UANodeId y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x is null || y is null)
                return false;
            return x.AsNormalized().Equals(y.AsNormalized());
        }

        public int GetHashCode([NotNull] UANodeId obj) => obj.AsNormalized().GetHashCode();
    }
}
