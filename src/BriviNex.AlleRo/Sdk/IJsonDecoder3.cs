using System.Collections.Generic;
using JetBrains.Annotations;
using Newtonsoft.Json;
using BriviNex.BaseLib.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk;

[ExceptionContractAnnotation(true)]
internal interface IJsonDecoder3: IJsonDecoder
{
    /// <summary>
    /// Returns the current position.
    /// </summary>
    [ThrowsNothing()]
    (int LineNumber, int LinePosition) CurrentPosition { get; }

    /// <summary>
    /// Returns the stack.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [ThrowsNothing()]
    Stack<object> Stack { get; }

    /// <summary>
    /// Reads a generic flat (not nested) top-level DataValue.
    /// Intended for loading NetworkMessage, DataSetMessage,
    /// which allow properties as headers (header entries contiguous in one object).
    /// Could possibly also be used for reading DataValue within array at top level.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    DataValue ReadFlatTopLevelDataValue(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,   // only passed at top-level
        JsonEncodingType jsonEncodingType,
        bool rawMode,
        [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed
        );

    /// <summary>
    /// Reads a generic flat (not nested) top-level variant.
    /// Intended for loading NetworkMessage, DataSetMessage,
    /// which allow properties as headers (header entries contiguous in one object).
    /// Could possibly also be used for reading variant within array.
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadFlatTopLevelOrRawDataVariant(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,
        JsonEncodingType jsonEncodingType,
        bool rawMode,
        [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed);

    /// <summary>
    /// Reads a DataValue in lossless encoding.
    /// </summary>
    [CanBeNull]
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    DataValue? ReadLosslessDataValue(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,
        JsonEncodingType jsonEncodingType
        );

    /// <summary>
    /// Reads a variant in lossless encoding.
    /// Somewhat similar to ReadVariantBody.
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadLosslessVariant(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,
        JsonEncodingType jsonEncodingType,
        bool relaxed
        );

    /// <summary>
    /// Reads a variant.
    /// If the top-level data structure is a simple object, then expects a "type" property,
    /// and the type determines how the "value" property (or "sv", "rv", "iv" etc.) will be parsed.
    /// Gets the BuiltInType and calls the appropriate ReadXxx methods.
    /// (Note that this code is never executed at top-level of DataValues etc...)
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadLossyVariantAutoRecognize(
        [CanBeNull] string? fieldName,
        bool isArrayElement,
        bool canBeArray,
        JsonEncodingType jsonEncodingType,
        bool flatTopLevel,
        bool flatTopLevelArrayElement,
        bool rawMode,
        [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed);

    /// <summary>
    /// Reads a DataValue in "unassisted raw" mode. In this mode, we continuously read, until we get EndOfInput.
    /// This makes it possible to read all kinds of UADP-specific variants without going too deep
    /// into all their variety.
    /// Intended for loading NetworkMessage, DataSetMessage,
    /// which allow properties as headers (header entries contiguous in one object).
    /// </summary>
    [CanBeNull]
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    DataValue? ReadPureRawModeDataValue(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,
        JsonEncodingType jsonEncodingType,
        [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed);

    /// <summary>
    /// Reads a variant in "unassisted raw" mode. In this mode, we continuously read, until we get EndOfInput.
    /// This makes it possible to read all kinds of UADP-specific variants without going too deep
    /// into all their variety.
    /// Intended for loading NetworkMessage, DataSetMessage,
    /// which allow properties as headers (header entries contiguous in one object).
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadPureRawModeVariant(
        [CanBeNull] string? fieldName,
        [CanBeNull] DataTypeSchemaHeader? dataTypeSchemaHeader,
        [CanBeNull] FieldMetaData? fieldMetaData,
        JsonEncodingType jsonEncodingType,
        [NotNull] IReadOnlyList<BuiltInType> recognizedBuiltInTypeList,
        bool relaxed);

    /// <summary>
    /// Reads an array variant body.
    /// It is assumed that the "hint" property has already been read, but the hint object
    /// has not been ended.
    /// If the array header is not present, expects a "type" property, and the type name
    /// determines how the "value" property (or "av" property, or whatever) will be parsed.
    /// Gets the BuiltInType and calls the appropriate ReadXxxArray methods.
    /// (Note that this code _IS_ executed at top-level of DataValues etc...)
    /// In this variant, variant properties are not recognized structurally (only via the "type").
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadVariantArrayBody(
        [CanBeNull] string? fieldName,
        BuiltInType builtInType);

    /// <summary>
    /// Reads a variant body.
    /// It is assumed that the "type" property has already been read
    /// but the object hasn't been ended.
    /// Gets the BuiltInType and calls the appropriate ReadXxx methods.
    /// (Note that this code _IS_ executed at top-level of DataValues etc...)
    /// In this variant, variant properties are not recognized structurally (only via the "type").
    /// </summary>
    [Throws(typeof(System.IO.IOException))]
    [Throws(typeof(JsonException))]
    [Throws(typeof(System.FormatException))]
    [Throws(typeof(System.OverflowException))]
    [Throws(typeof(ServiceResultException))]
    Variant ReadVariantBody(
        [CanBeNull] string? fieldName,
        BuiltInType builtInType);

}
