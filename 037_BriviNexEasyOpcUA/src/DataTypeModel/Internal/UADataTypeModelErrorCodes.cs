using System;

using BriviNex.BaseLib.OperationModel.Generic;

using BriviNex.EasyOpc.UA;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    /// <summary>
    /// Specific error codes for the data type system, dictionary resolvers, the OPC UA/Binary
    /// encoding, and the decoder/encoder.
    /// </summary>
    internal static class UADataTypeModelErrorCodes
    {
        /// <summary>
        /// The base non-zero error code for data-type system and decoding / encoding errors.
        /// </summary>
        private const int Base = -2000;

        /******************************************/
        /* Data type system-specific error codes. */
        /******************************************/

        /// <summary>
        /// A data type dictionary reference is circular.
        /// </summary>
        public const int DataTypeSystemDictionaryReferenceCircular = Base - 1;

        /// <summary>
        /// A data type description is null.
        /// </summary>
        public const int DataTypeSystemDataTypeDescriptionNull = Base - 2;

        /// <summary>
        /// The name of a data type description is not a string.
        /// </summary>
        public const int DataTypeSystemDataTypeDescriptionNotAString = Base - 3;

        /// <summary>
        /// A data type description reference is circular.
        /// </summary>
        public const int DataTypeSystemTypeDefinitionCircular = Base - 4;

        /// <summary>
        /// A data type description cannot be found by name in the data type system.
        /// </summary>
        public const int DataTypeSystemDataTypeDescriptionNotFound = Base - 5;

        /// <summary>
        /// The body of an <see cref="ExtensionObject"/> is of incorrect type.
        /// </summary>
        public const int DataTypeSystemExtensionObjectBodyOfIncorrectType = Base - 6;

        /// <summary>
        /// No data-type dictionary resolver has been set for the data type system.
        /// </summary>
        public const int DataTypeSystemNoDataTypeDictionaryResolver = Base - 7;


        /*****************************************************/
        /* OPC UA/Binary encoding data type system-specific. */
        /* Type dictionaries and structured ordinal data.    */
        /*****************************************************/

        /// <summary>
        /// The array of bytes in the body of the <see cref="ExtensionObject"/> structure is null.
        /// </summary>
        public const int OpcBinarySystemExtensionObjectBodyNotAnArrayOfBytes = Base - 11;

        /// <summary>
        /// The dictionary's Namespace cannot be mapped to an internal namespace
        /// location.
        /// </summary>
        public const int OpcBinarySystemUnknownNamespaceLocation = Base - 12;

        /// <summary>
        /// The dictionary's Namespace differs from the import directive's target/Namespace.
        /// </summary>
        public const int OpcBinarySystemDictionaryNamespaceDiffersFromTarget = Base - 13;

        /// <summary>
        /// No satisfying import directive for the dictionary's Namespace.
        /// </summary>
        public const int OpcBinarySystemNoSatisfyingImportDirective = Base - 14;

        /// <summary>
        /// Type not found in the list of imports (dictionaries).
        /// </summary>
        public const int OpcBinarySystemTypeNotNotFoundInImports = Base - 15;

        /// <summary>
        /// Type name refers to multiple types in the list of imports (dictionaries).
        /// </summary>
        public const int OpcBinarySystemTypeNameAmbiguousMatch = Base - 16;

        /// <summary>
        /// Two or more type description in the same dictionary have the same name.
        /// </summary>
        public const int OpcBinarySystemDataTypeDescriptionDuplicate = Base - 17;

        /// <summary>
        /// An OpaqueType LengthInBits is invalid.
        /// </summary>
        public const int OpcBinarySystemOpaqueTypeLengthInBitsInvalid = Base - 18;

        /// <summary>
        /// An EnumeratedType has duplicate member name.
        /// </summary>
        public const int OpcBinarySystemEnumeratedTypeDuplicateMemberName = Base - 19;

        /// <summary>
        /// A field does not have a data type name. (Usually indicates an immature data type system
        /// a.k.a. "work-in-progress".)
        /// </summary>
        public const int OpcBinarySystemFieldTypeNameMissing = Base - 20;

        /// <summary>
        /// A type description element is of an invalid type.
        /// </summary>
        public const int OpcBinarySystemInvalidTypeDescriptionElementType = Base - 21;

        /// <summary>
        /// Two or more fields in the same structured type have the same name.
        /// </summary>
        public const int OpcBinarySystemStructuredTypeDuplicateFieldName = Base - 22;

        /// <summary>
        /// A circular data-type reference was detected.
        /// </summary>
        public const int OpcBinarySystemTypeNameReferenceCircular = Base - 23;


        /**************************************/
        /* Decoder/encoder-specific.          */
        /* (General, apply to all encodings.) */
        /**************************************/

        /// <summary>
        /// End of the input stream (stream or buffer) has not been reached.
        /// </summary>
        public const int OpcBinarySystemExtraDataPastEndOfStream = Base - 24;

        /// <summary>
        /// Two or more type descriptions in the same dictionary have the same name.
        /// </summary>
        public const int XmlSchemaSystemDataTypeDescriptionDuplicate = Base - 31;

        /// <summary>
        /// A circular data-type reference was detected.
        /// </summary>
        public const int XmlSchemaSystemTypeNameReferenceCircular = Base - 32;

        /// <summary>
        /// The XML schema type has an element of the same name defined more than once.
        /// </summary>
        public const int XmlSchemaSystemTypeElementDuplicate = Base - 33;


        /*****************************************************/
        /* Dictionary resolvers, specific.                   */
        /* (General, apply to all dictionary resolvers.)     */
        /*****************************************************/

        /// <summary>
        /// There was a problem while copying the stream containing the dictionary to a local
        /// memory stream.
        /// </summary>
        public const int DictionaryResolverDictionaryStreamCopyError = Base - 41;

        /// <summary>
        /// The dictionary resolver is in the detached mode and cannot resolve the dictionary.
        /// </summary>
        public const int DictionaryResolverIsInDetachedMode = Base - 42;

        /// <summary>
        /// Loading of manifest resource that contains a dictionary failed for an unknown reason.
        /// </summary>
        public const int DictionaryResolverManagedResourceLoadError = Base - 43;

        /// <summary>
        /// Loading of manifest resource that contains a dictionary failed because a resource with
        /// the specified name was not found.
        /// </summary>
        public const int DictionaryResolverManagedResourceNotFound = Base - 44;

        /// <summary>
        /// The dictionary resolver cannot open the specified file.
        /// </summary>
        public const int DictionaryResolverFileOpenError = Base - 45;

        /// <summary>
        /// The scheme of the resource location URL is not recognized by the resolver.
        /// </summary>
        public const int DictionaryResolverUnrecognizedResourceScheme = Base - 46;


        /*************************************/
        /* OPC UA/Binary dictionary resolver */
        /*************************************/

        /// <summary>
        /// OPC UA/Binary dictionary resolver: The dictionary is null, cannot process.
        /// </summary>
        public const int OpcBinaryResolverDictionaryIsNull = Base - 51;

        /// <summary>
        /// OPC UA/Binary dictionary resolver: XML deserialization of the dictionary failed.
        /// </summary>
        public const int OpcBinaryResolverDictionaryXmlDeserializationError = Base - 52;


        /*************************************/
        /* OPC UA/XmlSchema dictionary resolver */
        /*************************************/

        /// <summary>
        /// XML schema dictionary resolver: The dictionary is null, cannot process.
        /// </summary>
        public const int XmlSchemaResolverDictionaryIsNull = Base - 61;

        /// <summary>
        /// XML schema dictionary resolver: Parsing of the XML schema dictionary failed.
        /// </summary>
        public const int XmlSchemaResolverDictionarySchemaParsingError = Base - 62;

        /// <summary>
        /// XML schema dictionary resolver: Security issue in parsing of the XML schema dictionary.
        /// </summary>
        public const int XmlSchemaResolverDictionarySchemaSecurityError = Base - 63;


        /*********************************/
        /* OPC UA/Binary encoding errors */
        /*********************************/

        /// <summary>
        /// Too many length arguments were specified for an array.
        /// </summary>
        public const int OpcBinaryEncodingBothLengthAndLengthFieldGiven = Base - 71;

        /// <summary>
        /// A length field is not in a structured type.
        /// </summary>
        public const int OpcBinaryEncodingLengthFieldNotInStructuredType = Base - 72;

        /// <summary>
        /// A length-defining field does not precede currently processed field element
        /// where it is used.
        /// </summary>
        public const int OpcBinaryEncodingLengthFieldDoesNotPrecedeCurrentField = Base - 73;

        /// <summary>
        /// The type name of the field or return type is missing (null or empty string).
        /// </summary>
        public const int OpcBinaryEncodingFieldTypeNameMissing = Base - 74;

        /// <summary>
        /// The primitive value's type of the field referenced by a length or switch
        /// is not recognized when evaluating a length or switch value.
        /// </summary>
        public const int OpcBinaryEncodingLengthOrSwitchFieldValueTypeNotRecognized = Base - 75;

        /// <summary>
        /// A primitive value of the field referenced by a length or switch cannot be converted
        /// to an integer when used to evaluate the length or switch value.
        /// </summary>
        public const int OpcBinaryEncodingCannotConvertPrimitiveLengthOrSwitchValueToInteger = Base - 76;

        /// <summary>
        /// A byte array value of the field referenced by a length or switch cannot be converted
        /// to an integer when used to evaluate the length or switch value.
        /// </summary>
        public const int OpcBinaryEncodingCannotConvertBase2LengthOrSwitchValueToInteger = Base - 77;

        /// <summary>
        /// LengthInBits is not specified on an OpaqueType.
        /// </summary>
        public const int OpcBinaryEncodingOpaqueTypeLengthInBitsNotSpecified = Base - 78;

        /// <summary>
        /// An OpaqueType LengthInBits is invalid.
        /// </summary>
        public const int OpcBinaryEncodingOpaqueTypeLengthInBitsInvalid = Base - 79;

        /// <summary>
        /// Switch field is not present in decoded value.
        /// </summary>
        public const int OpcBinaryEncodingSwitchFieldNotPresentInEncodedValue = Base - 80;

        /// <summary>
        /// A switch field is not in a structured type.
        /// </summary>
        public const int OpcBinaryEncodingSwitchFieldNotInStructuredType = Base - 81;

        /// <summary>
        /// A switch-defining field does not precede currently processed field element
        /// where it is used.
        /// </summary>
        public const int OpcBinaryEncodingSwitchFieldDoesNotPrecedeCurrentField = Base - 82;

        /// <summary>
        /// Cannot decode UTF-8 data.
        /// </summary>
        public const int OpcBinaryEncodingCannotDecodeUtf8 = Base - 83;

        /// <summary>
        /// Cannot encode UTF-8 data.
        /// </summary>
        public const int OpcBinaryEncodingCannotEncodeUtf8 = Base - 84;


        /*******************************/
        /* OPC UA/Binary decoder specific */
        /*******************************/

        /// <summary>
        /// The supplied LengthInBits is too big for an enumerated type.
        /// </summary>
        public const int OpcBinaryDecoderEnumeratedTypeLengthInBitsTooBig = Base - 91;

        /// <summary>
        /// The supplied LengthInBits is not a whole number of bytes.
        /// </summary>
        public const int OpcBinaryDecoderOpaqueTypeLengthInBitsNotMultipleOf8 = Base - 92;

        /// <summary>
        /// Error while reading from bit-oriented stream.
        /// </summary>
        public const int OpcBinaryDecoderBitStreamError = Base - 93;

        /// <summary>
        /// Premature end stream reached.
        /// </summary>
        public const int OpcBinaryDecoderPrematureEndOfEncodedStream = Base - 94;


        /***************************************/
        /* OPC UA/Binary encoder specific      */
        /***************************************/

        /// <summary>
        /// LengthInBits is required, but not supplied during encoding.
        /// </summary>
        public const int OpcBinaryEncoderOpaqueTypeLengthInBitsNotSpecified = Base - 101;

        /// <summary>
        /// EnumeratedData valueTypeDescriptor but not EnumeratedType.
        /// </summary>
        public const int OpcBinaryEncoderEnumerationDataUnexpectedTypeDescriptor = Base - 102;

        /// <summary>
        /// StructuredData: A field expected during encoding based on the required
        /// structured type is not present.
        /// </summary>
        public const int OpcBinaryEncoderStructuredDataFieldNotPresent = Base - 103;

        /// <summary>
        /// Error while writing to bit-oriented stream.
        /// </summary>
        public const int OpcBinaryEncoderBitStreamError = Base - 104;

        /// <summary>
        /// A field to be encoded has a field type name whose LengthInBits attribute is
        /// not a multiple of Byte.
        /// </summary>
        public const int OpcBinaryEncoderFieldTypeLengthInBitsNotMultipleOf8 = Base - 105;

        /// <summary>
        /// LengthInBytes was obtained from a value that is not recognized primitive in encoding.
        /// </summary>
        public const int OpcBinaryEncoderLengthInBytesNotPrimitiveData = Base - 106;

        /// <summary>
        /// LengthInBytes was obtained from a value of primitive type that could not be
        /// converted to an integral type.
        /// </summary>
        public const int OpcBinaryEncoderCannotConvertLengthInBytesToValueType = Base - 107;

        /// <summary>
        /// OpaqueData valueTypeDescriptor but not OpaqueType.
        /// </summary>
        public const int OpcBinaryEncoderOpaqueDataUnexpectedTypeDescriptor = Base - 108;

        /// <summary>
        /// OpaqueData: lengthInBits not specified for encoding.
        /// </summary>
        public const int OpcBinaryEncoderOpaqueDataLengthInBitsNotSpecified = Base - 109;

        /// <summary>
        /// OpaqueData: lengthInBits not multiple of 8 for encoding (for implementation
        /// with 8-bit items).
        /// </summary>
        public const int OpcBinaryEncoderOpaqueDataLengthInBitsInvalid = Base - 110;

        /// <summary>
        /// OpaqueData: actual length of raw data not equal to specified LengthInBits
        /// for encoding.
        /// </summary>
        public const int OpcBinaryEncoderOpaqueDataActualLengthInBitsMismatch = Base - 111;

        /// <summary>
        /// SequenceData is only valid as a field, not as a valueTypeDescriptor.
        /// </summary>
        public const int OpcBinaryEncoderSequenceDataOnlyAllowedInFields = Base - 112;

        /// <summary>
        /// SequenceData: the specified length does not equal to the actual length in bytes
        /// of the raw data.
        /// </summary>
        public const int OpcBinaryEncoderSequenceDataActualLengthMismatch = Base - 113;

        /// <summary>
        /// SequenceData: element equals the terminating value, following elements would
        /// not be decoded correctly.
        /// </summary>
        public const int OpcBinaryEncoderSequenceDataElementMatchesTerminator = Base - 114;

        /// <summary>
        /// SequenceData: the referenced field is not of SequenceData type.
        /// </summary>
        public const int OpcBinaryEncoderSequenceFieldNotSequenceData = Base - 115;

        /// <summary>
        /// SequenceData: the default length field, if not specified explicitly in
        /// SequenceData, is not present to be used without explicit reference.
        /// </summary>
        public const int OpcBinaryEncoderSequenceNonDefaultLengthFieldNotPresent = Base - 116;

        /// <summary>
        /// A structured data is associated with a primitive or enumeration data type description.
        /// </summary>
        public const int OpcBinaryEncoderStructuredDataUnexpectedTypeDescriptor = Base - 117;

        /// <summary>
        /// A primitive data's namespace is not recognized.
        /// </summary>
        public const int OpcBinaryEncoderPrimitiveDataNamespaceNotRecognized = Base - 118;

        /// <summary>
        /// A primitive data's intrinsic data type name is not recognized.
        /// </summary>
        public const int OpcBinaryEncoderPrimitiveIntrinsicDataTypeNameNotRecognized = Base - 119;

        /// <summary>
        /// Type's length in bits is not multiple of 8 because of encoding issues.
        /// </summary>
        public const int OpcBinaryEncoderOpaqueTypeLengthInBitsNotMultipleOf8 = Base - 120;

        /// <summary>
        /// Encoding sequence with fixed length in bytes takes too long.
        /// </summary>
        public const int OpcBinaryEncoderSequenceWithFixedLengthInBytesTooLong = Base - 121;


        /********************************************/
        /* Standard dictionary primitive data type. */
        /********************************************/

        /// <summary>
        /// Primitive type cannot be handled by the standard dictionary.
        /// </summary>
        public const int StandardDictionaryPrimitiveDataTypeMismatch = Base - 131;

        /// <summary>
        /// Character is wide (16-bit).
        /// </summary>
        public const int StandardDictionaryPrimitiveDataCharIsWide = Base - 132;

        /// <summary>
        /// Value of DateTime is out of range.
        /// </summary>
        public const int StandardDictionaryPrimitiveDataDateTimeOutOfRange = Base - 133;

        /// <summary>
        /// Value of Raw File Time is out of range.
        /// </summary>
        public const int StandardDictionaryRawDataFileTimeOutOfRange = Base - 134;


        /***********************************************/
        /* Builtin dictionary primitive and raw data.  */
        /***********************************************/

        /// <summary>
        /// Primitive type cannot be handled by the builtin dictionary.
        /// </summary>
        public const int BuiltInDictionaryPrimitiveDataTypeMismatch = Base - 141;

        /// <summary>
        /// Raw data is null or cannot be processed by the builtin dictionary, other than
        /// applicable for a structure type.
        /// </summary>
        public const int BuiltInDictionaryRawDataCannotCreateXmlElement = Base - 142;
    }
}
