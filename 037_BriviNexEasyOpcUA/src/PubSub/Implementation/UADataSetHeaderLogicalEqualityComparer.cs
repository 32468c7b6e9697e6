using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// Logical equality comparer for <see cref="UADataSetHeader"/>.
    /// Compares the configuration version, data set class ID, data set writer name and ID, publisher ID,
    /// and writer group ID and name.
    /// </summary>
    internal class UADataSetHeaderLogicalEqualityComparer : IEqualityComparer<UADataSetHeader>
    {
        public bool Equals([CanBeNull] UADataSetHeader x, [CanBeNull] UADataSetHeader y)
        {
            // Two nulls are equal, and one null against a non-null is unequal.
            if (x is null || y is null)
                return x == y;
            return
                x.ConfigurationVersion.Equals(y.ConfigurationVersion)
                && x.DataSetClassId.Equals(y.DataSetClassId)
                && x.DataSetWriterName == y.DataSetWriterName
                && x.DataSetWriterId == y.DataSetWriterId
                && x.PublisherId.Equals(y.PublisherId)
                && x.WriterGroupId == y.WriterGroupId
                && x.WriterGroupName == y.WriterGroupName;
        }

        public int GetHashCode(UADataSetHeader obj)
        {
            // Only a subset of the compared fields is hashed, which is allowed because equal
            // headers always agree on these fields. The 397 multiplier spreads the bits before
            // each XOR.
            return (((((((base.GetHashCode() * 397) ^ obj.DataSetWriterId) * 397)
                ^ obj.PublisherId.GetHashCode())
                * 397) ^ obj.WriterGroupId)
                * 397) ^ obj.DataSetClassId.GetHashCode();
        }

        [NotNull]
        public static readonly UADataSetHeaderLogicalEqualityComparer Default =
            new UADataSetHeaderLogicalEqualityComparer();
    }
}
