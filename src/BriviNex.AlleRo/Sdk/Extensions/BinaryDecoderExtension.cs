using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BinaryDecoder = Opc.Ua.BinaryDecoder;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{

/// <summary>
/// Extension helpers over the stack's BinaryDecoder. Some of them reach its non-public reader,
/// array length method and nesting counter through reflection, so they depend on those member names
/// existing.
/// </summary>
internal static class BinaryDecoderExtension
{

    // ReSharper disable once InconsistentNaming
    private static readonly System.Guid EncodedExceptionDataKey = System.Guid.Parse("BE5E2428-4468-4D22-AE90-4FE110EDE939");

    /// <summary>
    /// Reflection access to the m_reader field.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static readonly FieldInfo ReaderFieldInfo = typeof(BinaryDecoder).GetRequiredField("m_reader", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Reflection access to the ReadArrayLength method.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static readonly MethodInfo ReadArrayLengthMethodInfo = typeof(BinaryDecoder).GetRequiredMethod("ReadArrayLength", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Reflection access to the m_nestingLevel field.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static readonly FieldInfo NestingLevelFieldInfo = typeof(BinaryDecoder).GetRequiredField("m_nestingLevel", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Detaches the binary decoder.
    /// </summary>
    public static void Detach([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        // Set the reader in the binaryDecoder to null, because otherwise Dispose() (or Finalize()) would dispose the underlying stream.
        binaryDecoder.SetReader(null);
    }

    /// <summary>
    /// Attaches the full encoded stream to the exception data under a fixed GUID key, and adds a
    /// detail naming the key and the position where decoding stopped. The stream must support
    /// seeking.
    /// </summary>
    public static void EnhanceException([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder, [JetBrains.Annotations.NotNull] System.Exception exception)
    {
        var stream = binaryDecoder.GetStream();
        var key = EncodedExceptionDataKey;
        var position = stream.Position;
        stream.Seek(0, SeekOrigin.Begin);
        // The whole stream from offset 0 is attached, not just the part already consumed, so the
        // failing input can be replayed.
        exception.Data[key] = stream.ReadToArrayOfBytes();
        // The original position is restored so the stream is left as the decoder had it. The
        // position is also reported in the detail message.
        stream.Seek(position, SeekOrigin.Begin);
        exception.AddDetail($"Exception data under GUID key {key:B} contains the encoded stream; the decoding stopped at position {position}.");
    }

    /// <summary>
    /// Gets the (base) stream of the binary decoder.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    public static Stream GetStream([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        // Currently there is no need to use reflection; BaseStream is public.
        return binaryDecoder.BaseStream;
    }

    /// <summary>
    /// Reads the dimensions, lets the caller allocate storage, then reads each element in index
    /// order. Returns false when the array is encoded as null, in which case no callback is
    /// invoked. An exception returned by the element function is wrapped with the element's
    /// indices.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.IO.IOException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.OutOfMemoryException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Opc.Ua.ServiceResultException))]
    public static bool ReadArray(
        [JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.CanBeNull] string fieldName, int valueRank, [JetBrains.Annotations.CanBeNull] Opc.Ua.UInt32Collection maxArrayDimensions, long elementSize,
        [JetBrains.Annotations.NotNull] System.Action<long[]> beginReadElementsAction, [JetBrains.Annotations.NotNull] System.Func<BinaryDecoder, long[], System.Exception> readElementFunction, bool padding)
    {
        // When maximum dimensions are given, there must be exactly one per dimension of the value
        // rank.
        if (maxArrayDimensions != null && maxArrayDimensions.Count != valueRank)
        {
            throw new Opc.Ua.ServiceResultException($"The length of maximum array dimensions array ({maxArrayDimensions.Count}) is not the same as value rank ({valueRank}) for array field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{FC8B1331}");
        }

        var arrayDimensions = binaryDecoder.ReadArrayDimensions(fieldName, valueRank, maxArrayDimensions);
        if (arrayDimensions != null)
        {
            if (maxArrayDimensions != null)
            {
                // The array dimensions need to be within bounds.
                BinaryDecoderEncoderUtilities.CheckArrayDimensions(fieldName, arrayDimensions, maxArrayDimensions);
            }

            beginReadElementsAction(arrayDimensions);
            // With padding, every index position within the maximum dimensions is visited, so the
            // stream advances over the whole fixed-size block. Positions outside the actual
            // dimensions are skipped by seeking elementSize bytes instead of being decoded.
            var indices = padding
                ? BriviNex.BaseLib.Utilities.Internal.ArrayUtilities
                    .LongSequenceOfIndices(maxArrayDimensions.Select(i => (long)i).ToArray())
                : BriviNex.BaseLib.Utilities.Internal.ArrayUtilities.LongSequenceOfIndices(arrayDimensions);
            foreach (var indicesItem in indices)
            {
                var decode = true;
                if (padding)
                {
                    for (var n = 0; n < indicesItem.Length; n++)
                    {
                        // A dimension of size N has valid indices 0 to N-1. For example, with
                        // actual [2] and maximum [3], indices 0 and 1 are decoded and index 2 is
                        // skipped.
                        if (indicesItem[n] >= arrayDimensions[n]) // Note "greater or equal" - number of elements in dimension vs. max index
                        {
                            decode = false;
                            break;
                        }
                    }
                }

                if (decode)
                {
                    var exception = readElementFunction(binaryDecoder, indicesItem);
                    if (exception != null)
                    {
                        var indicesItemStr = string.Join(",", indicesItem.Select(i => i.ToString()));
                        throw new Opc.Ua.ServiceResultException($"Error reading array element [{indicesItemStr}] for array field '{fieldName}' in OPC UA binary decoder.", exception).SetErrorId("BriviNex.{6D3B7527}");
                    }
                }
                else
                {
                    // Skip
                    binaryDecoder.GetStream().Seek(elementSize, SeekOrigin.Current);
                }
            }
        }

        // A null array reports false so callers can tell it apart from an empty one.
        return arrayDimensions != null;
    }

    /// <summary>
    /// Reads the length of the array by invoking the ReadArrayLength method via reflection.
    /// </summary>
    public static int ReadArrayLength([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder, [JetBrains.Annotations.CanBeNull] string fieldName)
    {
        // The method is non-public, so it is invoked through reflection. The result is unboxed as
        // an int, and a negative value means a null array.
        return (int)ReadArrayLengthMethodInfo.FoldedInvoke(binaryDecoder, new object[] { fieldName })!;
    }

    /// <summary>
    /// Reads the array dimensions.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    public static long[] ReadArrayDimensions([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.CanBeNull] string fieldName, int valueRank, [JetBrains.Annotations.CanBeNull] Opc.Ua.UInt32Collection maxArrayDimensions)
    {
        // A one-dimensional array has only a plain length prefix and no separate dimensions array.
        if (valueRank == 1) // Special-case 1-dimensional arrays
        {
            var length = binaryDecoder.ReadArrayLength(fieldName);
            if (length < 0)
            {
                return null;
            }
            else
            {
                return new long[] { length };
            }
        }
        else
        {
            // The read-then-seek-back probe needs a seekable stream and known maximum dimensions.
            // Without either, the dimensions array is assumed to be encoded and is read directly.
            if (binaryDecoder.GetStream().CanSeek && maxArrayDimensions != null)
            {
                // For known value rank dimensions, the length of array dimensions array may not be encoded. If encoded, need to detect it.
                var dimensionsLengthToCheck = binaryDecoder.ReadArrayLength(fieldName);
                if (dimensionsLengthToCheck < 0) // Not specified at all
                {
                    return null;
                }
                else if (dimensionsLengthToCheck != valueRank)
                {
                    // A dimensions length of 0 yields all-zero dimensions, one per declared
                    // dimension. For example, two maximum dimensions give [0, 0].
                    if (dimensionsLengthToCheck == 0) // Encoded as 0
                    {
                        return BriviNex.BaseLib.Utilities.Internal.ArrayUtilities.Repeat(0L, maxArrayDimensions.Count);
                    }
                    // Any other unexpected value, and the possibility of none or all of the actual values being encoded
                    else if (dimensionsLengthToCheck == BinaryDecoderEncoderUtilities.ComputeTotalNumberOfArrayElements(fieldName, valueRank, maxArrayDimensions))
                    {
                        // The actual values happen to match the dimensions length - treat it as if it was encoded

                        // Convert the max array dimensions
                        var arrayDimensions = maxArrayDimensions.Select(i => (long)i).ToArray();
                        // When the probed value equals the total element count of the maximum
                        // dimensions, the maximum dimensions are taken as the actual ones. For
                        // example, maximum [2, 3] with a probed value of 6 returns [2, 3].
                        return arrayDimensions;
                    }
                    // else Not the actual values -> go below to seek back and read it this time, and expect it in arrayDimensions
                }
                // The dimensions length is the same as specified value rank -> expect it in arrayDimensions

                // Seek back for the next ReadInt32Array below to read the length again.
                // The first call ReadArrayLength(fieldName) was not interrupted by anything -> the array length is at the previous position.
                binaryDecoder.GetStream().Seek(-4, SeekOrigin.Current);
            }
            else
            {
                // We cannot use the seek back technique; rely on the array dimensions being encoded.
            }
        }

        // Read normally
        var arrayDimensionsRead = binaryDecoder.ReadInt32Array(fieldName);
        if (arrayDimensionsRead == null)
        {
            return null;
        }

        // Asserts in debug builds, and still throws in release builds where the assert is compiled
        // out.
        Debug.Assert(arrayDimensionsRead.Count == valueRank);
        if (arrayDimensionsRead.Count != valueRank)
        {
            throw new Opc.Ua.ServiceResultException($"The length of array dimensions array ({arrayDimensionsRead.Count}) is not the same as value rank ({valueRank}) for array field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{4B3F6F65}");
        }

        {
            return arrayDimensionsRead.Select(i => (long)i).ToArray();
        }
    }

    /// <summary>
    /// Reads a built-in type.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.IO.IOException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.OutOfMemoryException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Opc.Ua.ServiceResultException))]
    public static object ReadBuiltIn([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.CanBeNull] string fieldName, Opc.Ua.BuiltInType builtInType, uint maxStringLength, bool allowPolymorphic,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<Opc.Ua.NodeId>> getEncodingIdFunction,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<long>> getEncodedSizeFunction)
    {
        // Padding is implied by the presence of an encoded-size callback, not by a separate flag.
        var padding = getEncodedSizeFunction != null;

        switch (builtInType)
        {
        case Opc.Ua.BuiltInType.Null:
            // A null is represented by a null object.
            return null;
        case Opc.Ua.BuiltInType.Boolean:
            return binaryDecoder.ReadBoolean(fieldName);
        case Opc.Ua.BuiltInType.SByte:
            return binaryDecoder.ReadSByte(fieldName);
        case Opc.Ua.BuiltInType.Byte:
            return binaryDecoder.ReadByte(fieldName);
        case Opc.Ua.BuiltInType.Int16:
            return binaryDecoder.ReadInt16(fieldName);
        case Opc.Ua.BuiltInType.UInt16:
            return binaryDecoder.ReadUInt16(fieldName);
        case Opc.Ua.BuiltInType.Int32:
        // Enumerations are encoded on the wire as Int32.
        case Opc.Ua.BuiltInType.Enumeration:
            return binaryDecoder.ReadInt32(fieldName);
        case Opc.Ua.BuiltInType.UInt32:
            return binaryDecoder.ReadUInt32(fieldName);
        case Opc.Ua.BuiltInType.Int64:
            return binaryDecoder.ReadInt64(fieldName);
        case Opc.Ua.BuiltInType.UInt64:
            return binaryDecoder.ReadUInt64(fieldName);
        case Opc.Ua.BuiltInType.Float:
            return binaryDecoder.ReadFloat(fieldName);
        case Opc.Ua.BuiltInType.Double:
            return binaryDecoder.ReadDouble(fieldName);
        case Opc.Ua.BuiltInType.String:
        {
            // A fixed slot needs a nonzero width. Zero would leave the padded size undefined.
            if (padding && (maxStringLength == 0))
            {
                throw new Opc.Ua.ServiceResultException("MaxStringLength must not be zero for a String field '" + fieldName + "' when padding is used in OPC UA binary decoder.").SetErrorId("BriviNex.{BFAE88A0}");
            }

            // Remember current position (0-based, inclusive)
            var positionBeforeRead = padding ? binaryDecoder.GetStream().Position : -1;

            // Overflow check - to avoid "Implementation limit exceeded: MaxStringLength (2147483648)"
            if (maxStringLength > int.MaxValue)
            {
                throw new Opc.Ua.ServiceResultException($"Implementation limit exceeded: MaxStringLength ({maxStringLength}) for a String field '{fieldName}' is greater than Int32.MaxValue in OPC UA binary decoder.").SetErrorId("BriviNex.{3065A143}");
            }

            // If the client is going to pad the string encoding to maxStringLength bytes, pass the max string length as the max length.
            // Otherwise, accept any length when reading, and shorten the string afterwards if it exceeds the max string length.
            var varyBelowMaxStringLength = true;
            if (padding)
            {
                varyBelowMaxStringLength = false;
            }

            var maxStringLengthToRealRead = int.MaxValue;
            // Only padded reads pass the limit to the decoder. Otherwise int.MaxValue is used so
            // that a longer string is shortened rather than rejected.
            if ((!varyBelowMaxStringLength) && (maxStringLength != 0))
            {
                maxStringLengthToRealRead = (int)maxStringLength;
            }

            var value = binaryDecoder.ReadString(fieldName, maxStringLengthToRealRead);

            // Enforce: "The number of bytes in a value shall be less than or equal to any applicable maximum specified in the field UASchema/Field/@maxStringLength. They shall never exceed .NET array index limits."
            if (value != null)
            {
                // Without padding, any length is accepted when reading, and the value is then cut
                // one character at a time until its UTF-8 byte count fits. For example, "aé" (3
                // bytes) with maxStringLength 2 becomes "a".
                if (varyBelowMaxStringLength)
                    if (maxStringLength != 0)
                    {
                        // Note: We could have used the value.Length property, but we use the actual number of UTF8 bytes to comply with the specification (which says "bytes")
                        var utf8ByteCount = Encoding.UTF8.GetByteCount(value);
                        if (utf8ByteCount > (long)maxStringLength)
                        {
                            do
                            {
                                // The max string length was exceeded, remove the last character and recheck
                                value = value.LeftExcept(1);
                                utf8ByteCount = Encoding.UTF8.GetByteCount(value);
                            } while (utf8ByteCount > (long)maxStringLength);
                        }
                    }
            }

            // The string is stored in a fixed slot of a 4-byte length prefix plus maxStringLength
            // bytes, whatever its real length. For example, a slot starting at 100 with
            // maxStringLength 10 leaves the stream at 114.
            if (padding)
            {
                // Position the stream after the padding, i.e. after the length prefix and maxStringLength bytes.
                binaryDecoder.GetStream().Seek(positionBeforeRead + 4 + maxStringLength, SeekOrigin.Begin);
            }

            return value;
        }
        case Opc.Ua.BuiltInType.DateTime:
            return binaryDecoder.ReadDateTime(fieldName);
        case Opc.Ua.BuiltInType.Guid:
            return binaryDecoder.ReadGuid(fieldName);
        case Opc.Ua.BuiltInType.ByteString:
        {
            if (padding && (maxStringLength == 0))
            {
                throw new Opc.Ua.ServiceResultException("MaxStringLength must not be zero for a ByteString field '" + fieldName + "' when padding is used in OPC UA binary decoder.").SetErrorId("BriviNex.{C624E10C}");
            }

            // Remember current position (0-based, inclusive)
            var positionBeforeRead = padding ? binaryDecoder.GetStream().Position : -1;

            // Overflow check - to avoid "Implementation limit exceeded: MaxStringLength (2147483648)"
            if (maxStringLength > int.MaxValue)
            {
                throw new Opc.Ua.ServiceResultException($"Implementation limit exceeded: MaxStringLength ({maxStringLength}) for a ByteString field '{fieldName}' is greater than Int32.MaxValue in OPC UA binary decoder.").SetErrorId("BriviNex.{23B111AE}");
            }

            // A maxStringLength of 0 means no limit, so int.MaxValue is passed instead.
            var bytes = binaryDecoder.ReadByteString(fieldName, (int)(maxStringLength == 0 ? int.MaxValue : maxStringLength));
            // The byte string uses the same fixed slot as a padded string. A start at 100 with
            // maxStringLength 8 ends at 112.
            if (padding)
            {
                // Position the stream after the padding, i.e. after the length prefix and maxStringLength bytes.
                binaryDecoder.GetStream().Seek(positionBeforeRead + 4 + maxStringLength, SeekOrigin.Begin);
            }
            return bytes;
        }
        case Opc.Ua.BuiltInType.XmlElement:
            return binaryDecoder.ReadXmlElement(fieldName);
        case Opc.Ua.BuiltInType.NodeId:
            return binaryDecoder.ReadNodeId(fieldName);
        case Opc.Ua.BuiltInType.ExpandedNodeId:
            return binaryDecoder.ReadExpandedNodeId(fieldName);
        case Opc.Ua.BuiltInType.StatusCode:
            return binaryDecoder.ReadStatusCode(fieldName);
        case Opc.Ua.BuiltInType.QualifiedName:
            return binaryDecoder.ReadQualifiedName(fieldName);
        case Opc.Ua.BuiltInType.LocalizedText:
            return binaryDecoder.ReadLocalizedText(fieldName);
        case Opc.Ua.BuiltInType.ExtensionObject:
        {
            // If getEncodingIdFunction is null, simply read the extension object.
            if (getEncodingIdFunction == null)
            {
                return binaryDecoder.ReadExtensionObject(fieldName);
            }

            // Get the encoding ID

            var encodingIdResult = getEncodingIdFunction();
            if (!encodingIdResult.Succeeded)
            {
                throw new Opc.Ua.ServiceResultException("Failure getting encoding ID for ExtensionObject field " + fieldName + " in OPC UA binary decoder.", encodingIdResult.Exception).SetErrorId("BriviNex.{D5F3CE6F}");
            }

            var encodingId = encodingIdResult.Value;
            // Get the encoded size; -1 when no encoded-size callback is supplied (no padding)
            var encodedSize = -1L;
            if (getEncodedSizeFunction != null)
            {
                var encodedSizeResult = getEncodedSizeFunction();
                if (!encodedSizeResult.Succeeded)
                {
                    throw new Opc.Ua.ServiceResultException("Failure getting encoded size for ExtensionObject field " + fieldName + " in OPC UA binary decoder.", encodedSizeResult.Exception).SetErrorId("BriviNex.{451830CA}");
                }

                encodedSize = encodedSizeResult.Value;
            }

            // Read the extension object body
            return binaryDecoder.ReadExtensionObjectBody(fieldName, encodingId, encodedSize);
        }

        case Opc.Ua.BuiltInType.DataValue:
            return binaryDecoder.ReadDataValue(fieldName);
        case Opc.Ua.BuiltInType.Variant:
            return binaryDecoder.ReadVariant(fieldName);
        case Opc.Ua.BuiltInType.DiagnosticInfo:
            return binaryDecoder.ReadDiagnosticInfo(fieldName);
        case Opc.Ua.BuiltInType.Number:
        case Opc.Ua.BuiltInType.Integer:
        case Opc.Ua.BuiltInType.UInteger:
            // These values cannot be present in an instance of a value.
            // They are just abstract types that are used to specify data constraints.
            if (allowPolymorphic)
            {
                var variant = binaryDecoder.ReadVariant(fieldName);
                // A variant without type info is treated as Null, and must then pass the subtype
                // check like any other type.
                var variantBuiltInType = variant.TypeInfo?.BuiltInType ?? Opc.Ua.BuiltInType.Null;
                if (!variantBuiltInType.IsSubtypeOf(builtInType))
                {
                    throw new Opc.Ua.ServiceResultException($"Variant of built-in type '{variantBuiltInType}' is not a subtype of polymorphic built-in type '{builtInType}' for field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{F3B6E88E}");
                }
                return variant;
            }
            else
            {
                throw new Opc.Ua.ServiceResultException($"Polymorphic built-in type '{builtInType}' ({(int)builtInType}) not allowed for field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{C62D0D18}");
            }

        default:
            throw new Opc.Ua.ServiceResultException($"Invalid built-in type '{builtInType}' for field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{2EAEE20D}");
        }
    }

    /// <summary>
    /// Reads a built-in type array.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.IO.IOException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.OutOfMemoryException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Opc.Ua.ServiceResultException))]
    public static object ReadBuiltInArray([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.CanBeNull] string fieldName, Opc.Ua.BuiltInType builtInType, int valueRank, uint maxStringLength, bool allowPolymorphic, [JetBrains.Annotations.CanBeNull] Opc.Ua.UInt32Collection maxArrayDimensions,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<Opc.Ua.NodeId>> getEncodingIdFunction,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<long>> getEncodedSizeFunction)
    {
        var padding = getEncodedSizeFunction != null;

        // The element size is the number of bytes skipped for each padded-out element, so it must
        // match the encoded width of one element.
        var (elementTypeRead, elementSize) = BuiltInTypeExtension.GetElementTypeAndSize(builtInType, maxStringLength, padding);
        if (elementTypeRead == null)
        {
            throw new Opc.Ua.ServiceResultException($"Invalid built-in type '{builtInType}' for array field '{fieldName}' in OPC UA binary decoder.").SetErrorId("BriviNex.{F0CCB9FC}");
        }

        // This stays null when the encoded array is null, and null is then returned.
        Array array = null;
        binaryDecoder.ReadArray(fieldName, valueRank, maxArrayDimensions, elementSize, dimensions =>
        {
            array = Array.CreateInstance(elementTypeRead, dimensions);
        }, (decoder, indices) =>
        {
            // Elements have no field name of their own. Each one goes through the same padding and
            // length rules as a scalar.
            var elementValue = decoder.ReadBuiltIn(null, builtInType, maxStringLength, allowPolymorphic, getEncodingIdFunction, getEncodedSizeFunction);
            array.SetValue(elementValue, indices);
            // Returning null reports success. A thrown exception propagates unwrapped.
            return null;
        }, padding);

        return array;
    }

    /// <summary>
    /// Reads a data field.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.IO.IOException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.OutOfMemoryException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(Opc.Ua.ServiceResultException))]
    public static object ReadDataField([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.NotNull] Opc.Ua.FieldMetaData fieldMetaData,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<Opc.Ua.NodeId>> getEncodingIdFunction,
        [JetBrains.Annotations.CanBeNull] System.Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<long>> getEncodedSizeFunction)
    {
        // Check flags
        var padding = getEncodedSizeFunction != null;
        if (padding)
        {
            // The metadata is validated for padding before any byte is read.
            fieldMetaData.CheckForUseWithPadding();
        }

        // Prepare parameters for ReadBuiltIn
        var fieldName = fieldMetaData.Name;
        var builtInType = (Opc.Ua.BuiltInType)fieldMetaData.BuiltInType;
        var valueRank = fieldMetaData.ValueRank;
        var arrayDimensions = fieldMetaData.ArrayDimensions;
        var maxStringLength = fieldMetaData.MaxStringLength;

        // A rank of -1 is a scalar, and a rank of 1 or more is a fixed-dimension array. 0 and the
        // other negative ranks are rejected.
        if (valueRank == -1) // Scalar
        {
            return binaryDecoder.ReadBuiltIn(fieldName, builtInType, maxStringLength, false, getEncodingIdFunction, getEncodedSizeFunction);
        }
        else if (valueRank >= 1) // Array
        {
            return binaryDecoder.ReadBuiltInArray(fieldName, builtInType, valueRank, maxStringLength, false, arrayDimensions, getEncodingIdFunction, getEncodedSizeFunction);
        }
        else
        {
            throw new Opc.Ua.ServiceResultException($"Invalid value rank ({valueRank}) for field '{fieldName}' in OPC UA binary decoder. The value rank must be Scalar, or a specific number of dimensions.").SetErrorId("BriviNex.{2E2A526B}");
        }
    }

    /// <summary>
    /// Decrements the nesting level of the binary decoder.
    /// </summary>
    private static void DecrementNestingLevel([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        var nestingLevel = binaryDecoder.GetNestingLevel();
        // uint arithmetic, so the counter is expected to be above zero here, balanced by a prior
        // increment.
        binaryDecoder.SetNestingLevel(nestingLevel-1);
    }

    /// <summary>
    /// Gets the nesting level in the binary decoder.
    /// </summary>
    private static uint GetNestingLevel([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        // The field holds a uint, so the boxed value is unboxed as uint.
        return (uint)NestingLevelFieldInfo.GetValue(binaryDecoder)!;
    }

    /// <summary>
    /// Gets the binary reader in the binary decoder.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    private static BinaryReader GetReader([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        return (BinaryReader)ReaderFieldInfo.GetValue(binaryDecoder);
    }

    /// <summary>
    /// Increments the nesting level of the binary decoder.
    /// </summary>
    private static void IncrementNestingLevel([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder)
    {
        var nestingLevel = binaryDecoder.GetNestingLevel();
        binaryDecoder.SetNestingLevel(nestingLevel+1);
    }

    /// <summary>
    /// Reads the extension object body.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static Opc.Ua.ExtensionObject ReadExtensionObjectBody([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder,
        [JetBrains.Annotations.CanBeNull] string fieldName, [JetBrains.Annotations.NotNull] Opc.Ua.NodeId encodingId, long encodedSize)
    {
        // Find the NodeID (typeId) for the encoding ID
        var context = binaryDecoder.Context;
        // Raw body bytes are read straight from the decoder's internal reader so that a size of
        // type long can be used.
        var binaryReader = binaryDecoder.GetReader();
        var typeId = Opc.Ua.NodeId.ToExpandedNodeId(encodingId, context.NamespaceUris);
        // A missing namespace is only traced. Decoding continues with a null type ID, which leads
        // to the raw-copy path or its size error.
        if (!Opc.Ua.NodeId.IsNull(encodingId) && Opc.Ua.NodeId.IsNull(typeId))
        {
            Opc.Ua.Utils.Trace($"Cannot de-serialize extension object in field '{fieldName}' if the NamespaceUri is not in the NamespaceTable: Type = {encodingId}");
        }

        var type = context.Factory.GetSystemType(typeId);
        // Decode the extension body, if a type is known
        Opc.Ua.IEncodeable encodeableBody = null;
        if (type != null)
        {
            // Types that do not implement IEncodeable are handled like unknown types and copied as
            // raw bytes.
            encodeableBody = Activator.CreateInstance(type) as Opc.Ua.IEncodeable;
        }

        if (encodeableBody == null)
        {
            // Copy the body
            if (encodedSize == -1)
            {
                throw new Opc.Ua.ServiceResultException(Opc.Ua.StatusCodes.BadDecodingError, $"Missing extension object body size for type '{typeId}' in field '{fieldName}'.").SetErrorId("BriviNex.{934337E6}");
            }

            // A MaxByteStringLength of 0 or less means no limit is applied to the raw body copy.
            if (context.MaxByteStringLength > 0 && context.MaxByteStringLength < encodedSize)
            {
                throw Opc.Ua.ServiceResultException.Create(Opc.Ua.StatusCodes.BadEncodingLimitsExceeded, $"MaxByteStringLength {context.MaxByteStringLength} < {encodedSize} in field '{fieldName}'.");
            }
            // Read the whole body, including any padding; the encoded size is a long.
            var encodableBody = binaryReader.LongReadBytes(encodedSize);
            return new Opc.Ua.ExtensionObject(typeId, encodableBody);
        }

        // Check the nesting level for avoiding a StackOverflowException.
        if (binaryDecoder.GetNestingLevel() > context.MaxEncodingNestingLevels)
        {
            throw Opc.Ua.ServiceResultException.Create(Opc.Ua.StatusCodes.BadEncodingLimitsExceeded, $"Maximum nesting level of {context.MaxEncodingNestingLevels} was exceeded in field '{fieldName}'.");
        }

        // Decode the body
        binaryDecoder.IncrementNestingLevel();
        // The position is taken right before Decode, so only the body's own bytes are counted
        // against encodedSize.
        var positionBeforeRead = binaryDecoder.GetStream().Position;
        encodeableBody.Decode(binaryDecoder);
        binaryDecoder.DecrementNestingLevel();

        // Check padding
        var unreadSize = encodedSize - (binaryDecoder.Position - positionBeforeRead);
        // The decoded body must consume exactly encodedSize bytes. For example, with encodedSize
        // 20, ending 16 bytes after the start leaves 4 unread bytes and throws.
        if (encodedSize != -1 && unreadSize != 0)
        {
            throw new Opc.Ua.ServiceResultException(Opc.Ua.StatusCodes.BadDecodingError, $"Position out of sync after decoding extension object for type '{typeId}' in field '{fieldName}'.").SetErrorId("BriviNex.{C47A9F4C}");
        }

        return new Opc.Ua.ExtensionObject(typeId, encodeableBody);
    }

    /// <summary>
    /// Sets the nesting level for the binary decoder.
    /// </summary>
    private static void SetNestingLevel([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder, uint nestingLevel)
    {
        // The value is boxed as uint to match the field's type, and reflection requires a matching
        // type.
        NestingLevelFieldInfo.SetValue(binaryDecoder, nestingLevel);
    }

    /// <summary>
    /// Sets the binary reader for the binary decoder.
    /// </summary>
    private static void SetReader([JetBrains.Annotations.NotNull] this BinaryDecoder binaryDecoder, [JetBrains.Annotations.CanBeNull] BinaryReader reader)
    {
        // A null reader detaches the decoder from the stream, so disposing the decoder leaves the
        // stream open.
        ReaderFieldInfo.SetValue(binaryDecoder, reader);
    }

}

} // namespace
