/*
 * Converts between CLR values and the data trees (OpaqueData bit arrays, StructuredData,
 * SequenceData) for the intrinsic type names of the OPC Binary standard dictionary, and gives the
 * location of that dictionary's embedded resource. ProcessPrimitiveData encodes: it rejects null,
 * hands boolean, integer and char names to GetOrdinalBitArray, and builds the remaining forms
 * itself. ProcessRawData decodes, and passes each result through MakePrimitiveData. Both
 * directions depend on three settable flags, read on each call, that control how input values are
 * converted, how file times outside the DateTime range are handled, and which CLR types are
 * returned. For names it does not know, the encoding side and TypeFromTypeName return null, while
 * ProcessRawData returns the data unchanged as a success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
internal class UAStandardBinaryIntrinsicDataTypeDictionary : IUABinaryIntrinsicDataTypeDictionary
{

    /// <summary>
    /// Supplies the UTF-8 encoding and decoding for the String and CharArray names; set once in the
    /// constructor and used in both directions.
    /// </summary>
    [NotNull] readonly UAOpcBinaryDataTypeEncoding _dataTypeEncoding;


    public UAStandardBinaryIntrinsicDataTypeDictionary([NotNull] UAOpcBinaryDataTypeEncoding dataTypeEncoding)
    {
        _dataTypeEncoding = dataTypeEncoding;

        // All three flags start lenient: convertible values are accepted, file times outside the
        // DateTime range are mapped rather than refused, and decoded values go through the CLS
        // conversion in MakePrimitiveData. Callers may change them at any time.
        AllowConvertiblePrimitiveDataValues = true;
        AllowFileTimeOutOfDateTimeRange = true;
        ReturnClsCompliantPrimitiveTypes = true;
    }


    [NotNull]
    internal static string StandardTypesLocation
    {
        get
        {
            // The dictionary is a resource named after this type's namespace, so here its name is
            // BriviNex.EasyOpc.UA.DataTypeModel.Implementation.StandardTypes.bsd;
            // MakeNetResourceUriString combines it with the assembly's full name. Moving the class
            // to another namespace changes the name it looks for.
            Type type = typeof(UAStandardBinaryIntrinsicDataTypeDictionary);
            string typeNameSpace = type.Namespace;
            return UAOpcBinaryDts.MakeNetResourceUriString(type.Assembly.FullName, typeNameSpace + ".StandardTypes.bsd");
        }
    }


    [NotNull]
    static ValueResult MakeTypeMismatchErrorResult([NotNull] string typeName, [NotNull] object value, [NotNull] Exception innerException)
    {
        // Reports the runtime type of the rejected value and keeps the conversion error as the
        // inner exception; value must not be null, because GetType is called on it.
        return ValueResult.Failure(new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryPrimitiveDataTypeMismatch,
            string.Format(CultureInfo.CurrentCulture, "Primitive data value of type \"{0}\" is invalid for type name \"{1}\" in OPC Binary standard type dictionary.",
                value.GetType(), typeName), innerException));
    }


    #region Implementation of IUABinaryIntrinsicDataTypeDictionary

    public bool AllowConvertiblePrimitiveDataValues { get; set; }

    public bool AllowFileTimeOutOfDateTimeRange { get; set; }

    public bool ReturnClsCompliantPrimitiveTypes { get; set; }

    /// <summary>
    /// Computed on each read from the type's namespace and assembly, so no field is needed.
    /// </summary>
    public string Location => StandardTypesLocation;

    /// ----------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
    public ValueResult<BitArray> GetOrdinalBitArray(string typeName, object value)
    {
        #region Local Helper Methods

        // Captures typeName and value so that each case can turn the exception from
        // TryGetTypedValue into a failed result carrying the mismatch error code.
        ValueResult<BitArray> LocalMakeTypeMismatchErrorResult(Exception ex) =>
            ValueResult.FromFailed<BitArray>(MakeTypeMismatchErrorResult(typeName, value, ex));

        #endregion

        BitArray? bitArray;
        Exception? ex;
        // Each case first obtains the value as the exact CLR type and only then builds the bit
        // array, so a failed conversion returns before bitArray is used.
        switch (typeName)
        {
            case "Bit":
                if ((ex = TryGetTypedValue(value, out bool boolValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = boolValue.ToBitArray();
                break;

            case "Boolean":
                if ((ex = TryGetTypedValue(value, out boolValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // Boolean is given the argument 8 where Bit is not; ProcessRawData accordingly
                // reads Boolean as a whole byte (ByteArray[0] nonzero) and Bit as a single bit.
                bitArray = boolValue.ToBitArray(8);
                break;

            case "SByte":
                if ((ex = TryGetTypedValue(value, out sbyte sbyteValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = sbyteValue.ToBitArray();
                break;

            case "Byte":
                if ((ex = TryGetTypedValue(value, out byte byteValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = byteValue.ToBitArray();
                break;

            case "Int16":
                if ((ex = TryGetTypedValue(value, out short int16Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = int16Value.ToBitArray();
                break;

            case "UInt16":
                if ((ex = TryGetTypedValue(value, out ushort uInt16Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = uInt16Value.ToBitArray();
                break;

            case "Int32":
                if ((ex = TryGetTypedValue(value, out int int32Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = int32Value.ToBitArray();
                break;

            case "UInt32":
                if ((ex = TryGetTypedValue(value, out uint uint32Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = uint32Value.ToBitArray();
                break;

            case "Int64":
                if ((ex = TryGetTypedValue(value, out long int64Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = int64Value.ToBitArray();
                break;

            case "UInt64":
                if ((ex = TryGetTypedValue(value, out ulong uint64Value)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                bitArray = uint64Value.ToBitArray();
                break;

            case "Char":
                if ((ex = TryGetTypedValue(value, out char charValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                if (!charValue.Is8BitOnly())
                    return ValueResult.Failure<BitArray>(
                        new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryPrimitiveDataCharIsWide,
                            string.Format(CultureInfo.CurrentCulture, "A wide character (0x{1:X4}) provided as a value for type name \"{0}\" in OPC Binary standard type dictionary.",
                                typeName, Convert.ToUInt16(charValue))
                        )
                    );
                // The byte cast loses nothing only because of the check above; ProcessRawData
                // turns the byte back into a char from 0 to 255.
                bitArray = ((byte)charValue).ToBitArray();
                break;

            case "WideChar":
                if ((ex = TryGetTypedValue(value, out char wideCharValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // WideChar keeps all 16 bits of the char, so it needs no range check.
                bitArray = wideCharValue.ToBitArray();
                break;

            default:
                // Null, rather than a failed result, marks a name outside this set;
                // ProcessPrimitiveData relies on this to fall through to its own switch.
                return null;
        }

        return ValueResult.Success(bitArray);
    }

    /// ----------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
    public ValueResult<GenericData> ProcessPrimitiveData(string typeName, PrimitiveData primitiveData)
    {
        // Read before the local helper is declared, so the helper can capture it for its error
        // message.
        object value = primitiveData.Value;

        #region Local Helper Methods

        ValueResult<GenericData> LocalMakeTypeMismatchErrorResult(Exception ex) =>
            ValueResult.FromFailed<GenericData>(MakeTypeMismatchErrorResult(typeName, value, ex));

        #endregion

        // Refused up front because TryGetTypedValue and the mismatch message both call GetType on
        // the value.
        if (value == null)
            return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryPrimitiveDataValueNull,
                "The primitive data value of type \"" + typeName + "\" is null."));

        // Boolean, integer and char names are delegated here. Any non-null result, whether success
        // or failure, ends processing, and on success the bit array is wrapped as OpaqueData.
        ValueResult<BitArray> bitArrayValueResult = GetOrdinalBitArray(typeName, value);
        if (bitArrayValueResult != null)
        {
            if (!bitArrayValueResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(bitArrayValueResult);
            return ValueResult.Success<GenericData>(new OpaqueData(bitArrayValueResult.Value));
        }

        GenericData result;
        Exception? ex;
        switch (typeName)
        {
            // Float and Double are not handled by GetOrdinalBitArray, so their bit arrays are
            // built here.
            case "Float":
                if ((ex = TryGetTypedValue(value, out float floatValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                result = new OpaqueData(floatValue.ToBitArray());
                break;

            case "Double":
                if ((ex = TryGetTypedValue(value, out double doubleValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                result = new OpaqueData(doubleValue.ToBitArray());
                break;

            case "String":
            case "CharArray":
                if ((ex = TryGetTypedValue(value, out string stringValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // A failure from the encoder becomes the failure of this call.
                ValueResult<byte[]> encodeValueResult = _dataTypeEncoding.EncodeUtf8(stringValue);
                if (!encodeValueResult.Succeeded)
                    return ValueResult.FromFailed<GenericData>(encodeValueResult);
                byte[] stringBytes = encodeValueResult.Value;
                // Length counts the encoded bytes, not the characters, so it can differ from
                // stringValue.Length; for "ab" it is 2, with elements 'a' and 'b'. Each byte
                // becomes a char from 0 to 255, which ProcessRawData turns back into bytes with
                // Convert.ToByte.
                result = new StructuredData
                {
                    { "Length", new PrimitiveData(stringBytes.Length) },
                    { "Value", new SequenceData(
                        stringBytes.Select(by => new PrimitiveData((char)by)))
                    },
                };
                break;

            case "WideString":
            case "WideCharArray":
                if ((ex = TryGetTypedValue(value, out string wideStringValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // Length is the number of UTF-16 code units and each element is one char, so "ab"
                // yields Length 2 and two char elements; no encoding step is involved.
                result = new StructuredData
                {
                    { "Length", new PrimitiveData(wideStringValue.Length) },
                    { "Value", new SequenceData(
                        wideStringValue.Select(@char => new PrimitiveData(@char)).Cast<GenericData>().ToList())
                    },
                };
                break;

            case "ByteString":
                if ((ex = TryGetTypedValue(value, out byte[] bytesValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // Uses the same Length and Value layout as the strings, with bytes as elements; an
                // empty array gives Length 0 and an empty sequence.
                result = new StructuredData
                {
                    { "Length", new PrimitiveData(bytesValue.Length) },
                    { "Value", new SequenceData(
                        bytesValue.Select(@byte => new PrimitiveData(@byte)).Cast<GenericData>().ToList())
                    },
                };
                break;

            case "DateTime":
                if ((ex = TryGetTypedValue(value, out DateTime dateTimeValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // A date the file-time conversion cannot represent becomes a failed result naming
                // the date and type, instead of an exception. AllowFileTimeOutOfDateTimeRange
                // plays no part in this direction.
                if (!dateTimeValue.TryToFileTimeUtc(out long fileTimeUtc))
                    return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryPrimitiveDataDateTimeOutOfRange,
                        string.Format(CultureInfo.CurrentCulture, "The date/time value ({0}) is out of valid range for standard type name \"{1}\" in OPC Binary standard type dictionary.",
                            dateTimeValue, typeName)));
                // The 64-bit UTC file time, a count of 100-nanosecond intervals, is kept as an
                // opaque bit array; ProcessRawData reads it back with BitConverter.ToInt64.
                result = new OpaqueData(fileTimeUtc.ToBitArray());
                break;

            case "Guid":
                if ((ex = TryGetTypedValue(value, out Guid guidValue)) != null)
                    return LocalMakeTypeMismatchErrorResult(ex);
                // Splits the Guid into the four parts that the Guid(int, short, short, byte[])
                // constructor takes. The signed parts are stored as uint and ushort, so a Data1 of
                // -1 becomes 4294967295; ProcessRawData casts them back, which keeps the bit
                // pattern unchanged.
                guidValue.Deconstruct(out int data1, out short data2, out short data3, out byte[] data4);
                result = new StructuredData
                {
                    { "Data1", new PrimitiveData((uint)data1) },
                    { "Data2", new PrimitiveData((ushort)data2) },
                    { "Data3", new PrimitiveData((ushort)data3) },
                    { "Data4", new SequenceData(
                        data4.Select(@byte => new PrimitiveData(@byte)).Cast<GenericData>().ToList())
                    },
                };
                break;

            default:
                // As in GetOrdinalBitArray, null means the name is not handled here.
                return null;
        }

        return ValueResult.Success(result);
    }

    /// ----------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
    public ValueResult<GenericData> ProcessRawData(string typeName, GenericData rawGenericData)
    {
        #region Local Helper Methods

        // Used by the sequence and Guid cases. Convert.ToByte and Convert.ToChar turn null into
        // zero, so without this check a missing element would silently decode as 0.
        ValueResult<GenericData> RawElementDataValueNullResult() =>
            ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryRawElementDataValueNull,
                "One of raw element values in the data for standard type name \"" + typeName + "\" is null in OPC Binary standard type dictionary."));

        #endregion

        // Both casts are made up front. Scalar names read opaqueData, while the string, byte
        // string and Guid names read structuredData, matching the shapes that ProcessPrimitiveData
        // builds.
        OpaqueData? opaqueData = rawGenericData as OpaqueData;
        StructuredData? structuredData = rawGenericData as StructuredData;

        switch (typeName)
        {
            case "Bit":
                // Bit is a single bit, so it is read from the bit array itself rather than through
                // ByteArray.
                bool boolValue = opaqueData.Value[0];
                return MakePrimitiveData(boolValue);

            case "Boolean":
                return MakePrimitiveData(opaqueData.ByteArray[0] != 0);

            case "SByte":
                return MakePrimitiveData((sbyte)opaqueData.ByteArray[0]);

            case "Byte":
                return MakePrimitiveData(opaqueData.ByteArray[0]);

            case "Int16":
                // BitConverter reads from byte 0 in the machine's byte order; bytes beyond the
                // type's width are ignored.
                return MakePrimitiveData(BitConverter.ToInt16(opaqueData.ByteArray, 0));

            case "UInt16":
                return MakePrimitiveData(BitConverter.ToUInt16(opaqueData.ByteArray, 0));

            case "Int32":
                return MakePrimitiveData(BitConverter.ToInt32(opaqueData.ByteArray, 0));

            case "UInt32":
                return MakePrimitiveData(BitConverter.ToUInt32(opaqueData.ByteArray, 0));

            case "Int64":
                return MakePrimitiveData(BitConverter.ToInt64(opaqueData.ByteArray, 0));

            case "UInt64":
                return MakePrimitiveData(BitConverter.ToUInt64(opaqueData.ByteArray, 0));

            case "Float":
                return MakePrimitiveData(BitConverter.ToSingle(opaqueData.ByteArray, 0));

            case "Double":
                return MakePrimitiveData(BitConverter.ToDouble(opaqueData.ByteArray, 0));

            case "Char":
                // Takes one byte, giving a char from 0 to 255, as the Char encoding stores it.
                return MakePrimitiveData((char)opaqueData.ByteArray[0]);

            case "String":
            case "CharArray":
                {
                    // A missing Value field yields an empty string rather than an error. Length is
                    // not consulted, so the number of elements decides the result.
                    string s = string.Empty;
                    if (structuredData.FieldData.TryGetValue("Value", out GenericData valueElement))
                    {
                        IList<object?> bytesList = ((SequenceData)valueElement).GetPrimitiveDataValues().ToList();
                        if (bytesList.Any(v => v == null))
                            return RawElementDataValueNullResult();
                        // Elements may be chars, as ProcessPrimitiveData builds them, or other
                        // numeric types; Convert.ToByte accepts both and throws for values above
                        // 255.
                        byte[] bytes = bytesList.Select(b => Convert.ToByte(b, CultureInfo.InvariantCulture)).ToArray();
                        ValueResult<string> decodeValueResult = _dataTypeEncoding.DecodeUtf8(bytes);
                        if (!decodeValueResult.Succeeded)
                            return ValueResult.FromFailed<GenericData>(decodeValueResult);
                        s = decodeValueResult.Value;
                    }

                    return MakePrimitiveData(s);
                }

            case "WideChar":
                return MakePrimitiveData(BitConverter.ToChar(opaqueData.ByteArray, 0));

            case "WideString":
            case "WideCharArray":
                {
                    string s = string.Empty;
                    if (structuredData.FieldData.TryGetValue("Value", out GenericData valueElement))
                    {
                        IList<object?> chars = ((SequenceData)valueElement).GetPrimitiveDataValues().ToList();
                        if (chars.Any(v => v == null))
                            return RawElementDataValueNullResult();
                        // Convert.ToChar takes numeric elements as UTF-16 code units.
                        s = new string(chars.Select(c => Convert.ToChar(c, CultureInfo.InvariantCulture)).ToArray());
                    }

                    return MakePrimitiveData(s);
                }

            case "ByteString":
                {
                    // Starts empty, so an absent Value field gives a zero-length array.
                    byte[] bytes = Array.Empty<byte>();
                    if (structuredData.FieldData.TryGetValue("Value", out GenericData valueElement))
                    {
                        IList<object?> bytesList = ((SequenceData)valueElement).GetPrimitiveDataValues().ToList();
                        if (bytesList.Any(v => v == null))
                            return RawElementDataValueNullResult();
                        bytes = bytesList.Select(b => Convert.ToByte(b, CultureInfo.InvariantCulture)).ToArray();
                    }

                    return MakePrimitiveData(bytes);
                }

            case "DateTime":
                long fileTime = BitConverter.ToInt64(opaqueData.ByteArray, 0);
                DateTime dateTime;
                // With the flag on, which is the default, FromFileTimeUtcPreservingLimits maps
                // out-of-range file times. With it off, they fail here, because
                // DateTime.FromFileTimeUtc throws for values outside its range.
                if (AllowFileTimeOutOfDateTimeRange)
                    dateTime = DateTimeUtilities.FromFileTimeUtcPreservingLimits(fileTime);
                else
                {
                    if (!DateTimeUtilities.IsValidFileTime(fileTime))
                        return ValueResult.Failure<GenericData>(new UAEngineException(UADataTypeModelErrorCodes.StandardDictionaryRawDataFileTimeOutOfRange,
                            string.Format(CultureInfo.CurrentCulture, "The file time value ({0}) is out of valid CLR 'DateTime' range for standard type name \"{1}\" in OPC Binary standard type dictionary.",
                                fileTime, typeName)));
                    dateTime = DateTime.FromFileTimeUtc(fileTime);
                }

                return MakePrimitiveData(dateTime);

            case "Guid":
                {
                    // The Data1 to Data4 fields are indexed directly, so all four must be present;
                    // null values are checked separately below.
                    object? data1 = ((PrimitiveData)structuredData.FieldData["Data1"]).Value;
                    object? data2 = ((PrimitiveData)structuredData.FieldData["Data2"]).Value;
                    object? data3 = ((PrimitiveData)structuredData.FieldData["Data3"]).Value;
                    if (data1 == null || data2 == null || data3 == null)
                        return RawElementDataValueNullResult();
                    // Converted as unsigned, as ProcessPrimitiveData stores them, then cast back
                    // to signed for the constructor, so 4294967295 becomes -1. The Guid
                    // constructor needs exactly eight Data4 bytes.
                    uint uData1 = Convert.ToUInt32(data1, CultureInfo.InvariantCulture);
                    ushort uData2 = Convert.ToUInt16(data2, CultureInfo.InvariantCulture);
                    ushort uData3 = Convert.ToUInt16(data3, CultureInfo.InvariantCulture);
                    SequenceData data4 = (SequenceData)structuredData.FieldData["Data4"];
                    var data4Sequence = data4.GetPrimitiveDataValues().ToList();
                    if (data4Sequence.Any(v => v == null))
                        return RawElementDataValueNullResult();
                    byte[] uData4 = data4Sequence.Select(b => Convert.ToByte(b, CultureInfo.InvariantCulture)).ToArray();
                    return MakePrimitiveData(new Guid((int)uData1, (short)uData2, (short)uData3, uData4));
                }

            default:
                // Unlike the encoding side, which returns null, names not listed here are returned
                // unchanged as a success.
                return ValueResult.Success(rawGenericData);
        }
    }

    /// ----------------------------------------------------------------------------------------------------
    public Type? TypeFromTypeName(string typeName)
    {
        // Gives the CLR type for each name, before any CLS conversion in MakePrimitiveData. Bit
        // and Boolean share bool, Char and WideChar share char, and all four string names share
        // string; unknown names give null.
        switch (typeName)
        {
            case "Bit":
            case "Boolean":
                return typeof(bool);

            case "SByte":
                return typeof(sbyte);

            case "Byte":
                return typeof(byte);

            case "Int16":
                return typeof(short);

            case "UInt16":
                return typeof(ushort);

            case "Int32":
                return typeof(int);

            case "UInt32":
                return typeof(uint);

            case "Int64":
                return typeof(long);

            case "UInt64":
                return typeof(ulong);

            case "Float":
                return typeof(float);

            case "Double":
                return typeof(double);

            case "Char":
                return typeof(char);

            case "String":
            case "CharArray":
                return typeof(string);

            case "WideChar":
                return typeof(char);

            case "WideString":
            case "WideCharArray":
                return typeof(string);

            case "ByteString":
                return typeof(byte[]);

            case "DateTime":
                return typeof(DateTime);

            case "Guid":
                return typeof(Guid);

            default:
                return null;
        }
    }

    /// ----------------------------------------------------------------------------------------------------
    [NotNull]
    [ThrowsNothing]
    private ValueResult<GenericData> MakePrimitiveData([NotNull] object value)
    {
        // With the flag on, the value is passed through Cls.TryConvertToClsType, and a conversion
        // failure becomes a failed result instead of a thrown exception.
        if (ReturnClsCompliantPrimitiveTypes)
        {
            Exception? ex;
            ex = Cls.TryConvertToClsType(value, out object bValue);
            if (ex != null)
                return ValueResult.Failure<GenericData>(ex);
            return ValueResult.Success<GenericData>(new PrimitiveData(bValue));
        }
        else
            return ValueResult.Success<GenericData>(new PrimitiveData(value));
    }

    #endregion

    /// ----------------------------------------------------------------------------------------------------
    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    // ----------------------------------------------------------------------------------------------------

    [CanBeNull]
    private Exception? TryGetTypedValue<TValue>([NotNull] object value, [CanBeNull] out TValue typedValue)
    {
        // Returns null on success and the error as an exception object rather than throwing; the
        // out value is set to default first, so it is assigned on every failure path.
        typedValue = default!;
        // ReSharper disable once TooWideLocalVariableScope
        TValue typedValueLocal;
        // In lenient mode the value goes through ConvertUtilities.TryEnrichedChangeType with the
        // invariant culture, and the result must still be non-null and an instance of TValue to be
        // accepted.
        if (AllowConvertiblePrimitiveDataValues)
        {
            Exception? changeTypeException;
            changeTypeException =
                ConvertUtilities.TryEnrichedChangeType(value, typeof(TValue), CultureInfo.InvariantCulture,
                    out object? cValue);
            if (changeTypeException != null)
                return changeTypeException;
            if (cValue == null)
                return new CustomException(string.Format(CultureInfo.CurrentCulture, "Conversion to type \"{0}\" from value of type \"{1}\" returned a null result.", typeof(TValue), value.GetType()))
                    .SetErrorId("BriviNex.{871AD55A}");
            if (cValue is TValue tValue)
                typedValueLocal = tValue;
            else
                return new CustomException(string.Format(CultureInfo.CurrentCulture, "Conversion to type \"{0}\" from value of type \"{1}\" returned an incompatible result of type \"{2}\".", typeof(TValue), value.GetType(), cValue.GetType()))
                    .SetErrorId("BriviNex.{6137C9CB}");
        }
        else
        {
            // Strict mode accepts only a value that already has type TValue. A boxed long 5 passed
            // for Int32 fails here, because pattern matching on a boxed value does not widen or
            // narrow it.
            if (value is TValue tValue)
                typedValueLocal = tValue;
            else
                return new CustomException(string.Format(CultureInfo.CurrentCulture, "Value of type \"{1}\" cannot be assigned to type \"{0}\".", typeof(TValue), value.GetType()))
                    .SetErrorId("BriviNex.{1B8D73D2}");
        }

        // Assigned only after every check has passed, so callers see the default value on any
        // failure.
        typedValue = typedValueLocal;
        return null;
    }
}
}
