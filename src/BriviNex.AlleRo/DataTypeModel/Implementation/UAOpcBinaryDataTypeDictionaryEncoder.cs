/*
 * Writes generic data values into a bit stream, following the type descriptions of an OPC UA
 * binary data type dictionary. Encode is both the entry point and the hub of the recursion.
 * Primitive data is first converted through the intrinsic type dictionary of the entry's
 * namespace. EncodeRaw then sends enumeration and opaque data to bit-level writes, and sends
 * structured data to a field-by-field walk that calls Encode again for each field and each
 * sequence element. Every write goes to the single bit stream given to the constructor, at its
 * current position, and failures are returned as OperationResult values carrying a
 * UAEngineException rather than thrown. For length fields counted in bytes, the structure walk
 * records where the length field was written, measures the bytes of the sequence it governs, and
 * afterwards rewrites the length field at that recorded position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Specialized;
using BriviNex.BaseLib.IO.Specialized.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua.Schema.Binary;

using ByteOrder = Opc.Ua.Schema.Binary.ByteOrder;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// OPC binary data type dictionary encoder.
/// </summary>
internal sealed class UAOpcBinaryDataTypeDictionaryEncoder
{
    /// <summary>
    /// Creates a <see cref="UAEngineException"/> object to represent a bit stream error.
    /// </summary>
    /// <param name="innerException">Exception to be used as an inner exception.</param>
    /// <returns>The <see cref="UAEngineException"/> object.</returns>
    [NotNull]
    private static Exception CreateBitStreamException([NotNull] Exception innerException)
    {
        // Every bit stream failure in this class is reported through this wrapper. Callers
        // therefore see the single bit-stream error code, with the stream's own exception kept as
        // the inner exception.
        return new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderBitStreamError,
            "OPC binary encoder bit stream error.", Check.PassThroughNonNull(innerException, nameof(innerException)));
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAOpcBinaryDataTypeDictionaryEncoder([NotNull] UAOpcBinaryDts dataTypeSystem,
        [NotNull] UAOpcBinaryDataTypeEncoding dataTypeEncoding, [NotNull] BitStream encodedBitStream)
    {
        // Keeps the three collaborators for the encoder's lifetime. Nothing else assigns them, so
        // all writes from all Encode calls go to this one stream, starting at whatever position it
        // is at.
        _dataTypeEncoding = dataTypeEncoding;
        _dataTypeSystem = dataTypeSystem;
        _encodedBitStream = encodedBitStream;
    }

    /// <summary>
    /// Supplies the field rules used throughout: whether an optional field is present and how long
    /// a sequence field is.
    /// </summary>
    [NotNull] private readonly UAOpcBinaryDataTypeEncoding _dataTypeEncoding;
    /// <summary>
    /// Resolves type names to data type entries and finds intrinsic type dictionaries by namespace.
    /// </summary>
    [NotNull] private readonly UAOpcBinaryDts _dataTypeSystem;
    /// <summary>
    /// Output stream shared by every method. Its positions are in bits, as the multiple-of-8 checks
    /// and the divisions by 8 below show.
    /// </summary>
    [NotNull] private readonly BitStream _encodedBitStream;

    /// <summary>
    /// When true, EncodeStructuredData first computes length-field values from the sequence data,
    /// so caller-supplied values for those length fields are replaced. When false, the caller's
    /// length values are encoded as given.
    /// </summary>
    public bool AutoCompleteLengthFields { get; set; } = true;

    /// <summary>
    /// Encodes the specified generic data based on the specified type description within this data type dictionary.
    /// </summary>
    /// <param name="dataTypeEntry">The data type entry to use.</param>
    /// <param name="genericData">The generic data to encode.</param>
    /// <returns>
    /// The operation result.
    /// </returns>
    [NotNull]
    public OperationResult Encode([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] GenericData genericData)
    {
        // Only primitive data needs conversion first. The intrinsic dictionary turns it into
        // another kind of generic data that EncodeRaw can dispatch on. A failed conversion is
        // returned before anything is written.
        if (genericData is PrimitiveData primitiveData)
        {
            var valueResult = ProcessPrimitiveData(dataTypeEntry, primitiveData);
            if (!valueResult.Succeeded)
                return valueResult;

            genericData = valueResult.Value;
        }

        // Structured data calls back into Encode for each field and sequence element, so nested
        // values recurse through this call.
        return EncodeRaw(dataTypeEntry, genericData);
    }

    /// <summary>
    /// Computes length-field values from the sequence data and returns structured data that carries
    /// them. A field gets its length field filled only when all of these hold: the field is
    /// present, it has no fixed Length, it names a LengthField found in the same structure, and
    /// that length field's type resolves to a primitive data type. Each failed lookup or conversion
    /// skips the field instead of failing the encoding.
    /// </summary>
    [NotNull]
    private StructuredData AutoCompleteStructuredData([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [CanBeNull] [ItemNotNull] IReadOnlyList<string> sanitizedMemberNameList,
        [NotNull] StructuredData structuredData)
    {
        // Collects the computed values keyed by length-field name. They are kept apart from the
        // input, so the input's field data is not changed while it is being read.
        var extraFieldDataDictionary = new FieldDataDictionary();

        {
            // sanitizedMemberNameList runs parallel to Field, so the same index pairs each field
            // type with the key under which its data is stored.
            for (var index = 0; index < structuredType.Field?.Length; index++)
            {
                var fieldType = structuredType.Field![index];
                var name = sanitizedMemberNameList[index];
                {
                    var operationResult = _dataTypeEncoding.IsEncodedFieldPresent(_dataTypeSystem, dataTypeEntry,
                        structuredType, fieldType, structuredData.FieldData);
                    // A failed presence lookup counts as absent. A field with LengthSpecified has
                    // its length in the type description and needs no length field.
                    if (operationResult.Succeeded && operationResult.Value && !fieldType.LengthSpecified)
                    {
                        var lengthField = fieldType.LengthField;
                        if (!string.IsNullOrEmpty(lengthField))
                        {
                            // The length field must be a sibling in the same structure; a
                            // LengthField naming no field here is skipped.
                            var index2 = structuredType.Field!.FindIndex(type => type.Name == lengthField);
                            if (index2 >= 0)
                            {
                                var lengthResult = UAOpcBinaryDataTypeEncoding.GetFieldValueInt64(_dataTypeSystem,
                                    dataTypeEntry, structuredType, fieldType, structuredData.FieldData, lengthField);
                                // A null result from GetFieldValueInt64 passes this check, as does
                                // a successful non-negative value. A failed or negative read
                                // leaves the field alone.
                                if (lengthResult == null || lengthResult.Succeeded && lengthResult.Value >= 0)
                                {
                                    var fieldType2 = structuredType.Field![index2];
                                    if (fieldType2 != null)
                                    {
                                        var typeNameOpt = fieldType2.TypeName;
                                        if (typeNameOpt != null)
                                        {
                                            var dataTypeEntryResult = _dataTypeSystem.ObtainDataTypeEntryResult(typeNameOpt, dataTypeEntry.DataTypeDictionaryEntry);
                                            if (dataTypeEntryResult.Succeeded)
                                            {
                                                // Only a primitive length field can take a computed
                                                // number; length fields of any other kind are
                                                // skipped.
                                                if (dataTypeEntryResult.Value.DataType is PrimitiveDataType primitiveDataType)
                                                {
                                                    // autocomplete the length field
                                                    var valueType = primitiveDataType.ValueType;
                                                    // Stays -1 when the structured data has no entry for
                                                    // the field, and that -1 then goes through the same
                                                    // conversion below.
                                                    var length = -1;
                                                    if (structuredData.FieldData.TryGetValue(name, out var genericData))
                                                    {
                                                        // Data that is not a sequence cannot be counted, so
                                                        // the loop moves on to the next field without
                                                        // computing anything.
                                                        if (genericData is not SequenceData sequenceData)
                                                            continue;

                                                        var sequenceCount = sequenceData.Elements.Count;
                                                        // For a length in bytes, the element count is turned
                                                        // into bytes using the element type's fixed size in
                                                        // bits.
                                                        if (fieldType.IsLengthInBytes)
                                                        {
                                                            var fieldTypeName = fieldType.TypeName;
                                                            if (fieldTypeName == null)
                                                            {
                                                                continue;
                                                            }

                                                            var elementValueEntryResult
                                                                = _dataTypeSystem.ObtainDataTypeEntryResult(fieldTypeName,
                                                                    dataTypeEntry.DataTypeDictionaryEntry);
                                                            if (
                                                                !elementValueEntryResult
                                                                    .Succeeded)
                                                                continue;

                                                            var lengthInBits = elementValueEntryResult
                                                                .Value.LengthInBits;
                                                            // A negative LengthInBits marks elements with no
                                                            // fixed size; the total is then -1.
                                                            var totalLengthInBits = lengthInBits < 0
                                                                ? -1
                                                                : lengthInBits * sequenceCount;

                                                            // Rounds bits up to whole bytes, and uses 0 when the
                                                            // element size is not fixed. Example: 5 elements of
                                                            // 12 bits give 60 bits, and (60 - 1) / 8 + 1 = 8
                                                            // bytes; 3 elements of 8 bits give 24 bits, which is
                                                            // exactly 3 bytes.
                                                            length = totalLengthInBits < 0 ? 0
                                                                : totalLengthInBits == 0
                                                                    ? 0
                                                                    : (int)((totalLengthInBits - 1) / 8 + 1);
                                                        }
                                                        else
                                                        {
                                                            // Otherwise the length is counted in elements; for
                                                            // example, a sequence of 4 elements gives 4.
                                                            length = sequenceCount;
                                                        }
                                                    }

                                                    // Converts the int to the primitive's value type
                                                    // using invariant culture. When the conversion
                                                    // reports an exception, no value is added and that
                                                    // length field keeps whatever the caller supplied.
                                                    var changeTypeException
                                                        = ConvertUtilities.TryEnrichedChangeType(length,
                                                            valueType,
                                                            CultureInfo.InvariantCulture, out var newValue);
                                                    if (changeTypeException == null)
                                                    {
                                                        var primitiveData = new PrimitiveData(newValue);
                                                        // Keyed by the LengthField string exactly as it is
                                                        // written in the type description.
                                                        extraFieldDataDictionary.AddNew(lengthField, primitiveData);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // If nothing was computed, the original object itself is returned.
        if (extraFieldDataDictionary.Count == 0)
            return structuredData;

        // Computed values are merged into a new StructuredData built from the original, and the
        // update is applied to the new object's field data.
        var newStructuredData = new StructuredData(structuredData);
        newStructuredData.FieldData.UpdateRange(extraFieldDataDictionary);
        return newStructuredData;
    }

    /// <summary>
    /// Enumeration values are written as raw bits. The bit length comes from the enumerated type,
    /// and the enumeration data supplies its value as a bit array of that length.
    /// </summary>
    [NotNull]
    private OperationResult EncodeEnumerationData([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] EnumerationData enumerationData)
    {
        // The kind of data and the kind of type description must agree; a mismatch fails before
        // anything is written.
        var typeDescription = dataTypeEntry.TypeDescription;
        if (typeDescription is not EnumeratedType enumeratedType)
        {
            var exception = new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderEnumerationDataUnexpectedTypeDescriptor,
                string.Format(CultureInfo.CurrentCulture,
                    "Type description \"{1}\" in data type dictionary \"{0}\" is unexpectedly a '{2}' for enumeration data.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, typeDescription.Name, typeDescription.GetType().Name));
            return OperationResult.Failure(exception);
        }

        // A failure to determine the bit length is passed on unchanged.
        var lengthInBitsResult = UAOpcBinaryDataTypeEncoding.GetLengthInBits(dataTypeEntry, enumeratedType);
        if (!lengthInBitsResult.Succeeded)
            return lengthInBitsResult;
        var bitLength = lengthInBitsResult.Value;

        var bitArray = enumerationData.GetBitArray(bitLength);
        // An EnumeratedType is passed where an OpaqueType is expected, so enumerations share the
        // opaque writing path, including its byte-order rules.
        return WriteOpaqueBits(dataTypeEntry, enumeratedType, bitArray);
    }

    /// <summary>
    /// Encodes the generic data as a field of the specified structured type description.
    /// </summary>
    /// <returns>
    /// Operation result, or null if the field is optional and the data did not select it.
    /// </returns>
    [CanBeNull]
    private OperationResult EncodeFieldType([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] FieldType fieldType, [NotNull] string sanitizedName,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary,
        [NotNull] IDictionary<string, long> lengthFieldInBytesPositionDictionary,
        [NotNull] IDictionary<string, long> lengthFieldInBytesValueDictionary)
    {
        // Resolves the name of the type this field is written with. Failures here and below come
        // back as failed ValueResults, which the caller checks like any failed OperationResult.
        var fieldTypeNameResult = UAOpcBinaryDataTypeEncoding.GetFieldTypeName(dataTypeEntry, structuredType, fieldType, sanitizedName);
        if (!fieldTypeNameResult.Succeeded)
            return ValueResult.FromFailed<GenericData>(fieldTypeNameResult);
        var fieldTypeName = fieldTypeNameResult.Value;

        // find out whether the field is present/active
        var fieldPresentResult = _dataTypeEncoding.IsEncodedFieldPresent(_dataTypeSystem, dataTypeEntry,
            structuredType, fieldType, fieldDataDictionary);
        if (!fieldPresentResult.Succeeded)
            return ValueResult.FromFailed<GenericData>(fieldPresentResult);

        // An optional field that the data did not select writes nothing and yields null, which
        // EncodeStructuredData treats as success.
        if (!fieldPresentResult.Value)
            return null;

        // Presence is decided by the type rules, so a present field with no data under its
        // sanitized name is an error rather than an omission.
        if (!fieldDataDictionary.TryGetValue(sanitizedName, out var fieldData))
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderStructuredDataFieldNotPresent,
                string.Format(CultureInfo.CurrentCulture,
                    "Field \"{2}\" (mandatory, or optional selected) of structured type \"{1}\" in data type dictionary \"{0}\" is not present in the structured data.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, sanitizedName)));
        }

        // remember position and value of length field in bytes, if it exists
        var fieldLengthInBytesPositionItemResult = GetLengthFieldInBytesPositionRecord(dataTypeEntry, structuredType, fieldType);
        // Non-null only when this field is the length field of a sibling sequence counted in bytes
        // and its own type has no fixed bit size. The position is recorded before the field is
        // written so that the field can be rewritten later.
        if (fieldLengthInBytesPositionItemResult != null)
        {
            if (!fieldLengthInBytesPositionItemResult.Succeeded)
                return fieldLengthInBytesPositionItemResult;

            // Dictionary.Add throws if a record under the same sequence name is already present.
            lengthFieldInBytesPositionDictionary.Add(fieldLengthInBytesPositionItemResult.Value);
        }

        // Obtain effective type entry
        var fieldDataTypeEntryResult = _dataTypeSystem.ObtainDataTypeEntryResult(fieldTypeName, dataTypeEntry.DataTypeDictionaryEntry);
        if (!fieldDataTypeEntryResult.Succeeded)
            return ValueResult.FromFailed<GenericData>(fieldDataTypeEntryResult);
        var fieldDataTypeEntry = fieldDataTypeEntryResult.Value;

        // True when this field is a sequence whose length field was recorded earlier in this
        // structure. For that to happen, the length field must come before the sequence in Field.
        var isLengthInBytes = lengthFieldInBytesPositionDictionary.ContainsKey(fieldType.Name ?? "");
        // The check above is not 100% correct, but we will live with it. When there are more than 1 length fields
        // in bytes, it can potentially produce false result here. One mitigation would be checking for field name
        // collisions while parsing the descriptor input stream.

        var position = -1L;
        if (isLengthInBytes)
        {
            // Start position of the sequence, taken before any of it is written.
            var fieldPositionResult = _encodedBitStream.TryGetPosition(out position);
            if (fieldPositionResult != null)
                return OperationResult.Failure(CreateBitStreamException(fieldPositionResult));
        }

        // Sequence fields take their own path because their length depends on sibling field data;
        // all other fields recurse into Encode.
        var encodingResult = UAOpcBinaryDts.IsSequence(fieldType)
            ? EncodeSequenceField(dataTypeEntry, structuredType, fieldType, fieldDataTypeEntry, fieldDataDictionary, fieldData)
            : Encode(fieldDataTypeEntry, fieldData);
        // A null result means the sequence field was absent and nothing was written; it passes on
        // here as if it were success.
        if (encodingResult != null && !encodingResult.Succeeded)
            return encodingResult;

        if (isLengthInBytes)
        {
            long lengthInBytes = -1;
            // With nothing written (a null result), the length stays -1, which
            // EncodeLengthFieldsInBytes later converts and writes.
            if (encodingResult != null)
            {
                var encodedPositionResult = _encodedBitStream.TryGetPosition(out var encodedPosition);
                if (encodedPositionResult != null)
                    return OperationResult.Failure(CreateBitStreamException(encodedPositionResult));

                // Bits written for the sequence. For example, a start of 64 and an end of 112 give
                // 48 bits, which is 6 bytes; 50 bits would fail the check below.
                var writtenLength = encodedPosition - position;
                if (writtenLength % 8 != 0)
                {
                    return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderFieldTypeLengthInBitsNotMultipleOf8,
                        string.Format(CultureInfo.CurrentCulture,
                            "The length in bits ({3}) of encoded field \"{2}\" in structured type \"{1}\" in data type dictionary \"{0}\" with length field in bytes is not an integer multiple of 8 bits.",
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, sanitizedName, writtenLength)));
                }

                lengthInBytes = writtenLength / 8;
            }

            // Stored under the sequence's name, the same key as the position record, so the two
            // dictionaries pair up in EncodeLengthFieldsInBytes.
            lengthFieldInBytesValueDictionary.AddNew(fieldType.Name ?? "", lengthInBytes);
        }

        return OperationResult.Success;
    }

    /// <summary>
    /// Rewrites the recorded length fields now that the byte counts of their sequences are known.
    /// For each recorded sequence name, it seeks to the position saved before the length field was
    /// written, converts the measured byte count (or -1 when none was measured) to the primitive
    /// value type, and encodes the result there. The seeks and writes happen inside the
    /// TryKeepPosition callback, whose result comes back through operationResult; a non-null return
    /// from TryKeepPosition itself is a stream failure.
    /// </summary>
    [NotNull]
    private OperationResult EncodeLengthFieldsInBytes([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType,
        [NotNull] IReadOnlyDictionary<string, long> lengthFieldInBytesPositionDictionary,
        [NotNull] IReadOnlyDictionary<string, long> lengthFieldInBytesValueDictionary)
    {
        var keepOperationResult = _encodedBitStream.TryKeepPosition(bitStream =>
        {
            foreach (var pair in lengthFieldInBytesPositionDictionary)
            {
                var lengthFieldName = pair.Key;
                var position = pair.Value;
                if (!lengthFieldInBytesValueDictionary.TryGetValue(lengthFieldName, out var value))
                    value = -1;

                var setPositionResult = bitStream.TrySetPosition(position);
                if (setPositionResult != null)
                    return OperationResult.Failure(CreateBitStreamException(setPositionResult));

                // The type is taken from the field whose Name equals the dictionary key, and that
                // type must be primitive for a number to be written.
                var typeName = structuredType.Field.FirstOrDefault(type => type.Name == lengthFieldName).TypeName;

                var fieldDataTypeEntryResult = _dataTypeSystem.ObtainDataTypeEntryResult(typeName,
                    dataTypeEntry.DataTypeDictionaryEntry);
                if (!fieldDataTypeEntryResult.Succeeded)
                    return ValueResult.FromFailed<GenericData>(fieldDataTypeEntryResult);
                var fieldDataTypeEntry = fieldDataTypeEntryResult.Value;

                var dataType = fieldDataTypeEntry.DataType;
                if (dataType is not PrimitiveDataType fieldPrimitiveType)
                {
                    return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderLengthInBytesNotPrimitiveData,
                        string.Format(CultureInfo.CurrentCulture,
                            "Cannot encode the length in bytes field \"{2}\" of structured data type \"{1}\" in data type dictionary \"{0}\" , because it is not of primitive data type, but a '{3}' instead.",
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, lengthFieldName,
                            dataType.Kind)));
                }
                var fieldValueType = fieldPrimitiveType.ValueType;

                // Conversion uses invariant culture. A conversion exception fails the structure
                // and is kept as the inner exception.
                var changeTypeException = ConvertUtilities.TryEnrichedChangeType(
                    value, fieldValueType, CultureInfo.InvariantCulture, out var newValue);
                if (changeTypeException != null)
                {
                    return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderCannotConvertLengthInBytesToValueType,
                        string.Format(CultureInfo.CurrentCulture,
                            "Cannot convert length in bytes ({0}) to value type \"{1}\".",
                            value, fieldValueType.Name), changeTypeException));
                }

                var genericData = new PrimitiveData(newValue);

                // Encode writes at the position just set, over the bits first written there for
                // the length field.
                var encodeFieldResult = Encode(fieldDataTypeEntry, genericData);
                if (!encodeFieldResult.Succeeded)
                    return encodeFieldResult;
            }

            return OperationResult.Success;
        }, out var operationResult);
        // A failure of TryKeepPosition is wrapped as a stream error; otherwise the callback's own
        // result is returned.
        if (keepOperationResult != null)
            return OperationResult.Failure(CreateBitStreamException(keepOperationResult));

        return operationResult;
    }

    /// <summary>
    /// Writes opaque data only when its size matches the opaque type exactly. The type must give a
    /// LengthInBits, that length must not be negative, and the data's SizeInBits must equal it.
    /// Example: a 32-bit opaque type accepts only 32 bits of data; 24 bits fail with a mismatch,
    /// and nothing is written.
    /// </summary>
    [NotNull]
    private OperationResult EncodeOpaqueData([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] OpaqueData opaqueData)
    {
        var typeDescription = dataTypeEntry.TypeDescription;
        if (typeDescription is not OpaqueType opaqueType)
        {
            var exception = new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueDataUnexpectedTypeDescriptor,
                string.Format(CultureInfo.CurrentCulture,
                    "Type description \"{1}\" in data type dictionary \"{0}\" is unexpectedly a '{2}' for opaque data.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, typeDescription.Name, typeDescription.GetType().Name));
            return OperationResult.Failure(exception);
        }

        if (!opaqueType.LengthInBitsSpecified)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueDataLengthInBitsNotSpecified,
                string.Format(CultureInfo.CurrentCulture,
                    "The length in bits is not specified for opaque type \"{1}\" in data type dictionary \"{0}\".",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name)));
        }

        var typeBitLength = opaqueType.LengthInBits;
        if (typeBitLength < 0)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueDataLengthInBitsInvalid,
                string.Format(CultureInfo.CurrentCulture,
                    "The length in bits ({2}) of opaque type \"{1}\" in data type dictionary \"{0}\" is invalid (negative).",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name, typeBitLength)));
        }

        var bitLength = opaqueData.SizeInBits;
        if (bitLength != typeBitLength)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueDataActualLengthInBitsMismatch,
                string.Format(CultureInfo.CurrentCulture,
                    "The actual length in bits of the opaque data to be written ({2}) differs from the length in bits of opaque type \"{1}\" in data type dictionary \"{0}\" ({3}).",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name, bitLength, typeBitLength)));
        }

        return WriteOpaqueBits(dataTypeEntry, opaqueType, opaqueData.Value);
    }

    /// <summary>
    /// Dispatches on the kind of generic data. Enumeration, opaque and structured data each then
    /// check that the type description is of the matching kind. Sequence data is refused here
    /// because sequences are encoded only through EncodeSequenceField, as part of a structure.
    /// </summary>
    [NotNull]
    private OperationResult EncodeRaw([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] GenericData genericData)
    {
        OperationResult result = null;
        switch (genericData)
        {
            case EnumerationData enumerationData:
                result = EncodeEnumerationData(dataTypeEntry, enumerationData);
                break;

            case OpaqueData opaqueData:
                result = EncodeOpaqueData(dataTypeEntry, opaqueData);
                break;

            case PrimitiveData primitiveData:
                // should not ever happen
                break;

            case StructuredData structuredData:
                result = EncodeStructuredData(dataTypeEntry, structuredData);
                break;

            case SequenceData sequenceData:
                return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceDataOnlyAllowedInFields,
                    string.Format(CultureInfo.CurrentCulture,
                        "Sequence data (only allowed in fields) provided for type description \"{1}\" in data type dictionary \"{0}\".",
                        dataTypeEntry.DataTypeDictionaryEntry.Descriptor, dataTypeEntry.TypeDescription.Name)));
        }

        return result;
    }

    /// <summary>
    /// Encodes each element with the element type entry, in order, and stops at the first failure;
    /// elements already written stay in the stream. An empty sequence writes nothing and succeeds.
    /// </summary>
    [NotNull]
    private OperationResult EncodeSequenceElements([NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry, [NotNull] SequenceData sequenceData)
    {
        foreach (var elementData in sequenceData.Elements)
        {
            var operationResult = Encode(fieldDataTypeEntry, elementData);
            if (!operationResult.Succeeded)
                return operationResult;
        }

        return OperationResult.Success;
    }

    /// <summary>
    /// Writes a sequence into a field whose size in bytes comes from the type description. The
    /// elements are written first and then measured. More bits than fieldLength * 8 is an error,
    /// and fewer are padded with zero bits up to that size. Example: fieldLength 4 allows 32 bits,
    /// so elements that take 20 bits get 12 bits of padding.
    /// </summary>
    [NotNull]
    private OperationResult EncodeSequenceElementsWithFixedLengthInBytes([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] string fieldName, [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
        long fieldLength, [NotNull] SequenceData sequenceData)
    {
        var startPositionResult = _encodedBitStream.TryGetPosition(out var startPosition);
        if (startPositionResult != null)
            return OperationResult.Failure(CreateBitStreamException(startPositionResult));

        {
            var encodeSequenceResult = EncodeSequenceElements(fieldDataTypeEntry, sequenceData);
            if (!encodeSequenceResult.Succeeded)
                return encodeSequenceResult;
        }

        var endPositionResult = _encodedBitStream.TryGetPosition(out var endPosition);
        if (endPositionResult != null)
            return OperationResult.Failure(CreateBitStreamException(endPositionResult));

        var size = endPosition - startPosition;
        // Rounded up to whole bytes only for the error message; for example, 41 bits are reported
        // as 6 bytes.
        var sizeInBytes = size == 0 ? 0 : (size - 1) / 8 + 1;

        var lengthInBits = fieldLength * 8;

        // The check runs after the elements were written, so on failure the stream already holds
        // them.
        if (size > lengthInBits)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceWithFixedLengthInBytesTooLong,
                string.Format(CultureInfo.CurrentCulture,
                    "The encoded size ({4}) of the sequence data (with {5} elements) for field \"{2}\" of structured type \"{1}\" in data type dictionary \"{0}\" exceeds the fixed length in bytes ({3}) specified for the field.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName, fieldLength, sizeInBytes,
                    sequenceData.Elements.Count)));
        }

        if (size < lengthInBits)
        {
            var paddingLengthInBits = (int)(lengthInBits - size);
            // A new BitArray has all bits false, so the padding is zeros.
            var bitArray = new BitArray(paddingLengthInBits);

            var setLengthResult = _encodedBitStream.TryWrite(bitArray, 0, paddingLengthInBits);
            if (setLengthResult != null)
                return OperationResult.Failure(CreateBitStreamException(setLengthResult));
        }

        return OperationResult.Success;
    }

    /// <summary>
    /// Requires the element count to equal the determined length exactly. For example, a length of
    /// 3 with 2 elements fails before any element is written.
    /// </summary>
    [NotNull]
    private OperationResult EncodeSequenceElementsWithLength([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] string fieldName, [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
        long fieldLength, [NotNull] SequenceData sequenceData)
    {
        var actualLength = sequenceData.Elements.Count;
        if (actualLength != fieldLength)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceDataActualLengthMismatch,
                string.Format(CultureInfo.CurrentCulture,
                    "The actual length of the sequence to be written ({3}) differs from the length of field \"{2}\" of structured type \"{1}\" in data type dictionary \"{0}\" ({4}).",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName, actualLength, fieldLength)));
        }

        return EncodeSequenceElements(fieldDataTypeEntry, sequenceData);
    }

    [NotNull]
    private OperationResult EncodeSequenceElementsWithVariableLengthInBytes([NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
        long fieldLength, [NotNull] SequenceData sequenceData)
    {
        // NOTE: we don't have any special checks here, as in the case of fixed length in bytes above.
        // So no actual difference from simple EncodeSequenceElements().
        return EncodeSequenceElements(fieldDataTypeEntry, sequenceData);
    }

    /// <summary>
    /// Writes the elements followed by the terminator bytes, and checks that no element's encoding
    /// starts with the terminator. After each element, the check goes back to that element's start
    /// inside TryKeepPosition and tests the bytes there against the terminator; a match fails with
    /// the element's zero-based index.
    /// </summary>
    [NotNull]
    private OperationResult EncodeSequenceElementsWithTerminator([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] FieldType fieldType, [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
        [NotNull] byte[] terminator, [NotNull] SequenceData sequenceData)
    {
        // The element type's byte order decides both how the peek compares and how the terminator
        // is written, so the check and the final write use the same orientation.
        var reverseBytes = fieldDataTypeEntry.ByteOrder != ByteOrder.LittleEndian;

        var index = 0;
        foreach (var elementData in sequenceData.Elements)
        {
            // Each element's start is taken before it is written, so the check looks at the bytes
            // that element produced.
            long startPosition;
            {
                var startPositionResult = _encodedBitStream.TryGetPosition(out startPosition);
                if (startPositionResult != null)
                    return OperationResult.Failure(CreateBitStreamException(startPositionResult));
            }

            {
                var encodeElementResult = Encode(fieldDataTypeEntry, elementData);
                if (!encodeElementResult.Succeeded)
                    return encodeElementResult;
            }

            // If the encoding wrote sequence terminator, it is an error
            {
                var peekErrorResult = _encodedBitStream.TryKeepPosition(bitStream =>
                {
                    {
                        var peekAndTestBytesException = bitStream.TrySetPosition(startPosition);
                        if (peekAndTestBytesException != null)
                            return OperationResult.Failure(CreateBitStreamException(peekAndTestBytesException));
                    }
                    var peekAndTestBytesException2 = bitStream.TryPeekAndTestBytes(terminator, reverseBytes, out var testBytesEqual);
                    if (peekAndTestBytesException2 != null)
                        return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(peekAndTestBytesException2));

                    if (testBytesEqual)
                    {
                        return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceDataElementMatchesTerminator,
                            string.Format(CultureInfo.CurrentCulture,
                                "The encoded element data at zero-based index {3} for field \"{2}\" in structured type \"{1}\" in data type dictionary \"{0}\" match the sequence terminator, '{4}'.",
                                dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name, index,
                                BitConverter.ToString(terminator))));
                    }

                    return OperationResult.Success;
                }, out var operationResult);
                if (peekErrorResult != null)
                    return OperationResult.Failure(CreateBitStreamException(peekErrorResult));
                if (!operationResult.Succeeded)
                    return operationResult;

                // Counts only elements that passed the check, so the index in the error message is
                // that of the failing element.
                index++;
            }
        }

        // Reversing into a new array leaves the type description's Terminator array as it was.
        if (reverseBytes)
            terminator = Enumerable.Reverse(terminator).ToArray();
        _encodedBitStream.TryWriteBytes(terminator, 0, terminator.Length);

        return OperationResult.Success;
    }

    /// <summary>
    /// Chooses how a sequence field is written. A non-empty Terminator takes priority, and then no
    /// length is determined. Otherwise, DetermineFieldLength works out the length from the type
    /// rules and the sibling field data; a negative value means the optional field is absent and
    /// yields null. The length is then read as a byte count or as an element count, depending on
    /// IsLengthInBytes.
    /// </summary>
    [CanBeNull]
    private OperationResult EncodeSequenceField([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] FieldType fieldType, [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
        [ElementsNotNull] [NotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary, [NotNull] GenericData genericData)
    {
        if (genericData is not SequenceData sequenceData)
        {
            return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceFieldNotSequenceData,
                string.Format(CultureInfo.CurrentCulture,
                    "Generic data is unexpectedly '{3}' for sequence field \"{2}\" in structured type \"{1}\" in data type dictionary \"{0}\". It should be '{4}' instead.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldType.Name,
                    genericData.DataTypeKind, DataTypeKind.Sequence)));
        }

        var terminator = fieldType.Terminator;
        if (terminator != null && terminator.Length != 0)
        {
            var operationResult = EncodeSequenceElementsWithTerminator(dataTypeEntry, structuredType, fieldType, fieldDataTypeEntry,
                terminator, sequenceData);
            return operationResult;
        }

        // Determine effective field length.
        var fieldLengthResult = _dataTypeEncoding.DetermineFieldLength(
            _dataTypeSystem, dataTypeEntry, structuredType, fieldType, fieldDataDictionary);
        if (!fieldLengthResult.Succeeded)
            return fieldLengthResult;
        var fieldLength = fieldLengthResult.Value;
        if (fieldLength < 0)
        {
            // This means this field is optional and absent. It is all OK, but none-the-less we indicate lack of
            // operation by null rather than OperationResult.Success.
            return null;
        }

        var fieldName = fieldType.Name ?? "";

        {
            // If length is not 1 and there should be a length field, make sure it is present in the generic data.
            var lengthField = fieldType.LengthField;
            // The check applies only to element counts other than 1. First throws if no sibling
            // field carries the LengthField name.
            if (!fieldType.IsLengthInBytes && fieldLength != 1 && !string.IsNullOrEmpty(lengthField))
            {
                var lengthFieldPresentResult = _dataTypeEncoding.IsEncodedFieldPresent(_dataTypeSystem, dataTypeEntry,
                    structuredType, structuredType.Field.First(type => type.Name == lengthField), fieldDataDictionary);
                if (!lengthFieldPresentResult.Succeeded)
                    return lengthFieldPresentResult;
                if (!lengthFieldPresentResult.Value)
                {
                    return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderSequenceNonDefaultLengthFieldNotPresent,
                        string.Format(CultureInfo.CurrentCulture,
                            "Length ({4}) in elements for field \"{2}\" in structured type \"{1}\" in data type dictionary \"{0}\" given by the length field \"{3}\" is not equal to 1 (the default), but the length field is not present in the encoded data (an optional field that is not selected).",
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor, structuredType.Name, fieldName, lengthField, fieldLength)));
                }
            }
        }

        // Byte-length sequences are not count-checked here. The variable case is measured in
        // EncodeFieldType, and the fixed case pads or fails in its own method.
        if (fieldType.IsLengthInBytes)
        {
            if (!string.IsNullOrEmpty(fieldType.LengthField))
            {
                // Variable length -- field length given in the length field, see above.
                return EncodeSequenceElementsWithVariableLengthInBytes(fieldDataTypeEntry, fieldLength, sequenceData);
            }

            // Fixed length -- field length given in the type description.
            return EncodeSequenceElementsWithFixedLengthInBytes(dataTypeEntry, structuredType, fieldName,
                fieldDataTypeEntry, fieldLength, sequenceData);
        }

        // Sequence of specified number of elements.
        return EncodeSequenceElementsWithLength(dataTypeEntry, structuredType, fieldName, fieldDataTypeEntry,
            fieldLength, sequenceData);
    }

    /// <summary>
    /// Writes a structure's fields in declaration order, then rewrites any length fields counted in
    /// bytes. Each call keeps its own position and value dictionaries, so nested structures reached
    /// through Encode handle their own length fields. A failed field stops the walk and returns its
    /// result, and the rewriting step does not run.
    /// </summary>
    [NotNull]
    private OperationResult EncodeStructuredData([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredData structuredData)
    {
        var typeDescription = dataTypeEntry.TypeDescription;
        if (typeDescription is not StructuredType structuredType)
        {
            var exception = new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderStructuredDataUnexpectedTypeDescriptor,
                string.Format(CultureInfo.CurrentCulture,
                    "Type description \"{1}\" in data type dictionary \"{0}\" is unexpectedly a '{2}' for structured data.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, typeDescription.Name, typeDescription.GetType().Name));
            return OperationResult.Failure(exception);
        }

        // Names are sanitized once per structure and indexed in parallel with Field, both here and
        // in AutoCompleteStructuredData.
        var sanitizedMemberNameList = UAOpcBinaryDts.GetSanitizedMemberNameArray(structuredType.Field);

        // The completed data replaces structuredData locally, so EncodeFieldType sees the computed
        // length values.
        if (AutoCompleteLengthFields)
            structuredData = AutoCompleteStructuredData(dataTypeEntry, structuredType, sanitizedMemberNameList, structuredData);

        var lengthFieldInBytesPositionDictionary = new Dictionary<string, long>();
        var lengthFieldInBytesValueDictionary = new Dictionary<string, long>();

        {
            var index = 0;
            // A null Field array makes the comparison false, so a structure without fields writes
            // nothing before the rewriting step, which then has no records.
            while (index < structuredType.Field?.Length)
            {
                var fieldType = structuredType.Field![index];
                var name = sanitizedMemberNameList[index];

                {
                    var encodeFieldTypeResult = EncodeFieldType(dataTypeEntry, structuredType, fieldType, name, structuredData.FieldData,
                        lengthFieldInBytesPositionDictionary, lengthFieldInBytesValueDictionary);
                    if (encodeFieldTypeResult != null && !encodeFieldTypeResult.Succeeded)
                        return encodeFieldTypeResult;
                }
                index++;
            }
        }

        // Must follow the field loop, because the positions and byte counts it needs are filled in
        // only while the fields are encoded.
        var updateInBytesResult = EncodeLengthFieldsInBytes(dataTypeEntry, structuredType, lengthFieldInBytesPositionDictionary,
            lengthFieldInBytesValueDictionary);
        if (!updateInBytesResult.Succeeded)
            return updateInBytesResult;

        return OperationResult.Success;
    }

    /// <summary>
    /// Decides whether the field about to be written is the length field of a sibling sequence
    /// counted in bytes and, if so, records where that field starts. It returns null when no
    /// sibling names this field as a byte-length LengthField, when this field has no TypeName, or
    /// when this field's type has a non-negative LengthInBits. Otherwise, the record's key is the
    /// sequence field's name and its value is the current stream position.
    /// </summary>
    [CanBeNull]
    private ValueResult<KeyValuePair<string, long>> GetLengthFieldInBytesPositionRecord([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
        [NotNull] StructuredType structuredType, [NotNull] FieldType fieldType)
    {
        // Find this type ...
        var lengthFieldInBytesField = structuredType.Field.FirstOrDefault(type =>
            type.LengthField == fieldType.Name && type.IsLengthInBytes);
        if (lengthFieldInBytesField == null)
            return null;

        // and its type name ...
        var fieldTypeName = fieldType.TypeName;
        if (fieldTypeName == null)
            return null;

        var fieldLengthDataTypeEntryResult = _dataTypeSystem.ObtainDataTypeEntryResult(
            fieldTypeName, dataTypeEntry.DataTypeDictionaryEntry);
        if (!fieldLengthDataTypeEntryResult.Succeeded)
            return ValueResult.FromFailed<KeyValuePair<string, long>>(fieldLengthDataTypeEntryResult);

        var fieldLengthDataType = fieldLengthDataTypeEntryResult.Value;
        if (fieldLengthDataType.LengthInBits >= 0)
            return null;

        // now remember the position!
        {
            var fieldPositionResult = _encodedBitStream.TryGetPosition(out var position);
            if (fieldPositionResult != null)
                return ValueResult.Failure<KeyValuePair<string, long>>(CreateBitStreamException(fieldPositionResult));

            return ValueResult.Success(new KeyValuePair<string, long>(lengthFieldInBytesField.Name ?? "", position));
        }
    }

    /// <summary>
    /// Converts primitive data through the intrinsic type dictionary found for the entry's
    /// namespace, using the type description's name as the key. There are three failure cases: no
    /// dictionary for the namespace; a null result, meaning the dictionary does not know the type
    /// name; and a failed conversion, whose exception gets a detail naming the type and the
    /// dictionary. On success, the converted generic data is returned for Encode to dispatch.
    /// </summary>
    [NotNull]
    private ValueResult<GenericData> ProcessPrimitiveData([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] PrimitiveData primitiveData)
    {
        var @namespace = dataTypeEntry.DataTypeDictionaryEntry.Namespace;
        // A null name becomes the empty string for the lookup and for the messages.
        var typeName = dataTypeEntry.TypeDescription.Name ?? "";
        var intrinsicDataTypeDictionary = _dataTypeSystem.FindIntrinsicDataTypeDictionary(@namespace);
        if (intrinsicDataTypeDictionary == null)
        {
            return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderPrimitiveDataNamespaceNotRecognized,
                string.Format(CultureInfo.CurrentCulture,
                    "Namespace \"{2}\" of type description \"{1}\" in data type dictionary \"{0}\" not recognized.",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, typeName, @namespace)));
        }

        var intrinsicValueResult = intrinsicDataTypeDictionary.ProcessPrimitiveData(typeName, primitiveData);
        if (intrinsicValueResult == null)
        {
            return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderPrimitiveIntrinsicDataTypeNameNotRecognized,
                string.Format(CultureInfo.CurrentCulture,
                    "Type name \"{1}\" unrecognized in OPC Binary intrinsic type dictionary \"{0}\".",
                    @namespace, typeName)));
        }

        if (!intrinsicValueResult.Succeeded)
        {
            return ValueResult.Failure<GenericData>(intrinsicValueResult.Exception.
                AddDetail(string.Format(CultureInfo.CurrentCulture,
                    "Processing primitive data for type \"{1}\" in the data type dictionary \"{0}\".",
                    dataTypeEntry.DataTypeDictionaryEntry.Descriptor, typeName)));
        }

        return intrinsicValueResult;
    }

#pragma warning disable S1144 // Unused private types or members should be removed
    // ReSharper disable once UnusedMember.Local
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#pragma warning restore S1144 // Unused private types or members should be removed

    /// <summary>
    /// Writes a bit array of any length to the stream. The length has to be whole bytes only when
    /// the type's byte order is significant, and then the bytes are reversed when the entry's byte
    /// order is not little-endian. For example, 12 bits with significant byte order fail, while 16
    /// bits for a big-endian entry are written with their two bytes reversed.
    /// </summary>
    [NotNull]
    private OperationResult WriteOpaqueBits([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] OpaqueType opaqueType,
        [NotNull] BitArray bitArray)
    {
        // The length is taken before any reversal, and that many bits are written.
        var loopBitLength = bitArray.Length;

        var reverseBytes = false;
        if (opaqueType.ByteOrderSignificant)
        {
            if (loopBitLength % 8 != 0)
            {
                return OperationResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryEncoderOpaqueTypeLengthInBitsNotMultipleOf8,
                    string.Format(CultureInfo.CurrentCulture,
                        "The length in bits ({2}) of opaque type \"{1}\" in data type dictionary \"{0}\" with significant byte order is not an integer multiple of 8 bits.",
                        dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name, loopBitLength)));
            }

            reverseBytes = dataTypeEntry.ByteOrder != ByteOrder.LittleEndian;
        }

        if (reverseBytes)
            bitArray = bitArray.ReverseBytes();

        var writeException = _encodedBitStream.TryWrite(bitArray, 0, loopBitLength);
        if (writeException != null)
            return OperationResult.Failure(CreateBitStreamException(writeException));

        // The success result carries the bit array as it was written, after any reversal.
        return ValueResult.Success(bitArray);
    }
}
