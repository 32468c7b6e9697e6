/*
 * Compares OPC UA browse descriptions field by field, covering the node, the reference type, the
 * direction, the subtype flag, the node class mask and the result mask, and exposes a shared
 * Default instance.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk
{
    internal class BrowseDescriptionEqualityComparer : IEqualityComparer<Opc.Ua.BrowseDescription>
    {
        public bool Equals(Opc.Ua.BrowseDescription x, Opc.Ua.BrowseDescription y)
        {
            // Both null compare equal and exactly one null compares unequal, so the field checks
            // below only run on two non-null descriptions.
            if (x == null || y == null)
                return x == y;
            // Obviously at least one of them is non-null.
            return
                x.IncludeSubtypes == y.IncludeSubtypes &&
                x.BrowseDirection == y.BrowseDirection &&
                x.NodeClassMask == y.NodeClassMask &&
                x.NodeId.Equals(y.NodeId) &&
                x.ReferenceTypeId.Equals(y.ReferenceTypeId) &&
                x.ResultMask == y.ResultMask;
        }

        public int GetHashCode(Opc.Ua.BrowseDescription obj)
        {
            // XORs the hashes of the two node ids, both of which Equals compares, so equal
            // descriptions hash alike.
            return obj.NodeId.GetHashCode() ^ obj.ReferenceTypeId.GetHashCode();
        }

        [NotNull]
        public static readonly BrowseDescriptionEqualityComparer Default = new BrowseDescriptionEqualityComparer();
    }
}
