using System.Linq;

using JetBrains.Annotations;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
#pragma warning disable 1591 // missing XML comment

    // ReSharper disable InconsistentNaming

    /// <summary>
    /// Provides extension methods for the <see cref="UAStructureType"/> enumeration.
    /// </summary>
    internal static class UAStructureTypeExtension
    {
        /// <summary>
        /// Returns <b>true</b> if the structure type has subtyped values; otherwise returns <b>false</b>.
        /// </summary>
        public static bool HasSubtypedValues(this UAStructureType structureType)
        {
            // Covers both the structure and the union kinds that carry subtyped values, so it cuts
            // across the structure-versus-union split below.
            return
                (structureType == UAStructureType.StructureWithSubtypedValues) ||
                (structureType == UAStructureType.UnionWithSubtypedValues);
        }

        /// <summary>
        /// Returns <b>true</b> if the structure type is one of structure types; otherwise returns <b>false</b>.
        /// </summary>
        public static bool IsOneOfStructureTypes(this UAStructureType structureType)
        {
            // StructureWithSubtypedValues counts here as well as in HasSubtypedValues; Union and
            // UnionWithSubtypedValues never return true here.
            return
                (structureType == UAStructureType.Default) ||
                (structureType == UAStructureType.StructureWithOptionalFields) ||
                (structureType == UAStructureType.StructureWithSubtypedValues);
        }

        /// <summary>
        /// Returns <b>true</b> if the structure type is one of union types; otherwise returns <b>false</b>.
        /// </summary>
        public static bool IsOneOfUnionTypes(this UAStructureType structureType)
        {
            // Together with IsOneOfStructureTypes this splits the kinds it names into two disjoint
            // groups; any kind named in neither returns false from both.
            return
                (structureType == UAStructureType.Union) ||
                (structureType == UAStructureType.UnionWithSubtypedValues);
        }
    }

    // ReSharper restore InconsistentNaming
}
