/*
 * Produces a JSON network message from an already serialized payload byte array. If the mask
 * includes NetworkMessageHeader, an encoder writes an enclosing object: the shared header fields,
 * then DataSetClassId and ReplyTo if their flags are set, then a "Messages" field whose value is
 * the payload bytes copied unchanged. Without that flag, the payload bytes alone are written. The
 * encoder writes through a StreamWriter while the payload goes straight to the stream, so the
 * writer is flushed before each direct write to keep the output in order.
 */
using BriviNex.EasyOpc.UA.PubSub.Json;
using System;
using System.IO;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using Opc.Ua;
using Opc.Ua2;

using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class JsonNetworkMessageFormatter : JsonUAMessageFormatter
    {
        [NotNull]
        public OperationResult Format(JsonNetworkMessageContentMask jsonNetworkMessageContentMask, [NotNull] JsonDataMessage jsonDataMessage, [NotNull] Stream stream)
        {
            Always.RequiresNotNull(jsonDataMessage, nameof(jsonDataMessage));
            // Payload is checked up front because both branches write it byte for byte.
            Always.RequiresNotNull(jsonDataMessage.Payload, nameof(jsonDataMessage.Payload));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                byte[] payload = jsonDataMessage.Payload;

                // This flag alone decides whether an enclosing object is written or the payload is
                // emitted bare.
                if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader))
                {
                    using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, true))
                    {
                        JsonEncoder2 jsonEncoder = JsonEncoder2Utilities.Create(ServiceMessageContext,
                            JsonPubSubUtilities.DetermineMessageEncodingType(MessageFormattingParameters.SpecificationLevel),
                            MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04,
                            streamWriter, false);

                        // Field indentation is one level inside the network message object; it is
                        // null when the configured level is below NetworkMessage.
                        string? indentation = GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.NetworkMessage, 1, jsonNetworkMessageContentMask);

                        // WriterGroupName needs both specification level 1.04 or higher and its
                        // mask flag; either alone leaves it out.
                        bool writerGroupNameEnabled = MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04 &&
                                                      jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.WriterGroupName);
                        // PublisherId follows its mask flag directly here, unlike metadata
                        // messages, where it is always written.
                        OperationResult operationResult = FormatUAMessageHeader(jsonDataMessage, jsonEncoder, indentation,
                            jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.PublisherId), 
                            writerGroupNameEnabled);
                        if (!operationResult.Succeeded)
                        {
                            // A header failure, such as a null MessageId or MessageType, ends
                            // formatting before the payload is written.
                            return operationResult;
                        }

                        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId))
                        {
                            jsonEncoder.WriteGuid("DataSetClassId", jsonDataMessage.DataSetClassId, indentation);
                        }
                        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.ReplyTo))
                        {
                            jsonEncoder.WriteString("ReplyTo", jsonDataMessage.ReplyTo, indentation);
                        }

                        // This writes only the field name, so the payload bytes written next form
                        // the field's value.
                        jsonEncoder.WriteFieldPrefix("Messages", indentation);
                        // NOTE: We need the following flush because we are writing directly to the stream (not to the stream writer).
                        streamWriter.Flush();

                        // When prettified, the payload starts on a new indented line after the
                        // "Messages" field name.
                        NewLineAsNeeded(streamWriter, indentation);
                        // NOTE: We need the following flush because we are writing directly to the stream (not to the stream writer).
                        streamWriter.Flush();

                        // The payload is copied verbatim; it is neither parsed nor re-indented, so
                        // its layout is whatever its producer wrote.
                        stream.Write(payload, 0, payload.Length);

                        // The closing text goes through the encoder and StreamWriter, which was
                        // emptied by the flush above, so it lands after the payload bytes.
                        jsonEncoder.Close(GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.NetworkMessage, 0, jsonNetworkMessageContentMask));

                        // Operation result
                        return OperationResult.Success;
                    }
                }
                // Without the header flag, the output is exactly the payload bytes with no
                // wrapping.
                stream.Write(payload, 0, payload.Length);
                // Operation result
                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Expected encoder exceptions become a failed result; any other exception is
                // rethrown.
                if (JsonEncoder2Utilities.IsExpectedException(exception))
                {
                    // Only executed for ServiceResultException, nothing is executed otherwise.
                    (exception as ServiceResultException)?.ImproveMessage();
                    return ValueResult.Failure(exception);
                }

                throw;
            }
        }
    }
}
