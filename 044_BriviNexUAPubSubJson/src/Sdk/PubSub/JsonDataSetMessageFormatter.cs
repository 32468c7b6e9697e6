/*
 * Writes one DataSet message as JSON into the caller's stream. The output is either the message
 * data bytes alone or an object whose header fields depend on the DataSet content mask and the
 * configured specification level. Header fields go through an OPC UA JsonEncoder over a
 * StreamWriter, but the message data is copied straight into the underlying stream, so the writer
 * must be flushed before each direct write. Expected encoder exceptions become a failed
 * OperationResult.
 */
using System;
using System.Globalization;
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
    /// Formatter of <see cref="JsonDataSetMessage"/> objects.
    /// </summary>
    public class JsonDataSetMessageFormatter : JsonUAMessageFormatter
    {
        /// <summary>
        /// Write formatted JSON version of <see cref="JsonDataSetMessage"/> object into the specified stream. 
        /// </summary>
        /// <param name="jsonNetworkMessageContentMask">Json network message content mask.</param>
        /// <param name="jsonDataSetMessageContentMask">Json dataset message content mask.</param>
        /// <param name="jsonDataSetMessage">Json dataset message.</param>
        /// <param name="stream">The stream to write to.</param>
        [NotNull]
        public OperationResult Format(
            JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
            JsonDataSetMessageContentMask jsonDataSetMessageContentMask,
            [NotNull] JsonDataSetMessage jsonDataSetMessage,
            [NotNull] Stream stream)
        {
            Always.RequiresNotNull(jsonDataSetMessage, nameof(jsonDataSetMessage));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                // The message data is copied byte for byte, as the Payload value or as the whole
                // output, and is never parsed or re-encoded here.
                byte[] messageData = jsonDataSetMessage.MessageData;
                // The DataSetMessageHeader flag of the network mask, not the DataSet mask, decides
                // whether a wrapping object with header fields is written at all.
                if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader))
                {
                    // The last argument leaves the caller's stream open when the writer is
                    // disposed, so other code can keep writing to it; disposal still flushes any
                    // text the writer holds.
                    using (var writer = new StreamWriter(stream, JsonEncoding, 1024, true))
                    {
                        JsonEncoder jsonEncoder = JsonEncoderUtilities.Create(ServiceMessageContext, true, writer,
                            false);
                        // Fields sit one level below the DataSet message level. With
                        // NetworkMessageHeader and DataSetMessageHeader set and
                        // SingleDataSetMessage clear, that level is 2, so fields get IndentChars
                        // repeated 3 times; below the DataSetMessage prettification level this is
                        // null and no line breaks are added.
                        string? innerIndentation = GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.DataSetMessage, 1, jsonNetworkMessageContentMask);
                        if (jsonDataSetMessageContentMask.HasFlag(
                            JsonDataSetMessageContentMask.DataSetWriterId))
                        {
                            // From IEC2019Three on, the writer id is a JSON number; below that, it
                            // is a string in the invariant culture, so id 5 becomes 5 or "5".
                            if (MessageFormattingParameters.SpecificationLevel >= JsonMessageFormattingSpecificationLevel.IEC2019Three)
                                jsonEncoder.WriteUInt16("DataSetWriterId", jsonDataSetMessage.DataSetWriterId,
                                    innerIndentation);
                            else
                                jsonEncoder.WriteString("DataSetWriterId", jsonDataSetMessage.DataSetWriterId.ToString(CultureInfo.InvariantCulture),
                                    innerIndentation);
                        }

                        if (jsonDataSetMessageContentMask.HasFlag(
                            JsonDataSetMessageContentMask.SequenceNumber))
                        {
                            jsonEncoder.WriteUInt32("SequenceNumber", (uint)jsonDataSetMessage.DataSetMessageSequenceNumber,
                                innerIndentation);
                        }

                        if (jsonDataSetMessageContentMask.HasFlag(
                            JsonDataSetMessageContentMask.MetaDataVersion))
                        {
                            var metaDataVersion = new ConfigurationVersionDataType
                            {
                                MajorVersion = jsonDataSetMessage.MetaDataVersionMajorVersion,
                                MinorVersion = jsonDataSetMessage.MetaDataVersionMinorVersion,
                            };
                            jsonEncoder.WriteEncodeable("MetaDataVersion", metaDataVersion,
                                typeof(ConfigurationVersionDataType),
                                innerIndentation);
                        }

                        // A Timestamp equal to DateTime.MinValue counts as unset and is omitted
                        // even when the mask asks for it.
                        if (jsonDataSetMessageContentMask.HasFlag(
                            JsonDataSetMessageContentMask.Timestamp) && jsonDataSetMessage.Timestamp != DateTime.MinValue)
                        {
                            jsonEncoder.WriteDateTime("Timestamp", jsonDataSetMessage.Timestamp, innerIndentation);
                        }

                        // A Good status is never written, even with the Status flag set.
                        if (jsonDataSetMessageContentMask.HasFlag(
                            JsonDataSetMessageContentMask.Status) && jsonDataSetMessage.StatusCode != (uint)StatusCodes.Good)
                        {
                            jsonEncoder.WriteStatusCode("Status", unchecked((StatusCode)jsonDataSetMessage.StatusCode),
                                innerIndentation);
                        }

                        // MessageType needs both the flag and at least IEC2019Four;
                        // DataSetWriterName below needs IEC2019Five.
                        if (MessageFormattingParameters.SpecificationLevel >= JsonMessageFormattingSpecificationLevel.IEC2019Four &&
                            jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MessageType))
                        {
                            jsonEncoder.WriteString("MessageType",
                                JsonDataSetMessageTypeUtilities.FormatJson(jsonDataSetMessage.DataSetMessageType),
                                innerIndentation);
                        }

                        if (MessageFormattingParameters.SpecificationLevel >= JsonMessageFormattingSpecificationLevel.IEC2019Five &&
                            jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterName))
                        {
                            jsonEncoder.WriteString("DataSetWriterName", jsonDataSetMessage.DataSetWriterName,
                                innerIndentation);
                        }

                        // Keep-alive messages get no Payload field, and their message data is not
                        // written.
                        if (jsonDataSetMessage.DataSetMessageType != JsonDataSetMessageType.KeepAlive)
                        {
                            jsonEncoder.WriteFieldPrefix("Payload", innerIndentation);
                            // The encoder's text sits in the writer's buffer. Flushing here, and
                            // again after the optional line break, puts the prefix and indentation
                            // into the stream ahead of the raw bytes.
                            writer.Flush();
                            NewLineAsNeeded(writer, innerIndentation);
                            writer.Flush();
                            stream.Write(messageData, 0, messageData.Length);
                        }

                        // Offset 0 places the closing one level shallower than the fields, at the
                        // message's own level.
                        jsonEncoder.Close(GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.DataSetMessage, 0, jsonNetworkMessageContentMask));

                        return OperationResult.Success;
                    }
                }
                else
                {
                    // Without the header flag, the output is only the message data, so the DataSet
                    // mask and specification level have no effect.
                    stream.Write(messageData, 0, messageData.Length);
                    return OperationResult.Success;
                }
            }
            catch (Exception exception)
            {
                // Only exceptions classified as expected become a failed result; others are
                // rethrown with their original stack trace.
                if (JsonEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception);

                throw;
            }
        }
    }
}
