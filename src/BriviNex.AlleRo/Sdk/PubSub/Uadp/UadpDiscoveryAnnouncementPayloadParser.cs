/*
 * Decodes a UADP discovery announcement payload from a stream into one of several announcement
 * message objects. Decoding problems that the catch filter accepts are reported as a failed
 * ValueResult rather than a thrown exception. Reads go through a FieldNameCapturingDecoder wrapped
 * around a BinaryDecoder, so a failure can be tagged with the last field name and position
 * reached. A type byte and a UInt16 sequence number form a common header, and the type then
 * selects which fields follow. Reserved and unknown announcement types fail with engine error
 * codes unless the callbacks allow unknown types, and the callbacks' ShouldParseBodies flag lets
 * some types return after their leading fields with body values left null or default.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Services;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Parser for UADP discovery announcements. The announcement type and sequence number are read
/// first, and the type selects the body layout.
/// </summary>
internal class UadpDiscoveryAnnouncementPayloadParser : MessageParser
{
    /// <summary>
    /// The receive tick, receive time and origin are used only to annotate failures, and relaxed
    /// only affects whether the trailing Timestamp of an application information announcement of
    /// subtype 2 may be absent.
    /// </summary>
    [NotNull]
    public ValueResult<UadpDiscoveryAnnouncementMessage> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin,
        Stream stream, IUadpDiscoveryAnnouncementPayloadParserCallbacks uadpDiscoveryAnnouncementPayloadParserCallbacks, bool relaxed)
    {
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        // Every field below is read through this wrapper rather than through binaryDecoder
        // directly, so LastFieldName and LastFieldPosition reflect the most recent read when the
        // catch block reports them.
        var capturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        // This is declared outside the try block so that the catch can report which announcement
        // type was being parsed.
        byte announcementType = 0;
        try
        {
            // These two reads form the header shared by all types, so even an unknown type that is
            // passed through below still has its sequence number.
            announcementType = capturingDecoder.ReadByte("AnnouncementType");
            var sequenceNumber = capturingDecoder.ReadUInt16("SequenceNumber");

            const byte announcementTypeReserved = 0;
            const byte announcementTypePublisherEndpoints = 1;
            const byte announcementTypeDataSetWriterMetaData = 2;
            const byte announcementTypeDataSetWriterConfiguration = 3;
            const byte announcementTypePubSubConnectionConfiguration = 4;
            const byte announcementTypeOpcUaApplicationAnnouncement = 5;

            // Only 0 to 5 are named here: 0 fails as reserved, and any value from 6 to 255 falls
            // to the default branch.
            switch (announcementType)
            {
                case announcementTypeReserved:
                    // The sequence number has already been consumed at this point, but no body
                    // bytes are read for a reserved type.
                    return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpAnnouncementTypeReserved, $"Reserved announcement type ({announcementType}) in UADP discovery announcement header."));
                case announcementTypePublisherEndpoints:
                    // The cast to the collection type relies on the decoder returning an
                    // EndpointDescription array.
                    var endpoints = (EndpointDescriptionCollection) (EndpointDescription[]) capturingDecoder.ReadEncodeableArray("Endpoints", typeof(EndpointDescription));
                    // The status code follows the endpoint array on the wire, so these two reads
                    // cannot be swapped.
                    var eStatus = capturingDecoder.ReadStatusCode("statusCode");
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpServerEndpointsAnnouncementMessage(sequenceNumber, endpoints, eStatus)
                    );
                case announcementTypeDataSetWriterMetaData:
                    var dataSetWriterId = capturingDecoder.ReadUInt16("DataSetWriterId");
                    var dataSetMetaData = (DataSetMetaDataType) capturingDecoder.ReadEncodeable("MetaData", typeof(DataSetMetaDataType))!;
                    // As in the endpoints case, the status code comes after the body and is read
                    // last.
                    var mStatus = capturingDecoder.ReadStatusCode("statusCode");
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpDataSetMetaDataAnnouncementMessage(sequenceNumber, dataSetWriterId, dataSetMetaData, mStatus)
                    );
                case announcementTypeDataSetWriterConfiguration:
                    // Null arrays are replaced by empty collections, so two absent arrays compare
                    // as 0 and 0 below and succeed with empty collections.
                    var dataSetWriterIds = capturingDecoder.ReadUInt16Array("DataSetWriterIds") ?? new UInt16Collection();
                    var dataSetWriterConfiguration = (WriterGroupDataType) capturingDecoder.ReadEncodeable("DataSetWriterConfig", typeof(WriterGroupDataType))!;
                    var statusCodes = capturingDecoder.ReadStatusCodeArray("statusCodes") ?? new StatusCodeCollection();
                    // Each writer Id needs exactly one status code. A count mismatch fails instead
                    // of pairing them up partially.
                    if (statusCodes.Count != dataSetWriterIds.Count)
                    {
                        // For example, 3 writer Ids with 2 status codes fail here, and no message
                        // is built.
                        return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpParserStatusCodesSizeMismatch, $"The size of the StatusCodes array ({statusCodes.Count}) does not match the size of the DataSetWriterIds array ({dataSetWriterIds.Count}) in UADP DataSetWriter configuration message."));
                    }
                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpDataSetWriterConfigurationAnnouncementMessage(sequenceNumber, dataSetWriterIds, dataSetWriterConfiguration, statusCodes)
                    );
                case announcementTypePubSubConnectionConfiguration:
                    PubSubConnectionDataType[]? connections = null;
                    // When bodies are not wanted, connections stay null. This is distinct from an
                    // empty array, which is returned when bodies were parsed but absent.
                    if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                    {
                        connections = (PubSubConnectionDataType[]?) capturingDecoder.ReadEncodeableArray("PubSubConnections", typeof(PubSubConnectionDataType)) ?? Array.Empty<PubSubConnectionDataType>();
                    }

                    return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                        new UadpPubSubConnectionConfigurationAnnouncementMessage(sequenceNumber, connections)
                    );
                case announcementTypeOpcUaApplicationAnnouncement:
                    // This subtype is read whether or not bodies are parsed, so the returned
                    // message always records it, and an unknown value fails even when bodies are
                    // skipped.
                    var applicationInformationType = capturingDecoder.ReadUInt16("ApplicationInformationType");
                    switch (applicationInformationType)
                    {
                        // Subtype 1 carries an application description and a capabilities list.
                        // Without bodies, both are passed to the message as null.
                        case 1:
                            ApplicationDescription? applicationDescription = null;
                            StringCollection? capabilities = null;
                            if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                            {
                                applicationDescription = (ApplicationDescription) capturingDecoder.ReadEncodeable("ApplicationDescription", typeof(ApplicationDescription))!;
                                capabilities = capturingDecoder.ReadStringArray("Capabilities") ?? new StringCollection();
                            }
                            return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                                new UadpOpcUAApplicationInformationAnnouncementMessage(sequenceNumber, applicationInformationType, applicationDescription, capabilities)
                            );
                        case 2:
                            // These defaults are what the message carries when bodies are skipped:
                            // false, the default PubSubState, and DateTime.MinValue for both
                            // times.
                            bool isCyclic = false;
                            PubSubState stateStatus = default;
                            DateTime nextReportTime = DateTime.MinValue;
                            DateTime timestamp = DateTime.MinValue;
                            if (uadpDiscoveryAnnouncementPayloadParserCallbacks.ShouldParseBodies)
                            {
                                // The wire order is IsCyclic, Status, NextReportTime, then
                                // Timestamp.
                                isCyclic = capturingDecoder.ReadBoolean("IsCyclic");
                                stateStatus = (PubSubState) capturingDecoder.ReadEnumerated("Status", typeof(PubSubState))!;
                                nextReportTime = capturingDecoder.ReadDateTime("NextReportTime");
                                // In relaxed mode a trailing Timestamp may be missing. It is read
                                // only if bytes remain, and otherwise stays at MinValue.
                                if ((!relaxed) || (!stream.IsAtEnd()))
                                {
                                    // Without relaxed mode the read is attempted even at the end
                                    // of the stream, so a missing Timestamp makes this read fail
                                    // and the failure goes through the catch block.
                                    timestamp = capturingDecoder.ReadDateTime("Timestamp");
                                }
                            }
                            return ValueResult.Success<UadpDiscoveryAnnouncementMessage>(
                                new UadpOpcUAApplicationInformationAnnouncementMessage(sequenceNumber, applicationInformationType, isCyclic, stateStatus, nextReportTime, timestamp)
                            );
                        default:
                            // Only subtypes 1 and 2 are accepted. For example, subtype 3 fails
                            // here without any body being read.
                            return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpApplicationInformationAnnouncementApplicationInformationTypeUnknown, $"Unknown application information type ({applicationInformationType}) in UADP OPC UA Application information announcement message."));
                    }
                default:
                    // Unknown types can be passed through as a bare header message with only the
                    // type and sequence number.
                    if (uadpDiscoveryAnnouncementPayloadParserCallbacks.AllowUnknownMessageTypes)
                    {
                        // The base message type holds just the raw type byte and the sequence
                        // number, and no body bytes are consumed.
                        return ValueResult.Success(new UadpDiscoveryAnnouncementMessage(announcementType, sequenceNumber));
                    }
                    return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpAnnouncementTypeUnknown, $"Unknown announcement type ({announcementType}) in UADP discovery announcement header."));
            }
        }
        catch(Exception exception) when (BinaryDecoderUtilities.IsExpectedException(exception))
        {
            // If the type byte itself could not be read, announcementType still holds its initial
            // 0, and that is the value this detail shows.
            exception.AddDetail($"Parsing UADP discovery announcement payload, announcement type: {announcementType}.");
            if (exception is EndOfStreamException)
            {
                exception.AddDetail("This error may indicate a malformed UADP discovery announcement payload.");
            }
            if (exception is ServiceResultException serviceResultException)
            {
                serviceResultException.ImproveMessage();
                // This extra hint is given only for a decoding failure on the MetaData field of a
                // DataSetWriter metadata announcement (type 2) with this specific status code.
                if (announcementType == 2 && capturingDecoder.LastFieldName == "MetaData")
                {
                    if (serviceResultException.StatusCode == 0x80080000u)
                    {
                        serviceResultException.AddDetail("MetaData might be incorrectly encoded as an extension object.");
                    }
                }
            }
            // This attaches the receive tick, receive time, origin, and the last field name and
            // position reached, which point to where decoding stopped.
            AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, capturingDecoder.LastFieldName, null, capturingDecoder.LastFieldPosition);
            return ValueResult.Failure<UadpDiscoveryAnnouncementMessage>(exception);
        }
        finally
        {
            // This runs on every path, including a successful return and an exception that the
            // catch filter does not accept.
            binaryDecoder.Detach();
        }
    }
}
