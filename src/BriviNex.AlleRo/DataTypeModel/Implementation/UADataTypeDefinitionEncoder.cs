/*
 * Writes generic data values (enumeration, primitive, structured and union data) into an OPC UA
 * IEncoder, following the data type infos of a data type system. EncodeDataType is the recursive
 * entry point: it checks and raises the nesting level, then dispatches on the kind of generic
 * data. Structured data splits into option sets, which are packed into bit fields, and structures,
 * whose fields go one by one through EncodeStructureField; that method recurses into
 * EncodeDataType for scalars or hands each array element back to it through WriteArray. Derived
 * classes supply unions, structures with optional fields, array and built-in writing, and the
 * encoder position. Most problems come back as failed OperationResults rather than exceptions, and
 * the same encoder instance is passed down the whole recursion.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// Implements a general data type encoder.
/// </summary>
internal abstract class UADataTypeDefinitionEncoder<TEncoder> : UADataTypeDefinitionDecoderEncoderBase
where TEncoder: IEncoder
{
    #region Construction

    /// <summary>
    /// Only dataTypeSystem and encodedStream go through PassThroughNonNull on their way to the base
    /// constructor; endpointDescriptor and the conversion function are stored as given.
    /// </summary>
    protected UADataTypeDefinitionEncoder(
        [NotNull] IUADataTypeSystem dataTypeSystem,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] Func<object?, UABuiltInType, ValueResult> convertToSdkFunction, bool conversionIsLoose,
        bool fixedLayout,
        [NotNull] Stream encodedStream) :
        base(dataTypeSystem.PassThroughNonNull(nameof(dataTypeSystem)), fixedLayout,
            encodedStream.PassThroughNonNull(nameof(encodedStream)))
    {
        // Every primitive value passes through this function before it is written, so it decides
        // how generic values map onto SDK representations for each built-in type.
        this._convertToSdkFunction = convertToSdkFunction;
        // Kept only as a readable property here; nothing in the encoding paths below consults it.
        this.EncodesLoosely = conversionIsLoose;
        this.EndpointDescriptor = endpointDescriptor;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Reflects the conversionIsLoose argument passed at construction.
    /// </summary>
    public bool EncodesLoosely { get; }

    #endregion

    #region Private and Protected Methods

    /// <summary>
    /// Stored for derived encoders; the encoding logic in this class does not read it.
    /// </summary>
    [NotNull]
    protected UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// Encode GenericData into the value given by dataTypeInfo and assign it to the encoder.
    /// </summary>
    /// <param name="fieldName">Field name to use when assigning the object, if used inside a composite value.</param>
    /// <param name="dataTypeInfo"></param>
    /// <param name="genericData">Value to read.</param>
    /// <param name="allowSubtyping"></param>
    /// <param name="maximumStringLength"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected OperationResult EncodeDataType(
        [CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] GenericData genericData, bool allowSubtyping, long maximumStringLength, int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // The limit comes from the encoder's own context, so each encoder instance can set a
        // different depth for the same data.
        var maxNestingLevel = encoder.Context.MaxEncodingNestingLevels;
        // The check runs before the increment, so a call with a nesting level equal to the limit
        // still proceeds; with a limit of 3, level 3 is accepted and its children arrive with
        // level 4 and fail here.
        if (nestingLevel > maxNestingLevel)
        {
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderMaximumNestingLevelExceeded,
                    $"Data type definition encoder ({this}) has exceeded the maximum allowed nesting level ({maxNestingLevel}) when encoding data type \"{dataTypeInfo}\"."));
        }
        // Every nested call made from the branches below receives this raised value, so each level
        // of structures, arrays or unions adds one.
        nestingLevel++;

        // Sequence data is not handled here; an array reaches this method only element by element
        // from EncodeStructureField, so a sequence in a scalar position ends up in the default
        // branch.
        switch (genericData)
        {
            case EnumerationData enumerationData:
                return this.EncodeEnumerationData(fieldName, dataTypeInfo, enumerationData, nestingLevel, encoder);
            case PrimitiveData primitiveData:
                return this.EncodePrimitiveData(fieldName, dataTypeInfo, primitiveData, allowSubtyping,
                    maximumStringLength, nestingLevel, encoder);
            case StructuredData structuredData:
                return this.EncodeStructuredData(fieldName, dataTypeInfo, structuredData, allowSubtyping, nestingLevel,
                    encoder);
            case UnionData unionData:
                return this.EncodeUnionData(fieldName, dataTypeInfo, unionData, allowSubtyping, nestingLevel, encoder);
            // Unlike the other failures in this class, an unknown data kind is thrown rather than
            // returned as a failed result.
            default:
                throw new ArgumentException().SetErrorId("BriviNex.{A84C6456}");
        }
    }

    /// <summary>
    /// Encode the the field <paramref name="genericData"/> into the structure type
    /// given by <paramref name="structureTypeInfo"/> and <paramref name="structureFieldInfo"/> and assign it to <paramref name="encoder"/>.
    /// </summary>
    /// <param name="structureTypeInfo"></param>
    /// <param name="structureFieldInfo"></param>
    /// <param name="genericData"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    protected virtual OperationResult EncodeStructureField(
        [NotNull] UAStructureTypeInfo structureTypeInfo, [NotNull] UAStructureFieldInfo structureFieldInfo,
        [CanBeNull] GenericData? genericData,
        int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // Determine what we are encoding
        var valueRank = structureFieldInfo.ValueRank;
        // Subtyped values are allowed only for optional fields of a structure type that has
        // subtyped values; every other field is encoded strictly as its declared type.
        var allowSubtyping = structureTypeInfo.StructureType.HasSubtypedValues() && structureFieldInfo.IsOptional;

        #region Process by value type
        // A value rank of -1 marks a scalar field; any other rank takes the array path below.
        if (valueRank == -1)
        {
            // Value (not an array)
            if (genericData is null)
            {
                // A scalar field has to carry data; a null is rejected before anything is written
                // for this field.
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderStructureFieldScalarNull,
                        $"Field '{structureFieldInfo}' of a structure with structure type \"{structureTypeInfo}\" is a null scalar in the structured data value in data type definition encoder ({this})."));
            }
            // Encode
            return this.EncodeDataType(structureFieldInfo.Name, structureFieldInfo.DataTypeInfo, genericData,
                allowSubtyping, structureFieldInfo.MaximumStringLength, nestingLevel, encoder);
        }

        // Value (array)
        if (genericData is not null and not SequenceData)
        {
            // Null is let through here, because an array field may be null, but non-null data has
            // to be a sequence.
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderStructureFieldArrayDataNotSequence,
                    $"Field '{structureFieldInfo}' of a structure with structure type \"{structureTypeInfo}\" is not sequence data but rather '{genericData.DataTypeKind}' in the structured data value in data type definition encoder ({this})."));
        }
        // The cast is safe after the check above: the value is either null or sequence data.
        var sequenceData = (SequenceData?) genericData;
        // The lengths are computed once, before WriteArray runs, and cut down to as many entries
        // as the field declares dimensions; for reported lengths {3, 4} and one declared dimension
        // the callback returns {3}. For null data this stays null.
        var arrayDimensions = sequenceData?.GetMinimumLongLengths().Take(structureFieldInfo.ArrayDimensions.Length)
            .ToArray();

        // The declared dimensions go in as the maximums, the computed lengths are handed over
        // through a callback, and each element is written through the callback that follows, which
        // receives the encoder WriteArray supplies.
        return this.WriteArray(encoder, structureFieldInfo,
            new UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint) l)),
            () => arrayDimensions!,
            (enc, indices) =>
            {
                // The callback reports an element failure by returning an exception instead of
                // throwing it, so WriteArray can stop or record it.
                GenericData? elementGenericData;
                try
                {
                    // Looks up the element at the index vector supplied by WriteArray, one index
                    // per dimension.
                    elementGenericData = sequenceData!.GetValue(indices);
                }
                catch (ResultException exception)
                {
                    // A failed lookup turns into the element's returned error rather than escaping
                    // from the callback.
                    return exception;
                }

                // Null elements are refused even though a null array is accepted, because an
                // element has no null encoding on this path.
                if (elementGenericData is null)
                {
                    return new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderArrayElementValueNull,
                        $"Value of array element is null in field '{structureFieldInfo}' of a structure with structure type \"{structureTypeInfo}\" in data type definition encoder ({this}).");
                }
                // Elements are written without a field name, with the field's data type, string
                // limit and subtyping rule, and with the nesting level this field received; only
                // the exception of the result is passed back.
                return this.EncodeDataType(null, structureFieldInfo.DataTypeInfo,
                    elementGenericData, allowSubtyping, structureFieldInfo.MaximumStringLength, nestingLevel, enc)
                    .Exception;
            });
        #endregion
    }
    #endregion

    /// <summary>
    /// This constant is OR-ed with allowSubtyping when a primitive is written, so the polymorphic
    /// flag reaching WriteBuiltIn from EncodePrimitiveData is true in every call.
    /// </summary>
    internal bool Relaxed => true;

    /// <summary>
    /// Encode the value of <paramref name="enumerationData"/> into the enumeration type
    /// given by <paramref name="dataTypeInfo"/> and assign it to <paramref name="encoder"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="dataTypeInfo"></param>
    /// <param name="enumerationData"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodeEnumerationData(
        [CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] EnumerationData enumerationData,
        int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // Enumeration data can only be written against an enumeration type info; any other info
        // yields a failure before anything is written.
        if (dataTypeInfo is not UAEnumTypeInfo enumTypeInfo)
        {
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationDataUnexpectedDataTypeInfo,
                    $"Data type info \"{dataTypeInfo}\" is unexpectedly a '{dataTypeInfo.GetType().Name}' for enumeration data in data type definition encoder ({this})."));
        }

        #region Ensure value is in the valid range
        // The stored value is range-checked against the underlying built-in type before it is
        // narrowed.
        var value = enumerationData.Value;

        switch (enumTypeInfo.BuiltInType)
        {
            // Int32 is the only underlying type accepted for enumeration data; the cast in the
            // write below is lossless because of the range check.
            case UABuiltInType.Int32:
                // For example, 2147483648 is one above Int32.MaxValue and is rejected here, not
                // wrapped to a negative number.
                if (value < Int32.MinValue || value > Int32.MaxValue)
                {
                    return OperationResult.Failure(
                        new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationDataValueOutOfRange,
                            $"The value ({value}) of enumeration data for data type info \"{dataTypeInfo}\" is outside a valid range in data type definition encoder ({this})."));
                }
                encoder.WriteInt32(fieldName, (int) value);
                return OperationResult.Success;

            default:
                // Other underlying types of an enumeration are refused, with no encoder output.
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationBuiltInTypeInvalid,
                        $"The built-in type '{enumTypeInfo.BuiltInType}' in enumeration type \"{enumTypeInfo}\" is invalid in data type definition encoder ({this})."));
        }
        #endregion
    }

    /// <summary>
    /// Encode the the value <paramref name="structuredData"/> into the option set type
    /// given by <paramref name="enumTypeInfo"/> and assign it to <paramref name="encoder"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="enumTypeInfo"></param>
    /// <param name="structuredData"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodeOptionSet(
        [CanBeNull] string fieldName,
        [NotNull] UAEnumTypeInfo enumTypeInfo,
        [NotNull] StructuredData structuredData,
        int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // Find the max bit number used in the set
        var maxBitNumber =
            enumTypeInfo.FieldInfos
                .Select(info => info.Value)
                .Max();
        #region Ensure the bit number is not out of range
        // The limit is the bit width of the underlying integer type; the ExtensionObject form has
        // its own fixed limit because it is written as byte arrays.
        int maxBitNumberLimit;
        switch (enumTypeInfo.BuiltInType)
        {
            case UABuiltInType.Byte:
                maxBitNumberLimit = 8;
                break;
            case UABuiltInType.UInt16:
                maxBitNumberLimit = 16;
                break;
            case UABuiltInType.UInt32:
                maxBitNumberLimit = 32;
                break;
            case UABuiltInType.UInt64:
                maxBitNumberLimit = 64;
                break;
            case UABuiltInType.ExtensionObject:
                maxBitNumberLimit = 1048576;
                break;
            default:
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderOptionSetBuiltInTypeInvalid,
                        $"The built-in type '{enumTypeInfo.BuiltInType}' in option set type \"{enumTypeInfo}\" is invalid in data type definition encoder ({this})."));

        }
        // Bit numbers count from zero, so the highest usable bit is one less than the limit; for
        // UInt16 a highest bit of 15 passes and 16 fails.
        if (maxBitNumber >= maxBitNumberLimit)
        {
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationBitNumberExceedsLimit,
                    $"The bit number {maxBitNumber} in option set type \"{enumTypeInfo}\" exceeds the bit number limit ({maxBitNumberLimit}) for built-in type '{enumTypeInfo.BuiltInType}' in data type definition encoder ({this})."));
        }
        #endregion

        #region Make up the bit array to be written
        // Bits are numbered from zero, so the array needs one more slot than the highest bit
        // number; for a highest bit of 5 the array holds 6 bits, which packs into a single byte.
        // The integer forms use the full width of the built-in type.
        var arrayLength = (int) maxBitNumber + 1;
        // For each field in the enum type, loop over the bit values
        var bitArray = new BitArray(enumTypeInfo.BuiltInType == UABuiltInType.ExtensionObject
            ? arrayLength
            : maxBitNumberLimit);
        // Only the ExtensionObject form carries a second bit array that marks which bits are
        // meaningful; the integer forms have no such mask.
        var validBits = enumTypeInfo.BuiltInType == UABuiltInType.ExtensionObject
            ? new BitArray(arrayLength)
            : null;
        // Fields are checked and set one at a time, so a negative bit number or bad field data
        // found partway through fails the whole option set before anything is written.
        foreach (var fieldInfo in enumTypeInfo.FieldInfos)
        {
            // The enumeration value of each field is its bit number in the set.
            var bitNumber = fieldInfo.Value;
            // The maximum check above only bounds the top, so each negative bit number is caught
            // here.
            if (bitNumber < 0)
            {
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderOptionSetBitNumberNegative,
                        $"The bit number ({bitNumber}) in field '{fieldInfo}' of an option set with enumeration type \"{enumTypeInfo}\" is negative in data type definition encoder ({this})."));
            }

            // A field that is missing from the structured data is not an error; its bit and its
            // valid bit simply stay false.
            if (structuredData.FieldData.TryGetValue(fieldInfo.Name, out var fieldData))
            {
                #region Ensure the object in the structured data is valid
                // A present field must hold non-null primitive data whose value is a Boolean; each
                // of the three checks has its own error code.
                if (fieldData is null)
                {
                    return OperationResult.Failure(
                        new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationFieldDataNull,
                            $"Field '{fieldInfo}' of an option set with enumeration type \"{enumTypeInfo}\" is null in the structured data value in data type definition encoder ({this})."));
                }
                if (fieldData is not PrimitiveData fieldPrimitiveData)
                {
                    return OperationResult.Failure(
                        new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationFieldDataNotPrimitive,
                            $"Field '{fieldInfo}' of an option set with enumeration type \"{enumTypeInfo}\" is not primitive data but rather '{fieldData.DataTypeKind}' in the structured data value in data type definition encoder ({this})."));
                }
                if (fieldPrimitiveData.Value is not bool fieldValue)
                {
                    return OperationResult.Failure(
                        new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderEnumerationFieldValueNotBoolean,
                            $"Value of option set field '{fieldInfo}' with enumeration type \"{enumTypeInfo}\" is not Boolean but rather \"{fieldData.GetType().FullName}\" in the structured data value in data type definition encoder ({this})."));
                }
                #endregion

                // The cast cannot overflow because the bit number is known to be below the limit
                // and not negative.
                var index = (int) bitNumber;
                if (validBits is not null)
                {
                    // Marks this bit as defined only because the data supplied a value for it,
                    // whether true or false.
                    validBits[index] = true;
                }
                bitArray[index] = fieldValue;
            }
        }

        // The integer cases below read the packed bytes starting at index 0; the bit array has
        // the full width of the built-in type, so enough bytes come back.
        var bits = bitArray.ToArrayOfBytes();
        // Null for the integer forms, since only the ExtensionObject form tracks valid bits.
        var validBitsConverted = validBits?.ToArrayOfBytes();
        #endregion

        // No default is needed here: every other built-in type has already returned a failure in
        // the limit switch above.
        switch (enumTypeInfo.BuiltInType)
        {
            case UABuiltInType.Byte:
                // A Byte option set takes only the first packed byte, which holds bits 0 to 7.
                encoder.WriteByte(fieldName, bits[0]);
                break;
            case UABuiltInType.UInt16:
                encoder.WriteUInt16(fieldName, BitConverter.ToUInt16(bits, 0));
                break;
            case UABuiltInType.UInt32:
                encoder.WriteUInt32(fieldName, BitConverter.ToUInt32(bits, 0));
                break;
            case UABuiltInType.UInt64:
                encoder.WriteUInt64(fieldName, BitConverter.ToUInt64(bits, 0));
                break;
            case UABuiltInType.ExtensionObject:
                // The ExtensionObject form writes two fixed field names, Value and ValidBits, and
                // does not use fieldName.
                encoder.WriteByteArray("Value", bits);
                encoder.WriteByteArray("ValidBits", validBitsConverted);
                break;
        }

        return OperationResult.Success;
    }

    /// <summary>
    /// Encode the value of <paramref name="primitiveData"/> into the value given by <paramref name="dataTypeInfo"/>
    ///  and assign it to <paramref name="encoder"/> with the given <paramref name="fieldName"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="dataTypeInfo"></param>
    /// <param name="primitiveData"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodePrimitiveData(
        [CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] PrimitiveData primitiveData, bool allowSubtyping, long maximumStringLength, int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // Primitive data must be written against a simple type info, which supplies the built-in
        // type to write.
        if (dataTypeInfo is not UASimpleTypeInfo simpleTypeInfo)
        {
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderPrimitiveDataUnexpectedDataTypeInfo,
                    $"Data type info \"{dataTypeInfo}\" is unexpectedly a '{dataTypeInfo.GetType().Name}' for primitive data in data type definition encoder ({this})."));
        }

        #region Get defined write type
        var builtInType = simpleTypeInfo.BuiltInType;
        // With a fixed layout only the built-in types approved by the base class may appear as
        // terminals; the check comes before any conversion.
        if (this.FixedLayout && !UADataTypeDefinitionDecoderEncoderBase.IsAllowedInFixedLayoutForTerminals(builtInType))
        {
            return OperationResult.Failure(
                new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderBuiltInTypeNotAllowedInFixedLayout,
                    $"The simple type info \"{simpleTypeInfo}\" specifies a built-in type '{builtInType}' that is not allowed when fixed layout is used in data type definition encoder ({this})."));
        }
        #endregion

        var value = primitiveData.Value;

        // Conversion runs before any writing, so a value that cannot be converted leaves the
        // encoder untouched.
        var conversionResult = this._convertToSdkFunction.Invoke(value, builtInType);
        if (!conversionResult.Succeeded)
        {
            // The conversion failure is returned as it stands, keeping its original error.
            return conversionResult;
        }
        var sdkValue = conversionResult.Value;
        // This enum-to-enum cast relies on both enumerations using the same numeric values for
        // each built-in type.
        var sdkBuiltInType = (BuiltInType) builtInType;
        switch (sdkBuiltInType)
        {
            // A converted value that is not already an ExtensionObject is wrapped in one, so the
            // write below always receives that SDK type.
            case BuiltInType.ExtensionObject:
                if (sdkValue is not ExtensionObject)
                {
                    sdkValue = new ExtensionObject(sdkValue);
                }
                break;
            case BuiltInType.Variant:
                // Likewise a plain value declared as Variant is wrapped into a Variant through
                // VariantUtilities.Create.
                if (sdkValue is not Variant)
                {
                    sdkValue = VariantUtilities.Create(sdkValue);
                }
                break;
        }

        // The string limit is narrowed from long to uint when it is passed on to the derived
        // writer.
        this.WriteBuiltIn(encoder, fieldName, sdkBuiltInType, (uint) maximumStringLength, this.Relaxed | allowSubtyping, sdkValue);
        return OperationResult.Success;
    }

    /// <summary>
    /// Encode the value of <paramref name="structuredData"/> into the structure type
    /// given by <paramref name="structureTypeInfo"/> and assign it to <paramref name="encoder"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="structureTypeInfo"></param>
    /// <param name="structuredData"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodeStructure(
        [CanBeNull] string fieldName,
        [NotNull] UAStructureTypeInfo structureTypeInfo,
        [NotNull] StructuredData structuredData,
        int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        #region Loop over the whole definition, rejecting anything that is optional
        // Fields are written in the order of the type definition, not the order of the data.
        foreach (var structureFieldInfo in structureTypeInfo.FieldInfos)
        {
            // Optional fields belong to the optional-fields layout, so a plain structure that
            // declares one is rejected.
            if (structureFieldInfo.IsOptional)
            {
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderOptionalStructureFieldInStructure,
                        $"Data type definition encoder ({this}) encountered an optional field '{structureFieldInfo.Name}' which is not allowed in structure type \"{structureTypeInfo}\" (field \"{fieldName}\") without optional fields."));
            }
            // The field has to be present in the data, though its value may be null; a null is
            // then judged by EncodeStructureField, which allows it only for arrays.
            if (!structuredData.FieldData.TryGetValue(structureFieldInfo.Name, out var structureFieldData))
            {
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderStructureFieldNotFound,
                        $"Field '{structureFieldInfo}' of a structure with structure type \"{structureTypeInfo}\" (field \"{fieldName}\") not found in the structured data value in data type definition encoder ({this})."));
            }
            var encodingResult = this.EncodeStructureField(structureTypeInfo, structureFieldInfo, structureFieldData,
                nestingLevel, encoder);
            // The loop stops at the first failing field, and the fields written before it stay in
            // the encoder output.
            if (!encodingResult.Succeeded)
            {
                return encodingResult;
            }
        }
        #endregion

        return OperationResult.Success;
    }

    /// <summary>
    /// Encode the value of <paramref name="structuredData"/> either as an option set or as a structure,
    /// depending on <paramref name="dataTypeInfo"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="dataTypeInfo"></param>
    /// <param name="structuredData"></param>
    /// <param name="allowSubtyping"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodeStructuredData(
        [CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] StructuredData structuredData, bool allowSubtyping, int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        // Structured data serves two shapes: an enumeration type info means an option set of
        // Boolean fields, and a structure type info means an ordinary structure.
        switch (dataTypeInfo)
        {
            case UAEnumTypeInfo enumTypeInfo:
                return this.EncodeOptionSet(fieldName, enumTypeInfo, structuredData,
                    nestingLevel, encoder);
            case UAStructureTypeInfo structureTypeInfo:
                return this.EncodeStructureTypes(fieldName, structureTypeInfo, structuredData,
                    allowSubtyping, nestingLevel, encoder);
            default:
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderStructuredDataUnexpectedDataTypeInfo,
                        $"Data type info \"{dataTypeInfo}\" is unexpectedly a '{dataTypeInfo.GetType().Name}' for structured data in data type definition encoder ({this})."));
        }
    }

    /// <summary>
    /// Encode the value of <paramref name="structuredData"/> according to the kind of structure
    /// given by <paramref name="structureTypeInfo"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="structureTypeInfo"></param>
    /// <param name="structuredData"></param>
    /// <param name="allowSubtyping"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    private OperationResult EncodeStructureTypes(
        [CanBeNull] string fieldName,
        [NotNull] UAStructureTypeInfo structureTypeInfo,
        [NotNull] StructuredData structuredData,
        bool allowSubtyping, int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        if (allowSubtyping)
        {
            return OperationResult.FromException(new NotImplementedException().SetErrorId("BriviNex.{1C949EC5}"));
        }

        // Plain structures are handled here, while structures with optional fields are left to the
        // derived encoder's layout.
        switch (structureTypeInfo.StructureType)
        {
            case UAStructureType.Structure:
                return this.EncodeStructure(fieldName, structureTypeInfo, structuredData,
                    nestingLevel, encoder);
            case UAStructureType.StructureWithOptionalFields:
                return this.EncodeStructureWithOptionalFields(fieldName, structureTypeInfo, structuredData,
                    nestingLevel, encoder);
            case UAStructureType.Union:
                return OperationResult.FromException(new NotImplementedException().SetErrorId("BriviNex.{C76E2FC0}"));
            // Subtyped layouts are rejected on this path and reported as a failure, not thrown.
            case UAStructureType.StructureWithSubtypedValues:
            case UAStructureType.UnionWithSubtypedValues:
                return OperationResult.Failure(
                    new UAEngineException(UADataTypeModelErrorCodes.DefinitionEncoderStructureTypeCannotBeUnion,
                        $"The type of structure type info \"{structureTypeInfo}\" is unexpectedly a '{structureTypeInfo.StructureType}' for structured data in data type definition encoder ({this})."));
            // An unrecognised structure type is returned as a failed result rather than thrown.
            default:
                return OperationResult.Failure(new ArgumentException().SetErrorId("BriviNex.{7FE56420}"));
        }
    }

    /// <summary>
    /// Encode the value <paramref name="unionData"/> into the union type
    /// given by <paramref name="dataTypeInfo"/> and assign it to <paramref name="encoder"/>.
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="dataTypeInfo"></param>
    /// <param name="unionData"></param>
    /// <param name="allowSubtyping"></param>
    /// <param name="nestingLevel"></param>
    /// <param name="encoder"></param>
    /// <exception cref="ArgumentNullException">Either of the parameters is a null reference.</exception>
    [NotNull]
    protected abstract OperationResult EncodeUnionData(
        [CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] UnionData unionData, bool allowSubtyping, int nestingLevel,
        [NotNull] TEncoder encoder);

    /// <summary>
    /// The derived encoder decides how the presence of optional fields is written before their
    /// values.
    /// </summary>
    [NotNull]
    protected abstract OperationResult EncodeStructureWithOptionalFields([CanBeNull] string fieldName, [NotNull] UAStructureTypeInfo structureTypeInfo, [NotNull] StructuredData structuredData, int nestingLevel, [NotNull] TEncoder encoder);

    /// <summary>
    /// Returns the encoder's current write position as the derived encoder measures it.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    protected abstract long GetPosition(
        [NotNull] TEncoder encoder);

    /// <summary>
    /// The element callback returns null for success or an exception for a failed element, as the
    /// array path of EncodeStructureField builds it; the dimensions callback may return null when
    /// the field's data is null.
    /// </summary>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected abstract OperationResult WriteArray(
        [NotNull] TEncoder encoder,
        [NotNull] UAStructureFieldInfo structureFieldInfo,
        [CanBeNull] UInt32Collection maxArrayDimensions,
        [NotNull] Func<long[]> getArrayDimensionsFunction,
        [NotNull] Func<TEncoder, long[], Exception> writeElementFunction);

    /// <summary>
    /// Receives a value already converted and, for ExtensionObject and Variant, already wrapped,
    /// together with the SDK built-in type it is to be written as.
    /// </summary>
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected abstract void WriteBuiltIn(
        [NotNull] TEncoder encoder,
        [CanBeNull] string fieldName,
        BuiltInType builtInType, uint maxStringLength, bool allowPolymorphic, [CanBeNull] object value);

    /// <summary>
    /// Takes a generic value and a target built-in type and returns a result that either carries
    /// the SDK value or explains the failure.
    /// </summary>
    [NotNull] private readonly Func<object?, UABuiltInType, ValueResult> _convertToSdkFunction;
}
