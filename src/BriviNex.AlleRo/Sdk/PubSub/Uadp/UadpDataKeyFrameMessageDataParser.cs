/*
 * Decodes the field section of a UADP data key frame, where every field of the DataSet is present
 * in order, into a dictionary of DataValues keyed by positions 0 to FieldCount-1. For raw data
 * encoding the count comes from the DataSetMetaData; for other encodings it is read from the
 * stream. Each field is then decoded by ParseField from the UadpDataSetMessageParser base.
 * Expected decoder exceptions are annotated first with the field number and then with message
 * details, and are returned as failed results. Other exceptions propagate.
 */
using JetBrains.Annotations;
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

internal class UadpDataKeyFrameMessageDataParser : UadpDataSetMessageParser
{
    /// <summary>
    /// Parses a UADP data key frame message.
    /// </summary>
    [NotNull]
    public ValueResult<DataSetFieldsData> Parse(long tickReceived, System.DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, byte encodingFlags, [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, System.DateTime timestamp, ushort picoseconds, ushort status, [NotNull] System.IO.Stream stream, [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks)
    {
        if (!uadpDataSetPayloadParserCallbacks.ShouldParseDataSetDataFields)
        {
            return ValueResult.Success<DataSetFieldsData>(null);
        }

        var dataSetMetaDataValueResult = obtainDataSetMetaDataFunction.Invoke();
        var dataSetMetaData = dataSetMetaDataValueResult.Value;
        // Raw data needs the metadata both for the field count and for each field's type, so a
        // failed fetch ends the parse here.
        if (encodingFlags == (byte)FieldEncodingFlags.RawData && !dataSetMetaDataValueResult.Succeeded)
        {
            return ValueResult.FromFailed<DataSetFieldsData>(dataSetMetaDataValueResult);
        }

        var binaryDecoder = new Opc.Ua.BinaryDecoder(stream, this.ServiceMessageContext, false);
        var decoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            ushort fieldCount;
            // It would be possible to support having FieldCount in any encodingFlags, but here we are strict about OPC UA Part 14 1.05 (February 2019).
            if (encodingFlags == (byte)FieldEncodingFlags.RawData)
            {
                var fieldCountInt = dataSetMetaData.Fields.Count;
                // fieldCount is a ushort, like the FieldCount read for other encodings. Metadata
                // with, for example, 70000 fields therefore fails here instead of being truncated
                // by the cast.
                if (fieldCountInt > ushort.MaxValue)
                {
                    return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(UAPubSubEngineErrorCodes.UadpParserFieldCountMaximumExceeded, $"Count of Fields in DataSetMetaData ({fieldCountInt}) exceeds the maximum in UADP data key frame message parser."));
                }

                fieldCount = (ushort) fieldCountInt;

            }
            else
            {
                fieldCount = decoder.ReadUInt16("FieldCount");
            }

            var dataValues = new Dictionary<int, Opc.Ua.DataValue>(fieldCount);
            // The loop counter doubles as the field index, so fields are stored at 0, 1, 2 and so
            // on without any FieldIndex being read from the wire.
            for (ushort index = 0; index < fieldCount; index++)
            {
                ValueResult<Opc.Ua.DataValue> dataValueValueResult;
                try
                {
                    dataValueValueResult = ParseField(dataSetMetaData, encodingFlags, timestamp, picoseconds, status, index, binaryDecoder, uadpRawDataParserCallbacks);
                }
                catch (Exception toBeWrapped)
                {
                    // Adds which field failed, for example "field #2 (total 5 fields)", then
                    // rethrows so the outer handler decides between a failed result and
                    // propagation.
                    if (BinaryDecoderUtilities.IsExpectedException(toBeWrapped))
                    {
                        if (toBeWrapped is ServiceResultException serviceResultException)
                        {
                            serviceResultException.ImproveMessage();
                        }
                        toBeWrapped.AddDetail($"Decoding field #{index} (total {fieldCount} fields) with encoding flags {encodingFlags}.");
                    }
                    throw;
                }
                // ParseField cannot return null here. With raw data the count equals the metadata
                // field count, so every index is within the fields, and the other encodings never
                // return null.
                if (!dataValueValueResult.Succeeded)
                {
                    return ValueResult.FromFailed<DataSetFieldsData>(dataValueValueResult);
                }

                dataValues[index] = dataValueValueResult.Value;
            }

            return ValueResult.Success<DataSetFieldsData>(new(dataSetMetaData, dataValues, default, this.ServiceMessageContext.NamespaceUris));
        }
        catch (Exception toBeWrapped)
        {
            if (BinaryDecoderUtilities.IsExpectedException(toBeWrapped))
            {
                if (toBeWrapped is System.IO.EndOfStreamException)
                {
                    toBeWrapped.AddDetail($"This may indicate a malformed UADP data key frame message.");
                }
                if (toBeWrapped is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                binaryDecoder.EnhanceException(toBeWrapped);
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
            // Runs on every exit path, including rethrows.
            binaryDecoder.Detach();
        }
    }
}
