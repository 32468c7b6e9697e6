using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.Extensions
{
    /// <summary>
    /// Extension methods extending the DataType class.
    /// </summary>
    ///
    [ComVisible(false)]
    public static class DataTypeExtension
    {
        // Extension methods

        /// <summary>
        /// The current data type expressed as enumeration data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as enumeration data type.")]
        public static EnumerationDataType AsEnumerationDataType([NotNull] this DataType dataType)
        {
            // Null throws via the check; a data type of another kind returns null, not an
            // exception.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as EnumerationDataType;
        }

        /// <summary>
        /// The current data type expressed as opaque data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as opaque data type.")]
        public static OpaqueDataType AsOpaqueDataType([NotNull] this DataType dataType)
        {
            // Returns null when the data type is not opaque; a null argument throws.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as OpaqueDataType;
        }

        /// <summary>
        /// The current data type expressed as primitive data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as primitive data type.")]
        public static PrimitiveDataType AsPrimitiveDataType([NotNull] this DataType dataType)
        {
            // Returns null when the data type is not primitive; a null argument throws.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as PrimitiveDataType;
        }

        /// <summary>
        /// The current data type expressed as sequence data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as sequence data type.")]
        public static SequenceDataType AsSequenceDataType([NotNull] this DataType dataType)
        {
            // Returns null when the data type is not a sequence; a null argument throws.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as SequenceDataType;
        }

        /// <summary>
        /// The current data type expressed as structured data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as structured data type.")]
        public static StructuredDataType AsStructuredDataType([NotNull] this DataType dataType)
        {
            // Returns null when the data type is not structured; a null argument throws.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as StructuredDataType;
        }

        /// <summary>
        /// The current data type expressed as union data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current data type expressed as union data type.")]
        public static UnionDataType AsUnionDataType([NotNull] this DataType dataType)
        {
            // Returns null when the data type is not a union; a null argument throws.
            return Always.PassThroughNonNull(dataType, nameof(dataType)) as UnionDataType;
        }
    }
}
