/*
 * Decodes the field list of a UADP event DataSetMessage into DataValues keyed by field index. The
 * message's timestamp, picoseconds and 16-bit status are applied to every field, and each variant
 * is parsed by the inherited ParseVariantField.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UADP event message parser.
/// </summary>
internal class UadpEventMessageDataParser : UadpDataSetMessageParser
{
    /// <summary>
    /// Returns a success with null data when the callbacks skip field parsing, and a failure for
    /// non-zero encoding flags or for the first field that fails. Otherwise it returns all fields.
    /// </summary>
    [NotNull]
    public ValueResult<DataSetFieldsData> Parse
     (
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        byte encodingFlags,
        DateTime timestamp,
        ushort picoseconds,
        ushort status,
        [NotNull] Stream stream,
        [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks
        )
    {
        if (!uadpDataSetPayloadParserCallbacks.ShouldParseDataSetDataFields)
        {
            return ValueResult.Success<DataSetFieldsData>(null!);
        }

        // Event messages accept only encoding flags 0; any other value fails before the stream is
        // touched.
        if (encodingFlags != 0)
        {
            return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(23136,
                $"Invalid encoding flags ({encodingFlags}) in UADP event message."));
        }

        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        var fieldNameCapturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            // The 16-bit count bounds the loop, so a count of 0 yields an empty dictionary.
            var fieldCount = fieldNameCapturingDecoder.ReadUInt16("FieldCount");

            // Read the fields.
            var dataValues = new Dictionary<int, DataValue>(fieldCount);
            for (ushort i = 0; i < fieldCount; i++)
            {
                // The 16-bit status is moved into the upper half of the 32-bit StatusCode; for
                // example, 0x8000 becomes 0x80000000.
                ValueResult<DataValue> result = ParseVariantField(timestamp, picoseconds, new StatusCode((uint) status << 16), binaryDecoder);
                if (!result.Succeeded)
                {
                    return ValueResult.FromFailed<DataSetFieldsData>(result);
                }

                // Keys run from 0 to fieldCount - 1 in stream order.
                dataValues[i] = result.Value;
            } // for i

            var dataSetMessageData = new DataSetFieldsData(null!, dataValues, null!, ServiceMessageContext.NamespaceUris);
            return ValueResult.Success(dataSetMessageData);
        }
        catch (Exception exception)
        {
            if (exception.IsExpectedException())
            {
                // We could be polite and add some information about what we were trying to do (i.e. ...While in the middle of...).
                if (exception is EndOfStreamException)
                {
                    exception.AddDetail("This may indicate a malformed UADP event message.");
                }
                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingDecoder.LastFieldName,
                    fieldPosition: fieldNameCapturingDecoder.LastFieldPosition);
                return ValueResult.Failure<DataSetFieldsData>(exception);
            }
            throw;
        }
        finally
        {
            binaryDecoder.Detach();
        }
    }

}
