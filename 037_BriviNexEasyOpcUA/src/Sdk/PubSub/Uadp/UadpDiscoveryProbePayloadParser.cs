/*
 * Decodes a UADP discovery probe: a probe type byte, then for type 1 a publisher-information type
 * byte and its body; type 2 has no body at all. Each recognised combination yields a probe message
 * built from the fields read, and unknown probe or information types fail with their own error
 * codes. The callbacks' ShouldParseBodies decides whether the trailing boolean and array fields of
 * information types 4 and 5 are read. Expected decoding exceptions become failed results that
 * carry the probe type and the last field read.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// UADP discovery probe payload parser.
/// </summary>
internal class UadpDiscoveryProbePayloadParser : MessageParser
{
    [NotNull]
    public ValueResult<UadpDiscoveryProbeMessage> Parse
     (
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] Stream stream,
        [NotNull] IUadpDiscoveryProbePayloadParserCallbacks uadpDiscoveryProbePayloadParserCallbacks
        )
    {
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        var fieldNameCapturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        // Kept outside the try so the catch can name the probe type; it is 0 if the first byte was
        // never read.
        var messageType = (byte) 0;
        try
        {
            // Read the probe type.
            messageType = fieldNameCapturingDecoder.ReadByte("ProbeType");

            switch (messageType)
            {
                case 1:
                    var informationType = fieldNameCapturingDecoder.ReadByte("InformationType");
                    switch (informationType)
                    {
                        // Information type 1 has no further fields.
                        case 1:
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType));
                        case 2:
                        // Types 2 and 3 share the same layout, a writer id array; a null array
                        // becomes an empty collection.
                        case 3:
                            var dataSetWriterIds = fieldNameCapturingDecoder.ReadUInt16Array("DataSetWriterIds") ?? new();
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType,
                                    dataSetWriterIds));
                        case 4:
                            var writerGroupId = fieldNameCapturingDecoder.ReadUInt16("WriterGroupId");
                            bool includeDataSetWriters = false;
                            // WriterGroupId is always read, but IncludeDataSetWriters only when
                            // bodies are wanted; otherwise it stays false.
                            if (uadpDiscoveryProbePayloadParserCallbacks.ShouldParseBodies)
                            {
                                includeDataSetWriters = fieldNameCapturingDecoder.ReadBoolean("IncludeDataSetWriters");
                            }
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType, writerGroupId, includeDataSetWriters));
                        case 5:
                            StringCollection? interestedTransportProfileUris = null;
                            bool includeWriterGroups = false;
                            bool wantDataSetWriters = false;
                            // Without body parsing, the URIs stay null and both flags stay false.
                            if (uadpDiscoveryProbePayloadParserCallbacks.ShouldParseBodies)
                            {
                                interestedTransportProfileUris = fieldNameCapturingDecoder.ReadStringArray("TransportProfileUris") ?? new();
                                includeWriterGroups = fieldNameCapturingDecoder.ReadBoolean("IncludeWriterGroups");
                                wantDataSetWriters = fieldNameCapturingDecoder.ReadBoolean("IncludeDataSetWriters");
                            }
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType, interestedTransportProfileUris, includeWriterGroups, wantDataSetWriters));
                        default:
                            return ValueResult.Failure<UadpDiscoveryProbeMessage>(
                                new UAEngineException(23140,
                                    $"Unknown information type ({informationType}) in UADP Publisher information probe message."));
                    }
                // Find-applications probes carry nothing after the type byte.
                case 2:
                    return ValueResult.Success<UadpDiscoveryProbeMessage>(
                        new UadpFindApplicationsProbeMessage());
                default:
                    return ValueResult.Failure<UadpDiscoveryProbeMessage>(
                        new UAEngineException(23139,
                            $"Unknown probe type ({messageType}) in UADP discovery probe header."));
            }
        }
        catch (Exception exception)
        {
            // Expected exceptions get context and become a failure; all others are rethrown
            // unchanged.
            if (exception.IsExpectedException())
            {
                // We could be polite and add some information about what we were trying to do..
                exception.AddDetail($"Parsing UADP discovery probe payload, probe type: {messageType}.");
                if (exception is EndOfStreamException)
                {
                    exception.AddDetail("This may indicate a malformed UADP discovery probe payload.");
                }

                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingDecoder.LastFieldName, fieldPosition: fieldNameCapturingDecoder.LastFieldPosition);

                return ValueResult.Failure<UadpDiscoveryProbeMessage>(exception);
            }

            throw;
        }
        finally
        {
            binaryDecoder.Detach();
        }
    }
}
