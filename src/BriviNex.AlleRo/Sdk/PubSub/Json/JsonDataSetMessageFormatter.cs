/*
 * Writes one JSON dataset message around a payload that is already encoded as bytes. When the
 * network content mask includes dataset message headers, header members are written through
 * JsonEncoder2, each one chosen by the dataset content mask and gated by the specification level.
 * The "Payload" member name follows, and the payload bytes are copied straight to the stream.
 * Without headers, only the payload bytes are written. Exceptions the encoder utilities treat as
 * expected become a failed OperationResult; others propagate.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua2;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel;

using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An UA JSON dataset message formatter.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[CLSCompliant(false)]
[ComVisible(false)]
public class JsonDataSetMessageFormatter : JsonUAMessageFormatter
{
    // ------------------------------------------------------------------------
    /// <summary>
    /// Formats a <see cref="JsonDataSetMessage"/> object as a JSON message to a specified stream.
    /// </summary>
    /// <param name="jsonNetworkMessageContentMask">Bitmask that controls the content found in
    ///   the JSON network message encoding.</param>
    /// <param name="jsonDataSetMessageContentMask">Bitmask that controls the content found in
    ///   the JSON dataset message encoding.</param>
    /// <param name="jsonDataSetMessage">The object instance to format as a JSON dataset message.</param>
    /// <param name="stream">The stream to output the JSON message to.</param>
    /// <remarks>
    /// The <paramref name="jsonNetworkMessageContentMask"/> and <paramref name="jsonDataSetMessageContentMask"/> parameters
    /// control what pieces of data are formatted.
    /// </remarks>
    /// <returns>
    /// <see cref="OperationResult" /> object to indicate success or failure.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////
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
            // The payload bytes are copied to the stream verbatim and are never parsed or
            // re-encoded here.
            var jsonPayload = jsonDataSetMessage.MessageData;

            bool includeDataSetMessage = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader);
            if (includeDataSetMessage)
            {
                // leaveOpen keeps the caller's stream open once the writer is disposed.
                using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, leaveOpen: true))
                {
                    JsonMessageSpecificationLevel specificationLevel = MessageFormattingParameters.SpecificationLevel;
                    // This uses the formatter's own ServiceMessageContext, and the encoding type
                    // is derived from the specification level alone.
                    var jsonEncoder2 = JsonEncoder2Utilities.Create(
                        ServiceMessageContext, JsonPubSubUtilities.DetermineMessageEncodingType(specificationLevel),
                        (int) specificationLevel >= 4, streamWriter);

                    string indentation = GetNetworkMessageIndentation(
                        JsonNetworkMessagePrettificationLevel.DataSetMessage, 1, jsonNetworkMessageContentMask);

                    // Note: DataSetWriterId is mandatory, but we should be able to handle cases where the information has been suppressed
                    if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterId))
                    {
                        // From level 1 the id is written as a JSON number; at level 0 it is a
                        // string in invariant culture, so 5 becomes "5".
                        if ((int) specificationLevel >= 1)
                        {
                            jsonEncoder2.WriteUInt16(
                                "DataSetWriterId", jsonDataSetMessage.DataSetWriterId, indentation);
                        }
                        else
                        {
                            jsonEncoder2.WriteString(
                                "DataSetWriterId", jsonDataSetMessage.DataSetWriterId.ToString(CultureInfo.InvariantCulture),
                                indentation);
                        }
                    }

                    // The writer name is written only from level 3; at lower levels the mask flag
                    // is ignored.
                    if (((int) specificationLevel >= 3)
                        && jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterName))
                    {
                        jsonEncoder2.WriteString(
                            "DataSetWriterName", jsonDataSetMessage.DataSetWriterName, indentation);
                    }

                    // The publisher id and the writer group name are written only from level 4.
                    if (((int) specificationLevel >= 4)
                        && jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.PublisherId))
                    {
                        jsonEncoder2.WriteString(
                            "PublisherId", FormatPublisherId(jsonDataSetMessage.PublisherId), indentation);
                    }

                    if (((int) specificationLevel >= 4)
                        && jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.WriterGroupName))
                    {
                        jsonEncoder2.WriteString(
                            "WriterGroupName", jsonDataSetMessage.WriterGroupName, indentation);
                    }

                    if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.SequenceNumber))
                    {
                        // The sequence number is cast to uint before encoding.
                        jsonEncoder2.WriteUInt32("SequenceNumber",
                            (uint) jsonDataSetMessage.DataSetMessageSequenceNumber,
                            indentation);
                    }

                    if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MetaDataVersion))
                    {
                        // Both version parts are written together as one encodeable object.
                        var configurationVersion = new ConfigurationVersionDataType
                        {
                            MajorVersion = jsonDataSetMessage.MetaDataVersionMajorVersion,
                            MinorVersion = jsonDataSetMessage.MetaDataVersionMinorVersion,
                        };

                        jsonEncoder2.WriteEncodeable(
                            "MetaDataVersion", configurationVersion, typeof(ConfigurationVersionDataType), indentation);
                    }

                    // In specification from before 1.04, MinorVersion was a direct member
                    // (not part of MetaDataVersion), so write it unless MetaDataVersion is part of the models, to maintain compatibility
                    if (((int) specificationLevel >= 4)
                        && jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MinorVersion)
                        && !jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MetaDataVersion))
                    {
                        // Because of the MetaDataVersion test in the condition, the minor version
                        // is never written twice.
                        jsonEncoder2.WriteUInt32(
                            "MinorVersion", jsonDataSetMessage.MetaDataVersionMinorVersion, indentation);
                    }

                    // DateTime.MinValue counts as unset, so the member is left out even when the
                    // mask asks for it.
                    if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Timestamp)
                        && (jsonDataSetMessage.Timestamp != DateTime.MinValue))
                    {
                        jsonEncoder2.WriteDateTime(
                            "Timestamp", jsonDataSetMessage.Timestamp, indentation);
                    }

                    // A status of 0 (Good) is left out even when the mask asks for it.
                    if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Status)
                        && (jsonDataSetMessage.StatusCode != 0u))
                    {
                        jsonEncoder2.WriteStatusCode(
                            "Status", (StatusCode) jsonDataSetMessage.StatusCode, indentation);
                    }

                    if (((int) specificationLevel >= 2)
                        && jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MessageType))
                    {
                        string messageType = jsonDataSetMessage.DataSetMessageType.FormatJson();
                        jsonEncoder2.WriteString("MessageType", messageType, indentation);
                    }

                    // Keep-alive messages get neither a Payload member nor their payload bytes.
                    if (jsonDataSetMessage.DataSetMessageType != JsonDataSetMessageType.KeepAlive)
                    {
                        jsonEncoder2.WriteFieldPrefix("Payload", indentation);

                        // The flushes push all header text, and the newline, out of the writer's
                        // buffer before the stream is written to directly. Without them the
                        // payload could land ahead of buffered header text.
                        streamWriter.Flush();
                        NewLineAsNeeded(streamWriter, indentation);
                        streamWriter.Flush();

                        // Write the payload AFTER Payload field (written above)
                        stream.Write(jsonPayload, 0, jsonPayload.Length);
                    }

                    string postfix = GetNetworkMessageIndentation(
                        JsonNetworkMessagePrettificationLevel.DataSetMessage, 0, jsonNetworkMessageContentMask);
                    // The closing text goes through the writer after the payload, and disposing
                    // the writer flushes it to the stream.
                    jsonEncoder2.Close(postfix);
                }
            }
            else
            {
                // Just write the payload

                stream.Write(jsonPayload, 0, jsonPayload.Length);
            }

            // Both branches reach success: the header-and-payload path and the payload-only path.
            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            // Remarks: We treat some exceptions as "domain" exceptions, by returning an OperationResult object
            //   with an appropriate status code set.
            if (BriviNex.EasyOpc.UA.Sdk.Utilities.JsonEncoder2Utilities.IsExpectedException(exception))
            {
                // ImproveMessage is applied only to service result exceptions, before they are
                // wrapped.
                if (exception is ServiceResultException serviceResultException)
                    serviceResultException.ImproveMessage();
                return ValueResult.Failure(exception);
            }

            // Unexpected exceptions are rethrown unchanged.
            throw;
        }
    }
}

} // namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
