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

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

// Need to allow Nullable Annotation to be null here, gave up
#pragma warning disable CS8631

/// <summary>
/// UA data type definition encoder.
/// </summary>
internal abstract class UADataTypeDefinitionEncoder<TEncoder> : UADataTypeDefinitionDecoderEncoderBase
    where TEncoder : Opc.Ua.IEncoder
{
    /// <summary>
    /// Constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExcessiveIndentation")]
    protected UADataTypeDefinitionEncoder([NotNull] IUADataTypeSystem dataTypeSystem,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] Func<object, UABuiltInType, ValueResult> convertToSdkFunction,
        bool conversionIsLoose, bool fixedLayout, [NotNull] Stream encodedStream) :
        base(Check.PassThroughNonNull(dataTypeSystem, nameof(dataTypeSystem)), fixedLayout,
            Check.PassThroughNonNull(encodedStream, nameof(encodedStream)))
    {
        // The conversion function is the only path from a primitive's value to an SDK value;
        // EncodePrimitiveData calls it for every primitive it writes.
        _convertToSdkFunction = convertToSdkFunction;
        EncodesLoosely = conversionIsLoose;
        EndpointDescriptor = endpointDescriptor;
    }

    /// <summary>
    /// Indicates whether the encoding function converts loosely.
    /// </summary>
    public bool EncodesLoosely { get; }

    /// <summary>
    /// Endpoint descriptor.
    /// </summary>
    [NotNull]
    protected UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// Encodes the specified generic data according to the specified data type info.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="dataTypeInfo">Data type info.</param>
    /// <param name="genericData">Generic data that need to be encoded.</param>
    /// <param name="allowSubtyping">Indicates whether subtyping can be used.</param>
    /// <param name="maximumStringLength">Maximum string length.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(Opc.Ua.ServiceResultException))]
    protected OperationResult EncodeDataType([CanBeNull] string fieldName, [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] GenericData genericData, bool allowSubtyping, long maximumStringLength, int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Check for max nesting level
        var maximumLevel = encoder.Context.MaxEncodingNestingLevels;
        // The check runs before the increment, so a value at exactly the encoder context's maximum
        // nesting level is still encoded; only deeper values fail.
        if (nestingLevel > maximumLevel)
            return OperationResult.Failure(new UAEngineException(12181,
                $@"Data type definition encoder ({this}) has exceeded the maximum allowed nesting level ({maximumLevel}) when encoding data type ""{dataTypeInfo}""."));
        // Every nested call receives the incremented level, so each structure, array element or
        // union member adds one level to the depth check.
        nestingLevel++;

        // Only these four kinds of generic data are dispatched. Sequences are handled only as
        // array fields inside structures, never at this level.
        switch (genericData)
        {
            case EnumerationData enumerationData: return EncodeEnumerationData(fieldName,
                dataTypeInfo, enumerationData, nestingLevel, encoder);

            case PrimitiveData primitiveData: return EncodePrimitiveData(fieldName,
                dataTypeInfo, primitiveData, allowSubtyping, maximumStringLength, nestingLevel, encoder);

            case StructuredData structuredData: return EncodeStructuredData(fieldName,
                dataTypeInfo, structuredData, allowSubtyping, nestingLevel, encoder);

            case UnionData unionData: return
                EncodeUnionData(fieldName, dataTypeInfo, unionData, allowSubtyping, nestingLevel, encoder);

            // An unknown generic data kind throws instead of returning a failure result, unlike
            // the type mismatches handled below.
            default: throw new ArgumentException().SetErrorId(nameof(BriviNex) + @".{A84C6456}");

        }
    }

    /// <summary>
    /// Encodes the specified generic data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="dataTypeInfo">Data type info.</param>
    /// <param name="enumerationData">Enumeration data.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodeEnumerationData([CanBeNull] string fieldName, [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] EnumerationData enumerationData, int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Enumeration data must be paired with an enumeration type info; any other pairing is
        // reported as a failure, not thrown.
        if (dataTypeInfo is not UAEnumTypeInfo enumTypeInfo)
            return OperationResult.Failure(new UAEngineException(12185,
                $@"Data type info ""{dataTypeInfo}"" is unexpectedly a '{dataTypeInfo.GetType().Name}' for enumeration data in data type definition encoder ({this})."));

        var value = enumerationData.Value;
        switch (enumTypeInfo.BuiltInType)
        {
            case UABuiltInType.Int32:
                // The enumeration value is range-checked before the narrowing cast, so the cast
                // below can never silently truncate.
                if (value is < int.MinValue or > int.MaxValue) return OperationResult.Failure(
                    new UAEngineException(12186, $@"The value ({value}) of enumeration data for data type info ""{dataTypeInfo}"" is outside a valid range in data type definition encoder ({this})."));
                encoder.WriteInt32(fieldName, (int)value);
                break;

            // Only Int32-based enumerations can be encoded here. Enumerations whose built-in type
            // is an unsigned integer are option sets and arrive as structured data instead.
            default: return OperationResult.Failure(
                new UAEngineException(12189, $@"The built-in type '{enumTypeInfo.BuiltInType}' in enumeration type ""{enumTypeInfo}"" is invalid in data type definition encoder ({this})."));
        }
        return OperationResult.Success;
    }

    /// <summary>
    /// Encodes an option set from the specified structure data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="enumTypeInfo">Enumeration type info.</param>
    /// <param name="structuredData">Structured data.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodeOptionSet([CanBeNull] string fieldName,
        [NotNull] UAEnumTypeInfo enumTypeInfo, [NotNull] StructuredData structuredData,
        int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Determine the number of bits
        var maximumBitNumber = enumTypeInfo.FieldInfos.Select(info => info.Value).Max();
        // The bit capacity depends on the option set's built-in type. ExtensionObject-based option
        // sets use byte arrays, so their limit is 0x10_00_00, which is 1,048,576 bits.
        int maximumNumberOfBits;
        switch (enumTypeInfo.BuiltInType)
        {
            case UABuiltInType.Byte: maximumNumberOfBits = 8; break;
            case UABuiltInType.UInt16: maximumNumberOfBits = 16; break;
            case UABuiltInType.UInt32: maximumNumberOfBits = 32; break;
            case UABuiltInType.UInt64: maximumNumberOfBits = 64; break;
            case UABuiltInType.ExtensionObject: maximumNumberOfBits = 0x10_00_00; break;
            default: return OperationResult.Failure(new UAEngineException(12187,
                $@"The built-in type '{enumTypeInfo.BuiltInType}' in option set type ""{enumTypeInfo}"" is invalid in data type definition encoder ({this})."));
        }

        // Bit numbers are zero-based, so a Byte option set allows bits 0 to 7; a highest bit
        // number of 8 is rejected. Max() is computed over the field values, so an option set type
        // with no fields throws from LINQ before reaching this check.
        if (maximumBitNumber >= maximumNumberOfBits)
            return OperationResult.Failure(new UAEngineException(12188,
                $@"The bit number {maximumBitNumber} in option set type ""{enumTypeInfo}"" exceeds the bit number limit ({maximumNumberOfBits}) for built-in type '{enumTypeInfo.BuiltInType}' in data type definition encoder ({this})."));

        // Prepare bit arrays for values and valid bits
        var fieldCount = (int)maximumBitNumber + 1;
        // For ExtensionObject the array holds one bit per position up to the highest bit number;
        // for example, a highest bit of 5 gives 6 bits. The integer forms use the full width of
        // the built-in type. Positions with no field stay false.
        var bits = new BitArray(enumTypeInfo.BuiltInType == UABuiltInType.ExtensionObject ?
            fieldCount : maximumNumberOfBits);
        // Only ExtensionObject option sets carry a separate ValidBits mask. The fixed-width
        // integer forms have only the value bits.
        var validBits = enumTypeInfo.BuiltInType == UABuiltInType.ExtensionObject ?
            new BitArray(fieldCount) : null;

        // Process
        foreach (var fieldInfo in enumTypeInfo.FieldInfos)
        {
            // Check the bit number
            var bitNumber = fieldInfo.Value;
            // The highest bit was already checked against the capacity, but negative bit numbers
            // are caught only here, field by field, before being used as an index.
            if (bitNumber < 0)
                return OperationResult.Failure(new UAEngineException(12190,
                    $@"The bit number ({bitNumber}) in field '{fieldInfo}' of an option set with enumeration type ""{enumTypeInfo}"" is negative in data type definition encoder ({this})."));

            // Get the field data
            if (structuredData.FieldData.TryGetValue(fieldInfo.Name, out var fieldData))
            {
                // A field that is missing from the structured data leaves its bit false, and for
                // ExtensionObject its valid bit false too; a field that is present but null is a
                // failure.
                if (fieldData is null)
                    return OperationResult.Failure(new UAEngineException(12192,
                        $@"Field '{fieldInfo}' of an option set with enumeration type ""{enumTypeInfo}"" is null in the structured data value in data type definition encoder ({this})."));
                if (fieldData is not PrimitiveData primitiveData)
                    return OperationResult.Failure(new UAEngineException(12193,
                        $@"Field '{fieldInfo}' of an option set with enumeration type ""{enumTypeInfo}"" is not primitive data but rather '{fieldData.DataTypeKind}' in the structured data value in data type definition encoder ({this})."));

                // Determine boolean value
                var value = primitiveData.Value;
                bool state;
                // Option set fields must hold a bool; a value of any other type is rejected rather
                // than converted, regardless of loose conversion.
                if (value is bool boolValue) state = boolValue;
                else return OperationResult.Failure(new UAEngineException(12194,
                    $@"Value of option set field '{fieldInfo}' with enumeration type ""{enumTypeInfo}"" is not Boolean but rather ""{fieldData.GetType().FullName}"" in the structured data value in data type definition encoder ({this})."));

                // Set to the bit arrays
                var index = (int)bitNumber;
                // The valid bit marks that the caller supplied this field, as distinct from the
                // field simply being false.
                if (validBits is not null) validBits[index] = true;
                bits[index] = state;
            }
        }

        // Convert the bit arrays to byte arrays
        var byteArray = bits.ToArrayOfBytes();
        var validBitsByteArray = validBits?.ToArrayOfBytes();

        // Write the value according to built-in type
        switch (enumTypeInfo.BuiltInType)
        {
            // The integer forms read the byte array with BitConverter, which uses host byte order.
            // On a little-endian host, bit number 0 becomes the least significant bit of the
            // value.
            case UABuiltInType.Byte: encoder.WriteByte(fieldName, byteArray[0]); break;
            case UABuiltInType.UInt16: encoder.WriteUInt16(fieldName, BitConverter.ToUInt16(byteArray, 0)); break;
            case UABuiltInType.UInt32: encoder.WriteUInt32(fieldName, BitConverter.ToUInt32(byteArray, 0)); break;
            case UABuiltInType.UInt64: encoder.WriteUInt64(fieldName, BitConverter.ToUInt64(byteArray, 0)); break;
            case UABuiltInType.ExtensionObject:
                // ExtensionObject option sets are written as two fields with fixed names, and the
                // passed-in field name is not used for them.
                encoder.WriteByteArray(@"Value", byteArray);
                // validBits is non-null here because it was created exactly when the built-in type
                // is ExtensionObject.
                encoder.WriteByteArray(@"ValidBits", validBitsByteArray!);
                break;
        }
        return OperationResult.Success;
    }

    /// <summary>
    /// Encodes the specified generic data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="dataTypeInfo">Data type info.</param>
    /// <param name="primitiveData">Primitive data.</param>
    /// <param name="allowSubtyping">Indicates whether subtyping can be used.</param>
    /// <param name="maximumStringLength">Maximum string length.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodePrimitiveData([CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] PrimitiveData primitiveData,
        bool allowSubtyping, long maximumStringLength, int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Primitive data must be paired with a simple type info; any other pairing is reported as
        // a failure.
        if (dataTypeInfo is not UASimpleTypeInfo simpleTypeInfo)
            return OperationResult.Failure(new UAEngineException(12195,
                $@"Data type info ""{dataTypeInfo}"" is unexpectedly a '{dataTypeInfo.GetType().Name}' for primitive data in data type definition encoder ({this})."));

        // Check for allowed built-in type when fixed layout is used
        var builtInType = simpleTypeInfo.BuiltInType;
        // In fixed layout mode, only the built-in types accepted by the base class for terminals
        // may be encoded. The check happens before conversion, so nothing is written when it
        // fails.
        if (FixedLayout && !IsAllowedInFixedLayoutForTerminals(builtInType))
            return OperationResult.Failure(new UAEngineException(12196,
                $@"The simple type info ""{simpleTypeInfo}"" specifies a built-in type '{builtInType}' that is not allowed when fixed layout is used in data type definition encoder ({this})."));

        // Convert the value to a SDK type
        var value = primitiveData.Value;

        // Convert the value
        var valueResult = _convertToSdkFunction(value, builtInType);
        // A failed conversion result is returned unchanged, so the caller sees the conversion
        // function's own error.
        if (!valueResult.Succeeded)
            return valueResult;

        // Convert the value
        var convertedValue = valueResult.Value;
        // This cast relies on UABuiltInType having the same numeric values as the SDK's
        // BuiltInType.
        var sdkBuiltInType = (Opc.Ua.BuiltInType)builtInType;
        switch (sdkBuiltInType)
        {
            // The encoder expects ExtensionObject and Variant fields to hold those SDK wrapper
            // types, so bare converted values are wrapped first; values already wrapped are left
            // as they are.
            case Opc.Ua.BuiltInType.ExtensionObject:
                if (convertedValue is not Opc.Ua.ExtensionObject)
                    convertedValue = new Opc.Ua.ExtensionObject(convertedValue);
                break;

            case Opc.Ua.BuiltInType.Variant:
                if (convertedValue is not Opc.Ua.Variant)
                    convertedValue = VariantUtilities.Create(convertedValue);
                break;
        }

        // Write the value to an encoder
        WriteBuiltIn(encoder, fieldName, sdkBuiltInType, (uint)maximumStringLength, Relaxed || allowSubtyping, convertedValue);

        return OperationResult.Success;
    }
    /// <summary>
    /// Encodes the specified structure data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="structureTypeInfo">Structure type info.</param>
    /// <param name="structuredData">Structure data.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodeStructure([CanBeNull] string fieldName, [NotNull] UAStructureTypeInfo structureTypeInfo,
        [NotNull] StructuredData structuredData, int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Encode fields
        foreach (var structureFieldInfo in structureTypeInfo.FieldInfos)
        {
            // Check the field
            if (structureFieldInfo.IsOptional)
                return OperationResult.Failure(new UAEngineException(12197,
                    $@"Data type definition encoder ({this}) encountered an optional field '{structureFieldInfo.Name}' which is not allowed in structure type ""{structureTypeInfo}"" (field ""{fieldName}"") without optional fields."));

            // Check for the field data
            if (!structuredData.FieldData.TryGetValue(structureFieldInfo.Name, out var fieldData))
                return OperationResult.Failure(new UAEngineException(12198,
                    $@"Field '{structureFieldInfo}' of a structure with structure type ""{structureTypeInfo}"" (field ""{fieldName}"") not found in the structured data value in data type definition encoder ({this})."));

            // Encode the field
            var encodeFieldResult = EncodeStructureField(structureTypeInfo, structureFieldInfo, fieldData,
                nestingLevel, encoder);
            // Encoding stops at the first failing field. Fields already written stay in the
            // encoder, so after a failure the stream holds a partial structure.
            if (!encodeFieldResult.Succeeded)
                return encodeFieldResult;
        }
        // Fields are written in the order of the type info's field list, not the order of the
        // structured data, and extra entries in the data are ignored.
        return OperationResult.Success;
    }

    /// <summary>
    /// Encodes the specified structure data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="structureTypeInfo">Structure type info.</param>
    /// <param name="structuredData">Structure data.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    protected abstract OperationResult EncodeStructureWithOptionalFields([CanBeNull] string fieldName,
        [NotNull] UAStructureTypeInfo structureTypeInfo, [NotNull] StructuredData structuredData, int nestingLevel,
        [NotNull] TEncoder encoder);

    /// <summary>
    /// Encodes a structure field that is not supposed to be null.
    /// </summary>
    /// <param name="structureTypeInfo">Structure type info.</param>
    /// <param name="structureFieldInfo">Structure field info.</param>
    /// <param name="genericData">Generic data. Can be null only in case of scalar.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    protected virtual OperationResult EncodeStructureField([NotNull] UAStructureTypeInfo structureTypeInfo,
        [NotNull] UAStructureFieldInfo structureFieldInfo, [CanBeNull] GenericData genericData, int nestingLevel,
        [NotNull] TEncoder encoder)
    {
        var valueRank = structureFieldInfo.ValueRank;
        // Subtyping is allowed only for optional fields of structure types with subtyped values.
        var allowSubtyping = structureTypeInfo.StructureType.HasSubtypedValues() && structureFieldInfo.IsOptional;
        // A value rank of -1 means a scalar; every other rank is treated as an array field.
        if (valueRank == -1)
        {
            // This is a scalar field
            if (genericData is null)
                return OperationResult.Failure(new UAEngineException(12182,
                    $@"Field '{structureFieldInfo}' of a structure with structure type ""{structureTypeInfo}"" is a null scalar in the structured data value in data type definition encoder ({this})."));

            // Encode
            var encodeResult = EncodeDataType(structureFieldInfo.Name, structureFieldInfo.DataTypeInfo,
                genericData, allowSubtyping, structureFieldInfo.MaximumStringLength, nestingLevel, encoder);
            // A scalar field passes its own name and maximum string length down to the element
            // encoder.
            return encodeResult;
        }

        // This is supposed to be a single or multidimensional array field
        if (genericData is not null && genericData is not SequenceData)
            return OperationResult.Failure(new UAEngineException(12183,
                $@"Field '{structureFieldInfo}' of a structure with structure type ""{structureTypeInfo}"" is not sequence data but rather '{genericData.DataTypeKind}' in the structured data value in data type definition encoder ({this})."));

        // A null array field is allowed: sequenceData and arrayDimensions are then null, and
        // WriteArray decides how the absent array is written.
        var sequenceData = genericData as SequenceData;

        // Prepare function for getting array dimensions
        var arrayDimensions = sequenceData?.GetMinimumLongLengths().Take(structureFieldInfo.ArrayDimensions.Length).ToArray();
        // The actual dimensions are cut to the number of declared dimensions. The declared
        // dimensions are passed as the maximums that WriteArray enforces.
        return WriteArray(encoder, structureFieldInfo,
            new Opc.Ua.UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint)l)),
            () => arrayDimensions!,
            (TEncoder enc, long[] indices) =>
                {
                    // Get array element
                    GenericData? arrayElementGenericData;
                    try
                    {
                        // A ResultException from element lookup is returned to WriteArray as an
                        // error, not rethrown.
                        arrayElementGenericData = sequenceData!.GetValue(indices);
                    }
                    catch (ResultException exception)
                    {
                        return exception!;
                    }
                    // A null array element is rejected, since elements are encoded without a field
                    // name and there is no null form for them here.
                    if (arrayElementGenericData is null)
                        return new UAEngineException(12184,
                            $@"Value of array element is null in field '{structureFieldInfo}' of a structure with structure type ""{structureTypeInfo}"" in data type definition encoder ({this}).");

                    // Encode
                    var encodeResult = EncodeDataType(null, structureFieldInfo.DataTypeInfo, arrayElementGenericData,
                        allowSubtyping, structureFieldInfo.MaximumStringLength, nestingLevel, enc);
                    // A null exception signals success of the element to WriteArray.
                    return encodeResult.Exception;
                });
    }

    /// <summary>
    /// Encodes the specified structure data.
    /// </summary>
    /// <param name="dataTypeInfo">Data type info.</param>
    /// <param name="structuredData">Structure data.</param>
    /// <param name="allowSubtyping">Indicates whether subtyping can be used.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="fieldName">Field name.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodeStructuredData([CanBeNull] string fieldName,
        [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] StructuredData structuredData,
        bool allowSubtyping, int nestingLevel, [NotNull] TEncoder encoder)
    {
        switch (dataTypeInfo)
        {
            // Structured data paired with an enumeration type info is an option set, whose fields
            // are the named bits.
            case UAEnumTypeInfo enumTypeInfo: return EncodeOptionSet(fieldName,
                enumTypeInfo, structuredData, nestingLevel, encoder);

            case UAStructureTypeInfo structureTypeInfo: return EncodeStructureTypes(fieldName,
                structureTypeInfo, structuredData, allowSubtyping, nestingLevel, encoder);

            default: return OperationResult.Failure(new UAEngineException(12199,
                $@"Data type info ""{dataTypeInfo}"" is unexpectedly a '{dataTypeInfo.GetType().Name}' for structured data in data type definition encoder ({this})."));
        }
    }

    /// <summary>
    /// Encodes the specified structure data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="structureTypeInfo">Structure type info.</param>
    /// <param name="structuredData">Structure data.</param>
    /// <param name="allowSubtyping">Indicates whether subtyping can be used.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    private OperationResult EncodeStructureTypes([CanBeNull] string fieldName,
        [NotNull] UAStructureTypeInfo structureTypeInfo, [NotNull] StructuredData structuredData,
        bool allowSubtyping, int nestingLevel, [NotNull] TEncoder encoder)
    {
        // Subtyped encoding of structures is reported as not implemented, and this check comes
        // before the structure kind is examined.
        if (allowSubtyping)
            return OperationResult.FromException(
                new NotImplementedException().SetErrorId(nameof(BriviNex) + @".{1C949EC5}"));

        switch (structureTypeInfo.StructureType)
        {
            // Plain structures reject optional fields, while structures with optional fields are
            // encoded by the derived class.
            case UAStructureType.Structure: return EncodeStructure(fieldName,
                structureTypeInfo, structuredData, nestingLevel, encoder);

            case UAStructureType.StructureWithOptionalFields: return EncodeStructureWithOptionalFields(fieldName,
                structureTypeInfo, structuredData, nestingLevel, encoder);

            case UAStructureType.StructureWithSubtypedValues:
                return OperationResult.FromException(
                    new NotImplementedException().SetErrorId(nameof(BriviNex) + @".{C76E2FC0}"));

            // Unions must arrive as UnionData through EncodeDataType, so a union type paired with
            // structured data is a mismatch.
            case UAStructureType.Union:
            case UAStructureType.UnionWithSubtypedValues: return OperationResult.Failure(
                new UAEngineException(12200,
                    $@"The type of structure type info ""{structureTypeInfo}"" is unexpectedly a '{structureTypeInfo.StructureType}' for structured data in data type definition encoder ({this})."));

            // A structure type outside the known kinds yields a failure result rather than an
            // exception.
            default: return OperationResult.Failure(
                new ArgumentException().SetErrorId(nameof(BriviNex) + @".{7FE56420}"));
        }
    }

    /// <summary>
    /// Encodes the specified union data.
    /// </summary>
    /// <param name="fieldName">Field name.</param>
    /// <param name="dataTypeInfo">Data type info.</param>
    /// <param name="unionData">Union data.</param>
    /// <param name="allowSubtyping">Indicates whether subtyping can be used.</param>
    /// <param name="nestingLevel">Nesting level.</param>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    protected abstract OperationResult EncodeUnionData([CanBeNull] string fieldName, [NotNull] UADataTypeInfo dataTypeInfo,
        [NotNull] UnionData unionData, bool allowSubtyping, int nestingLevel, [NotNull] TEncoder encoder);

    /// <summary>
    /// Gets the current position within the encoded stream.
    /// </summary>
    /// <param name="encoder">The encoder.</param>
    [MustUseReturnValue]
    [Pure]
    protected abstract long GetPosition([NotNull] TEncoder encoder);

    /// <summary>
    /// Encodes a single or multidimensional array.
    /// </summary>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <param name="structureFieldInfo">Structure field info that represents the field.</param>
    /// <param name="maxArrayDimensions">Maximum array dimensions (up to <paramref name="structureFieldInfo"/>.<see cref="UAStructureFieldInfo.ArrayDimensions"/>.)</param>
    /// <param name="getArrayDimensionsFunction">Function to get array dimensions.</param>
    /// <param name="writeElementFunction">Function to write array element.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(Opc.Ua.ServiceResultException))]
    protected abstract OperationResult WriteArray([NotNull] TEncoder encoder,
        [NotNull] UAStructureFieldInfo structureFieldInfo,
        [CanBeNull] Opc.Ua.UInt32Collection maxArrayDimensions,
        [NotNull] Func<long[]> getArrayDimensionsFunction,
        [NotNull] Func<TEncoder, long[], Exception?> writeElementFunction);

    /// <summary>
    /// Encodes the specified data with an encoder.
    /// </summary>
    /// <param name="encoder">Encoder to write data to.</param>
    /// <param name="fieldName">Field name.</param>
    /// <param name="builtInType">Built-in type.</param>
    /// <param name="maxStringLength">Maximum string length.</param>
    /// <param name="allowPolymorphic">Indicates whether polymorphism can be used.</param>
    /// <param name="value">Value.</param>
    [Throws(typeof(IOException))]
    [Throws(typeof(Opc.Ua.ServiceResultException))]
    protected abstract void WriteBuiltIn([NotNull] TEncoder encoder, [CanBeNull] string fieldName,
        Opc.Ua.BuiltInType builtInType, uint maxStringLength, bool allowPolymorphic,
        [CanBeNull] object value);

    /// <summary>
    /// Flag specifying if strict schema validation should be relaxed.
    /// </summary>
    internal bool Relaxed => true;

    /// <summary>
    /// The conversion function is set once in the constructor and used for every primitive value.
    /// </summary>
    [NotNull]
    private readonly Func<object, UABuiltInType, ValueResult> _convertToSdkFunction;
}
