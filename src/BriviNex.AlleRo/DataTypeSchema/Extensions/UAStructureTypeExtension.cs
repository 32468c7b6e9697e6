using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="UAStructureType"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(false)]
    public static class UAStructureTypeExtension
    {
        /// <summary>
        /// Tells whether the <see cref="UAStructureType"/> is <see cref="UAStructureType.Structure"/>,
        /// <see cref="UAStructureType.StructureWithOptionalFields"/> or
        /// <see cref="UAStructureType.StructureWithSubtypedValues"/>.
        /// </summary>
        /// <param name="structureType">The structure type.</param>
        /// <returns>
        /// <c>true</c> if the structure type is one of the structure types;
        ///  <c>false</c> otherwise.
        /// </returns>
        public static bool IsOneOfStructureTypes(this UAStructureType structureType)
        {
            // The three structure kinds are listed explicitly; any other defined member, such as a
            // union kind, gives false.
            return structureType == UAStructureType.Structure ||
                   structureType == UAStructureType.StructureWithOptionalFields ||
                   structureType == UAStructureType.StructureWithSubtypedValues;
        }

        /// <summary>
        /// Tells whether the <see cref="UAStructureType"/> is <see cref="UAStructureType.Union"/> or
        /// <see cref="UAStructureType.UnionWithSubtypedValues"/>.
        /// </summary>
        /// <param name="structureType">The structure type.</param>
        /// <returns>
        /// <c>true</c> if the structure type is one of the union types;
        ///  <c>false</c> otherwise.
        /// </returns>
        public static bool IsOneOfUnionTypes(this UAStructureType structureType)
        {
            // Disjoint from IsOneOfStructureTypes. For each defined value at most one of the two
            // predicates is true.
            return structureType == UAStructureType.Union ||
                   structureType == UAStructureType.UnionWithSubtypedValues;
        }

        /// <summary>
        /// Tells whether the <see cref="UAStructureType"/> has subtyped values.
        /// </summary>
        /// <param name="structureType">The structure type.</param>
        /// <returns>
        /// <c>true</c> if the structure type has subtyped values;
        /// <c>false</c> otherwise.
        /// </returns>
        public static bool HasSubtypedValues(this UAStructureType structureType)
        {
            // This cuts across both groups: exactly one structure kind and one union kind qualify.
            return structureType == UAStructureType.StructureWithSubtypedValues ||
                   structureType == UAStructureType.UnionWithSubtypedValues;
        }
    }
}
