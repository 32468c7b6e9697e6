using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.Extensions
{
    /// <summary>
    /// Extension methods extending the GenericData class.
    /// </summary>
    ///
    [ComVisible(false)]
    public static class GenericDataExtension
    {
        // Extension methods

        /// <summary>
        /// The current generic data expressed as data of enumeration data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of enumeration data type.")]
        public static EnumerationData AsEnumerationData([NotNull] this GenericData genericData)
        {
            // Null throws via the check; data of another kind returns null, so callers must test
            // the result.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as EnumerationData;
        }

        /// <summary>
        /// The current generic data expressed as data of opaque data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of opaque data type.")]
        public static OpaqueData AsOpaqueData([NotNull] this GenericData genericData)
        {
            // Returns null when the data is not opaque; a null argument throws.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as OpaqueData;
        }

        /// <summary>
        /// The current generic data expressed as data of primitive data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of primitive data type.")]
        public static PrimitiveData AsPrimitiveData([NotNull] this GenericData genericData)
        {
            // Returns null when the data is not primitive; a null argument throws.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as PrimitiveData;
        }

        /// <summary>
        /// The current generic data expressed as data of sequence data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of sequence data type.")]
        public static SequenceData AsSequenceData([NotNull] this GenericData genericData)
        {
            // Returns null when the data is not a sequence; a null argument throws.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as SequenceData;
        }

        /// <summary>
        /// The current generic data expressed as data of structured data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of structured data type.")]
        public static StructuredData AsStructuredData([NotNull] this GenericData genericData)
        {
            // Returns null when the data is structured in a different sense or any other kind;
            // only StructuredData instances come back non-null.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as StructuredData;
        }

        /// <summary>
        /// The current generic data expressed as data of union data type.
        /// </summary>
        ///
        [CanBeNull, Description("The current generic data expressed as data of union data type.")]
        public static UnionData AsUnionData([NotNull] this GenericData genericData)
        {
            // Returns null when the data is not a union; a null argument throws.
            return Always.PassThroughNonNull(genericData, nameof(genericData)) as UnionData;
        }
    }
}
