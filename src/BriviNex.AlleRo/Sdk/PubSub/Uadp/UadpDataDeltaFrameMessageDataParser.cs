/*
 * Decodes the field section of a UADP data delta frame into a dictionary of DataValues keyed by
 * field index. On the wire this section is a FieldCount followed by that many pairs, each a
 * FieldIndex and a field value. Each field value is decoded by ParseField from the
 * UadpDataSetMessageParser base, using the given encoding flags and the DataSetMessage timestamp,
 * picoseconds and status. Decoder exceptions that the utilities classify as expected become failed
 * results with message details attached. All other exceptions propagate.
 */
using JetBrains.Annotations;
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

internal class UadpDataDeltaFrameMessageDataParser : UadpDataSetMessageParser
{
    /// <summary>
    /// Parses a UADP data delta frame message.
    /// </summary>
    [NotNull]
    public ValueResult<DataSetFieldsData> Parse(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, byte encodingFlags, System.DateTime timestamp, ushort picoseconds, ushort status, [NotNull] System.IO.Stream stream, [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks)
    {
        // When the callbacks ask not to parse fields, the method returns success with a null value
        // and reads nothing from the stream.
        if (!uadpDataSetPayloadParserCallbacks.ShouldParseDataSetDataFields)
        {
            return ValueResult.Success<DataSetFieldsData>(null);
        }

        var dataSetMetaDataValueResult = obtainDataSetMetaDataFunction.Invoke();
        var dataSetMetaData = dataSetMetaDataValueResult.Value;
        // Raw data cannot be decoded without the metadata's field types, so a failed metadata
        // fetch ends the parse here. Variant and DataValue encodings carry their own types and go
        // on regardless.
        if (encodingFlags == (byte)FieldEncodingFlags.RawData && !dataSetMetaDataValueResult.Succeeded)
        {
            return ValueResult.FromFailed<DataSetFieldsData>(dataSetMetaDataValueResult);
        }

        var binaryDecoder = new BinaryDecoder(stream, this.ServiceMessageContext, false);
        // Counts and indexes are read through the capturing wrapper, so LastFieldName and
        // LastFieldPosition can locate a decoding error. Field values are read through the plain
        // decoder passed to ParseField.
        var decoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            var fieldCount = decoder.ReadUInt16("FieldCount");
            var dataValues = new Dictionary<int, Opc.Ua.DataValue>(fieldCount);
            for (var fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
            {
                var index = decoder.ReadUInt16($"FieldCount[{fieldIndex}].FieldIndex");
                var dataValueValueResult = ParseField(dataSetMetaData, encodingFlags, timestamp, picoseconds, status, index, binaryDecoder, uadpRawDataParserCallbacks);
                // A null result adds no entry for that index. Raw data encoding gives null for an
                // index past the metadata's fields.
                if (dataValueValueResult != null)
                {
                    if (!dataValueValueResult.Succeeded)
                    {
                        return ValueResult.FromFailed<DataSetFieldsData>(dataValueValueResult);
                    }

                    // Each index may appear only once per message; for example, indexes 3, 7, 3
                    // fail on the second 3.
                    if (dataValues.ContainsKey(index))
                    {
                        return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(UAPubSubEngineErrorCodes.UadpFieldIndexDuplicated, $"The message uses field index {index} more than once in UADP data delta frame message parser."));
                    }

                    dataValues[index] = dataValueValueResult.Value;
                }
            }

            return ValueResult.Success<DataSetFieldsData>(new(dataSetMetaData, dataValues, default, this.ServiceMessageContext.NamespaceUris));
        }
        catch (Exception toBeWrapped)
        {
            if (BinaryDecoderUtilities.IsExpectedException(toBeWrapped))
            {
                if (toBeWrapped is System.IO.EndOfStreamException)
                {
                    toBeWrapped.AddDetail($"This may indicate a malformed UADP data delta frame message.");
                }
                if (toBeWrapped is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                AddMessageDetails(toBeWrapped, tickReceived, dateTimeOffsetReceived, origin, decoder.LastFieldName, null, decoder.LastFieldPosition);
                return ValueResult.Failure<DataSetFieldsData>(toBeWrapped);
            }
            else
            {
                throw;
            }
        }
        finally
        {
            // Runs on every exit path, including the rethrow of unexpected exceptions.
            binaryDecoder.Detach();
        }
    }
}
