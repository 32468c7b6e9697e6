/*
 * Defines a fixed table of integer error codes for the data type model, one per failure condition,
 * with each computed as Base plus a literal offset. The codes are grouped by subsystem, such as
 * the data type system, the OPC binary and XML schema systems, resolvers, encoders and decoders,
 * standard dictionaries, definition coders and the server definition provider. The blocks have
 * gaps of unassigned numbers between them. All values in the class are distinct. The class holds
 * only constants, so it has no state and no required call order. Because each member is a C#
 * const, every use compiles to the literal number, such as 12022, rather than a field read.
 */
namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// Every code is Base plus an offset, and each subsystem owns a block of ten, such as 12021–12030
/// for the OPC binary system, 12081–12095 for OPC binary encoding and 12231 onward for the server
/// definition provider; offsets inside a block are not always contiguous.
/// </summary>
internal static class UADataTypeModelErrorCodes
{
    /// <summary>
    /// Changing Base shifts every published code at once, so any client that compares numeric codes
    /// would stop matching; the trailing comments record the resulting values.
    /// </summary>
    private const int Base = 12000;
    /// <summary>
    /// Offsets 11 to 21 are unused, so the data type system block ends at 12010 and the OPC binary
    /// system block starts at 12022.
    /// </summary>
    public const int DataTypeSystemDictionaryReferenceCircular = Base + 1; // 12001
    /// <summary>
    /// The data type system block runs without gaps from offset 1 to offset 10, so each code here
    /// is simply 12000 plus its position in the list.
    /// </summary>
    public const int DataTypeSystemDataTypeDescriptionNull = Base + 2; // 12002
    public const int DataTypeSystemDataTypeDescriptionNotAString = Base + 3; // 12003
    public const int DataTypeSystemTypeDefinitionCircular = Base + 4; // 12004
    public const int DataTypeSystemDataTypeDescriptionNotFound = Base + 5; // 12005
    public const int DataTypeSystemExtensionObjectBodyOfIncorrectType = Base + 6; // 12006
    public const int DataTypeSystemNoDataTypeDictionaryResolver = Base + 7; // 12007
    public const int DataTypeSystemDataTypeClassUnexpected = Base + 8; // 12008
    public const int DataTypeSystemEnumTypeInfoBuiltInTypeInvalid = Base + 9; // 12009
    /// <summary>
    /// Offset 10 gives 12010, the last code of this block, and offsets 11 through 21 have no
    /// constant anywhere in the class.
    /// </summary>
    public const int DataTypeSystemStructureFieldDataTypeFailure = Base + 10; // 12010
    /// <summary>
    /// This opens the OPC binary system block at 12022; 12038 to 12040 stay unassigned before the
    /// XML schema block.
    /// </summary>
    public const int OpcBinarySystemUnknownNamespaceLocation = Base + 22; // 12022
    /// <summary>
    /// The OPC binary system codes run without gaps from offset 22 to offset 37, which makes 16
    /// codes that use up the whole range 12022–12037.
    /// </summary>
    public const int OpcBinarySystemDictionaryNamespaceDiffersFromTarget = Base + 23; // 12023
    public const int OpcBinarySystemNoSatisfyingImportDirective = Base + 24; // 12024
    public const int OpcBinarySystemTypeNotNotFoundInImports = Base + 25; // 12025
    public const int OpcBinarySystemTypeNameAmbiguousMatch = Base + 26; // 12026
    /// <summary>
    /// This code, 12027, and the XML schema duplicate code, 12041, have matching names but
    /// different numbers, so a caller can tell which type system found the duplicate.
    /// </summary>
    public const int OpcBinarySystemDataTypeDescriptionDuplicate = Base + 27; // 12027
    /// <summary>
    /// The opaque type bit length also has its own codes in the encoding layer (12089), the
    /// dictionary decoder (12102) and the dictionary encoder (12130). Each stage that checks it
    /// therefore reports a different number.
    /// </summary>
    public const int OpcBinarySystemOpaqueTypeLengthInBitsInvalid = Base + 28; // 12028
    public const int OpcBinarySystemEnumeratedTypeDuplicateMemberName = Base + 29; // 12029
    /// <summary>
    /// The encoding block uses the same name ending at 12084. A missing field type name reported
    /// here is 12030 instead, so the two do not clash.
    /// </summary>
    public const int OpcBinarySystemFieldTypeNameMissing = Base + 30; // 12030
    public const int OpcBinarySystemInvalidTypeDescriptionElementType = Base + 31; // 12031
    public const int OpcBinarySystemStructuredTypeDuplicateFieldName = Base + 32; // 12032
    /// <summary>
    /// Circular type name references have separate codes in each schema system: 12033 here and
    /// 12042 in the XML schema block.
    /// </summary>
    public const int OpcBinarySystemTypeNameReferenceCircular = Base + 33; // 12033
    public const int OpcBinarySystemExtraDataPastEndOfStream = Base + 34; // 12034
    public const int OpcBinarySystemObjectBodyClassUnrecognized = Base + 35; // 12035
    public const int OpcBinarySystemDictionaryDecoderFailure = Base + 36; // 12036
    public const int OpcBinarySystemDictionaryEncoderFailure = Base + 37; // 12037
    /// <summary>
    /// The XML schema system block holds only offsets 41 to 43, which gives 12041–12043.
    /// </summary>
    public const int XmlSchemaSystemDataTypeDescriptionDuplicate = Base + 41; // 12041
    public const int XmlSchemaSystemTypeNameReferenceCircular = Base + 42; // 12042
    public const int XmlSchemaSystemTypeElementDuplicate = Base + 43; // 12043
    /// <summary>
    /// Dictionary resolver codes run 12051–12054, followed by a separate block for each resolver
    /// kind: OPC binary at 12061 and XML schema at 12071.
    /// </summary>
    public const int DictionaryResolverDictionaryStreamCopyError = Base + 51; // 12051
    /// <summary>
    /// The dictionary resolver block runs without gaps from 12051 to 12054. Offsets 55 to 60 are
    /// unused before the OPC binary resolver block.
    /// </summary>
    public const int DictionaryResolverIsInDetachedMode = Base + 52; // 12052
    public const int DictionaryResolverResourceLoadError = Base + 53; // 12053
    public const int DictionaryResolverUnrecognizedResourceScheme = Base + 54; // 12054
    /// <summary>
    /// Each resolver kind starts its block with a null-dictionary code at the block's first offset:
    /// 61 gives 12061 here, and 71 gives 12071 for the XML schema resolver.
    /// </summary>
    public const int OpcBinaryResolverDictionaryIsNull = Base + 61; // 12061
    public const int OpcBinaryResolverDictionaryXmlDeserializationError = Base + 62; // 12062
    /// <summary>
    /// The XML schema resolver has three codes, 12071–12073, one more than the OPC binary
    /// resolver's two at 12061–12062.
    /// </summary>
    public const int XmlSchemaResolverDictionaryIsNull = Base + 71; // 12071
    public const int XmlSchemaResolverDictionarySchemaParsingError = Base + 72; // 12072
    public const int XmlSchemaResolverDictionarySchemaSecurityError = Base + 73; // 12073
    /// <summary>
    /// OPC binary encoding codes run from 12081 to 12095, and 12088 is not assigned.
    /// </summary>
    public const int OpcBinaryEncodingBothLengthAndLengthFieldGiven = Base + 81; // 12081
    /// <summary>
    /// Here 82 is followed by 83, the matching check on the order of the length field. The switch
    /// field block repeats this pattern at 91 and 92.
    /// </summary>
    public const int OpcBinaryEncodingLengthFieldNotInStructuredType = Base + 82; // 12082
    public const int OpcBinaryEncodingLengthFieldDoesNotPrecedeCurrentField = Base + 83; // 12083
    public const int OpcBinaryEncodingFieldTypeNameMissing = Base + 84; // 12084
    public const int OpcBinaryEncodingLengthOrSwitchFieldValueTypeNotRecognized = Base + 85; // 12085
    /// <summary>
    /// Offsets 86 and 87 give 12086 and 12087, separate codes for converting a length or switch
    /// value to an integer from a primitive value and from a base-2 value.
    /// </summary>
    public const int OpcBinaryEncodingCannotConvertPrimitiveLengthOrSwitchValueToInteger = Base + 86; // 12086
    public const int OpcBinaryEncodingCannotConvertBase2LengthOrSwitchValueToInteger = Base + 87; // 12087
    public const int OpcBinaryEncodingOpaqueTypeLengthInBitsInvalid = Base + 89; // 12089
    public const int OpcBinaryEncodingSwitchFieldNotPresentInEncodedValue = Base + 90; // 12090
    public const int OpcBinaryEncodingSwitchFieldNotInStructuredType = Base + 91; // 12091
    public const int OpcBinaryEncodingSwitchFieldDoesNotPrecedeCurrentField = Base + 92; // 12092
    /// <summary>
    /// The UTF-8 codes come as a pair: 93 for decoding and 94 for encoding, giving 12093 and 12094.
    /// </summary>
    public const int OpcBinaryEncodingCannotDecodeUtf8 = Base + 93; // 12093
    public const int OpcBinaryEncodingCannotEncodeUtf8 = Base + 94; // 12094
    /// <summary>
    /// Offset 95 gives 12095, the last encoding code. The next constant, at offset 101, opens the
    /// dictionary decoder block.
    /// </summary>
    public const int OpcBinaryEncodingPrimitiveDataFieldValueNull = Base + 95; // 12095
    /// <summary>
    /// The dictionary decoder uses 12101–12104, and the dictionary encoder starts at 12111.
    /// </summary>
    public const int OpcBinaryDictionaryDecoderEnumeratedTypeLengthInBitsTooBig = Base + 101; // 12101
    public const int OpcBinaryDictionaryDecoderOpaqueTypeLengthInBitsNotMultipleOf8 = Base + 102; // 12102
    /// <summary>
    /// The decoder and encoder each have their own bit stream code, 12103 here and 12114 in the
    /// encoder block.
    /// </summary>
    public const int OpcBinaryDictionaryDecoderBitStreamError = Base + 103; // 12103
    public const int OpcBinaryDictionaryDecoderPrematureEndOfEncodedStream = Base + 104; // 12104
    /// <summary>
    /// The dictionary encoder block runs without gaps from offset 111 to offset 131, which makes 21
    /// codes from 12111 to 12131, the largest block in the class.
    /// </summary>
    public const int OpcBinaryDictionaryEncoderOpaqueTypeLengthInBitsNotSpecified = Base + 111; // 12111
    public const int OpcBinaryDictionaryEncoderEnumerationDataUnexpectedTypeDescriptor = Base + 112; // 12112
    public const int OpcBinaryDictionaryEncoderStructuredDataFieldNotPresent = Base + 113; // 12113
    public const int OpcBinaryDictionaryEncoderBitStreamError = Base + 114; // 12114
    public const int OpcBinaryDictionaryEncoderFieldTypeLengthInBitsNotMultipleOf8 = Base + 115; // 12115
    public const int OpcBinaryDictionaryEncoderLengthInBytesNotPrimitiveData = Base + 116; // 12116
    public const int OpcBinaryDictionaryEncoderCannotConvertLengthInBytesToValueType = Base + 117; // 12117
    public const int OpcBinaryDictionaryEncoderOpaqueDataUnexpectedTypeDescriptor = Base + 118; // 12118
    public const int OpcBinaryDictionaryEncoderOpaqueDataLengthInBitsNotSpecified = Base + 119; // 12119
    public const int OpcBinaryDictionaryEncoderOpaqueDataLengthInBitsInvalid = Base + 120; // 12120
    public const int OpcBinaryDictionaryEncoderOpaqueDataActualLengthInBitsMismatch = Base + 121; // 12121
    /// <summary>
    /// Sequence encoding checks take the consecutive offsets 122 to 126, giving 12122 through
    /// 12126.
    /// </summary>
    public const int OpcBinaryDictionaryEncoderSequenceDataOnlyAllowedInFields = Base + 122; // 12122
    public const int OpcBinaryDictionaryEncoderSequenceDataActualLengthMismatch = Base + 123; // 12123
    public const int OpcBinaryDictionaryEncoderSequenceDataElementMatchesTerminator = Base + 124; // 12124
    public const int OpcBinaryDictionaryEncoderSequenceFieldNotSequenceData = Base + 125; // 12125
    public const int OpcBinaryDictionaryEncoderSequenceNonDefaultLengthFieldNotPresent = Base + 126; // 12126
    public const int OpcBinaryDictionaryEncoderStructuredDataUnexpectedTypeDescriptor = Base + 127; // 12127
    public const int OpcBinaryDictionaryEncoderPrimitiveDataNamespaceNotRecognized = Base + 128; // 12128
    public const int OpcBinaryDictionaryEncoderPrimitiveIntrinsicDataTypeNameNotRecognized = Base + 129; // 12129
    public const int OpcBinaryDictionaryEncoderOpaqueTypeLengthInBitsNotMultipleOf8 = Base + 130; // 12130
    /// <summary>
    /// Offset 131 gives 12131. Offsets 132 to 140 are unused before the standard dictionary block.
    /// </summary>
    public const int OpcBinaryDictionaryEncoderSequenceWithFixedLengthInBytesTooLong = Base + 131; // 12131
    /// <summary>
    /// Standard dictionary codes cover primitive and raw data checks in 12141–12146.
    /// </summary>
    public const int StandardDictionaryPrimitiveDataTypeMismatch = Base + 141; // 12141
    /// <summary>
    /// Standard dictionary codes stay below 12150, and the definition decoder block starts at
    /// 12161.
    /// </summary>
    public const int StandardDictionaryPrimitiveDataCharIsWide = Base + 142; // 12142
    public const int StandardDictionaryPrimitiveDataDateTimeOutOfRange = Base + 143; // 12143
    public const int StandardDictionaryRawDataFileTimeOutOfRange = Base + 144; // 12144
    /// <summary>
    /// The primitive null value codes differ by layer: 12145 for the standard dictionary and 12095
    /// for OPC binary encoding.
    /// </summary>
    public const int StandardDictionaryPrimitiveDataValueNull = Base + 145; // 12145
    public const int StandardDictionaryRawElementDataValueNull = Base + 146; // 12146
    /// <summary>
    /// Definition decoder codes run 12161–12176, and 12168 is not assigned.
    /// </summary>
    public const int DefinitionDecoderOptionSetBitNumberNegative = Base + 161; // 12161
    /// <summary>
    /// The bit number checks for an option set come in order here: negative at 12161, then out of
    /// range at 12162. On the encoder side, the negative check is 12190.
    /// </summary>
    public const int DefinitionDecoderOptionSetBitNumberOutOfRange = Base + 162; // 12162
    public const int DefinitionDecoderMaximumNestingLevelExceeded = Base + 163; // 12163
    public const int DefinitionDecoderCannotGetDataTypeForEnumType = Base + 164; // 12164
    public const int DefinitionDecoderOptionSetValueNull = Base + 165; // 12165
    public const int DefinitionDecoderOptionSetValidBitsNull = Base + 166; // 12166
    /// <summary>
    /// The option set checks take 165, 166 and 167 in a row: a null value, null valid bits, and
    /// array sizes that do not match.
    /// </summary>
    public const int DefinitionDecoderOptionSetArraySizesUnequal = Base + 167; // 12167
    public const int DefinitionDecoderEnumerationBuiltInTypeInvalid = Base + 169; // 12169
    public const int DefinitionDecoderCannotGetDataTypeForSimpleType = Base + 170; // 12170
    /// <summary>
    /// The encoder block has the same name at offset 196, giving 12196 instead of 12171. The same
    /// holds for the optional structure field pair, 12173 and 12197.
    /// </summary>
    public const int DefinitionDecoderBuiltInTypeNotAllowedInFixedLayout = Base + 171; // 12171
    public const int DefinitionDecoderCannotGetDataTypeForStructureType = Base + 172; // 12172
    public const int DefinitionDecoderOptionalStructureFieldInStructure = Base + 173; // 12173
    public const int DefinitionDecoderCannotGetDataTypeForStructureField = Base + 174; // 12174
    public const int DefinitionDecoderExtensionObjectNotGenericObject = Base + 175; // 12175
    /// <summary>
    /// Offset 176 gives 12176, the last decoder code, and offsets 177 to 180 are unused.
    /// </summary>
    public const int DefinitionDecoderExtensionObjectNotStructuredData = Base + 176; // 12176
    /// <summary>
    /// Definition encoder codes start at 12181; 12191 is not assigned.
    /// </summary>
    public const int DefinitionEncoderMaximumNestingLevelExceeded = Base + 181; // 12181
    /// <summary>
    /// The encoder adds null checks at 12182 for a scalar field and 12184 for an array element, and
    /// a sequence type check at 12183.
    /// </summary>
    public const int DefinitionEncoderStructureFieldScalarNull = Base + 182; // 12182
    public const int DefinitionEncoderStructureFieldArrayDataNotSequence = Base + 183; // 12183
    public const int DefinitionEncoderArrayElementValueNull = Base + 184; // 12184
    public const int DefinitionEncoderEnumerationDataUnexpectedDataTypeInfo = Base + 185; // 12185
    public const int DefinitionEncoderEnumerationDataValueOutOfRange = Base + 186; // 12186
    /// <summary>
    /// This takes the slot 12189, so it stays distinct from the preceding constant, 12186, and a
    /// caller comparing against either name matches only its own condition.
    /// </summary>
    public const int DefinitionEncoderEnumerationBuiltInTypeInvalid = Base + 189; // 12189
    /// <summary>
    /// This constant comes after 12189 in the source, but a const value does not depend on where it
    /// is declared. Sorted by number, this code (12187) comes directly after 12186.
    /// </summary>
    public const int DefinitionEncoderOptionSetBuiltInTypeInvalid = Base + 187; // 12187
    public const int DefinitionEncoderEnumerationBitNumberExceedsLimit = Base + 188; // 12188
    public const int DefinitionEncoderOptionSetBitNumberNegative = Base + 190; // 12190
    /// <summary>
    /// The enumeration field checks run 192, 193 and 194: the field data is null, it is not
    /// primitive, or its value is not Boolean.
    /// </summary>
    public const int DefinitionEncoderEnumerationFieldDataNull = Base + 192; // 12192
    public const int DefinitionEncoderEnumerationFieldDataNotPrimitive = Base + 193; // 12193
    public const int DefinitionEncoderEnumerationFieldValueNotBoolean = Base + 194; // 12194
    public const int DefinitionEncoderPrimitiveDataUnexpectedDataTypeInfo = Base + 195; // 12195
    public const int DefinitionEncoderBuiltInTypeNotAllowedInFixedLayout = Base + 196; // 12196
    public const int DefinitionEncoderOptionalStructureFieldInStructure = Base + 197; // 12197
    public const int DefinitionEncoderStructureFieldNotFound = Base + 198; // 12198
    public const int DefinitionEncoderStructuredDataUnexpectedDataTypeInfo = Base + 199; // 12199
    /// <summary>
    /// Offset 200 gives 12200, the highest definition encoder code. Nothing is assigned from 12201
    /// to 12210.
    /// </summary>
    public const int DefinitionEncoderStructureTypeCannotBeUnion = Base + 200; // 12200
    /// <summary>
    /// OPC binary definition decoder codes occupy 12211–12215, and the matching encoder codes
    /// follow at 12221–12225.
    /// </summary>
    public const int OpcBinaryDefinitionDecoderTooManyOptionalStructureFields = Base + 211; // 12211
    /// <summary>
    /// The OPC binary definition decoder codes are numbered 12211 to 12215 without gaps. The
    /// matching encoder block starts ten numbers later, at 12221.
    /// </summary>
    public const int OpcBinaryDefinitionDecoderInvalidBitsInEncodingMask = Base + 212; // 12212
    public const int OpcBinaryDefinitionDecoderCannotGetDataTypeForStructureWithOptionalFieldsType = Base + 213; // 12213
    public const int OpcBinaryDefinitionDecoderCannotGetDataTypeForUnionType = Base + 214; // 12214
    public const int OpcBinaryDefinitionDecoderUnionSwitchFieldOutOfRange = Base + 215; // 12215
    public const int OpcBinaryDefinitionEncoderStructureNotOptionalFieldNotFound = Base + 221; // 12221
    /// <summary>
    /// The check for too many optional structure fields has a code on each side: 12211 for decoding
    /// and 12222 for encoding.
    /// </summary>
    public const int OpcBinaryDefinitionEncoderTooManyOptionalStructureFields = Base + 222; // 12222
    public const int OpcBinaryDefinitionEncoderUnionDataUnexpectedDataTypeInfo = Base + 223; // 12223
    public const int OpcBinaryDefinitionEncoderUnionFieldNameNotFound = Base + 224; // 12224
    /// <summary>
    /// Offset 225 gives 12225, the last union code, and offsets 226 to 230 are unused.
    /// </summary>
    public const int OpcBinaryDefinitionEncoderUnionFieldValueNull = Base + 225; // 12225
    /// <summary>
    /// Server definition provider codes start at 12231; this one pairs with the nesting-limit codes
    /// 12163 and 12181 on the decode and encode side.
    /// </summary>
    public const int ServerDefinitionProviderMaximumNestingLevelExceeded = Base + 231; // 12231
    public const int ServerDefinitionProviderDataTypeDescriptionClassUnknown = Base + 232; // 12232
    public const int ServerDefinitionProviderDataTypeNotInTheModel = Base + 233; // 12233
    /// <summary>
    /// Offset 234 gives 12234, the largest value in the class and well within the int range.
    /// </summary>
    public const int ServerDefinitionProviderStructureFieldDataTypeIdNull = Base + 234; // 12234
}
