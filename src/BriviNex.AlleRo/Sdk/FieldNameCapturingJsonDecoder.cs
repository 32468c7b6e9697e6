/*
 * Extends the capturing wrapper to the IJsonDecoder3 interface, forwarding its members to the
 * inner JSON decoder and keeping, besides the last field name, a list of field names indexed by
 * nesting level. Every capturing read runs the overridden FieldNameAndPositionCapture, which
 * compares the inner decoder's Stack.Count with the list length and then appends, replaces or
 * trims entries, so FieldPath follows the stack. The base gets no stream, so LastFieldPosition is
 * -1 after every capture; CurrentPosition exposes the inner decoder's line and position instead.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk;

internal class FieldNameCapturingJsonDecoder : FieldNameCapturingDecoder, IJsonDecoder3
{
    /// <summary>
    /// The same object the base holds as its IDecoder, kept under the JSON-specific type so the
    /// extra members can be forwarded.
    /// </summary>
    [NotNull]
    private readonly IJsonDecoder3 _innerJsonDecoder;

    /// <summary>
    /// Holds one entry per level of the inner decoder's Stack as seen at the last capture; entries
    /// can be null because null field names are stored as given.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    private readonly List<string> _fieldNameList = new();

    /// <summary>
    /// The null check runs in the base-constructor argument, before _innerJsonDecoder is assigned
    /// from the same reference.
    /// </summary>
    public FieldNameCapturingJsonDecoder([NotNull] IJsonDecoder3 innerJsonDecoder)
        : base(Check.PassThroughNonNull(innerJsonDecoder, nameof(innerJsonDecoder)), null)
    {
        _innerJsonDecoder = innerJsonDecoder;
    }

    /// <summary>
    /// Returns the list itself rather than a copy, so a reference held by a caller changes with
    /// each later capturing read.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    public IReadOnlyList<string> FieldPath => _fieldNameList;

    public (int LineNumber, int LinePosition) CurrentPosition => _innerJsonDecoder.CurrentPosition;

    /// <summary>
    /// The capture override reads Count from this stack, so its depth just before each forwarded
    /// call decides how FieldPath changes.
    /// </summary>
    public Stack<object> Stack => _innerJsonDecoder.Stack;

    public DataValue ReadFlatTopLevelDataValue(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType,
        bool rawMode,
        IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed)
    {
        // Captured before the inner read, so FieldPath and LastFieldName already name this field
        // if the inner decoder throws.
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadFlatTopLevelDataValue(fieldName, dataTypeSchemaHeader, fieldMetaData,
            jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
    }

    public Variant ReadFlatTopLevelOrRawDataVariant(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType,
        bool rawMode,
        IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadFlatTopLevelOrRawDataVariant(fieldName, dataTypeSchemaHeader, fieldMetaData,
            jsonEncodingType, rawMode, recognizedBuiltInTypeList, relaxed);
    }

    public DataValue ReadLosslessDataValue(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadLosslessDataValue(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType);
    }

    public Variant ReadLosslessVariant(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType,
        bool relaxed)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadLosslessVariant(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType,
            relaxed);
    }

    public Variant ReadLossyVariantAutoRecognize(string fieldName, bool isArrayElement, bool canBeArray,
        JsonEncodingType jsonEncodingType, bool flatTopLevel, bool floatTopLevelArrayElement, bool rawMode,
        IReadOnlyList<BuiltInType> recognizedBuiltInTypeList, bool relaxed)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadLossyVariantAutoRecognize(fieldName, isArrayElement, canBeArray, jsonEncodingType,
            flatTopLevel, floatTopLevelArrayElement, rawMode, recognizedBuiltInTypeList, relaxed);
    }

    public DataValue ReadPureRawModeDataValue(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType,
        IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadPureRawModeDataValue(fieldName, dataTypeSchemaHeader, fieldMetaData,
            jsonEncodingType, recognizedBuiltInTypeList, relaxed);
    }

    public Variant ReadPureRawModeVariant(
        string fieldName,
        DataTypeSchemaHeader dataTypeSchemaHeader,
        FieldMetaData fieldMetaData,
        JsonEncodingType jsonEncodingType,
        IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose

        return _innerJsonDecoder.ReadPureRawModeVariant(fieldName, dataTypeSchemaHeader, fieldMetaData, jsonEncodingType,
            recognizedBuiltInTypeList, relaxed);
    }

    public Variant ReadVariantArrayBody(
        string fieldName, BuiltInType builtInType)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerJsonDecoder.ReadVariantArrayBody(fieldName, builtInType);
    }

    public Variant ReadVariantBody(string fieldName, BuiltInType builtInType)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerJsonDecoder.ReadVariantBody(fieldName, builtInType);
    }

    public bool PushStructure(
        [CanBeNull] string fieldName)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        // The capture runs before the push, so the Stack.Count it sees is the depth outside the
        // structure being entered.
        return _innerJsonDecoder.PushStructure(fieldName);
    }

    public bool PushArray(
        [CanBeNull] string fieldName,
        int index)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerJsonDecoder.PushArray(fieldName, index);
    }

    // NOTE: Mimicking the actual decoder.
    public void Pop()
    {
        // Nothing is recorded here; the list keeps its deeper entries until the next capturing
        // read trims it to the new Stack.Count.
        _innerJsonDecoder.Pop();
    }

    // NOTE: Mimicking the actual decoder.
    public bool ReadField(
        [CanBeNull] string fieldName,
        [CanBeNull] out object token)
    {
        using var _ = FieldNameAndPositionCapture(fieldName); // dispose
        return _innerJsonDecoder.ReadField(fieldName, out token);
    }

    protected override IDisposable FieldNameAndPositionCapture(string fieldName)
    {
        // Called first so LastFieldName is set, and its return value, null in the base, is passed
        // back unchanged.
        var baseDisposable = base.FieldNameAndPositionCapture(fieldName);

        var stackCount = Stack.Count;
        // Example: with Stack.Count 2 and list ["a"] the difference is 1 and the name is appended,
        // giving ["a", name]; with Stack.Count 1 and list ["a", "b"] the loop removes "b" and
        // index 0 is overwritten; with equal counts only the last entry is replaced.
        var fieldNameCorrectionCount = stackCount - _fieldNameList.Count;
        
        var fieldNameListIndex = stackCount - 1;
        if (fieldNameCorrectionCount == 1)
        {
            // This is a read that completes interaction with the stack.
            _fieldNameList.Add(fieldName);
        }
        else
        {
            // This read is an intermediate stack operation.
            while (_fieldNameList.Count > stackCount)
            {
                // Removing at index stackCount each time drops entries from the end until the list
                // is no longer than the stack.
                _fieldNameList.RemoveAt(stackCount);
            }
            _fieldNameList[fieldNameListIndex] = fieldName;
        }

        return baseDisposable;
    }
}
