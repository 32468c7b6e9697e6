/*
 * Writes GenericData values as OPC binary bytes by supplying the binary-specific steps of the
 * generic UADataTypeDefinitionEncoder<BinaryEncoder> walk. Encode wraps the constructor's stream
 * in a BinaryEncoder and starts the base EncodeDataType recursion, which calls back here for
 * structures with optional fields, unions, arrays and built-in values. The byte layout mirrors the
 * decoder in this document: a 32-bit presence mask before optional fields and a 1-based switch
 * value before a union member. With FixedLayout set, absent fields and unused union space are
 * filled with padding, so every value of a type takes the same number of bytes.
 */
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using System;
using System.Linq;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
internal sealed class UAOpcBinaryDataTypeDefinitionEncoder : UADataTypeDefinitionEncoder<BinaryEncoder>
{

    public UAOpcBinaryDataTypeDefinitionEncoder(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] Func<object, UABuiltInType, ValueResult> convertToSdkFunction,
        bool conversionIsLoose, bool fixedLayout,
        [NotNull] System.IO.Stream encodedStream)
        : base(
            Check.PassThroughNonNull(dataTypeSystem, nameof(dataTypeSystem)),
            Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Check.PassThroughNonNull(convertToSdkFunction, nameof(convertToSdkFunction)),
            conversionIsLoose, fixedLayout, Check.PassThroughNonNull(encodedStream, nameof(encodedStream)))
    {
    }

#region Protected methods

    /// <inheritdoc />
    ///
    /// <param name="structureTypeInfo">The type within which the <paramref name="structureFieldInfo"/> parameter lives. </param>

    protected override OperationResult EncodeStructureField(UAStructureTypeInfo structureTypeInfo, UAStructureFieldInfo structureFieldInfo, GenericData genericData, int nestingLevel, BinaryEncoder encoder)
    {
        // Delegates unchanged to the base; EncodeStructureWithOptionalFields and EncodeUnionData
        // call it once for each field they write.
        return base.EncodeStructureField(structureTypeInfo, structureFieldInfo, genericData, nestingLevel, encoder);
    }

    /// <summary>
    /// Writes a structure which has optional fields (<seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UAStructureType.HasOptionalFields"/>)
    /// </summary>

    protected override OperationResult EncodeStructureWithOptionalFields(
        string fieldName, UAStructureTypeInfo structureTypeInfo,
        StructuredData structuredData, int nestingLevel, BinaryEncoder encoder)
    {
        // Bit n is set when the (n+1)-th optional field is present in the data. Example: optional
        // A present, required B, optional C absent, optional D present gives bits 0 and 2, mask 5.
        uint mask = 0;

        int maxOptionalFieldCount = 0;

        // Compute the mask of the optional fields present, and write it.
        foreach (var fieldInfo in structureTypeInfo.FieldInfos)
            if (fieldInfo.IsOptional)
            {
                maxOptionalFieldCount++;
                // The mask has 32 bits, so a 33rd optional field fails here before the shift could
                // run out of bits.
                if (maxOptionalFieldCount > 32)
                    return ValueResult.Failure<GenericData>(new UAEngineException(
                        UAEngineReasonCode.DataTypeSchemaEncoderMaxOptionalFields,
                        $"The number of optional fields in structure type \"{structureTypeInfo}\" is over the maximum (32) in OPC binary data type definition encoder."));
                if (structuredData.FieldData.ContainsKey(fieldInfo.Name))
                    mask |= (((uint)1) << (maxOptionalFieldCount - 1));
            }

        // The mask is written before any field, where the decoder reads it first.
        encoder.WriteUInt32(null, mask);

        // Write the fields.
        foreach (var fieldInfo in structureTypeInfo.FieldInfos)
        {
            // Output follows FieldInfos order, not the order of the data's dictionary; entries
            // whose names match no field info are not written.
            if (!structuredData.FieldData.TryGetValue(fieldInfo.Name, out var fieldData))
            {
                // Only optional fields may be left out; a missing required field fails.
                if (!fieldInfo.IsOptional)
                    return OperationResult.Failure(new UAEngineException(
                        UAEngineReasonCode.DataTypeSchemaInvalidFieldValue,
                        $"Non-optional field '{fieldInfo}' of a structure (with optional fields) with structure type \"{structureTypeInfo}\" not found in the structured data value in OPC binary data type definition encoder."));
                if (FixedLayout)
                {
                    var structureFieldSizeResult = OpcBinaryDts.GetStructureFieldSize(fieldInfo, FixedLayout);
                    if (!structureFieldSizeResult.Succeeded)
                        return structureFieldSizeResult;
                    var structureFieldSize = structureFieldSizeResult.Value;
                    // Padding of the field's fixed size takes the place of the absent field, so
                    // the decoder's matching seek lands on the next field.
                    encoder.WritePadding(structureFieldSize);
                }
                continue;
            }
            var operationResult = EncodeStructureField(structureTypeInfo, fieldInfo, fieldData, nestingLevel, encoder);
            if (!operationResult.Succeeded)
                return operationResult;
        }

        return OperationResult.Success;
    }

    protected override OperationResult EncodeUnionData(string fieldName, UADataTypeInfo dataTypeInfo, UnionData unionData, bool allowSubtyping, int nestingLevel, BinaryEncoder encoder)
    {
        // Union data is written only against structure type info; any other kind of data type info
        // fails before a byte is written.
        if (!(dataTypeInfo is UAStructureTypeInfo structureTypeInfo))
            return OperationResult.Failure(new UAEngineException(
                UAEngineReasonCode.DataTypeSchemaInvalidUnionDataTypeInfo,
                $"Data type info \"{dataTypeInfo}\" is unexpectedly a '{dataTypeInfo.GetType().Name}' for union data in OPC binary data type definition encoder."));
        uint switchFieldValue = 0;
        var switchFieldName = unionData.FieldName;
        if (!string.IsNullOrEmpty(switchFieldName))
        {
            // The first field whose name matches is chosen. Example: "B" in fields A, B, C has
            // index 1 and switch value 2.
            var fieldIndex = structureTypeInfo.FieldInfos.FindIndex(info => info.Name == switchFieldName);
            if (fieldIndex < 0)
                return OperationResult.Failure(new UAEngineException(
                    UAEngineReasonCode.DataTypeSchemaUnionSwitchFieldNotFound,
                    $"Union data switch field '{switchFieldName}' not found in structure type info \"{structureTypeInfo}\" in OPC binary data type definition encoder."));
            // Stored 1-based so that 0 stays free for a union with no selected field.
            switchFieldValue = (uint)(fieldIndex + 1);
        }
        // The switch value is written even when 0, so the decoder can always read it.
        encoder.WriteUInt32(null, switchFieldValue);

        // Write the union in its Array form.
        if (switchFieldValue != 0)
        {
            var fieldValue = unionData.FieldValue;
            // A selected member needs a value; a null one fails after the switch value has been
            // written.
            if (fieldValue == null)
                return OperationResult.Failure(new UAEngineException(
                    UAEngineReasonCode.DataTypeSchemaNullUnionFieldValue,
                    $"Value of union data switch field '{switchFieldName}' is null in structure type info \"{structureTypeInfo}\" in OPC binary data type definition encoder."));

            var fieldInfo = structureTypeInfo.FieldInfos[(int)switchFieldValue - 1];
            // Taken after the switch value, so written size and padding cover only the union's
            // body.
            var streamPositionIfFixed = FixedLayout ? GetPosition(encoder) : -1;
            var operationResult = EncodeStructureField(
                structureTypeInfo, fieldInfo, fieldValue, nestingLevel, encoder);
            if (!operationResult.Succeeded)
                return operationResult;
            // If this is supposed to be the fixed layout, calculate and add padding so that the size of the written stream
            // is the same as the actual size of the struct in memory.
            if (FixedLayout)
            {
                var structureSizeResult = OpcBinaryDts.GetStructureSize(structureTypeInfo, FixedLayout);
                if (!structureSizeResult.Succeeded)
                    return structureSizeResult;
                var structureSize = structureSizeResult.Value;
                var writtenStructureSize = GetPosition(encoder) - streamPositionIfFixed;
                // Pads the union up to its declared size. For example, a 16-byte union holding a
                // 4-byte member gets 12 bytes of padding. This runs only when a field is selected;
                // a union with no selected field is padded to its full size below.
                var paddingSize = structureSize - writtenStructureSize;
                encoder.WritePadding(paddingSize);
            }
        }
        else if (FixedLayout)
        {
            var structureSizeResult = OpcBinaryDts.GetStructureSize(structureTypeInfo, FixedLayout);
            if (!structureSizeResult.Succeeded)
                return structureSizeResult;
            encoder.WritePadding(structureSizeResult.Value);
        }
        return OperationResult.Success;
    }

    [MustUseReturnValue]
    protected override long GetPosition(BinaryEncoder encoder)
    {
        return Check.PassThroughNonNull(encoder, nameof(encoder)).GetStream().Position;
    }

    protected override OperationResult WriteArray(BinaryEncoder encoder, UAStructureFieldInfo structureFieldInfo, UInt32Collection maxArrayDimensions, Func<long[]> getArrayDimensionsFunction, Func<BinaryEncoder, long[], Exception> writeElementFunction)
    {
        var elementDataTypeSizeResult = OpcBinaryDts.GetElementDataTypeSizeInStructureField(structureFieldInfo.DataTypeInfo, structureFieldInfo.MaximumStringLength, FixedLayout);
        if (!elementDataTypeSizeResult.Succeeded)
            return elementDataTypeSizeResult;
        var elementDataTypeSize = elementDataTypeSizeResult.Value;

        // The dimensions handed to the encoder are the field's declared ArrayDimensions, each cast
        // to uint, with the element size looked up above and FixedLayout.
        encoder.WriteArray(structureFieldInfo.Name, structureFieldInfo.ValueRank, new UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint)l)), FixedLayout, elementDataTypeSize, getArrayDimensionsFunction, writeElementFunction);
        return OperationResult.Success;
    }

    protected override void WriteBuiltIn(BinaryEncoder encoder, string fieldName, BuiltInType builtInType,
        uint maxStringLength, bool allowPolymorphic, object value)
    {
        // In fixed layout an extra function returning -1 is passed; otherwise null.
        encoder.WriteBuiltIn(fieldName, builtInType, maxStringLength, allowPolymorphic, FixedLayout ? ()=> -1L : null, value);
    }

#endregion

#region Public methods

    /// <summary>
    /// Performs the encoding operation, using the type info
    /// and namespace table provided.
    /// </summary>

    [NotNull]
    [ThrowsNothing]
    public OperationResult Encode([NotNull] UADataTypeInfo dataTypeInfo, [NotNull] GenericData genericData, [NotNull] [ItemNotNull] string[] namespaceTable)
    {
        // The namespace table feeds the message context, so namespace indexes are written against
        // it.
        var encoder = new BinaryEncoder(EncodedStream, CreateServiceMessageContext(namespaceTable), false);
        try
        {
            // Top-level call: no field name, no subtyping, a maximum string length of 0 and
            // nesting level 0.
            return EncodeDataType(null, dataTypeInfo, genericData, false, 0, 0, encoder);
        }
        catch (Exception exception)
        {
            // Expected encoder exceptions become a failed result with only the service result
            // message improved; others propagate.
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
                var serviceResultException = exception as ServiceResultException;
                serviceResultException?.ImproveMessage();
                return OperationResult.Failure(exception);
            }
            else
            {
                throw;
            }
        }
        finally
        {
            // Runs in finally, so Detach is called whether encoding succeeds, fails or throws.
            encoder.Detach();
        }
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        return "OPC Binary";
    }

#endregion

    /// <summary>
    /// Typed view of DataTypeSystem; the constructor accepts only a UAOpcBinaryDts.
    /// </summary>
    [NotNull]
    private UAOpcBinaryDts OpcBinaryDts => (UAOpcBinaryDts)DataTypeSystem;
}

}
