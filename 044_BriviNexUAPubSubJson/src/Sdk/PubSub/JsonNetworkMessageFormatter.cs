/*
 * Writes a network message either as its raw payload or, when the NetworkMessageHeader flag is
 * set, as a JSON object whose Messages field holds that payload. Header fields go through a
 * JsonEncoder over a StreamWriter, while the payload bytes are copied directly into the caller's
 * stream after a flush. PublisherId, DataSetClassId and ReplyTo are each written only when their
 * mask flag is set. Expected encoder exceptions become a failed OperationResult.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.UAPubSubJson.Sdk.Extensions;
using BriviNex.UAPubSubJson.Sdk.Utilities;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Formatter of network message objects.
    /// </summary>
    public class JsonNetworkMessageFormatter : JsonUAMessageFormatter
    {
        /// <summary>
        /// Write formatted JSON version of network message object into the specified stream. 
        /// </summary>
        /// <param name="jsonNetworkMessageContentMask">Json network message content mask.</param>
        /// <param name="jsonDataMessage"><see cref="JsonDataMessage"/> object.</param>
        /// <param name="stream">The stream to write to.</param>
        [NotNull]
        public OperationResult Format(
            JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
            [NotNull] JsonDataMessage jsonDataMessage,
            [NotNull] Stream stream)
        {
            Always.RequiresNotNull(jsonDataMessage, nameof(jsonDataMessage));
            // The payload is checked as well because it is written in both branches.
            Always.RequiresNotNull(jsonDataMessage.Payload, nameof(jsonDataMessage.Payload));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                // The payload is copied verbatim as the Messages value or as the whole output,
                // with no re-encoding.
                byte[] payload = jsonDataMessage.Payload;

                if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader))
                {
                    using (var writer = new StreamWriter(stream, JsonEncoding, 1024, true))
                    {
                        JsonEncoder jsonEncoder = JsonEncoderUtilities.Create(ServiceMessageContext, true, writer,
                            false);
                        // The NetworkMessage level is always 0, so fields get IndentChars once,
                        // and the closing at offset 0 gets an empty string; if prettification is
                        // below NetworkMessage, both are null.
                        string? innerIndentation = GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.NetworkMessage, 1,
                            jsonNetworkMessageContentMask);
                        // MessageId and MessageType are always written; a null in either returns a
                        // failure before any optional field.
                        OperationResult operationResult = FormatUAMessageHeader(jsonDataMessage, jsonEncoder,
                            innerIndentation,
                            jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.PublisherId));
                        if (!operationResult.Succeeded)
                            return operationResult;

                        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId))
                            jsonEncoder.WriteGuid("DataSetClassId", jsonDataMessage.DataSetClassId, innerIndentation);

                        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.ReplyTo))
                            jsonEncoder.WriteString("ReplyTo", jsonDataMessage.ReplyTo, innerIndentation);

                        // Messages is always the last field, so the raw payload directly precedes
                        // the closing of the object.
                        jsonEncoder.WriteFieldPrefix("Messages", innerIndentation);
                        // Without these flushes, the buffered Messages prefix and indentation
                        // would reach the stream after the payload bytes instead of before them.
                        writer.Flush();
                        NewLineAsNeeded(writer, innerIndentation);
                        writer.Flush();
                        stream.Write(payload, 0, payload.Length);

                        // Disposing the writer flushes the closing text that the encoder writes.
                        jsonEncoder.Close(GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.NetworkMessage, 0,
                            jsonNetworkMessageContentMask));

                        return OperationResult.Success;
                    }
                }
                else
                {
                    // Without the header flag, the payload is the whole output and no writer or
                    // encoder is created.
                    stream.Write(payload, 0, payload.Length);
                    return OperationResult.Success;
                }
            }
            catch (Exception exception)
            {
                // Only expected encoder exceptions are converted; others propagate with their
                // original stack trace.
                if (JsonEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception);

                throw;
            }
        }
    }
}
