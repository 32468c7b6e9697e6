/*
 * Decodes a UADP discovery announcement: an announcement type byte and a 16-bit sequence number,
 * then a body whose layout depends on the type. Types 1 to 5 each produce their own message
 * subclass. Type 0 is reserved and fails, and other values fail unless the callbacks allow unknown
 * types, in which case only the header is kept. For types 4 and 5, the callbacks'
 * ShouldParseBodies decides whether the body is read or left at defaults. Expected decoding
 * exceptions become failed results carrying the announcement type and the last field read.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// UADP discovery announcement payload parser.
/// </summary>
internal class UadpDiscoveryAnnouncementPayloadParser : MessageParser
{

    /// <summary>
    /// relaxed affects only type 5 with information type 2, where it tolerates a missing trailing
    /// Timestamp.
    /// </summary>
    [NotNull]
    public ValueResult<UadpDiscoveryAnnouncementMessage> Parse
     (
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] Stream stream,
        [NotNull] IUadpDiscoveryAnnouncementPayloadParserCallbacks uadpDiscoveryAnnouncementPayloadParserCallbacks,
        bool relaxed
        )
    {
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        var fieldNameCapturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        // Declared outside the try so the catch block can report the type even when a later read
        // fails; it stays 0 if the first byte cannot be read.
        var messageType = (byte) 0;
        try
        {
            // Read the message type.
            messageType = fieldNameCapturingDecoder.ReadByte("AnnouncementType");
            var sequenceNumber = fieldNameCapturingDecoder.ReadUInt16("SequenceNumber");

            switch (messageType)
            {
                case 0:
                    return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(
                        new UAEngineException(23144,
                            $"Reserved announcement type ({messageType}) in UADP discovery announcement header."));
                case 1:
                    // Type 1 carries endpoint descriptions followed by one status code.
                    var endpoints = (EndpointDescriptionCollection) (EndpointDescription[]) fieldNameCapturingDecoder.ReadEncodeableArray("Endpoints", typeof(EndpointDescription))!;
                    var statusCode = fieldNameCapturingDecoder.ReadStatusCode("statusCode");
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpServerEndpointsAnnouncementMessage(sequenceNumber, endpoints, statusCode));
                case 2:
                    // Type 2 carries a writer id, DataSetMetaData read as an encodeable, and then
                    // its status code.
                    var dataSetWriterId = fieldNameCapturingDecoder.ReadUInt16("DataSetWriterId");
                    var dataSetMetaData = (DataSetMetaDataType) fieldNameCapturingDecoder.ReadEncodeable("MetaData", typeof(DataSetMetaDataType))!;
                    var dataSetMetaDataStatusCode = fieldNameCapturingDecoder.ReadStatusCode("statusCode");
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpDataSetMetaDataAnnouncementMessage(sequenceNumber, dataSetWriterId, dataSetMetaData, dataSetMetaDataStatusCode));
                case 3:
                    // Null arrays from the decoder become empty collections, so the count
                    // comparison below also covers absent arrays.
                    var dataSetWriterIds = fieldNameCapturingDecoder.ReadUInt16Array("DataSetWriterIds") ?? new();
                    var dataSetWriters = (WriterGroupDataType) fieldNameCapturingDecoder.ReadEncodeable("DataSetWriterConfig", typeof(WriterGroupDataType))!;
                    var dataSetWriterStatusCodes = fieldNameCapturingDecoder.ReadStatusCodeArray("statusCodes") ?? new();
                    // Each writer id needs one status code. For example, 3 ids with 2 codes fail
                    // with 23134 instead of producing a message.
                    if (dataSetWriterStatusCodes.Count != dataSetWriterIds.Count)
                    {
                        return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(
                            new UAEngineException(23134,
                                $"The size of the StatusCodes array ({dataSetWriterStatusCodes.Count}) does not match the size of the DataSetWriterIds array ({dataSetWriterIds.Count}) in UADP DataSetWriter configuration message."));
                    }
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpDataSetWriterConfigurationAnnouncementMessage(sequenceNumber, dataSetWriterIds, dataSetWriters, dataSetWriterStatusCodes));
                case 4:
                    PubSubConnectionDataType[]? pubSubConnections = null;
                    // When bodies are not wanted, the connections are not read and stay null; a
                    // null array read from the stream becomes an empty array.
                    if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                    {
                        pubSubConnections = (PubSubConnectionDataType[]?) fieldNameCapturingDecoder.ReadEncodeableArray("PubSubConnections", typeof(PubSubConnectionDataType))
                            ?? [];
                    }
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpPubSubConnectionConfigurationAnnouncementMessage(sequenceNumber, pubSubConnections));
                case 5:
                    // Type 5 carries a nested 16-bit information type. Values 1 and 2 are decoded,
                    // and anything else fails with 23141.
                    var applicationInformationType = fieldNameCapturingDecoder.ReadUInt16("ApplicationInformationType");
                    switch (applicationInformationType)
                    {
                        case 1:
                            ApplicationDescription? applicationDescription = null;
                            StringCollection? capabilities = null;
                            if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                            {
                                applicationDescription = (ApplicationDescription) fieldNameCapturingDecoder.ReadEncodeable(
                                    "ApplicationDescription", typeof(ApplicationDescription))!;
                                capabilities = fieldNameCapturingDecoder.ReadStringArray("Capabilities") ?? [];
                            }
                            return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                                new UadpOpcUAApplicationInformationAnnouncementMessage(sequenceNumber,
                                    applicationInformationType, applicationDescription, capabilities));
                        case 2:
                            // These defaults are used when bodies are skipped: not cyclic,
                            // Disabled state, and DateTime.MinValue for both times.
                            var isCyclic = false;
                            var pubSubState = PubSubState.Disabled;
                            var nextReportTime = DateTime.MinValue;
                            var timestamp = DateTime.MinValue;
                            if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                            {
                                isCyclic = fieldNameCapturingDecoder.ReadBoolean("IsCyclic");
                                pubSubState = (PubSubState) fieldNameCapturingDecoder.ReadEnumerated("Status", typeof(PubSubState))!;
                                nextReportTime = fieldNameCapturingDecoder.ReadDateTime("NextReportTime");
                                // In relaxed mode, a payload that ends after NextReportTime is
                                // accepted and Timestamp stays DateTime.MinValue; otherwise
                                // Timestamp is required.
                                if (!relaxed || !stream.IsAtEnd())
                                {
                                    timestamp = fieldNameCapturingDecoder.ReadDateTime("Timestamp");
                                }
                            }
                            return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                                new UadpOpcUAApplicationInformationAnnouncementMessage(sequenceNumber,
                                    applicationInformationType, isCyclic, pubSubState, nextReportTime, timestamp));
                        default:
                            return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(
                                new UAEngineException(23141,
                                    $"Unknown application information type ({applicationInformationType}) in UADP OPC UA Application information announcement message."));
                    }
                default:
                    // Only when the callbacks allow it is an unknown type kept as a bare header
                    // message, without its body being read.
                    if (uadpDiscoveryAnnouncementPayloadParserCallbacks.AllowUnknownMessageTypes)
                    {
                        return ValueResult.Success(new UadpDiscoveryAnnouncementMessage(messageType, sequenceNumber));
                    }

                    return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(
                        new UAEngineException(23135,
                            $"Unknown announcement type ({messageType}) in UADP discovery announcement header."));
            }
        }
        catch (Exception exception)
        {
            if (exception.IsExpectedException())
            {
                // We could be polite and add some information about what we were trying to do ("While in the middle of..").
                exception.AddDetail($"Parsing UADP discovery announcement payload, announcement type: {messageType}.");
                if (exception is EndOfStreamException)
                {
                    exception.AddDetail("This error may indicate a malformed UADP discovery announcement payload.");
                }

                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                    // A BadEncodingLimitsExceeded raised while reading MetaData of a type 2
                    // announcement gets an extra hint about how MetaData was encoded.
                    if (messageType == 2
                        && (fieldNameCapturingDecoder.LastFieldName == "MetaData")
                        && (serviceResultException.StatusCode == StatusCodes.BadEncodingLimitsExceeded))
                    {
                        serviceResultException.AddDetail("MetaData might be incorrectly encoded as an extension object.");
                    }
                }

                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingDecoder.LastFieldName, fieldPosition: fieldNameCapturingDecoder.LastFieldPosition);

                return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(exception);
            }

            throw;
        }
        finally
        {
            // Detach runs on every exit path, including the early returns from the switch.
            binaryDecoder.Detach();
        }
    }
}
