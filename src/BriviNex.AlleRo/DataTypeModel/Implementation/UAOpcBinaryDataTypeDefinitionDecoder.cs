/*
 * Turns OPC binary encoded bytes into GenericData by supplying the binary-specific steps of the
 * generic UADataTypeDefinitionDecoder<BinaryDecoder> walk. Decode wraps the constructor's stream
 * in a BinaryDecoder and starts the base DecodeDataType recursion, which calls back here for
 * structures with optional fields, unions, arrays and built-in values. Structure and union layouts
 * and sizes are looked up through the UAOpcBinaryDts data type system. When FixedLayout is set,
 * absent optional fields and unused union space are skipped by seeking, so every later field stays
 * at its fixed byte offset; the encoder in this document writes padding in the same places.
 */
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using System;
using System.Linq;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
internal sealed class UAOpcBinaryDataTypeDefinitionDecoder : UADataTypeDefinitionDecoder<BinaryDecoder>
{

    public UAOpcBinaryDataTypeDefinitionDecoder(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] Func<object, BuiltInType, ValueResult> convertFromSdkFunction,
        bool conversionIsLoose, bool fixedLayout,
        [NotNull] System.IO.Stream encodedStream)
        : base(
            Check.PassThroughNonNull(dataTypeSystem, nameof(dataTypeSystem)),
            Check.PassThroughNonNull(convertFromSdkFunction, nameof(convertFromSdkFunction)),
            conversionIsLoose, fixedLayout, Check.PassThroughNonNull(encodedStream, nameof(encodedStream)))
    {
    }

#region Public methods

    [MustUseReturnValue]
    public override string ToString()
    {
        // Same label as the encoder's ToString, naming the encoding rather than the direction.
        return "OPC Binary";
    }

#endregion

#region Protected methods

/// <inheritdoc />

    protected override ValueResult<GenericData> DecodeStructureField(UAStructureFieldInfo structureFieldInfo, bool allowSubtyping, int nestingLevel, BinaryDecoder decoder)
    {
        // Delegates unchanged to the base; DecodeStructureWithOptionalFields calls it for each
        // present field with subtyping turned off.
        return base.DecodeStructureField(structureFieldInfo, allowSubtyping, nestingLevel, decoder);
    }

    protected override ValueResult<GenericData> DecodeStructureWithOptionalFields(string fieldName,
        UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel, BinaryDecoder decoder)
    {
        // Subtyped structures with optional fields are not handled; this fails before any byte is
        // read, tagged with an error id.
        if (allowSubtyping)
            return ValueResult.Failure<GenericData>(new NotImplementedException().SetErrorId("BriviNex.{E96CB395}"));

        var dataTypeResult = OpcBinaryDts.GetDataType<StructuredDataType>(structureTypeInfo);
        if (dataTypeResult.Failed)
        {
            return ValueResult.Failure<GenericData>(new UAEngineException(
                UAEngineReasonCode.DataTypeSchemaCannotFindStructureDataType,
                $"Failure getting data type for structure type info \"{structureTypeInfo}\" (with optional fields) in OPC binary data type definition decoder.",
                dataTypeResult.Exception));
        }
        var structuredDataType = dataTypeResult.Value;

        // read mask
        var mask = decoder.ReadUInt32(null);
        var maxOptionalFieldCount = 0;
        var fieldDataDictionary = new FieldDataDictionary(structureTypeInfo.FieldInfos.Count);

        // Read the fields.
        foreach (var fieldInfo in structureTypeInfo.FieldInfos)
        {
            // if the field is optional, check the mask and decode the field only if it is present
            if (fieldInfo.IsOptional)
            {
                maxOptionalFieldCount++;
                // Past 32 optional fields there is no mask bit left, so the structure cannot be
                // decoded.
                if (maxOptionalFieldCount > 32)
                    return ValueResult.Failure<GenericData>(new UAEngineException(
                        UAEngineReasonCode.DataTypeSchemaStructureMaxOptionalFields,
                        $"The number of optional fields in structure type \"{structureTypeInfo}\" is over the maximum (32) in OPC binary data type definition decoder."));
                // The low bit is tested and then shifted out, so the next optional field always
                // finds its bit at position 0. Example: mask 0b101 over three optional fields
                // gives present, absent, present.
                var isFieldPresent = (mask & 0x00000001) != 0;
                // shift right
                mask >>= 1;
                if (!isFieldPresent)
                {
                    // When we have fixed layout, and we know the field has a fixed size, we still want to seek the position past the field,
                    // so that the field disappears entirely. Layouts like Protobuf won't do that for structure fields that are not present.
                    if (FixedLayout)
                    {
                        // Skipping the field's fixed size keeps later fields aligned with the
                        // padding the encoder writes for an absent field.
                        var structureFieldSizeResult = OpcBinaryDts.GetStructureFieldSize(fieldInfo, FixedLayout);
                        if (!structureFieldSizeResult.Succeeded)
                            return ValueResult.FromFailed<GenericData>(structureFieldSizeResult);
                        var structureFieldSize = structureFieldSizeResult.Value;
                        BinaryDecoderExtension.GetStream(decoder).Seek(structureFieldSize, System.IO.SeekOrigin.Current);
                    }

                    continue;
                }
            }

            // Fields are decoded in FieldInfos order, which must match the order used when
            // encoding; the first failure ends the whole structure.
            var decodeStructureFieldResult = DecodeStructureField(fieldInfo, false, nestingLevel, decoder);
            if (!decodeStructureFieldResult.Succeeded)
                return decodeStructureFieldResult;
            fieldDataDictionary.AddNew(fieldInfo.Name, decodeStructureFieldResult.Value);
        }

        // After one shift per optional field, any remaining set bit names an optional field that
        // does not exist. Example: mask 0b1001 with three optional fields leaves 1 and fails here.
        if (mask != 0)
            return ValueResult.Failure<GenericData>(new UAEngineException(
                UAEngineReasonCode.DataTypeSchemaInvalidFieldMaskInStructure,
                $"The encoding mask used with structure type \"{structureTypeInfo.Name}\" has unassigned bits that are not 0 in OPC binary data definition decoder."));

        return ValueResult.Success<GenericData>(new StructuredData(structuredDataType, fieldDataDictionary));
    }

    /// <summary>
    /// Reads the structure whose <seealso cref="UAStructureTypeInfo.StructureType"/>
    /// value is <seealso cref="UAStructureType.Union"/>.
    /// </summary>

    protected override ValueResult<GenericData> DecodeUnion(
        string fieldName, UAStructureTypeInfo structureTypeInfo, bool allowSubtyping, int nestingLevel, BinaryDecoder decoder)
    {
        // In unions the type lookup runs before the subtyping check, so a missing type is reported
        // even when subtyping is requested.
        var dataTypeResult = OpcBinaryDts.GetDataType<UnionDataType>(structureTypeInfo);
        if (dataTypeResult.Failed)
        {
            return ValueResult.Failure<GenericData>(new UAEngineException(
                UAEngineReasonCode.DataTypeSchemaCannotFindUnionDataType,
                $"Failure getting data type for structure type info \"{structureTypeInfo}\" (union) in OPC binary data type definition decoder.",
                dataTypeResult.Exception));
        }
        var unionDataType = dataTypeResult.Value;

        if (allowSubtyping)
            return ValueResult.Failure<GenericData>(new NotImplementedException().SetErrorId("BriviNex.{76F53741}"));

        // The switch value is 1-based: 0 means no field is selected, n selects the field at index
        // n - 1.
        var switchFieldValue = decoder.ReadUInt32(null);

        // Create the data.
        var structureData = new UnionData(unionDataType);

        // Taken after the switch value, so the union's fixed size is counted from the first byte
        // after it.
        var streamPositionIfFixed = (FixedLayout ? BinaryDecoderExtension.GetStream(decoder).Position : -1);

        // Read the structure in its Array form.
        if (switchFieldValue > 0)
        {
            // Cannot wrap, because this branch runs only for a switch value above 0. Example:
            // switch 3 gives index 2, which fails against a union with 2 fields.
            var fieldIndex = switchFieldValue - 1;
            var fieldInfos = structureTypeInfo.FieldInfos;
            if (fieldIndex >= fieldInfos.Count)
                return ValueResult.Failure<GenericData>(new UAEngineException(
                    UAEngineReasonCode.DataTypeSchemaInvalidSwitchFieldValue,
                    $"The switch field value ({switchFieldValue}) in union type \"{structureTypeInfo}\" is out of range ({fieldInfos.Count} fields) in OPC binary data type definition decoder."));

            var fieldInfo = fieldInfos[(int)fieldIndex];

            // Subtyping is allowed for the member only when the structure type has subtyped values
            // and the field is optional.
            var fieldValueResult = DecodeDataType(null,
                fieldInfo.DataTypeInfo, structureTypeInfo.StructureType.HasSubtypedValues() && fieldInfo.IsOptional,
                fieldInfo.MaximumStringLength, nestingLevel, decoder);
            if (!fieldValueResult.Succeeded)
                return fieldValueResult;

            structureData.FieldName = fieldInfo.Name;
            structureData.FieldValue = fieldValueResult.Value;
        }
        if (FixedLayout)
        {
            var structureSizeResult = OpcBinaryDts.GetStructureSize(structureTypeInfo, FixedLayout);
            if (structureSizeResult.Failed)
                return ValueResult.FromFailed<GenericData>(structureSizeResult);
            var structureSize = structureSizeResult.Value;
            // Seeks to the union's fixed end whatever the member consumed. Example: a 16-byte
            // union whose member read 4 bytes skips the remaining 12; with switch 0 it skips all
            // 16.
            BinaryDecoderExtension.GetStream(decoder).Seek(streamPositionIfFixed + structureSize, System.IO.SeekOrigin.Begin);
        }

        return ValueResult.Success<GenericData>(structureData);
    }

    [MustUseReturnValue]
    protected override long GetPosition(BinaryDecoder decoder)
    {
        // Position of the stream under the decoder; a null decoder fails in Check.
        return Check.PassThroughNonNull(decoder, nameof(decoder)).GetStream().Position;
    }

    protected override ValueResult<bool> ReadArray(BinaryDecoder decoder, UAStructureFieldInfo structureFieldInfo, UInt32Collection maxArrayDimensions, Action<long[]> beginReadElementsAction, Func<BinaryDecoder, long[], Exception> readElementFunction)
    {
        // A failed element size lookup returns before any array bytes are read; otherwise the
        // size, the field's name and value rank and FixedLayout go to the decoder's ReadArray,
        // whose bool result is wrapped as success.
        var elementDataTypeSizeResult = OpcBinaryDts.GetElementDataTypeSizeInStructureField(structureFieldInfo.DataTypeInfo, structureFieldInfo.MaximumStringLength, FixedLayout);
        if (!elementDataTypeSizeResult.Succeeded)
            return ValueResult.FromFailed<bool>(elementDataTypeSizeResult);
        var elementDataTypeSize = elementDataTypeSizeResult.Value;

        return ValueResult.Success<bool>(decoder.ReadArray(structureFieldInfo.Name, structureFieldInfo.ValueRank, maxArrayDimensions, elementDataTypeSize, beginReadElementsAction, readElementFunction, FixedLayout));
    }

    protected override object ReadBuiltIn(BinaryDecoder decoder, string fieldName, BuiltInType builtInType, uint maxStringLength, bool allowPolymorphic)
    {
        // In fixed layout an extra function returning -1 is passed; otherwise null.
        return decoder.ReadBuiltIn(fieldName, builtInType, maxStringLength, allowPolymorphic, null, FixedLayout ? () => ValueResult.Success(-1L) : null);
    }

#endregion

#region Public methods

    /// <summary>
    /// Performs the decode operation, using the data type definition info
    /// and namespace table provided.
    /// </summary>

    [NotNull]

    public ValueResult<GenericData> Decode([NotNull] UADataTypeInfo dataTypeInfo, [NotNull] [ItemNotNull] string[] namespaceTable)
    {
        // The namespace table feeds the message context, so namespace indexes in the stream are
        // read against it.
        var decoder = new BinaryDecoder(EncodedStream, CreateServiceMessageContext(namespaceTable), false);
        try
        {
            // Top-level call: no field name, no subtyping, a maximum string length of 0 and
            // nesting level 0.
            return DecodeDataType(null, dataTypeInfo, false, 0, 0, decoder);
        }
        catch (Exception exception)
        {
            // Only exceptions the binary decoder utilities classify as expected become a failed
            // result; everything else propagates unchanged.
            if (BinaryDecoderUtilities.IsExpectedException(exception))
            {
                if (exception is System.IO.EndOfStreamException)
                    exception.AddDetail("This may indicate a malformed object body in OPC binary data type definition decoder.");
                var serviceResultException = exception as ServiceResultException;
                serviceResultException?.ImproveMessage();
                decoder.EnhanceException(exception);
                return ValueResult.Failure<GenericData>(exception);
            }
            else
            {
                throw;
            }
        }
        finally
        {
            // Runs in finally, so Detach is called on success, on a converted failure and on a
            // rethrown exception.
            decoder.Detach();
        }
    }

#endregion

    /// <summary>
    /// Typed view of DataTypeSystem; the constructor accepts only a UAOpcBinaryDts.
    /// </summary>
    [NotNull]
    private UAOpcBinaryDts OpcBinaryDts => (UAOpcBinaryDts)DataTypeSystem;
}

}
