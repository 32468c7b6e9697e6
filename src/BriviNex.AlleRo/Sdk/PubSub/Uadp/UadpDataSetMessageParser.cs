/*
 * Holds the field decoding shared by the key frame and delta frame parsers. ParseField chooses
 * among Variant, RawData and DataValue decoding by the field encoding flags. It returns a
 * DataValue result, or null when a raw data field index lies past the metadata's fields. The
 * DataSetMessage timestamp, picoseconds and 16-bit status are applied to each decoded value. An
 * OutOfMemoryException from a read becomes a failed result, while other decoding exceptions,
 * declared as IOException and ServiceResultException, propagate to the callers' handlers.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

#region Usage examples

/// <usage>
/// __UsageExample.UADP-DataSetMessage-parser</usage>

#endregion

/// <uacode>
/// How does it work: UADP-DataSetMessage-parser</uacode>

internal abstract class UadpDataSetMessageParser : MessageParser
{
    /// <summary>
    /// Decodes one raw data field whose type is taken from the metadata field at index. Returns
    /// null when index is at or beyond the number of metadata fields, and a failure when the
    /// metadata entry there is null. The encoding id and encoded size are passed as functions bound
    /// to this metadata and index, so the callbacks run only when those functions are invoked.
    /// </summary>
    [CanBeNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    public static ValueResult ReadRawDataField([NotNull] Opc.Ua.BinaryDecoder binaryDecoder, [NotNull] DataSetMetaDataType dataSetMetaData, int index, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks)
    {
        var fieldMetaDatas = dataSetMetaData.Fields;
        if (index >= fieldMetaDatas.Count)
        {
            return default;
        }

        var fieldMetaData = fieldMetaDatas[index];
        if (fieldMetaData == null)
        {
            return ValueResult.Failure(new ServiceResultException($"Field {index} in {nameof(DataSetMetaDataType)} '{dataSetMetaData.Name}' is null in UADP DataSetMessage parser.").SetErrorId("BriviNex.{67186647}"));
        }

        return ReadRawDataField(binaryDecoder, fieldMetaData, () => uadpRawDataParserCallbacks.GetEncodingIdForMetaDataField(dataSetMetaData, index), () => uadpRawDataParserCallbacks.GetEncodedSizeForMetaDataField(dataSetMetaData, index));
    }

    /// <summary>
    /// Dispatches on the encoding flags; any value other than the three known flags fails without
    /// reading the stream. A null from the raw data path is passed on unchanged, and callers treat
    /// it as a field with no entry. dataSetMetaData may be null for Variant and DataValue, but the
    /// raw data path requires it.
    /// </summary>
    [CanBeNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static ValueResult<Opc.Ua.DataValue> ParseField([CanBeNull] DataSetMetaDataType dataSetMetaData, byte encodingFlags, System.DateTime timestamp, ushort picoseconds, ushort status, int index, [NotNull] Opc.Ua.BinaryDecoder binaryDecoder, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks)
    {
        ValueResult<Opc.Ua.DataValue>? result;
        switch (encodingFlags)
        {
        case (byte)FieldEncodingFlags.Variant:
            // The 16-bit DataSetMessage status fills the high half of the 32-bit StatusCode:
            // status 0x8000 becomes 0x80000000, and 0 stays 0.
            result = ParseVariantField(timestamp, picoseconds, new Opc.Ua.StatusCode(((uint)status) << 16), binaryDecoder);
            break;
        case (byte)FieldEncodingFlags.RawData:
            result = ParseRawDataField(dataSetMetaData!, timestamp, picoseconds, status, index, binaryDecoder, uadpRawDataParserCallbacks);
            break;
        case (byte)FieldEncodingFlags.DataValue:
            result = ParseDataValueField(status, binaryDecoder);
            break;
        default:
            return ValueResult.Failure<Opc.Ua.DataValue>(new UAEngineException(UAPubSubEngineErrorCodes.UadpEncodingFlagsUnknown, $"Unknown field encoding flags ({encodingFlags}) in UADP DataSetMessage parser."));
        }

        if (result == null)
        {
            return null;
        }
        if (!result.Succeeded)
        {
            return result;
        }

        return ValueResult.Success<Opc.Ua.DataValue>(result.Value);
    }

    [NotNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static ValueResult<Opc.Ua.DataValue> ParseVariantField(System.DateTime dataSetTimestamp, ushort dataSetPicoseconds, Opc.Ua.StatusCode dataSetStatusCode, [NotNull] Opc.Ua.IDecoder decoder)
    {
        Variant variant;
        try
        {
            variant = decoder.ReadVariant(null);
        }
        catch (OutOfMemoryException toBeWrapped)
        {
            return ValueResult.Failure<Opc.Ua.DataValue>(toBeWrapped);
        }

        // The Variant carries only a value, so the DataSetMessage timestamp, picoseconds and
        // status supply the rest of the DataValue.
        return ValueResult.Success<Opc.Ua.DataValue>(MessageParser.FieldVariantToDataValue(variant, dataSetStatusCode, dataSetTimestamp, dataSetPicoseconds));
    }

    [NotNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    private static ValueResult<Opc.Ua.DataValue> ParseDataValueField(ushort status, [NotNull] Opc.Ua.IDecoder decoder)
    {
        Opc.Ua.DataValue dataValue;
        try
        {
            dataValue = decoder.ReadDataValue(null);
        }
        catch (OutOfMemoryException toBeWrapped)
        {
            return ValueResult.Failure<Opc.Ua.DataValue>(toBeWrapped);
        }
        // A DataValue field has its own status. It is combined with the DataSetMessage status,
        // shifted into the high half, with the field's status given first.
        dataValue.StatusCode = StatusCodeUtilities.WorsePreferringFirst(dataValue.StatusCode, new Opc.Ua.StatusCode(((uint)status) << 16));

        return ValueResult.Success<Opc.Ua.DataValue>(dataValue);
    }

    [CanBeNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    private static ValueResult<Opc.Ua.DataValue> ParseRawDataField([NotNull] DataSetMetaDataType dataSetMetaData, System.DateTime timestamp, ushort picoseconds, ushort status, int index, [NotNull] Opc.Ua.BinaryDecoder binaryDecoder, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks)
    {
        var valueResult = ReadRawDataField(binaryDecoder, dataSetMetaData, index, uadpRawDataParserCallbacks);
        if (valueResult == null)
        {
            return null;
        }

        if (!valueResult.Succeeded)
        {
            return ValueResult.FromFailed<Opc.Ua.DataValue>(valueResult);
        }

        // Raw data has no per-field timestamp or status, so the DataSetMessage values are used for
        // every field.
        return ValueResult.Success<Opc.Ua.DataValue>(new()
        {
            SourceTimestamp = timestamp,
            SourcePicoseconds = picoseconds,
            StatusCode = new(((uint)status) << 16),
            Value = valueResult.Value
        });
    }

    /// <summary>
    /// Reads the value using the field's metadata and the two deferred functions. The result is
    /// wrapped as success even when the decoder returns null.
    /// </summary>
    [NotNull, Throws(typeof(System.IO.IOException))]
    [Throws(typeof(ServiceResultException))]
    private static ValueResult ReadRawDataField([NotNull] Opc.Ua.BinaryDecoder binaryDecoder, [NotNull] FieldMetaData fieldMetaData, [NotNull] Func<ValueResult<NodeId>> getEncodingIdFunction, [NotNull] Func<ValueResult<long>> getEncodedSizeFunction)
    {
        object? result;
        try
        {
            result = binaryDecoder.ReadDataField(fieldMetaData, getEncodingIdFunction, getEncodedSizeFunction);
        }
        catch (OutOfMemoryException toBeWrapped)
        {
            return ValueResult.Failure(toBeWrapped);
        }

        return ValueResult.Success(result);
    }
}
