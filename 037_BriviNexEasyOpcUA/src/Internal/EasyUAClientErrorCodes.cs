using BriviNex.BaseLib;
using BriviNex.BaseLib.NetSdkInterop;
using BriviNex.EasyOpc.UA;

using BriviNex.EasyOpc.UA.Implementations.ComInterop;


// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Specific error codes for the easy UA client.
    /// </summary>
    internal static class EasyUAClientErrorCodes
    {
        /// <summary>
        /// The base non-zero error code for all easy UA client errors.
        /// </summary>
        private const int Base = -1000;

        /// <summary>
        /// Unrecognized extension object type (no data type system has been registered for it).
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForExtensionObjectType = Base - 1;

        /// <summary>
        /// No encoding node found for the given encoding name (e.g. DefaultBinary) and data type system in the address space.
        /// </summary>
        public const int ComplexDataNoEncodingNodeForEncodingName = Base - 2;

        /// <summary>
        /// Unrecognized extension object type (no data type system has been registered for it).
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForExtensionObjectType2 = Base - 3;

        /// <summary>
        /// Extension object has no data type encoding.
        /// </summary>
        public const int ComplexDataExtensionObjectHasNoDataTypeEncodingId = Base - 4;

        /// <summary>
        /// Data type id may only be supplied with Value attribute.
        /// </summary>
        public const int ComplexDataDataTypeIdCanOnlyBeResolvedForValueAttribute = Base - 5;

        /// <summary>
        /// No data type system has been registered for given encoding name.
        /// </summary>
        public const int ComplexDataNoDataTypeSystemForEncodingName = Base - 6;

        /// <summary>
        /// Generic data is not valid.
        /// </summary>
        public const int ComplexDataGenericDataInvalid = Base - 7;

        /// <summary>
        /// Generic data is not supplied.
        /// </summary>
        public const int ComplexDataGenericDataMissing = Base - 8;
    }
}
