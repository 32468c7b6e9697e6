using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Parses the field values of a UADP event DataSetMessage into DataValues keyed by field index.
/// </summary>
internal class UadpEventMessageDataParser : UadpDataSetMessageParser
{
    [NotNull]
    public ValueResult<DataSetFieldsData> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin,
        byte encodingFlags, DateTime timestamp, ushort picoseconds, ushort status, Stream stream, IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks)
    {
        // When fields are not wanted, success is returned with a null value and the stream is not
        // read.
        if (!uadpDataSetPayloadParserCallbacks.ShouldParseDataSetDataFields)
        {
            return ValueResult.Success((DataSetFieldsData?)null);
        }

        // Only encoding flags 0 are accepted for event messages.
        if (encodingFlags != 0)
        {
            return ValueResult.Failure<DataSetFieldsData>(
                new UAEngineException(UAPubSubEngineErrorCodes.UadpEncodingFlagsInvalid, $"Invalid encoding flags ({encodingFlags}) in UADP event message."));
        }

        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        var capturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            var fieldCount = capturingDecoder.ReadUInt16("FieldCount");

            // Originally, the intention was to have a list of 'object's here - with variants values converted to .NET
            // and structures parsed appropriately (those would be ExtensionObject instances). However,
            // .NET conversion support is currently missing in the Stack and the call to
            // 'binaryDecoder.ReadVariant()' does not handle the case gracefully when seeing a structure value.
            // Therefore, while sub-optimal from the API's point of view, we will treat all values as variants, using 'DataValue's.
            var dataValues = new Dictionary<int, DataValue>((int) fieldCount);
            for (ushort index = 0; index < fieldCount; index++)
            {
                // The UADP status is the high 16 bits of a StatusCode. For example, status 0x8000
                // becomes 0x80000000.
                var result = ParseVariantField(timestamp, picoseconds, new StatusCode((uint) status << 16), binaryDecoder);
                if (!result.Succeeded)
                {
                    // The first field that fails aborts the whole message, so no partial field set
                    // is returned.
                    return ValueResult.FromFailed<DataSetFieldsData>(result);
                }

                dataValues[index] = result.Value;
            }
            return ValueResult.Success(new DataSetFieldsData(null, dataValues, null, ServiceMessageContext.NamespaceUris));
        }
        catch(Exception exception) when (BinaryDecoderUtilities.IsExpectedException(exception))
        {
            if (exception is EndOfStreamException)
            {
                exception.AddDetail("This may indicate a malformed UADP event message.");
            }
            if (exception is ServiceResultException serviceResultException)
            {
                serviceResultException.ImproveMessage();
            }
            AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, capturingDecoder.LastFieldName, null, capturingDecoder.LastFieldPosition);
            return ValueResult.Failure<DataSetFieldsData>(exception);
        }
        finally
        {
            binaryDecoder.Detach();
        }
    }
}
