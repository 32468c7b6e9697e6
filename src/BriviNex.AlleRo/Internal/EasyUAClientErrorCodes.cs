using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Error codes for AlleRo client.
    /// </summary>
    [ComVisible(false)]
    public static class EasyUAClientErrorCodes
    {
        /// <summary>
        /// Every code is this base plus a small offset, keeping these codes in one block; changing
        /// the base renumbers every published code, so existing values must stay stable.
        /// </summary>
        private const int Base = 10000;

        /// <summary>
        /// The data type system for an extension object data type is not available.
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForExtensionObjectType = Base + 1;

        /// <summary>
        /// The node of the encoding type is not available.
        /// </summary>
        public const int ComplexDataNoEncodingNodeForEncodingName = Base + 2;

        /// <summary>
        /// The data type system for an extension object data type is not available.
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForExtensionObjectType2 = Base + 3;

        /// <summary>
        /// The extension object data type has no data type encoding ID.
        /// </summary>
        public const int ComplexDataExtensionObjectHasNoDataTypeEncodingId = Base + 4;

        /// <summary>
        /// When working with objects, data type ID can only be determined or loaded for the Value attribute of Variables and VariableTypes.
        /// </summary>
        public const int ComplexDataDataTypeIdCanOnlyBeResolvedForValueAttribute = Base + 5;

        /// <summary>
        /// The data type system for an encoding name is not available.
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForEncodingName = Base + 6;

        /// <summary>
        /// The UA Generic Data is not valid.
        /// </summary>
        public const int ComplexDataGenericDataInvalid = Base + 7;

        /// <summary>
        /// The required Generic Data is missing.
        /// </summary>
        public const int ComplexDataGenericDataMissing = Base + 8;

        /// <summary>
        /// The data type encoding ID of the extension object is null.
        /// </summary>
        public const int ComplexDataExtensionObjectDataTypeEncodingIdNull = Base + 9;
    }
}
