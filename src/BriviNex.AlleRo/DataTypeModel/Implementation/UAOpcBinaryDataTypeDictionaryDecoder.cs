/*
 * Decodes values laid out by an OPC binary data type dictionary from a bit stream into GenericData
 * trees. Decode dispatches on the entry's type description. Enumerated and opaque types read the
 * bit length the encoding reports, and structured types decode their fields in declaration order,
 * going back through Decode for each field. Sequence fields are read by element count, by byte
 * length or up to a terminator. All steps read from one BitStream whose position advances as
 * values are consumed, so the order of calls decides which bits each value receives. Fields
 * decoded so far are passed along to decide later fields' presence and lengths, and each Decode
 * result is passed through any intrinsic dictionary for its namespace and then tagged with the
 * entry's data type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

using Opc.Ua;
using Opc.Ua.Schema.Binary;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Specialized;
using BriviNex.BaseLib.IO.Specialized.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// Holds no state of its own beyond three readonly references; decoding progress lives entirely
    /// in the bit stream's position, which every method here advances.
    /// </summary>
    internal sealed class UAOpcBinaryDataTypeDictionaryDecoder
    {
        #region Construction

        public UAOpcBinaryDataTypeDictionaryDecoder(
            [NotNull] UAOpcBinaryDts dataTypeSystem,
            [NotNull] UAOpcBinaryDataTypeEncoding dataTypeEncoding,
            [NotNull] BitStream encodedBitStream)
        {
            // The constructor only stores its arguments; null checks exist only as annotations and
            // the debug invariant.
            _dataTypeEncoding = dataTypeEncoding;
            _dataTypeSystem = dataTypeSystem;
            _encodedBitStream = encodedBitStream;
        }

        #endregion

        #region Public Methods

        [NotNull]
        public ValueResult<GenericData> Decode([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry)
        {
            // Reads the value's bits first; post-processing and typing happen only on success, and
            // a failure is returned unchanged.
            ValueResult<GenericData> rawDataResult = DecodeRaw(dataTypeEntry);
            if (!rawDataResult.Succeeded)
                return rawDataResult;

            // Post-process the data, if it is Intrinsic.
            ValueResult<GenericData> postProcessDataResult = ProcessRawData(dataTypeEntry, rawDataResult.Value);
            // An intrinsic dictionary may reject the raw value, so this is a second point where
            // decoding can fail after the bits were already consumed.
            if (!postProcessDataResult.Succeeded)
                return postProcessDataResult;

            // Fill in the data type.
            postProcessDataResult.Value.DataType = dataTypeEntry.DataType;
            return postProcessDataResult;
        }

        [NotNull]
        private ValueResult<GenericData> DecodeEnumeratedType(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] EnumeratedType enumeratedType)
        {
            // EnumeratedType is passed where an OpaqueType is expected, so enumerations share the
            // opaque bit-reading path, including its byte-order handling.
            ValueResult<BitArray> rawDataResult = ReadOpaqueBits(dataTypeEntry, enumeratedType);
            if (!rawDataResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(rawDataResult);
            BitArray bitArray = rawDataResult.Value;

            #region Check Length

            // Lengths up to 63 bits pass; for example a 32-bit enumeration is accepted, while a
            // 64-bit one fails here, after its bits have been read but before any conversion.
            if (bitArray.Length > 63)
                return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryDecoderEnumeratedTypeLengthInBitsTooBig,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Length in bits ({2}) of enumerated type \"{1}\" in data type dictionary " +
                        "\"{0}\" is greater than 63 (implementation restriction).",
                        dataTypeEntry.DataTypeDictionaryEntry.Descriptor, enumeratedType.Name, bitArray.Length)));

            #endregion

            // BitConverter.ToInt64 reads eight bytes from index 0, which is why eight bytes are
            // requested from the bit array.
            return ValueResult.Success<GenericData>(
                new EnumerationData(BitConverter.ToInt64(bitArray.ToArrayOfBytes(8), 0)));
        }

        [NotNull]
        private ValueResult<GenericData> DecodeOpaqueType(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] OpaqueType opaqueType)
        {
            ValueResult<BitArray> rawDataResult = ReadOpaqueBits(dataTypeEntry, opaqueType);
            if (!rawDataResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(rawDataResult);

            // The bit array is wrapped as-is, after any byte reversal done by ReadOpaqueBits.
            return ValueResult.Success<GenericData>(new OpaqueData(rawDataResult.Value));
        }

        /// <summary>
        /// Processes StructuredType field.
        /// </summary>
        /// <returns>
        /// Null if the field is in a bit mask and is not present,
        /// otherwise the result of decoding.
        /// </returns>
        [CanBeNull]
        private ValueResult<GenericData> DecodeFieldType(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] StructuredType structuredType,
            [NotNull] FieldType fieldType,
            [NotNull] string sanitizedName,
            [NotNull] [ElementsNotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
        {
            // Determine the full possibly prefixed field type name.
            ValueResult<XmlQualifiedName> fieldTypeNameResult = UAOpcBinaryDataTypeEncoding.GetFieldTypeName(dataTypeEntry, structuredType, fieldType, sanitizedName);
            // Failing to resolve the field's type name fails the whole structure, before presence
            // is checked or any bits are read.
            if (!fieldTypeNameResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(fieldTypeNameResult);
            XmlQualifiedName fieldTypeName = fieldTypeNameResult.Value;

            // Check whether the field corresponding to the current bit is present.
            ValueResult<bool> fieldPresentResult = _dataTypeEncoding.IsEncodedFieldPresent(
                _dataTypeSystem,
                dataTypeEntry,
                structuredType,
                fieldType,
                fieldDataDictionary);
            if (!fieldPresentResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(fieldPresentResult);
            // An absent field reads nothing from the stream; the null return tells
            // DecodeStructuredType to leave the field out of its dictionary.
            if (!fieldPresentResult.Value)
                return null;

            // Get the data type entry of the field type.
            ValueResult<UAOpcBinaryDataTypeEntry> fieldTypeEntryResult = _dataTypeSystem.ObtainDataTypeEntryResult(fieldTypeName, dataTypeEntry.DataTypeDictionaryEntry);
            // The type entry is resolved only for present fields, relative to the dictionary that
            // holds the enclosing structure.
            if (!fieldTypeEntryResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(fieldTypeEntryResult);
            UAOpcBinaryDataTypeEntry fieldDataTypeEntry = fieldTypeEntryResult.Value;

            // Decode the field data type. 
            if (!UAOpcBinaryDts.IsSequence(fieldType))
                return Decode(fieldDataTypeEntry);

            // fieldType is a sequence.
            return DecodeSequenceField(dataTypeEntry, structuredType, fieldType, sanitizedName, fieldDataTypeEntry, fieldDataDictionary);
        }

        /// <summary>
        /// Dispatches on the runtime kind of the type description.
        /// </summary>
        [NotNull]
        private ValueResult<GenericData> DecodeRaw([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry)
        {
            ValueResult<GenericData>? resultOrNull = null;
            
            TypeDescription typeDescription = dataTypeEntry.TypeDescription;
            switch (typeDescription)
            {
                case EnumeratedType enumeratedType:
                    resultOrNull = DecodeEnumeratedType(dataTypeEntry, enumeratedType);
                    break;
                case OpaqueType opaqueType:
                    resultOrNull = DecodeOpaqueType(dataTypeEntry, opaqueType);
                    break;
                case StructuredType structuredType:
                    resultOrNull = DecodeStructuredType(dataTypeEntry, structuredType);
                    break;
            }

            Debug.Assert(resultOrNull != null);
            return resultOrNull;
        }

        [NotNull]
        private ValueResult<List<GenericData>> DecodeSequenceElementsWithLength(
            [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
            long sequenceLength)
        {
            // Reads exactly sequenceLength elements, one after another; for example a length of 3
            // calls Decode three times, and the first failure discards any elements already read.
            var values = new List<GenericData>();
            for (long index = 0; index < sequenceLength; index++)
            {
                ValueResult<GenericData> valueResult = Decode(fieldDataTypeEntry);
                if (!valueResult.Succeeded)
                    return ValueResult.FromFailed<List<GenericData>>(valueResult);
                GenericData value = valueResult.Value;
                values.Add(value);
            }
            return ValueResult.Success(values);
        }

        [NotNull]
        private ValueResult<List<GenericData>> DecodeSequenceElementsWithLengthInBytes(
            [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
            long lengthInBytes)
        {
            // Obtain the current position.
            Exception? exception = _encodedBitStream.TryGetPosition(out long startPosition);
            if (exception != null)
                return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));

            var values = new List<GenericData>();

            long endPosition = startPosition + 8 * lengthInBytes;
            exception = _encodedBitStream.TryGetPosition(out long position);
            if (exception != null)
                return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));
            // Elements are decoded while the cursor is before the end; an element that starts
            // inside the range but ends past it is decoded and then dropped.
            while (position < endPosition)
            {
                ValueResult<GenericData> valueResult = Decode(fieldDataTypeEntry);
                // The position is read before the result is checked, so a failed element can be
                // judged by where it stopped.
                exception = _encodedBitStream.TryGetPosition(out position);
                if (exception != null)
                    return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));
                if (!valueResult.Succeeded)
                {
                    // A failure that reached or passed the end is treated as running out of room
                    // in the range and ends the loop without error; a failure earlier in the range
                    // fails the whole sequence.
                    if (position >= endPosition)
                        break;

                    return ValueResult.FromFailed<List<GenericData>>(valueResult);
                }

                // With an end of 48, an element ending at 56 is not added, and the cursor is moved
                // back to 48 below.
                if (position > endPosition)
                    break;

                GenericData value = valueResult.Value;

                values.Add(value);
            }

            // Skip till the end if we have exited the loop prematurely
            exception = _encodedBitStream.TrySetPosition(endPosition);
            if (exception != null)
                return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));

            return ValueResult.Success(values);
        }

        [NotNull]
        private ValueResult<List<GenericData>> DecodeSequenceElementsWithTerminator(
            [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
            [NotNull] byte[] terminator)
        {
            var values = new List<GenericData>();

            bool littleEndian = fieldDataTypeEntry.ByteOrder != ByteOrder.LittleEndian;

            // Loops until the terminator is seen; there is no element count, so the stream's
            // contents alone end the sequence.
            for (;;)
            {
                // Peeks without consuming, so an element that does not begin with the terminator
                // bytes is still decoded from its first bit.
                Exception? exception = _encodedBitStream.TryPeekAndTestBytes(terminator, littleEndian, out bool found);
                if (exception != null)
                    return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));
                if (found)
                {
                    // Once found, the terminator bytes are skipped so the next field starts after
                    // them; a terminator right at the start yields an empty sequence.
                    exception = _encodedBitStream.TrySkipBytes(terminator.Length);
                    if (exception != null)
                        return ValueResult.Failure<List<GenericData>>(CreateBitStreamException(exception));
                    break;
                }

                ValueResult<GenericData> valueResult = Decode(fieldDataTypeEntry);
                if (!valueResult.Succeeded)
                    return ValueResult.FromFailed<List<GenericData>>(valueResult);
                GenericData value = valueResult.Value;
                values.Add(value);
            }
            return ValueResult.Success(values);
        }

        /// <summary>
        /// Processes sequence field.
        /// </summary>
        /// <param name="dataTypeEntry">Data type entry of the structured data type.</param>
        /// <param name="structuredType">Structured data type.</param>
        /// <param name="fieldType">Sequence field type in the structured data type.</param>
        /// <param name="sanitizedName">Sanitized member name corresponding to the sequence field.</param>
        /// <param name="fieldDataTypeEntry">Data type entry of the sequence field data type.</param>
        /// <param name="fieldDataDictionary">
        /// The encoded fields and their corresponding generic data (GenericData) corresponding to the structured data type.
        /// Needed to obtain the length of the Sequence Field data.
        /// </param>
        /// <returns>
        /// Null if the determined length is negative,
        /// otherwise the result of decoding.
        /// </returns>
        [CanBeNull]
        private ValueResult<GenericData> DecodeSequenceField(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] StructuredType structuredType,
            [NotNull] FieldType fieldType,
            [NotNull] string sanitizedName,
            [NotNull] UAOpcBinaryDataTypeEntry fieldDataTypeEntry,
            [NotNull] [ElementsNotNull] IReadOnlyDictionary<string, GenericData> fieldDataDictionary)
        {
            ValueResult<List<GenericData>> dataResult;

            // Process terminator termination first.
            byte[]? terminator = fieldType.Terminator;
            // A non-empty terminator takes precedence over any length; a null or zero-length
            // terminator falls through to length-based decoding.
            if (terminator != null && terminator.Length != 0)
            {
                dataResult = DecodeSequenceElementsWithTerminator(fieldDataTypeEntry, terminator);
            }
            else
            {
                // Determine the length of the encoded sequence.
                ValueResult<long> lengthResult = _dataTypeEncoding.DetermineFieldLength(
                    _dataTypeSystem,
                    dataTypeEntry,
                    structuredType,
                    fieldType,
                    fieldDataDictionary);
                if (!lengthResult.Succeeded)
                    return ValueResult.FromFailed<GenericData>(lengthResult);
                long sequenceLength = lengthResult.Value;

                // If the length is negative, skip the field.
                if (sequenceLength < 0)
                    return null;

                // A zero length produces an empty list without touching the stream.
                if (sequenceLength == 0)
                {
                    dataResult = ValueResult.Success(new List<GenericData>());
                }
                else
                {
                    // IsLengthInBytes selects whether the length counts bytes of encoded data or
                    // elements.
                    dataResult = fieldType.IsLengthInBytes
                        ? DecodeSequenceElementsWithLengthInBytes(fieldDataTypeEntry, sequenceLength)
                        : DecodeSequenceElementsWithLength(fieldDataTypeEntry, sequenceLength);
                }
            }

            if (!dataResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(dataResult);

            // Create a Sequence and fill it in.
            var compoundDataType = dataTypeEntry.DataType as StructuredDataType;
            SequenceDataType? sequenceDataType =
                compoundDataType == null
                    ? null
                    : (SequenceDataType) compoundDataType.DataFields[sanitizedName].DataType;
            // The sequence is built directly rather than through Decode, so no intrinsic
            // post-processing is applied to the list itself, only to its elements.
            var sequence = new SequenceData(dataResult.Value)
            {
                DataType = sequenceDataType
            };

            return ValueResult.Success<GenericData>(sequence);
        }

        /// <summary>
        /// Processes StructuredType data type.
        /// </summary>
        [NotNull]
        private ValueResult<GenericData> DecodeStructuredType(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] StructuredType structuredType)
        {
            // The dictionary fills as fields decode and is handed to each later field, which lets
            // presence and length checks refer to earlier values.
            var structuredData = new FieldDataDictionary();

            // Sanitized names line up with Field by index; they are the keys used both in the
            // dictionary and to look up sequence types.
            string[] memberSanitizedNames = UAOpcBinaryDts.GetSanitizedMemberNameArray(structuredType.Field);
            // The lifted comparison is false when Field is null, so a structure without fields
            // decodes to an empty StructuredData.
            for (int index = 0; index < structuredType.Field?.Length; index++)
            {
                FieldType fieldType = structuredType.Field[index];
                string sanitizedName = memberSanitizedNames[index];

                ValueResult<GenericData> valueResult = DecodeFieldType(dataTypeEntry, structuredType, fieldType, sanitizedName, structuredData);
                // A null result means the field is absent or has a negative sequence length, so it
                // is skipped; a non-null failure aborts the whole structure.
                if (valueResult != null)
                {
                    if (!valueResult.Succeeded)
                        return valueResult;
                    GenericData value = valueResult.Value;
                    structuredData.AddNew(sanitizedName, value);
                }
            }
            return ValueResult.Success<GenericData>(new StructuredData(structuredData));
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Debug.Assert(_dataTypeEncoding != null);
            Debug.Assert(_encodedBitStream != null);
            // ReSharper restore InvocationIsSkipped
        }

        [NotNull]
        private ValueResult<GenericData> ProcessRawData(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] GenericData rawGenericData)
        {
            // Intrinsic dictionaries are looked up by the namespace of the entry's dictionary;
            // with none registered, the raw value is the final value.
            IUABinaryIntrinsicDataTypeDictionary? intrinsicDataTypeDictionary =
                _dataTypeSystem.FindIntrinsicDataTypeDictionary(dataTypeEntry.DataTypeDictionaryEntry.Namespace);
            if (intrinsicDataTypeDictionary == null)
                return ValueResult.Success(rawGenericData);

            // A missing type name is passed as an empty string, so the intrinsic dictionary always
            // receives a non-null name.
            var dataTypeName = dataTypeEntry.TypeDescription.Name ?? "";
            return intrinsicDataTypeDictionary.ProcessRawData(dataTypeName, rawGenericData);
        }

        [NotNull]
        private ValueResult<BitArray> ReadOpaqueBits(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry,
            [NotNull] OpaqueType opaqueType)
        {
            // The bit length is computed by the encoding for this entry, and any error there fails
            // the read before the stream is touched.
            ValueResult<int> lengthInBitsResult = UAOpcBinaryDataTypeEncoding.GetLengthInBits(dataTypeEntry, opaqueType);
            if (!lengthInBitsResult.Succeeded)
                return ValueResult.FromFailed<BitArray>(lengthInBitsResult);
            int lengthInBits = lengthInBitsResult.Value;

            bool reverseBytes = false;
            // Byte order matters only when the type declares it significant; otherwise the bits
            // are kept in stream order whatever the entry's byte order.
            if (opaqueType.ByteOrderSignificant)
            {
                // Byte reversal needs whole bytes; for example 12 bits with significant byte order
                // fail here, while 16 bits pass.
                if (lengthInBits%8 != 0)
                {
                    return ValueResult.Failure<BitArray>(new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryDecoderOpaqueTypeLengthInBitsNotMultipleOf8,
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "The length in bits ({2}) of opaque type \"{1}\" in data type dictionary " +
                            "\"{0}\" with significant byte order is not an integer multiple of 8 bits.",
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor, opaqueType.Name, lengthInBits)));
                }
                // Bytes are reversed for any byte order other than little-endian; for a 16-bit
                // value that means swapping its two bytes.
                reverseBytes = dataTypeEntry.ByteOrder != ByteOrder.LittleEndian;
            }

            var bitArray = new BitArray(lengthInBits);
            // Reads all bits into a fresh array sized to the length, starting at index 0.
            Exception? exception = _encodedBitStream.TryRead(bitArray, 0, lengthInBits, out int totalBitsRead);
            if (exception != null)
                return ValueResult.Failure<BitArray>(CreateBitStreamException(exception));
            // A short read is a decoding failure of its own, separate from stream exceptions; for
            // example, asking for 32 bits and getting 20 fails here and reports both counts.
            if (totalBitsRead < lengthInBits)
            {
                return ValueResult.Failure<BitArray>(new UAEngineException(
                    UADataTypeModelErrorCodes.OpcBinaryDictionaryDecoderPrematureEndOfEncodedStream, $"End of encoded bit stream has been reached prematurely. Attempted to read {lengthInBits} opaque bit(s) of data type '{dataTypeEntry}', but only {totalBitsRead} bit(s) read."));
            }

            if (reverseBytes)
                bitArray = bitArray.ReverseBytes();
            return ValueResult.Success(bitArray);
        }

        #endregion

        #region Private Methods

        [NotNull]
        private static Exception CreateBitStreamException([NotNull] Exception innerException)
        {
            // Stream exceptions are wrapped under one error code, with the original kept as the
            // inner exception for diagnosis.
            return new UAEngineException(UADataTypeModelErrorCodes.OpcBinaryDictionaryDecoderBitStreamError, "OPC binary decoder bit stream error.", Check.PassThroughNonNull(innerException, nameof(innerException)));
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Supplies field type names, presence tests and sequence lengths for structured types.
        /// </summary>
        [NotNull]
        private readonly UAOpcBinaryDataTypeEncoding _dataTypeEncoding;

        /// <summary>
        /// Resolves field type entries and finds intrinsic dictionaries by namespace.
        /// </summary>
        [NotNull]
        private readonly UAOpcBinaryDts _dataTypeSystem;

        /// <summary>
        /// The single cursor read by every decode method; nested decodes continue from where the
        /// previous one stopped.
        /// </summary>
        [NotNull]
        private readonly BitStream _encodedBitStream;

        #endregion
    }
}
