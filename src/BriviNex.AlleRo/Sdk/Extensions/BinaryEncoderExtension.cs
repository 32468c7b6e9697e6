/*
 * Extends the OPC UA stack's BinaryEncoder with writers for fields described by metadata: scalars
 * of any built-in type, arrays of a fixed rank, and DataValues filtered by a content mask, with
 * optional fixed-size padding. WriteDataField chooses by value rank between WriteBuiltIn and
 * WriteBuiltInArray. WriteBuiltInArray drives the generic WriteArray, which writes the dimension
 * header and then calls back into WriteBuiltIn for each element. A non-null size callback switches
 * padding on: strings and byte strings are filled with zero bytes up to MaxStringLength, and
 * arrays up to their maximum dimensions. Reflection on the encoder's private stream and writer
 * fields lets callers read the stream position and detach the encoder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class BinaryEncoderExtension
    {
        #region Reflection

        /// <summary>
        /// Private fields of the stack's BinaryEncoder, looked up by name once when this class is
        /// initialized; this one is used here as the encoder's output stream, and both fields are
        /// read or replaced only through these FieldInfo objects.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo StreamFieldInfo = typeof(BinaryEncoder)
            .GetRequiredField("m_ostrm", BindingFlags.Instance | BindingFlags.NonPublic);

        [NotNull]
        private static readonly FieldInfo WriterFieldInfo = typeof(BinaryEncoder)
            .GetRequiredField("m_writer", BindingFlags.Instance | BindingFlags.NonPublic);

        private static void SetWriter([NotNull] this BinaryEncoder binaryEncoder, [CanBeNull] BinaryWriter writer)
        {
            WriterFieldInfo.SetValue(binaryEncoder, writer);
        }

        private static void SetStream([NotNull] this BinaryEncoder binaryEncoder, [CanBeNull] Stream stream)
        {
            StreamFieldInfo.SetValue(binaryEncoder, stream);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Clears the writer reference first and then the stream reference inside the encoder by
        /// reflection, so the encoder no longer holds the stream it wrote to; nothing is flushed or
        /// closed by this method itself.
        /// </summary>
        public static void Detach([NotNull] this BinaryEncoder binaryEncoder)
        {
            binaryEncoder.SetWriter(null);
            binaryEncoder.SetStream(null);
        }

        /// <remarks>Named "GetStream" rather than "Stream" so that the method is recognized by the C# Interactive Window.</remarks>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        public static Stream GetStream([NotNull] this BinaryEncoder binaryEncoder)
        {
            // Reads the encoder's private stream field; WriteBuiltIn compares its Position before
            // and after a string or byte string write to measure the encoded size.
            return ((Stream)StreamFieldInfo.GetValue(binaryEncoder))!;
        }

        /// <summary>
        /// Writes an array of any rank as a dimension header followed by its elements.
        /// getArrayDimensionsFunction is called once, before any element is written, and a null
        /// result writes only the Int32 -1 with no elements. Each element goes through
        /// writeElementFunction, and a non-null exception it returns is wrapped together with the
        /// element's indices. With padding, maxArrayDimensions must be non-null and have one entry
        /// per rank.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(ServiceResultException))]
        public static void WriteArray([NotNull] this BinaryEncoder binaryEncoder,
            [CanBeNull] string fieldName, int valueRank, [CanBeNull] UInt32Collection maxArrayDimensions,
            bool padding, long elementSize, [NotNull] Func<long[]?> getArrayDimensionsFunction,
            [NotNull] Func<BinaryEncoder, long[], Exception?> writeElementFunction)
        {
            // Validated before the dimensions callback runs, so metadata whose rank does not match
            // fails even when the value is null.
            if (maxArrayDimensions != null)
            {
                if (maxArrayDimensions.Count != valueRank)
                {
                    throw new ServiceResultException($"The length of maximum array dimensions array ({maxArrayDimensions.Count}) is not the same as value rank ({valueRank}) for array field '{fieldName}' in OPC UA binary encoder.")
                        .SetErrorId("BriviNex.{BD31C86E}");
                }
            }

            long[]? arrayDimensions = getArrayDimensionsFunction();

            // -1 is the binary marker for a null array; this return comes before the rank check,
            // so a null value is accepted for any valueRank.
            if (arrayDimensions == null)
            {
                binaryEncoder.WriteInt32(null, -1);
                return;
            }

            if (arrayDimensions.Length != valueRank)
            {
                throw new ServiceResultException($"The actual number of array dimensions ({arrayDimensions.Length}) differs from the value rank ({valueRank}) for array field {fieldName} in OPC UA binary encoder.")
                    .SetErrorId("BriviNex.{27F275B4}");
            }

            if (maxArrayDimensions != null)
                BinaryDecoderEncoderUtilities.CheckArrayDimensions(fieldName, arrayDimensions, maxArrayDimensions);

            // A one-dimensional array has only its length as a header, while higher ranks first
            // write the rank and then each length. Example: a 2×3 array with valueRank 2 writes
            // Int32 2, UInt32 2, UInt32 3, then its six elements.
            if (valueRank != 1)
                binaryEncoder.WriteInt32(null, valueRank);

            for (int index = 0; index < valueRank; index++)
            {
                // The header carries the actual dimensions, not the padded maxima; each long is
                // cast to uint, so every dimension has to fit in 32 unsigned bits.
                binaryEncoder.WriteUInt32(null, (uint)arrayDimensions[index]);
            }

            // With padding, iteration spans the maximum dimensions, and positions outside the
            // actual array become zero filler of elementSize bytes each. Example: actual [2] with
            // maximum [4] writes elements 0 and 1, then 2 × elementSize zero bytes.
            foreach (long[] indices in ArrayUtilities.LongSequenceOfIndices(
                padding ? maxArrayDimensions!.Select(o => (long)o).ToArray() : arrayDimensions))
            {
                bool writingElement = true;
                if (padding)
                {
                    // A position holds a real element only if every one of its indices is below
                    // the actual dimension of that rank.
                    for (int dimensionIndex = 0; dimensionIndex < indices.Length; dimensionIndex++)
                        if (indices[dimensionIndex] >= arrayDimensions[dimensionIndex])
                        {
                            writingElement = false;
                            break;
                        }
                }

                if (writingElement)
                {
                    Exception? exception = writeElementFunction(binaryEncoder, indices);
                    if (exception != null)
                    {
                        // Indices are joined with commas, for example "1,2", so the message names
                        // the element that failed.
                        string indicesString = string.Join(",", indices.Select(i => i.ToString()));
                        throw new ServiceResultException($"Error writing array element [{indicesString}] for array field '{fieldName}' in OPC UA binary encoder.",
                            exception).SetErrorId("BriviNex.{778820B8}");
                    }
                }
                else
                {
                    binaryEncoder.WritePadding(elementSize);
                }
            }
        }

        /// <summary>
        /// Writes one value of the given built-in type by converting it through CheckedCastNonNull
        /// to the CLR type that the matching BinaryEncoder method takes; null is rejected except
        /// where noted. A non-null getEncodedSizeFunction only switches padding on, and padding
        /// affects String and ByteString alone, which then take 4 + maxStringLength bytes.
        /// allowPolymorphic decides whether the abstract Number, Integer and UInteger types are
        /// accepted.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(ServiceResultException))]
        public static void WriteBuiltIn([NotNull] this BinaryEncoder binaryEncoder,
            [CanBeNull] string fieldName, BuiltInType builtInType, uint maxStringLength, bool allowPolymorphic,
            [CanBeNull] Func<long>? getEncodedSizeFunction, [CanBeNull] object? value)
        {
            bool padding = getEncodedSizeFunction != null;

            switch (builtInType)
            {
                case BuiltInType.Null:
                    // The null value.
                    if (value != null)
                        throw new ServiceResultException($"The value is not null for a Null field '{fieldName}' in OPC UA binary encoder. The value is of type \"{value.GetType()}\". This error may occur if you have not specified a BuiltInType for a field.")
                            .SetErrorId("BriviNex.{C926D3E8}");
                    // Leaves the switch without writing anything, so a Null field contributes no
                    // bytes.
                    break;
                case BuiltInType.Boolean:
                    // A two-state logical value (true or false).
                    binaryEncoder.WriteBoolean(fieldName, CheckedCastNonNull<bool>(value, fieldName, builtInType));
                    return;
                case BuiltInType.SByte:
                    // An 8 bit signed integer value.
                    binaryEncoder.WriteSByte(fieldName, CheckedCastNonNull<sbyte>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Byte:
                    // An 8 bit unsigned integer value.
                    binaryEncoder.WriteByte(fieldName, CheckedCastNonNull<byte>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Int16:
                    // A 16 bit signed integer value.
                    binaryEncoder.WriteInt16(fieldName, CheckedCastNonNull<short>(value, fieldName, builtInType));
                    return;
                case BuiltInType.UInt16:
                    // A 16 bit unsigned integer value.
                    binaryEncoder.WriteUInt16(fieldName, CheckedCastNonNull<ushort>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Int32:
                // Enumeration values are written as their Int32 value.
                case BuiltInType.Enumeration:
                    // A 32 bit signed integer value.
                    binaryEncoder.WriteInt32(fieldName, CheckedCastNonNull<int>(value, fieldName, builtInType));
                    return;
                case BuiltInType.UInt32:
                    // A 32 bit unsigned integer value.
                    binaryEncoder.WriteUInt32(fieldName, CheckedCastNonNull<uint>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Int64:
                    // A 64 bit signed integer value.
                    binaryEncoder.WriteInt64(fieldName, CheckedCastNonNull<long>(value, fieldName, builtInType));
                    return;
                case BuiltInType.UInt64:
                    // A 64 bit unsigned integer value.
                    binaryEncoder.WriteUInt64(fieldName, CheckedCastNonNull<ulong>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Float:
                    // An IEEE single precision (32 bit) floating point value.
                    binaryEncoder.WriteFloat(fieldName, CheckedCastNonNull<float>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Double:
                    // An IEEE double precision (64 bit) floating point value.
                    binaryEncoder.WriteDouble(fieldName, CheckedCastNonNull<double>(value, fieldName, builtInType));
                    return;
                case BuiltInType.String:
                    // A sequence of Unicode characters.

                    if (padding && maxStringLength == 0)
                    {
                        throw new ServiceResultException(
                            $"MaxStringLength must not be zero for a String field '{fieldName}' when padding is used in OPC UA binary encoder.")
                            .SetErrorId("BriviNex.{D77ED126}");
                    }

                    // The position before the write is kept so that the growth of the stream
                    // afterwards gives the encoded size.
                    long position = padding ? binaryEncoder.GetStream().Position : -1;
                    // This limit applies whether or not padding is used.
                    if (maxStringLength > Int32.MaxValue)
                    {
                        throw new ServiceResultException(
                            $"Implementation limit exceeded: MaxStringLength ({maxStringLength}) for a String field '{fieldName}' is greater than Int32.MaxValue in OPC UA binary encoder.")
                            .SetErrorId("BriviNex.{86EA6D6A}");
                    }

                    // A null string is written as an empty string instead of being rejected, so
                    // with padding it gives a zero length prefix followed by maxStringLength zero
                    // bytes.
                    binaryEncoder.WriteString(fieldName, CheckedCastNonNull<string>(value ?? string.Empty, fieldName, builtInType));

                    if (padding)
                    {
                        // Subtracting the 4-byte Int32 length prefix leaves the byte count of the
                        // UTF-8 text, so characters outside ASCII count for more than one.
                        // Example: "abc" with MaxStringLength 10 advances the stream by 7, giving
                        // length 3 and 7 padding bytes, 14 bytes in all.
                        long length = binaryEncoder.GetStream().Position - position - 4;

                        if (length > maxStringLength)
                        {
                            throw new ServiceResultException(
                                $"The actual length ({length}) exceeds the MaxStringLength ({maxStringLength}) of the String field with padding '{fieldName}' in OPC UA binary encoder.")
                                .SetErrorId("BriviNex.{D286C95E}");
                        }

                        long paddingLength = maxStringLength - length;
                        binaryEncoder.WritePadding(paddingLength);
                    }

                    return;
                case BuiltInType.DateTime:
                    // An instant in time.
                    binaryEncoder.WriteDateTime(fieldName, CheckedCastNonNull<DateTime>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Guid:
                    // A 128 bit globally unique identifier.
                    binaryEncoder.WriteGuid(fieldName, CheckedCastNonNull<Uuid>(value, fieldName, builtInType));
                    return;
                case BuiltInType.ByteString:
                    // A sequence of octets.

                    if (padding && maxStringLength == 0)
                    {
                        throw new ServiceResultException(
                            $"MaxStringLength must not be zero for a ByteString field '{fieldName}' when padding is used in OPC UA binary encoder.")
                            .SetErrorId("BriviNex.{22534F00}");
                    }

                    // Same scheme as String: length1 holds the stream position before the write,
                    // and a null value becomes an empty byte array.
                    long length1 = padding ? binaryEncoder.GetStream().Position : -1;
                    if (maxStringLength > Int32.MaxValue)
                    {
                        throw new ServiceResultException(
                            $"Implementation limit exceeded: MaxStringLength ({maxStringLength}) for a ByteString field '{fieldName}' is greater than Int32.MaxValue in OPC UA binary encoder.")
                            .SetErrorId("BriviNex.{52551C43}");
                    }

                    binaryEncoder.WriteByteString(fieldName, CheckedCastNonNull<byte[]>(value ?? Array.Empty<byte>(), fieldName, builtInType));

                    if (padding)
                    {
                        // Example: a 5-byte array with MaxStringLength 8 advances the stream by 9,
                        // giving length 5 and 3 padding bytes.
                        long length = binaryEncoder.GetStream().Position - length1 - 4;

                        if (length > maxStringLength)
                        {
                            throw new ServiceResultException(
                                $"The actual length ({length}) exceeds the MaxStringLength ({maxStringLength}) of the ByteString field with padding '{fieldName}' in OPC UA binary encoder.")
                                .SetErrorId("BriviNex.{F2B4C2AD}");
                        }

                        long paddingLength = maxStringLength - length;
                        binaryEncoder.WritePadding(paddingLength);
                    }

                    return;
                case BuiltInType.XmlElement:
                    // An XML element.
                    binaryEncoder.WriteXmlElement(fieldName, CheckedCastNonNull<System.Xml.XmlElement>(value, fieldName, builtInType));
                    return;
                case BuiltInType.NodeId:
                    // An identifier for a node in a address space.
                    binaryEncoder.WriteNodeId(fieldName, CheckedCastNonNull<NodeId>(value, fieldName, builtInType));
                    return;
                case BuiltInType.ExpandedNodeId:
                    // A node id that stores the namespace URI.
                    binaryEncoder.WriteExpandedNodeId(fieldName, CheckedCastNonNull<ExpandedNodeId>(value, fieldName, builtInType));
                    return;
                case BuiltInType.StatusCode:
                    // A numeric identifier for a error or condition that is associated with a value or an operation.
                    binaryEncoder.WriteStatusCode(fieldName, CheckedCastNonNull<StatusCode>(value, fieldName, builtInType));
                    return;
                case BuiltInType.QualifiedName:
                    // A name qualified by a namespace.
                    binaryEncoder.WriteQualifiedName(fieldName, CheckedCastNonNull<QualifiedName>(value, fieldName, builtInType));
                    return;
                case BuiltInType.LocalizedText:
                    // Human readable text with an optional locale identifier.
                    binaryEncoder.WriteLocalizedText(fieldName, CheckedCastNonNull<LocalizedText>(value, fieldName, builtInType));
                    return;
                case BuiltInType.ExtensionObject:
                    // A structure that contains an application defined type identifier and its encoding.
                    binaryEncoder.WriteExtensionObject(fieldName, CheckedCastNonNull<ExtensionObject>(value, fieldName, builtInType));
                    return;
                case BuiltInType.DataValue:
                    // A value with an associated timestamp, and quality.
                    binaryEncoder.WriteDataValue(fieldName, CheckedCastNonNull<DataValue>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Variant:
                    // A union of all of the types specified above.
                    binaryEncoder.WriteVariant(fieldName, CheckedCastNonNull<Variant>(value, fieldName, builtInType));
                    return;
                case BuiltInType.DiagnosticInfo:
                    // A structure that contains detailed error and diagnostic information associated with a StatusCode.
                    binaryEncoder.WriteDiagnosticInfo(fieldName, CheckedCastNonNull<DiagnosticInfo>(value, fieldName, builtInType));
                    return;
                case BuiltInType.Number:
                case BuiltInType.Integer:
                case BuiltInType.UInteger:
                    // Abstract number types - only allowed as polymorphic types within an array of variants.
                    if (allowPolymorphic)
                    {
                        // Wrapping the value in a Variant lets the stack determine its concrete
                        // built-in type; when TypeInfo is null, the type counts as Null and must
                        // still pass IsSubtypeOf.
                        Variant variant = new Variant(value);
                        BuiltInType variantBuiltInType = variant.TypeInfo?.BuiltInType ?? BuiltInType.Null;
                        if (!variantBuiltInType.IsSubtypeOf(builtInType))
                        {
                            throw new ServiceResultException($"Variant of built-in type '{variantBuiltInType}' is not a subtype of polymorphic built-in type '{builtInType}' for field '{fieldName}' in OPC UA binary encoder.")
                                .SetErrorId("BriviNex.{FDCC312C}");
                        }
                        // The whole Variant is written, so the concrete type is encoded along with
                        // the value.
                        binaryEncoder.WriteVariant(fieldName, variant);
                        return;
                    }
                    // Reached only when allowPolymorphic is false.
                    throw new ServiceResultException($"Polymorphic built-in type ({builtInType}) not allowed for field '{fieldName}' in OPC UA binary encoder.")
                        .SetErrorId("BriviNex.{8F8ACD08}");
                // Covers every BuiltInType value not handled above.
                default:
                    throw new ServiceResultException($"Invalid built-in type '{builtInType}' for field '{fieldName}' in OPC UA binary encoder.")
                        .SetErrorId("BriviNex.{88DD03F9}");
            }
        }

        /// <summary>
        /// Writes an array-valued field by giving WriteArray two closures that share the captured
        /// array variable. The dimensions closure validates the value and stores it. The element
        /// closure, which runs afterwards, reads each element by its indices and writes it through
        /// WriteBuiltIn without a field name. GetElementTypeAndSize supplies the required CLR
        /// element type and the padding size per element.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(ServiceResultException))]
        public static void WriteBuiltInArray([NotNull] this BinaryEncoder binaryEncoder,
            [CanBeNull] string fieldName,
            BuiltInType builtInType, int valueRank, uint maxStringLength, bool allowPolymorphic,
            [CanBeNull] UInt32Collection maxArrayDimensions, [CanBeNull] Func<long>? getEncodedSizeFunction,
            [CanBeNull] object value)
        {
            bool padding = getEncodedSizeFunction != null;

            (Type? elementType, long size) =
                BuiltInTypeExtension.GetElementTypeAndSize(builtInType, maxStringLength, padding);

            // A null element type means the built-in type has no array mapping, so the field is
            // rejected before anything is written.
            if (elementType == null)
            {
                throw new ServiceResultException($"Invalid built-in type '{builtInType}' for array field '{fieldName}' in OPC UA binary encoder.")
                    .SetErrorId("BriviNex.{D9A173B6}");
            }

            Array? array = null;

            binaryEncoder.WriteArray(fieldName, valueRank, maxArrayDimensions, padding, size,
                () =>
                {
                    if (value == null)
                        return null;

                    Type arrayType = value.GetType();
                    if (!arrayType.IsArray)
                    {
                        throw new ServiceResultException($"Value for array field '{fieldName}' is not an array in OPC UA binary encoder. The type of the value is \"{arrayType}\"")
                            .SetErrorId("BriviNex.{845425E5}");
                    }

                    Type? actualElementType = arrayType.GetElementType();
                    // The element type must match exactly, so an array with another element type
                    // is rejected even if each of its elements could be converted one by one.
                    if (actualElementType != elementType)
                    {
                        throw new ServiceResultException($"Element type is \"{actualElementType}\", but it should be \"{elementType}\" for array field '{fieldName}' with built-in type {builtInType} in OPC UA binary encoder.")
                            .SetErrorId("BriviNex.{76EFD29D}");
                    }

                    array = (Array)value;
                    // GetLongLengths returns one length per rank, which WriteArray then compares
                    // with valueRank.
                    return array.GetLongLengths();
                },
                (encoder, indices) =>
                {
                    object? elementValue = array!.GetValue(indices);

                    // We don't want to have the same number of iterations outside of this anonymous method,
                    // so we (mis)use its return type: Returning non-null means posiblity of exception for the individual element.
                    encoder.WriteBuiltIn(null, builtInType, maxStringLength,
                        allowPolymorphic,
                        getEncodedSizeFunction,
                        elementValue);
                    // Always null, so WriteArray's wrapping of element errors never applies here
                    // and exceptions from WriteBuiltIn reach the caller directly.
                    return null;
                });
        }

        /// <summary>
        /// Writes one field described by FieldMetaData, taking its name, built-in type, rank, array
        /// dimensions and MaxStringLength from the metadata. Polymorphic types are never allowed on
        /// this path, so Number, Integer and UInteger fields fail here. When padding is requested,
        /// CheckForUseWithPadding runs on the metadata before any byte is written.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(ServiceResultException))]
        public static void WriteDataField([NotNull] this BinaryEncoder binaryEncoder, [NotNull] FieldMetaData fieldMetaData,
            [CanBeNull] Func<long>? getEncodedSizeFunction, [CanBeNull] object? value)
        {
            if (getEncodedSizeFunction != null)
                fieldMetaData.CheckForUseWithPadding();

            string? fieldName = fieldMetaData.Name;
            BuiltInType builtInType = (BuiltInType)fieldMetaData.BuiltInType;
            int valueRank = fieldMetaData.ValueRank;
            // The metadata's ArrayDimensions act as the maximum dimensions for the array writer,
            // both for the dimension check and for padding.
            UInt32Collection? arrayDimensions = fieldMetaData.ArrayDimensions;
            uint maxStringLength = fieldMetaData.MaxStringLength;

            // ValueRanks.Scalar is -1. Other ranks below 1, such as OneOrMoreDimensions (0) or Any
            // (-2), reach the exception below, because this path needs a fixed number of
            // dimensions.
            if (valueRank == ValueRanks.Scalar)
            {
                binaryEncoder.WriteBuiltIn(fieldName, builtInType, maxStringLength, false,
                    getEncodedSizeFunction, value);
            }
            else if (valueRank >= 1)
            {
                // ValueRank.OneOrMoreDimensions does not work see: https://github.com/OPCFoundation/UA-.NETStandard/issues/196

                binaryEncoder.WriteBuiltInArray(fieldName, builtInType, valueRank, maxStringLength, false,
                    arrayDimensions, getEncodedSizeFunction, value);
            }
            else
            {
                throw new ServiceResultException($"Invalid value rank ({valueRank}) for field '{fieldName}' in OPC UA binary encoder. The value rank must be Scalar, or a specific number of dimensions.")
                    .SetErrorId("BriviNex.{032D16AA}");
            }
        }

        /// <summary>
        /// Writes a DataValue as an encoding mask byte followed by the fields whose bits are set.
        /// The value bit depends on the DataValue itself, but the status code, timestamps and
        /// picoseconds are chosen only by dataSetFieldContentMask, so a requested timestamp is
        /// written even when the DataValue holds its default.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(ServiceResultException))]
        public static void WriteDataValue([NotNull] this BinaryEncoder binaryEncoder, [CanBeNull] string fieldName, [CanBeNull] DataValue? dataValue,
            DataSetFieldContentMask dataSetFieldContentMask)
        {
            // A null DataValue becomes a single zero mask byte, with no fields following.
            if (dataValue == null)
            {
                binaryEncoder.WriteByte(null, 0);
                return;
            }

            // Example: a non-null value with StatusCode and SourceTimestamp requested gives mask
            // 1|2|4 = 7.
            byte encodingMask = 0;
            if (dataValue.Value != null)
                encodingMask |= 1;
            if ((dataSetFieldContentMask & DataSetFieldContentMask.StatusCode) != 0)
                encodingMask |= 2;
            if ((dataSetFieldContentMask & DataSetFieldContentMask.SourceTimestamp) != 0)
                encodingMask |= 4;
            if ((dataSetFieldContentMask & DataSetFieldContentMask.SourcePicoSeconds) != 0)
                encodingMask |= 16;
            if ((dataSetFieldContentMask & DataSetFieldContentMask.ServerTimestamp) != 0)
                encodingMask |= 8;
            if ((dataSetFieldContentMask & DataSetFieldContentMask.ServerPicoSeconds) != 0)
                encodingMask |= 32;
        
            binaryEncoder.WriteByte(null, encodingMask);

            // The fields are written in this order: value, status, source timestamp, source
            // picoseconds (bit 16), server timestamp (bit 8), server picoseconds. The bit values
            // are therefore not ascending in write order.
            if ((encodingMask & 1) != 0)
                binaryEncoder.WriteVariant(null, dataValue.WrappedValue);
            if ((encodingMask & 2) != 0)
                binaryEncoder.WriteStatusCode(null, dataValue.StatusCode);
            if ((encodingMask & 4) != 0)
                binaryEncoder.WriteDateTime(null, dataValue.SourceTimestamp);
            if ((encodingMask & 16) != 0)
                binaryEncoder.WriteUInt16(null, dataValue.SourcePicoseconds);
            if ((encodingMask & 8) != 0)
                binaryEncoder.WriteDateTime(null, dataValue.ServerTimestamp);
            if ((encodingMask & 32) != 0)
                binaryEncoder.WriteUInt16(null, dataValue.ServerPicoseconds);
        }

        /// <summary>
        /// Writes length zero bytes one at a time; a length of zero or less writes nothing.
        /// </summary>
        public static void WritePadding([NotNull] this BinaryEncoder binaryEncoder, long length)
        {
            for (long index = 0; index < length; index++)
            {
                binaryEncoder.WriteByte(null, 0x00);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Converts a boxed value to TValue through ObjectUtilities.TryChangeType, which reports
        /// failure as a returned exception rather than by throwing. That exception becomes the
        /// inner exception of the ServiceResultException. A null value is refused outright, which
        /// is why String and ByteString pass an empty value instead of null.
        /// </summary>
        [NotNull]
        private static TValue CheckedCastNonNull<TValue>([CanBeNull] object value,
            [CanBeNull] string fieldName, BuiltInType builtInType)
        {
            if (value == null)
            {
                throw new ServiceResultException($"The value is null for a {builtInType} field '{fieldName}' in OPC UA binary encoder.")
                    .SetErrorId("BriviNex.{9CB0B928}");
            }

            Exception? exception = ObjectUtilities.TryChangeType(value, typeof(TValue), out object? result);
            if (exception != null)
            {
                throw new ServiceResultException($"The value is of incorrect type for a {builtInType} field '{fieldName}' in OPC UA binary encoder. The value is of type \"{value.GetType()}\" and cannot be converted to \"{typeof(TValue)}\".",
                    exception).SetErrorId("BriviNex.{881C1E2C}");
            }

            return (TValue)result!;
        }

        #endregion
    }
}
