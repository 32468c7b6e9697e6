/*
 * Maps the intrinsic type names of the OPC Binary standard type dictionary to CLR values and back.
 * ProcessPrimitiveData turns a PrimitiveData value into raw data. Fixed-size ordinal types go
 * through GetOrdinalBitArray into an OpaqueData bit array. Float, Double, the string types,
 * ByteString, DateTime and Guid are built in its own switch, as OpaqueData or as StructuredData
 * with Length/Value or Data1 to Data4 fields. ProcessRawData reads that OpaqueData or
 * StructuredData back into PrimitiveData, and TypeFromTypeName reports the CLR type for a name.
 * Three settable flags control input coercion in TryGetTypedValue, output conversion in
 * MakePrimitiveData, and the DateTime range check when decoding.
 */
#region Using directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Utilities;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    /// <summary>
    /// Each public method switches on the type name string. For an unrecognized name,
    /// GetOrdinalBitArray, ProcessPrimitiveData and TypeFromTypeName return null, while
    /// ProcessRawData returns the raw data unchanged as a success.
    /// </summary>
    internal class UAStandardBinaryIntrinsicDataTypeDictionary : IUABinaryIntrinsicDataTypeDictionary
    {
        /// <summary>
        /// Supplies the UTF-8 encoding and decoding used for the String and CharArray types; it is
        /// set once in the constructor and never replaced.
        /// </summary>
        [NotNull]
        private readonly UAOpcBinaryDataTypeEncoding _dataTypeEncoding;


        /// <summary>
        /// All three flags start out true. By default, inputs are converted rather than
        /// type-matched, out-of-range file times decode without error, and decoded values pass
        /// through Cls.ConvertToClsType.
        /// </summary>
        public UAStandardBinaryIntrinsicDataTypeDictionary([NotNull] UAOpcBinaryDataTypeEncoding dataTypeEncoding)
        {
            this._dataTypeEncoding = dataTypeEncoding;
            this.AllowConvertiblePrimitiveDataValues = true;
            // We want the conversion to be reversible by default, and this seems to be handy.
            this.AllowFileTimeOutOfDateTimeRange = true;
            this.ReturnClsCompliantPrimitiveTypes = true;
        }

        [NotNull]
        internal static string StandardTypesLocation
        {
            // Computed on every access. The marker type is used only to get its assembly's full
            // name, which is combined with the StandardTypes.bsd resource name under the
            // Opc.Ua.Types.Schemas namespace into a resource URI string.
            get
            {
                Type marker = typeof(Opc.Ua.Schema.SchemaValidator);
                string resourceNamespace = "Opc.Ua.Types.Schemas";
                return UAOpcBinaryDts.MakeNetResourceUriString(marker.Assembly.FullName, resourceNamespace + ".StandardTypes.bsd");
            }
        }

        /// <summary>
        /// Wraps a conversion exception in a failed result with error code -2131, naming both the
        /// runtime type of the value and the dictionary type name; value must be non-null because
        /// its GetType is called.
        /// </summary>
        [NotNull]
        private static ValueResult MakeTypeMismatchErrorResult(
            [NotNull] string typeName, [NotNull] object value, [NotNull] Exception innerException)
        {
            Exception exception = new CustomException(string.Format(CultureInfo.CurrentCulture,
                "Primitive data value of type \"{0}\" is invalid for type name \"{1}\" in OPC Binary standard type dictionary.",
                value.GetType(), typeName), innerException);
            return ValueResult.Failure(exception, -2131);
        }

        #region IUABinaryIntrinsicDataTypeDictionary Members

        /// <summary>
        /// When true, TryGetTypedValue converts input values to the target type instead of
        /// requiring that they already be of it, so a boxed Int32 can be supplied for the Int64
        /// type name.
        /// </summary>
        public bool AllowConvertiblePrimitiveDataValues { get; set; }

        /// <inheritdoc/>
        public bool AllowFileTimeOutOfDateTimeRange { get; set; }

        /// <summary>
        /// When true, MakePrimitiveData passes every decoded value through Cls.ConvertToClsType
        /// before wrapping it.
        /// </summary>
        public bool ReturnClsCompliantPrimitiveTypes { get; set; }

        /// <inheritdoc/>
        public string Location => StandardTypesLocation;

        /// <inheritdoc/>
        public ValueResult<BitArray> GetOrdinalBitArray(string typeName, object value)
        {
            // Only fixed-size ordinal types are handled here. Each case obtains a typed value
            // through TryGetTypedValue, returns a mismatch as a failure, and otherwise turns the
            // value into bits with a ToBitArray extension.
            switch (typeName)
            {
                case "Bit":
                {
                    // Bit uses the bool overload with no width argument; ProcessRawData reads it
                    // back from the first bit only.
                    Exception exception = this.TryGetTypedValue(value, out bool typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Boolean":
                {
                    Exception exception = this.TryGetTypedValue(value, out bool typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    // Boolean passes a width of 8, and ProcessRawData reads it back from the whole
                    // first byte, treating any nonzero byte as true.
                    BitArray bitArray = typedValue.ToBitArray(8);
                    return ValueResult.Success(bitArray);
                }

                case "SByte":
                {
                    Exception exception = this.TryGetTypedValue(value, out sbyte typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Byte":
                {
                    Exception exception = this.TryGetTypedValue(value, out byte typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Int16":
                {
                    Exception exception = this.TryGetTypedValue(value, out short typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "UInt16":
                {
                    Exception exception = this.TryGetTypedValue(value, out ushort typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Int32":
                {
                    Exception exception = this.TryGetTypedValue(value, out int typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "UInt32":
                {
                    Exception exception = this.TryGetTypedValue(value, out uint typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Int64":
                {
                    Exception exception = this.TryGetTypedValue(value, out long typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "UInt64":
                {
                    Exception exception = this.TryGetTypedValue(value, out ulong typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "Char":
                {
                    Exception exception = this.TryGetTypedValue(value, out char typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    // A Char value must pass Is8BitOnly before being narrowed to one byte.
                    // Otherwise the result fails with code -2132, and the message shows the
                    // character code as four hex digits, such as 0x20AC for the euro sign.
                    if (!typedValue.Is8BitOnly())
                    {
                        Exception customException = new CustomException(string.Format(CultureInfo.CurrentCulture,
                            "A wide character (0x{1:X4}) provided as a value for type name \"{0}\" in OPC Binary standard type dictionary.",
                            typeName, Convert.ToUInt16(typedValue)));
                        return ValueResult.Failure<BitArray>(customException, -2132);
                    }
                    // ProcessRawData reverses this narrowing with a plain byte-to-char cast, so
                    // 0x41 comes back as 'A'.
                    BitArray bitArray = ((byte)typedValue).ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                case "WideChar":
                {
                    // WideChar keeps the full 16-bit character, which ProcessRawData reads back
                    // with BitConverter.ToChar.
                    Exception exception = this.TryGetTypedValue(value, out char typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    BitArray bitArray = typedValue.ToBitArray();
                    return ValueResult.Success(bitArray);
                }

                // Returning null rather than a failed result tells the caller that the name is not
                // an ordinal type; ProcessPrimitiveData relies on this to fall through to its own
                // switch.
                default:
                    // Cannot be represented as ordinal BitArray.
                    return null;
            }

            // Local helper that captures typeName and value, so every mismatch in the switch
            // becomes a failed BitArray result built by MakeTypeMismatchErrorResult.
            ValueResult<BitArray> TypeMismatchError(Exception exception) =>
                ValueResult.FromFailed<BitArray>(MakeTypeMismatchErrorResult(typeName, value, exception));
        }

        /// <inheritdoc/>
        public ValueResult<GenericData> ProcessPrimitiveData(string typeName, PrimitiveData primitiveData)
        {
            // The value is read once and shared by both passes below: the ordinal pass and the
            // raw-data switch.
            object value = primitiveData.Value;

            // There are three outcomes. Null means the name is not an ordinal type, a failed
            // result is passed on with its error, and a success is wrapped as OpaqueData.
            ValueResult<BitArray> ordinalBitArrayResult = this.GetOrdinalBitArray(typeName, value);
            if (ordinalBitArrayResult != null)
            {
                if (!ordinalBitArrayResult.Succeeded)
                    return ValueResult.FromFailed<GenericData>(ordinalBitArrayResult);
                BitArray bitArray = ordinalBitArrayResult.Value;
                return ValueResult.Success<GenericData>(new OpaqueData(bitArray));
            }

            GenericData rawGenericData;
            // Reached only for names for which GetOrdinalBitArray returned null. Each case either
            // sets rawGenericData and breaks, or returns a failure early.
            switch (typeName)
            {
                case "Float":
                {
                    Exception exception = this.TryGetTypedValue(value, out float typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    rawGenericData = new OpaqueData(typedValue.ToBitArray());
                    break;
                }

                case "Double":
                {
                    Exception exception = this.TryGetTypedValue(value, out double typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    rawGenericData = new OpaqueData(typedValue.ToBitArray());
                    break;
                }

                // Both names share one encoding: the string is UTF-8 encoded first, and an
                // encoding failure is returned as it is.
                case "String":
                case "CharArray":
                {
                    Exception exception = this.TryGetTypedValue(value, out string typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);

                    ValueResult<byte[]> encodeResult = this._dataTypeEncoding.EncodeUtf8(typedValue);
                    if (!encodeResult.Succeeded)
                        return ValueResult.FromFailed<GenericData>(encodeResult);

                    byte[] byteArray = encodeResult.Value;
                    Debug.Assert(byteArray != null);

                    // Length is the encoded byte count, which can differ from the string's
                    // character count. Each byte is stored as a char-valued PrimitiveData, and
                    // ProcessRawData converts each element back with Convert.ToByte before
                    // decoding.
                    rawGenericData = new StructuredData
                                     {
                                         { "Length", new PrimitiveData(byteArray.Length) },
                                         { "Value", new SequenceData(byteArray
                                             .Select(by => new PrimitiveData((char)by))) }
                                     };
                    break;
                }

                case "WideString":
                case "WideCharArray":
                {
                    Exception exception = this.TryGetTypedValue(value, out string typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);

                    // Unlike String, there is no encoding step. Length counts UTF-16 code units
                    // and each char becomes one element, so "ab" yields Length 2 and the elements
                    // 'a' and 'b'.
                    rawGenericData = new StructuredData
                                     {
                                         { "Length", new PrimitiveData(typedValue.Length) },
                                         { "Value", new SequenceData(typedValue
                                             .Select(@char => new PrimitiveData(@char)).Cast<GenericData>().ToList()) }
                                     };
                    break;
                }

                case "ByteString":
                {
                    Exception exception = this.TryGetTypedValue(value, out byte[] typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);

                    // TryGetTypedValue does not report success with a null array: a null
                    // conversion result is turned into an error, and the type test in strict mode
                    // never matches null.
                    Debug.Assert(typedValue != null);

                    rawGenericData = new StructuredData
                                     {
                                         { "Length", new PrimitiveData(typedValue.Length) },
                                         { "Value", new SequenceData(typedValue
                                             .Select(@byte => new PrimitiveData(@byte)).Cast<GenericData>().ToList()) }
                                     };
                    break;
                }

                case "DateTime":
                {
                    Exception exception = this.TryGetTypedValue(value, out DateTime typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    // DateTime is stored as a 64-bit UTC file time; a value that cannot be
                    // expressed as one fails with code -2133 instead of throwing.
                    bool isValidFileTimeUtc = typedValue.TryToFileTimeUtc(out long fileTimeUtc);
                    if (!isValidFileTimeUtc)
                    {
                        Exception customException = new CustomException(string.Format(CultureInfo.CurrentCulture,
                            "The date/time value ({0}) is out of valid range for standard type name \"{1}\" in OPC Binary standard type dictionary.",
                            typedValue, typeName));
                        return ValueResult.Failure<GenericData>(customException, -2133);
                    }
                    rawGenericData = new OpaqueData(fileTimeUtc.ToBitArray());
                    break;
                }

                case "Guid":
                {
                    Exception exception = this.TryGetTypedValue(value, out Guid typedValue);
                    if (exception != null)
                        return TypeMismatchError(exception);
                    // The Guid is split into an int, two shorts and a remaining byte array. The
                    // signed parts are reinterpreted as unsigned, so a Data1 of -1 is stored as
                    // 4294967295, and ProcessRawData casts them back.
                    typedValue.Deconstruct(out int longData, out short shortData1, out short shortData2, out byte[] byteArray);
                    rawGenericData = new StructuredData
                                     {
                                         { "Data1", new PrimitiveData((uint)longData) },
                                         { "Data2", new PrimitiveData((ushort)shortData1) },
                                         { "Data3", new PrimitiveData((ushort)shortData2) },
                                         { "Data4", new SequenceData(
                                             byteArray.Select(@byte => new PrimitiveData(@byte)).Cast<GenericData>().ToList()) }
                                     };
                    break;
                }

                // As in GetOrdinalBitArray, null means the name has no raw encoding here, which is
                // distinct from a failed result.
                default:
                    // Cannot be represented as raw data.
                    return null;
            }

            return ValueResult.Success(rawGenericData);

            // Local helper that turns a conversion exception into a failed GenericData result,
            // carrying the type name and the original value into the message.
            ValueResult<GenericData> TypeMismatchError(Exception exception) =>
                ValueResult.FromFailed<GenericData>(MakeTypeMismatchErrorResult(typeName, value, exception));
        }

        /// <inheritdoc/>
        public ValueResult<GenericData> ProcessRawData(string typeName, GenericData rawGenericData)
        {
            // Each case expects the shape that ProcessPrimitiveData produces: OpaqueData for
            // fixed-size types, and StructuredData for the string types, ByteString and Guid. The
            // asserts check this only in debug builds.
            var opaqueRawGenericData = rawGenericData as OpaqueData;
            var structuredRawGenericData = rawGenericData as StructuredData;  // This could be null.

            GenericData genericData;
            switch (typeName)
            {
                case "Bit":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // Bit takes only the first bit, so any further bits in the array are ignored.
                    bool value = opaqueRawGenericData.Value[0];
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Boolean":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // Any nonzero value in the first byte counts as true, so 0x01 and 0xFF both
                    // decode to true.
                    bool value = opaqueRawGenericData.ByteArray[0] != 0;
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "SByte":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // The byte is reinterpreted rather than range-checked, so 0xFF decodes as -1.
                    sbyte value = (sbyte)opaqueRawGenericData.ByteArray[0];
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Byte":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    byte value = opaqueRawGenericData.ByteArray[0];
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Int16":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // BitConverter reads in the host's byte order starting at index 0, so the byte
                    // array must hold at least as many bytes as the type's size, here two; the
                    // cases below follow the same rule.
                    short value = BitConverter.ToInt16(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "UInt16":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    ushort value = BitConverter.ToUInt16(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Int32":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    int value = BitConverter.ToInt32(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "UInt32":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    uint value = BitConverter.ToUInt32(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Int64":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    long value = BitConverter.ToInt64(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "UInt64":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    ulong value = BitConverter.ToUInt64(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Float":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    float value = BitConverter.ToSingle(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Double":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    double value = BitConverter.ToDouble(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Char":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // One byte widens directly to a char, so 0x41 becomes 'A' and decoded values
                    // stay within U+0000 to U+00FF.
                    char value = (char)opaqueRawGenericData.ByteArray[0];
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "String":
                case "CharArray":
                {
                    // A missing Value field decodes to an empty string. The Length field is not
                    // read, so the element count alone decides the result.
                    string value = string.Empty;
                    if (structuredRawGenericData.FieldData.TryGetValue("Value", out GenericData valueData))
                    {
                        // The elements hold the char-valued primitives written by
                        // ProcessPrimitiveData, and Convert.ToByte turns each one back into its
                        // byte; a non-primitive element makes the Cast throw.
                        byte[] byteArray = ((SequenceData)valueData).Elements
                            .Cast<PrimitiveData>()
                            .Select(data => Convert.ToByte(data.Value, CultureInfo.InvariantCulture))
                            .ToArray();
                        // A decoding failure from the encoding object is returned unchanged rather
                        // than producing a partial string.
                        ValueResult<string> decodeResult = this._dataTypeEncoding.DecodeUtf8(byteArray);
                        if (!decodeResult.Succeeded)
                            return ValueResult.FromFailed<GenericData>(decodeResult);
                        value = decodeResult.Value;
                    }
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "WideChar":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    char value = BitConverter.ToChar(opaqueRawGenericData.ByteArray, 0);
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "WideString":
                case "WideCharArray":
                {
                    string value = string.Empty;
                    if (structuredRawGenericData.FieldData.TryGetValue("Value", out GenericData valueData))
                    {
                        // Each element becomes one UTF-16 code unit of the result, mirroring the
                        // one-char-per-element layout written by ProcessPrimitiveData.
                        value = new string(((SequenceData)valueData).Elements
                            .Cast<PrimitiveData>()
                            .Select(data => Convert.ToChar(data.Value, CultureInfo.InvariantCulture))
                            .ToArray());
                    }
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "ByteString":
                {
                    // Null arrays are represented as an array with length 0.
                    byte[] value = new byte[0];
                    // As with the string types, the Length field is not read, and a missing Value
                    // field yields the empty array.
                    if (structuredRawGenericData.FieldData.TryGetValue("Value", out GenericData valueData))
                    {
                        value = ((SequenceData)valueData).Elements
                            .Cast<PrimitiveData>()
                            .Select(data => Convert.ToByte(data.Value, CultureInfo.InvariantCulture))
                            .ToArray();
                    }
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "DateTime":
                {
                    Debug.Assert(opaqueRawGenericData != null);
                    // The eight bytes are read as a signed UTC file time, the same form
                    // ProcessPrimitiveData writes.
                    long fileTimeUtc = BitConverter.ToInt64(opaqueRawGenericData.ByteArray, 0);
                    DateTime value;
                    // The flag chooses between tolerant decoding through FromFileTimeUtcLimits and
                    // a strict IsValidFileTime check that fails with code -2134.
                    if (this.AllowFileTimeOutOfDateTimeRange)
                    {
                        // May be out of supported DateTime range.
                        value = DateTimeUtilities.FromFileTimeUtcLimits(fileTimeUtc);
                    }
                    else
                    {
                        // Will be within supported DateTime range as long as the incoming data follow the OPC specification.
                        if (!DateTimeUtilities.IsValidFileTime(fileTimeUtc))
                        {
                            Exception customException = new CustomException(string.Format(CultureInfo.CurrentCulture,
                                "The file time value ({0}) is out of valid CLR 'DateTime' range for standard type name \"{1}\" in OPC Binary standard type dictionary.",
                                fileTimeUtc, typeName));
                            return ValueResult.Failure<GenericData>(customException, -2134);
                        }
                        value = DateTime.FromFileTimeUtc(fileTimeUtc);
                    }
                    genericData = MakePrimitiveData(value);
                    break;
                }

                case "Guid":
                {
                    Debug.Assert(structuredRawGenericData != null);
                    // Convert.ToUInt32 accepts any convertible numeric value here, not only the
                    // uint written by ProcessPrimitiveData; Data2 and Data3 are read the same way
                    // as ushort.
                    uint longData = Convert.ToUInt32(
                        ((PrimitiveData)structuredRawGenericData.FieldData["Data1"]).Value, CultureInfo.InvariantCulture);
                    ushort shortData1 = Convert.ToUInt16(
                        ((PrimitiveData)structuredRawGenericData.FieldData["Data2"]).Value, CultureInfo.InvariantCulture);
                    ushort shortData2 = Convert.ToUInt16(
                        ((PrimitiveData)structuredRawGenericData.FieldData["Data3"]).Value, CultureInfo.InvariantCulture);
                    byte[] byteArray = ((SequenceData)structuredRawGenericData.FieldData["Data4"]).Elements
                        .Cast<PrimitiveData>()
                        .Select(data => Convert.ToByte(data.Value, CultureInfo.InvariantCulture))
                        .ToArray();
                    // The unsigned parts are cast back to the signed types the Guid constructor
                    // takes, so 4294967295 returns to -1. This constructor requires the Data4 byte
                    // array to hold exactly eight bytes.
                    Guid guid = new Guid((int)longData, (short)shortData1, (short)shortData2, byteArray);
                    genericData = MakePrimitiveData(guid);
                    break;
                }

                // Unlike the other methods, an unknown name is not signalled with null here; the
                // raw data itself is returned as a successful result.
                default:
                    // Cannot be represented as primitive data.
                    genericData = rawGenericData;
                    break;
            }

            return ValueResult.Success(genericData);
        }

        /// <inheritdoc/>
        public Type TypeFromTypeName(string typeName)
        {
            // Bit and Boolean both map to bool, and the four string-like names all map to string.
            // These are the same types that ProcessPrimitiveData asks TryGetTypedValue for.
            switch (typeName)
            {
                case "Bit":
                    return typeof(bool);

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
                    return typeof(string);

                case "CharArray":
                    return typeof(string);

                case "WideChar":
                    return typeof(char);

                case "WideString":
                    return typeof(string);

                case "WideCharArray":
                    return typeof(string);

                case "ByteString":
                    return typeof(byte[]);

                case "DateTime":
                    return typeof(DateTime);

                case "Guid":
                    return typeof(Guid);

                // Null means the same here as in the other lookups: the name is not an intrinsic
                // type known to this dictionary.
                default:
                    // Cannot be represented as primitive data.
                    return null;
            }
        }

        #endregion

        [NotNull]
        private PrimitiveData MakePrimitiveData([NotNull] object value)
        {
            // Applied to every decoded primitive that ProcessRawData returns, so with the flag on,
            // the returned value may have a different type from the one TypeFromTypeName reports.
            if (this.ReturnClsCompliantPrimitiveTypes)
                value = Cls.ConvertToClsType(value);
            return new PrimitiveData(value);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Returns the conversion error instead of throwing, and leaves typedValue at its default
        /// on failure; callers check for a non-null exception before using the value.
        /// </summary>
        [CanBeNull]
        private Exception TryGetTypedValue<TValue>([NotNull] object value, [CanBeNull] out TValue typedValue)
        {
            typedValue = default(TValue);

            // Convertible mode converts with invariant culture and treats an exception, a null
            // result or a wrongly typed result as failure.
            if (this.AllowConvertiblePrimitiveDataValues)
            {
                Exception exception = ConvertUtilities.TryEnrichedChangeType(value, typeof(TValue), CultureInfo.InvariantCulture, out object convertedValue);
                if (exception != null)
                    return exception;
                // Checked before the type test because null would otherwise fail that test and
                // reach convertedValue.GetType() in its message, which cannot be called on null.
                if (convertedValue == null)
                    return new CustomException(string.Format(CultureInfo.CurrentCulture,
                        "Conversion to type \"{0}\" from value of type \"{1}\" returned a null result.",
                        typeof(TValue), value.GetType()));
                if (!(convertedValue is TValue))
                    return new CustomException(string.Format(CultureInfo.CurrentCulture,
                        "Conversion to type \"{0}\" from value of type \"{1}\" returned an incompatible result of type \"{2}\".",
                        typeof(TValue), value.GetType(), convertedValue.GetType()));
                typedValue = (TValue)convertedValue;
                return null;
            }
            else
            {
                // Strict mode accepts only values already of type TValue; for value types, the
                // boxed type must match exactly, so a boxed Int32 does not match long.
                if (!(value is TValue typedValueLocal))
                    return new CustomException(string.Format(CultureInfo.CurrentCulture,
                        "Value of type \"{1}\" cannot be assigned to type \"{0}\".",
                        typeof(TValue), value.GetType()));
                typedValue = typedValueLocal;
                return null;
            }
        }
    }
}
