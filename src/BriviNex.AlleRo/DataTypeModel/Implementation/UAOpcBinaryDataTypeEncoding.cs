/*
 * Answers the questions an OPC binary structured-type encoder or decoder asks about each field:
 * how long it is, whether it appears at all given its length and switch fields, and what integer
 * an earlier field holds. Values of earlier fields arrive as a dictionary from field name to
 * GenericData, so length and switch fields are resolved by name and must precede the field that
 * refers to them. GetFieldValueInt64 converts primitive data directly; for other data it builds a
 * bit array from enumeration, opaque or sequence data and reads that as an unsigned number. Errors
 * detected here come back as failed ValueResults carrying a UAEngineException, while a null result
 * means a lookup found nothing. Only the UTF-8 helpers use instance state, the shared encoding
 * field.
 */
namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

using System.Collections;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using Opc.Ua.Schema.Binary;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Utilities.Internal;
using System.Numerics;

#region Specialized by ContextTranslate

using BriviNex.BaseLib.Annotations;

#endregion

/// <summary>
/// Encapsulates the encoding and decoding of types, fields, and values,
/// described by a <see cref="UAOpcBinaryDataTypeEntry"/>.
/// </summary>
[SuppressMessage("ReSharper", "UseStringInterpolation")]
[SuppressMessage("ReSharper", "InlineOutVariableDeclaration")]
// ReSharper disable once PartialTypeWithSinglePart
internal sealed class UAOpcBinaryDataTypeEncoding
{
    /// <summary>
    /// Gets the name of the type of a field specified by a field specification.
    /// </summary>
    [PublicAPI]
    [NotNull]
    public static ValueResult<System.Xml.XmlQualifiedName> GetFieldTypeName(
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [NotNull] string sanitizedName)
    {
        // Type name
        var typeName = fieldType.TypeName;
        // A field without a type name cannot be resolved to a type, so this fails instead of
        // returning a null name.
        if (typeName is null)
            return ValueResult.Failure<System.Xml.XmlQualifiedName>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingFieldTypeNameMissing, "Field \"{2}\" of structured type \"{1}\" in data type dictionary \"{0}\" does not contain the type name.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, sanitizedName, structuredType.Name)));
        return ValueResult.Success(typeName);
    }

    /// <summary>
    /// Gets the value of the field using a requested lookup function, named by a field name
    /// and expected to be primitive or an opaque of length at most 8 bytes.
    /// </summary>
    [PublicAPI]
    [CanBeNull]
    public static ValueResult<long> GetFieldValueInt64(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary,
        [NotNull] string fieldName)
    {
        // Look for the field
        if (!fieldDataDictionary.TryGetValue(fieldName, out var fieldGenericData))
            return null;

        // If it is primitive data, get it.
        if ((fieldGenericData is PrimitiveData primitiveData))
        {
            // A field absent from the dictionary was returned as null above, not as a failure, so
            // each caller chooses its own default. Primitive values are converted with the
            // invariant culture, so the result does not depend on the thread's current culture.
            var value = primitiveData.Value;
            var exception = ConvertUtilities.TryToInt64(value, System.Globalization.CultureInfo.InvariantCulture, out var int64Value);
            // The converter reports failure as a returned exception. Here it becomes the inner
            // exception of the engine error, and the message adds the runtime type of the value.
            if (exception != null)
                return ValueResult.Failure<long>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingCannotConvertPrimitiveLengthOrSwitchValueToInteger, "The value of field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\", used as a length or switch field, is primitive data that cannot be converted to an integer. The value type is \"{3}\".".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName, value?.GetType()), exception));
            return ValueResult.Success(int64Value);
        }

        // Get the bit array.
        var getFieldValueBitArrayResult = GetFieldValueBitArray(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldName, fieldGenericData);
        // Non-primitive values, meaning enumeration, opaque, or a sequence of them, are first
        // flattened into bits. A failure there, such as an unsupported data kind, is passed
        // through unchanged.
        if (!getFieldValueBitArrayResult.Succeeded)
            return ValueResult.FromFailed<long>(getFieldValueBitArrayResult);

        // If it is opaque data of size ≤ 8 bytes, return the value.
        var uInt64Result = getFieldValueBitArrayResult.Value.TryToUInt64(c_uint64BitSize - 1, out var uInt64Value);
        // The bits are read as an unsigned number by TryToUInt64, passing 63 (c_uint64BitSize
        // minus one). A non-null returned exception means the conversion failed, and it becomes
        // the inner exception of this failure. On success the unsigned result is cast to long.
        if (uInt64Result is not null)
            return ValueResult.Failure<long>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingCannotConvertBase2LengthOrSwitchValueToInteger, "The value of field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\", used as a length or switch field, is Base-2 data that cannot be converted to an integer.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName), uInt64Result));
        return ValueResult.Success((long) uInt64Value);
    }

    /// <summary>
    /// Gets the field value length, in bits.
    /// </summary>
    [NotNull]
    public static ValueResult<int> GetLengthInBits(
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] OpaqueType opaqueType)
    {
        // An opaque type carries its width only when LengthInBitsSpecified is set. Without it
        // there is no width to fall back on, so this fails.
        if (!opaqueType.LengthInBitsSpecified)
            return ValueResult.Failure<int>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueTypeLengthInBitsNotSpecified, "Length in bits is not specified for opaque type \"{1}\" in data type dictionary \"{0}\".".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name)));
        var lengthInBits = opaqueType.LengthInBits;
        // Zero passes this check and is returned as a valid width; only negative values are
        // rejected. For example, -8 fails and 8 succeeds.
        if (lengthInBits < 0)
            return ValueResult.Failure<int>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingOpaqueTypeLengthInBitsInvalid, "Length in bits ({2}) of opaque type \"{1}\"  in data type dictionary \"{0}\" is invalid (negative).".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name, lengthInBits)));
        return ValueResult.Success(lengthInBits);
    }

    /// <summary>
    /// Gets the ordinal value of the data type specifeid by the qualified type name. Returns null if not found.
    /// </summary>
    [PublicAPI]
    [CanBeNull]
    public static ValueResult<BitArray> GetOrdinalBitArray(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] System.Xml.XmlQualifiedName typeQualifiedName,
        [NotNull] object value)
    {
        // The namespace of the qualified name selects the intrinsic dictionary in the data type
        // system, and the local name then selects the type within it.
        var namespaceUri = typeQualifiedName.Namespace;
        var intrinsicDataTypeDictionary = dataTypeSystem.FindIntrinsicDataTypeDictionary(namespaceUri);
        // An unknown namespace gives null rather than a failure. GetFieldValueBitArrayElement
        // relies on this to fall through to its generic unrecognized-kind error.
        if (intrinsicDataTypeDictionary is null)
            return null;
        var typeName = typeQualifiedName.Name;
        // Whatever the dictionary returns, including a failure, is handed back as it is.
        return intrinsicDataTypeDictionary.GetOrdinalBitArray(typeName, value);
    }

    // ReSharper disable once UnusedParameter.Local
    /// <summary>
    /// Gets the bits in the value of the field name specified, if due to type of the value,
    /// it is enumeration data, a sequence, or primitive or opaque data.
    /// Returns a failure if the field value is not of a recognized data type kind.
    /// </summary>
    [NotNull]
    private static ValueResult<BitArray> GetFieldValueBitArray(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [NotNull] string fieldName,
        [NotNull] GenericData fieldGenericData)
    {
        // Dispatches on the runtime kind of the decoded value. Enumerations and sequences are
        // handled here; everything else goes to GetFieldValueBitArrayElement, which accepts only
        // primitive and opaque data.
        switch (fieldGenericData)
        {
            case EnumerationData enumerationData:
            {
                // -1 marks the width as unknown, so the fallback below applies both when the
                // enumeration has no data type and when its data type reports a negative size.
                var lengthInBits = -1;
                var dataType = enumerationData.DataType;
                if (dataType != null)
                    lengthInBits = dataType.SizeInBits;
                // The fallback width is 63 bits (c_uint64BitSize minus one). For example, an
                // enumeration whose data type has SizeInBits 32 yields a 32-bit array, and one
                // without a data type yields 63 bits.
                if (lengthInBits < 0)
                    lengthInBits = c_uint64BitSize - 1;
                return ValueResult.Success(enumerationData.GetBitArray(lengthInBits));
            }
            case SequenceData sequenceData:
            {
                // The array starts empty, so an empty sequence succeeds with a zero-length bit
                // array.
                var bitArray = new BitArray(0);
                foreach (var item in sequenceData.Elements)
                {
                    // Each element goes through the element method, not back through this one.
                    // Elements that are themselves enumerations or sequences therefore end in the
                    // unrecognized-kind failure, and the first failing element aborts the whole
                    // sequence.
                    var fieldBitArrayResult = GetFieldValueBitArrayElement(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldName, item);
                    if (!fieldBitArrayResult.Succeeded)
                        return fieldBitArrayResult;
                    var itemBitArray = fieldBitArrayResult.Value;
                    var oldLength = bitArray.Length;
                    // Raising Length keeps the existing bits and appends cleared ones, which the
                    // loop then overwrites in element order. For example, elements of 3 and 5 bits
                    // give an 8-bit array: the first element fills bits 0 to 2 and the second
                    // fills bits 3 to 7.
                    bitArray.Length += itemBitArray.Length;
                    for (var i = 0; i < itemBitArray.Length; i++)
                        bitArray[oldLength + i] = itemBitArray[i];
                }
                return ValueResult.Success(bitArray);
            }
            default:
                return GetFieldValueBitArrayElement(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldName, fieldGenericData);
        }
    }

    /// <summary>
    /// Gets the bits in the value of the field name specified, if due to type of the value,
    /// it is either primitive data or opaque data.
    /// Returns a failure if the field value is not primitive or opaque.
    /// </summary>
    [NotNull]
    private static ValueResult<BitArray> GetFieldValueBitArrayElement(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [NotNull] string fieldName,
        [NotNull] GenericData fieldGenericData)
    {
        switch (fieldGenericData)
        {
            case PrimitiveData primitiveData:
            {
                var value = primitiveData.Value;
                // A null primitive value has no bits to produce, so it fails with its own error
                // code before any type lookup.
                if (value is null)
                    return ValueResult.Failure<BitArray>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingPrimitiveDataFieldValueNull,("The value of primitive data field \"{0}\" of structured type \"{1}\" in the data type dictionary \"{2}\" is null.".FormatCurrent(fieldName, structuredType.Name, dataTypeEntry.DataTypeDictionaryEntry.Descriptor))));
                // A primitive value needs a type to define its bits. The type comes from the
                // TypeName of the fieldType passed in and is resolved through the intrinsic
                // dictionary of its namespace.
                var typeName = fieldType.TypeName;
                if (typeName is not null)
                {
                    // Type name specified at field definition, as base name only.
                    var ordinalBitArray = GetOrdinalBitArray(dataTypeSystem, typeName, value);
                    // A failed lookup keeps its exception and gains a detail naming the length or
                    // switch field. A null result (no intrinsic dictionary) drops out of the
                    // switch to the generic failure below, and so does a null type name.
                    if (ordinalBitArray is not null) // If null, continue with "fail!"
                        return !ordinalBitArray.Succeeded
                            ? ValueResult.Failure<BitArray>(ordinalBitArray.Exception.AddDetail("Obtaining bits of length or switch field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\".".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName)))
                            : ordinalBitArray;
                }
                break;
            }
            case OpaqueData opaqueData:
                // Opaque data already holds its bits, so its BitArray is returned directly,
                // whatever its length.
                return ValueResult.Success(opaqueData.Value);
        }

        // Reached by primitive values that could not be resolved to ordinal bits and by any other
        // data kind. The message reports the value's DataTypeKind.
        return ValueResult.Failure<BitArray>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingLengthOrSwitchFieldValueTypeNotRecognized, "The value of field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\", used as a length or switch field, is not of a recognized data type kind (primitive, opaque, enumeration, or a sequence of primitive or opaque), but rather \'{3}\'.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName, fieldGenericData.DataTypeKind)));
    }

    /// <summary>
    /// Gets the referenced length field type, or Failure if not found.
    /// </summary>
    [NotNull]
    private static ValueResult<FieldType> GetLengthFieldType(
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType)
    {
        // The reference is by name: the first field whose Name equals LengthField is taken, so
        // with duplicate names the earliest one wins.
        var lengthField = fieldType.LengthField;
        var lengthFieldType = structuredType.Field?.FirstOrDefault(field => field.Name == lengthField);
        // Because of the null-conditional above, a structured type with no field collection is
        // treated like one that lacks the named field.
        if (lengthFieldType is null)
            return ValueResult.Failure<FieldType>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingLengthFieldNotInStructuredType, "Field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\" references a length field \"{3}\" which is not part of this structured type.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, lengthField)));
        return ValueResult.Success(lengthFieldType);
    }

    /// <summary>
    /// Decodes a byte array representing a string in the UTF-8 format.
    /// </summary>
    [NotNull]
    public ValueResult<string> DecodeUtf8([NotNull] byte[] byteArray)
    {
        // A non-null exception from TryGetString marks bytes that could not be decoded, and it
        // becomes the inner exception of the failure.
        var exception = this._utf8Encoding.TryGetString(byteArray, out var @string);
        // The message shows the input only in shortened form, through Ellipt(60).
        if (exception is not null)
            return ValueResult.Failure<string>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingCannotDecodeUtf8, $"The input byte sequence ({Convert.ToString(byteArray, System.Globalization.CultureInfo.CurrentCulture)?.Ellipt(60)}) contains invalid an Unicode code point or a character cannot be converted.", exception));
        return ValueResult.Success(@string);
    }

    /// <summary>
    /// Determines the field length during decoding.
    /// </summary>
    [NotNull]
    public ValueResult<long> DetermineFieldLength(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
    {
        // Starts at 0, which is the result when the field has neither Length nor LengthField.
        long fieldLength = 0;
        if (fieldType.LengthSpecified)
        {
            // Length and LengthField are mutually exclusive; having both is rejected rather than
            // letting one win.
            if (!string.IsNullOrEmpty(fieldType.LengthField))
                return ValueResult.Failure<long>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingBothLengthAndLengthFieldGiven, "Both Length and LengthField attributes are given for field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\".".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name)));
            // A fixed Length comes straight from the field definition, without consulting any
            // decoded data.
            fieldLength = fieldType.Length;
        }
        else if (!string.IsNullOrEmpty(fieldType.LengthField))
        {
            var lengthField = fieldType.LengthField;
            // Existence is checked first, which also guarantees Field is non-null for the
            // precedence test that follows. That test keeps the fields up to, but not including,
            // this one (compared by reference), and the length field must be among them. For
            // example, in [Count, Items] Items may use Count, but in [Items, Count] it may not.
            var getLengthFieldTypeResult = GetLengthFieldType(dataTypeEntry, structuredType, fieldType);
            if (!getLengthFieldTypeResult.Succeeded)
                return ValueResult.FromFailed<long>(getLengthFieldTypeResult);
            // Must be defined earlier in this structure (the length field does not precede this field)
            if (!(structuredType.Field?.TakeWhile(field => field != fieldType)).Any(field => field.Name == lengthField))
                return ValueResult.Failure<long>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingLengthFieldDoesNotPrecedeCurrentField, "Field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\" references a length field \"{3}\" which is part of this structured type but does not precede the current field.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, lengthField)));

            // The length value is taken from the data decoded so far, which is why the length
            // field must come earlier.
            var getFieldValueInt64Result = GetFieldValueInt64(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary, lengthField);
            // A failed conversion is returned unchanged. A null result, meaning the length field
            // is not in the dictionary, is not treated as an error.
            if (getFieldValueInt64Result is not null && !getFieldValueInt64Result.Succeeded)
                return getFieldValueInt64Result;
            // A length field missing from the dictionary yields 1, while a decoded value of 5
            // yields 5. Negative values are passed through unchanged.
            fieldLength = getFieldValueInt64Result?.Value ?? 1; // "no value" means optional field which has never arrived
        }
        return ValueResult.Success(fieldLength);
    }

    /// <summary>
    /// Encodes a string as a UTF-8 byte sequence.
    /// </summary>
    [NotNull]
    public ValueResult<byte[]> EncodeUtf8([NotNull] string @string)
    {
        // Uses the same shared encoding instance as DecodeUtf8. A returned exception marks a
        // string that cannot be encoded.
        var exception = this._utf8Encoding.TryGetBytes(@string, out var byteArray);
        // Only a shortened form of the string, through Ellipt(20), goes into the message.
        if (exception is not null)
            return ValueResult.Failure<byte[]>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingCannotEncodeUtf8, "The character in the string (\"{0}\") cannot be converted to an output byte sequence.".FormatCurrent(@string.Ellipt(20)), exception));
        return ValueResult.Success(byteArray);
    }

    /// <summary>
    /// Gets the value of the switch field.
    /// </summary>
    [NotNull]
    public ValueResult<long> GetSwitchFieldValue(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary,
        [NotNull] string switchField)
    {
        // Unlike DetermineFieldLength, which defaults a missing length value to 1, a switch field
        // missing from the dictionary is an error here: presence cannot be decided without its
        // value.
        var getResult = GetFieldValueInt64(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary, switchField);
        if (getResult is null)
            return ValueResult.Failure<long>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingSwitchFieldNotPresentInEncodedValue, "Field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\" references a switch field \"{3}\" which is not present in the encoded value.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, switchField)));
        // Both conversion failures and successes are returned exactly as GetFieldValueInt64
        // produced them.
        return getResult;
    }

    /// <summary>
    /// Determines whether the field identified by a field specification is encoded.
    /// </summary>
    [PublicAPI]
    [NotNull]
    public ValueResult<bool> IsEncodedFieldPresent(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
    {
        // Length
        var isEncodedDueToLengthResult = IsEncodedFieldPresentDueToLength(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary);
        // Length is checked before the switch. A field ruled out by a negative length value is
        // reported absent without evaluating its switch field, so switch errors never surface for
        // it.
        if (!isEncodedDueToLengthResult.Succeeded)
            return isEncodedDueToLengthResult;
        if (!isEncodedDueToLengthResult.Value)
            return ValueResult.Success(false);

        // Switch
        return IsEncodedFieldPresentDueToSwitch(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary);
    }

    /// <summary>
    /// Determines whether the field is encoded in terms of its Length.
    /// </summary>
    [NotNull]
    public ValueResult<bool> IsEncodedFieldPresentDueToLength(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
    {
        var lengthField = fieldType.LengthField;
        // A field without a LengthField is always present as far as length is concerned.
        if (string.IsNullOrEmpty(lengthField))
            return ValueResult.Success(true);

        // Identify the length field type and ensure it is part of this structured type.
        var getLengthFieldTypeResult = GetLengthFieldType(dataTypeEntry, structuredType, fieldType);
        // Only the existence of the length field is checked here, not that it precedes this field;
        // DetermineFieldLength enforces that order.
        if (!getLengthFieldTypeResult.Succeeded)
            return ValueResult.FromFailed<bool>(getLengthFieldTypeResult);

        var getFieldValueInt64Result = GetFieldValueInt64(dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary, lengthField);
        // A length field not yet in the dictionary counts as present, which matches
        // DetermineFieldLength's fallback length of 1.
        if (getFieldValueInt64Result is null)
            return ValueResult.Success(true); // Present due to lack of encoding

        // A conversion failure stops the check. Otherwise the sign decides: -1 gives absent, while
        // 0 and 3 give present, so a zero-length field is still encoded.
        if (!getFieldValueInt64Result.Succeeded)
            return ValueResult.FromFailed<bool>(getFieldValueInt64Result);

        // If length is negative, it is interpreted as null.
        return ValueResult.Success(getFieldValueInt64Result.Value >= 0);
    }

    /// <summary>
    /// Determines whether the field is encoded in terms of its Switch and SwitchOperand/SwitchValue attributes.
    /// </summary>
    [NotNull]
    public ValueResult<bool> IsEncodedFieldPresentDueToSwitch(
        [NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] FieldType fieldType,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
    {
        var switchField = fieldType.SwitchField;
        // A field without a SwitchField is unconditional.
        if (string.IsNullOrEmpty(switchField))
            return ValueResult.Success(true);

        // First find the mentioned switch field.
        var switchFieldType = structuredType.Field.FirstOrDefault(field => field.Name == switchField);
        // The switch field is looked up by name, and the first match wins.
        if (switchFieldType is null)
            return ValueResult.Failure<bool>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingSwitchFieldNotInStructuredType, "Field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\" references a switch field \"{3}\" which is not part of this structured type.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, switchField)));
        // The switch field must come before this field in declaration order, compared by reference
        // to fieldType, because its value has to be decoded first.
        if (!(structuredType.Field.TakeWhile(field => field != fieldType)).Any(field => field.Name == switchField))
            return ValueResult.Failure<bool>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryEncodingSwitchFieldDoesNotPrecedeCurrentField, "Field \"{2}\" of structured type \"{1}\" in the data type dictionary \"{0}\" references a switch field \"{3}\" which is part of this structured type but does not precede the current field.".FormatCurrent(dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, switchField)));

        // The value is read using the switch field's own definition. GetSwitchFieldValue has
        // already turned a missing value into a failure.
        var getSwitchFieldValueResult = GetSwitchFieldValue(dataTypeSystem, dataTypeEntry, structuredType, switchFieldType, fieldDataDictionary, switchField);
        if (!getSwitchFieldValueResult.Succeeded)
            return ValueResult.FromFailed<bool>(getSwitchFieldValueResult);
        var switchFieldValue = getSwitchFieldValueResult.Value;

        SwitchOperand switchOperand;
        long switchValue;
        // Defaults: a SwitchValue without a SwitchOperand compares with Equals. With no
        // SwitchValue at all, the test becomes "not equal to 0", so the switch field acts as a
        // boolean flag.
        if (fieldType.SwitchValueSpecified)
        {
            switchValue = fieldType.SwitchValue;
            switchOperand = fieldType.SwitchOperandSpecified ? fieldType.SwitchOperand : SwitchOperand.Equals;
        }
        else
        {
            switchOperand = SwitchOperand.NotEqual;
            switchValue = 0;
        }
        // Starts false, so an operand value not handled below leaves the field absent.
        var fieldIsPresent = false;
        switch (switchOperand)
        {
            case SwitchOperand.Equals:
                // The switch field's value is the left operand. For example, a switch value of 3
                // with SwitchValue 2 and GreaterThan gives 3 > 2, so the field is present.
                fieldIsPresent = switchFieldValue == switchValue;
                break;
            case SwitchOperand.GreaterThan:
                fieldIsPresent = switchFieldValue > switchValue;
                break;
            case SwitchOperand.LessThan:
                fieldIsPresent = switchFieldValue < switchValue;
                break;
            case SwitchOperand.GreaterThanOrEqual:
                fieldIsPresent = switchFieldValue >= switchValue;
                break;
            case SwitchOperand.LessThanOrEqual:
                fieldIsPresent = switchFieldValue <= switchValue;
                break;
            // This case also serves the no-SwitchValue default: a switch value of 0 gives absent,
            // and 1 or -4 gives present.
            case SwitchOperand.NotEqual:
                fieldIsPresent = switchFieldValue != switchValue;
                break;
        }
        return ValueResult.Success(fieldIsPresent);
    }

    /// <summary>
    /// Declared for Code Contracts, which invoke invariant methods themselves, hence the
    /// usage-suppression attributes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806", Justification = "Intentionally ignoring result")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1303", Justification = "Literal is OK in this context")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211", Justification = "Read-only")]
    [UsedImplicitly]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private void ObjectInvariant()
    {
        // The encoding field is readonly and set by its initializer, and every UTF-8 helper
        // dereferences it without a null check.
        System.Diagnostics.Contracts.Contract.Invariant(this._utf8Encoding is not null);
    }

    // Class constants /////////////////////////////////////////////////////////

    /// <summary>Specifies the bit size of the <b>UInt64</b> data type.</summary>
    private const int c_uint64BitSize = 64;

    /// <summary>
    /// Property value UTF-8 encoding.
    /// </summary>
    [NotNull]
    private readonly Encoding _utf8Encoding = Encoding.UTF8;
}
