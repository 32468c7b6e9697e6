/*
 * Decodes a UADP discovery probe payload into probe message objects, reporting decoding problems
 * as a failed ValueResult when the catch filter accepts them. The first byte is the probe type. A
 * value of 1 leads to a publisher information probe whose second byte picks one of five layouts, 2
 * gives a find-applications probe with nothing more read, and any other value fails. All reads go
 * through a field-name capturing wrapper so a failure can say which field it stopped at, and the
 * decoder is detached in finally on every path.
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
/// Parser for UADP discovery probes. The probe type selects the layout, and for publisher
/// information probes the information type does as well.
/// </summary>
internal class UadpDiscoveryProbePayloadParser : MessageParser
{
    /// <summary>
    /// The only callback property consulted is ShouldParseBodies, and it matters only for
    /// information types 4 and 5.
    /// </summary>
    [NotNull]
    public ValueResult<UadpDiscoveryProbeMessage> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin,
        Stream stream, IUadpDiscoveryProbePayloadParserCallbacks uadpDiscoveryProbePayloadParserCallbacks)
    {
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        var capturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        // This is kept outside the try block so the catch can report the probe type.
        byte probeType = 0;
        try
        {
            probeType = capturingDecoder.ReadByte("ProbeType");

            const byte probeTypePublisherInformation = 1;
            const byte probeTypeFindApplications = 2;

            switch (probeType)
            {
                case probeTypePublisherInformation:

                    // The information type is a byte, and values outside 1 to 5 fail.
                    var informationType = capturingDecoder.ReadByte("InformationType");
                    // This is assigned only by the shared metadata and writer case below.
                    UInt16Collection dataSetWriterIds;

                    const byte  informationTypePublisherEndpoints  = 1;
                    const byte  informationTypeDataSetMetaData     = 2;
                    const byte  informationTypeDataSetWriter        = 3;
                    const byte  informationTypePubSubConfiguration = 4;
                    const byte  informationTypePubSubMetaData       = 5;

                    switch (informationType)
                    {
                        // Publisher endpoints probes carry no further fields.
                        case informationTypePublisherEndpoints:
                            // Only the probe type byte and the information type byte are consumed
                            // for this probe.
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType)
                            );
                        // The metadata and writer probes share one layout, a list of writer Ids. A
                        // null array becomes an empty collection.
                        case informationTypeDataSetMetaData:
                        case informationTypeDataSetWriter:
                            // An encoded null array yields an empty collection, so this path never
                            // hands a null list to the message.
                            dataSetWriterIds = capturingDecoder.ReadUInt16Array("DataSetWriterIds") ?? new UInt16Collection();
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType, dataSetWriterIds)
                            );
                        case informationTypePubSubConfiguration:
                            // The writer group Id is read regardless of ShouldParseBodies, so the
                            // returned message always carries it.
                            var writerGroupId = capturingDecoder.ReadUInt16("WriterGroupId");
                            var includeDataSetWriters = false;
                            // When bodies are not parsed, the boolean is not read and stays false,
                            // so the stream is left before it.
                            if (uadpDiscoveryProbePayloadParserCallbacks.ShouldParseBodies)
                            {
                                // This flag is the only body field for type 4. In OPC UA binary
                                // encoding a Boolean takes one byte, so skipping it leaves one
                                // byte unread.
                                includeDataSetWriters = capturingDecoder.ReadBoolean("IncludeDataSetWriters");
                            }
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType, writerGroupId, includeDataSetWriters)
                            );
                        case informationTypePubSubMetaData:
                            StringCollection? transportProfileUris = null;
                            var includeWriterGroups = false;
                            var includeWriterGroupDataSetWriters = false;
                            // These fields are read only when bodies are wanted. Otherwise the
                            // URIs stay null and both flags stay false.
                            if (uadpDiscoveryProbePayloadParserCallbacks.ShouldParseBodies)
                            {
                                transportProfileUris = capturingDecoder.ReadStringArray("TransportProfileUris") ?? new StringCollection();
                                includeWriterGroups = capturingDecoder.ReadBoolean("IncludeWriterGroups");
                                // The wire field IncludeDataSetWriters is stored in
                                // includeWriterGroupDataSetWriters. The three reads must stay in
                                // this order to match the wire layout.
                                includeWriterGroupDataSetWriters = capturingDecoder.ReadBoolean("IncludeDataSetWriters");
                            }
                            return ValueResult.Success<UadpDiscoveryProbeMessage>(
                                new UadpPublisherInformationProbeMessage(informationType, transportProfileUris, includeWriterGroups, includeWriterGroupDataSetWriters)
                            );
                        default:
                            // For example, information type 0 or 6 fails here after only two bytes
                            // have been read.
                            return ValueResult.Failure<UadpDiscoveryProbeMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpPublisherInformationProbeInformationTypeUnknown, $"Unknown information type ({informationType}) in UADP Publisher information probe message."));
                    }
                // Find applications probes have no body fields.
                case probeTypeFindApplications:
                    return ValueResult.Success<UadpDiscoveryProbeMessage>(
                        new UadpFindApplicationsProbeMessage()
                    );
                default:
                    // Probe type 0 also ends here, since only 1 and 2 are named, and no further
                    // bytes are read.
                    return ValueResult.Failure<UadpDiscoveryProbeMessage>(new UAEngineException(UAPubSubEngineErrorCodes.UadpProbeTypeUnknown, $"Unknown probe type ({probeType}) in UADP discovery probe header."));
            }
        }
        catch(Exception exception) when (BinaryDecoderUtilities.IsExpectedException(exception))
        {
            // If reading ProbeType itself failed, probeType still holds its initial 0, and the
            // detail shows that value.
            exception.AddDetail($"Parsing UADP discovery probe payload, probe type: {probeType}.");
            if (exception is EndOfStreamException)
            {
                exception.AddDetail("This may indicate a malformed UADP discovery probe payload.");
            }
            if (exception is ServiceResultException serviceResultException)
            {
                serviceResultException.ImproveMessage();
            }
            // This attaches the receive tick, receive time, origin, and the last field name and
            // position reached, so the report points at where decoding stopped.
            AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, capturingDecoder.LastFieldName, null, capturingDecoder.LastFieldPosition);
            return ValueResult.Failure<UadpDiscoveryProbeMessage>(exception);
        }
        finally
        {
            // Detaching runs on every path, including an exception that the catch filter does not
            // accept.
            binaryDecoder.Detach();
        }
    }
}
