/*
 * Parses one UADP NetworkMessage from a stream into a UadpNetworkMessage, reading the header
 * fields in wire order: version and flags, extended flags, PublisherId, DataSetClassId, group
 * header, payload header, timestamp, promoted fields and security header. It then handles the
 * remaining bytes, which are signature-checked, decrypted or copied raw. After each header
 * section, a callback can reject the message. A rejection returns a successful result carrying a
 * rejection reason and a null message, while malformed input returns a failed result with message
 * details attached. Every field read goes through a wrapper that records the last field name and
 * position, so decoder exceptions can report where parsing stopped. The private DecryptData and
 * VerifySignature helpers operate on truncated views of the same stream, and Parse repositions the
 * stream around each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// UADP-specific parser built on MessageParser, which supplies ServiceMessageContext and
    /// AddMessageDetails used throughout Parse.
    /// </summary>
    class UadpNetworkMessageParser: MessageParser
    {
        /// <summary>
        /// Returns a tuple of rejection reason, parsed message and an "origin" object that explains
        /// a rejection: the value or tuple of values the rejecting callback was given. Filtering by
        /// callbacks yields Success with a non-None reason. Format and security errors yield
        /// Failure. The retain and compressed flags are passed unchanged into the resulting
        /// message. The stream must be seekable, because Position, Length and Seek are used for
        /// signature checks, promoted-field skipping and payload sizing.
        /// </summary>
        [NotNull]
        public ValueResult<(UadpNetworkMessageRejectionReasons rejectionReasons, UadpNetworkMessage message, object origin)>
            Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] Stream stream,
            [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
            [NotNull] IUadpNetworkMessageParserCallbacks uadpNetworkMessageParserCallbacks,
            [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
            [CanBeNull] IDataSetMetaDataCallback dataSetMetaDataCallback, bool retain, bool compressed)
        {
            // Origin filtering happens before any byte is read, so a rejected origin leaves the
            // stream untouched. The rejection origin pairs the runtime type with the object.
            if (!networkMessageParserCallbacks.AcceptOrigin(origin))
                return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                    (rejectionReasons: UadpNetworkMessageRejectionReasons.Origin, message: null, origin: (origin.GetType(), origin)));

            // The capturer wraps the same decoder and stream. Header reads go through it so that
            // LastFieldName and LastFieldPosition describe the most recent field for error
            // reports.
            var decoder = new BinaryDecoder(stream, ServiceMessageContext, false);
            var decoderFieldNameCapturer = new FieldNameCapturingDecoder(decoder, stream);
            try
            {
                // beforePosition marks the start of this NetworkMessage inside the stream. It
                // anchors the signature range and the payload offset. The stream length is taken
                // once here, and all later size arithmetic is relative to it.
                var beforePosition = stream.Position;
                var streamLength = stream.Length;

                // Read and decode version and flags.
                var unifiedVersionFlags0 = decoderFieldNameCapturer.ReadByte("UADPVersion");
                // The low nibble is the UADP version, and only 1 is accepted. For example, a first
                // byte of 0xF1 gives version 1 with all four presence flags in the high nibble
                // set.
                var networkMessageVersion = (byte) (unifiedVersionFlags0 & 0x0F);
                if (networkMessageVersion != 1)
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.Version, message: null,
                        origin: networkMessageVersion));
                // Bits 4 to 7 of the first byte are presence flags. They decide which of the
                // following optional sections are read, and the sections must be read in exactly
                // this order.
                var publisherIdPresent = (unifiedVersionFlags0 & 0x10) != 0;
                var groupHeaderPresent = (unifiedVersionFlags0 & 0x20) != 0;
                var payloadHeaderPresent = (unifiedVersionFlags0 & 0x40) != 0;
                var extendedFlags1Present = (unifiedVersionFlags0 & 0x80) != 0;

                // Read and decode "ExtendedFlags1".
                var publisherIdType = 0;
                // When ExtendedFlags1 is absent, every feature it controls stays off, and the
                // PublisherId type stays 0, which the switch below reads as a single byte.
                var dataSetClassIdPresent = false;
                var securityPresent = false;
                var timestampPresent = false;
                var picoSecondsIncluded = false;
                var extendedFlags2Present = false;
                if (extendedFlags1Present)
                {
                    var unifiedFlags1 = decoderFieldNameCapturer.ReadByte("ExtendedFlags1");
                    // Bits 0 to 2 give the PublisherId encoding, and bits 3 to 7 are further
                    // presence flags. For example, 0x93 gives type 3 (UInt64), security on and
                    // ExtendedFlags2 present.
                    publisherIdType = unifiedFlags1 & 0x07;
                    dataSetClassIdPresent = (unifiedFlags1 & 0x08) != 0;
                    securityPresent = (unifiedFlags1 & 0x10) != 0;
                    timestampPresent = (unifiedFlags1 & 0x20) != 0;
                    picoSecondsIncluded = (unifiedFlags1 & 0x40) != 0;
                    extendedFlags2Present = (unifiedFlags1 & 0x80) != 0;
                }

                // Read and decode "ExtendedFlags2".
                var chunkMessage = false;
                var promotedFields = false;
                // Without ExtendedFlags2, the message type is 0 and chunking and promoted fields
                // are off.
                var networkMessageType = (byte) 0;
                var reserved1 = false;
                var reserved2 = false;
                var reserved3 = false;
                if (extendedFlags2Present)
                {
                    var unifiedFlags2 = decoderFieldNameCapturer.ReadByte("ExtendedFlags2");
                    chunkMessage = (unifiedFlags2 & 0x01) != 0;
                    promotedFields = (unifiedFlags2 & 0x02) != 0;
                    // The message type occupies bits 2 to 4. For example, 0x09 gives chunk = true,
                    // promoted = false and type (0x09 & 0x1C) >> 2 = 2.
                    networkMessageType = (byte) ((unifiedFlags2 & (0x07 << 2)) >> 2);
                    reserved1 = (unifiedFlags2 & 0x20) != 0;
                    reserved2 = (unifiedFlags2 & 0x40) != 0;
                    reserved3 = (unifiedFlags2 & 0x80) != 0;
                }

                // The type filter runs before the PublisherId is read. This lets a receiver drop
                // unwanted message kinds after at most three bytes.
                if (!uadpNetworkMessageParserCallbacks.AcceptNetworkMessageType(networkMessageType))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.NetworkMessageType, message: null,
                        origin: networkMessageType));

                // Chunked messages are offered to the callback separately, so a receiver can
                // accept a type but refuse it in chunked form.
                if (chunkMessage && !uadpNetworkMessageParserCallbacks.AcceptChunked(networkMessageType))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.Chunked, message: null,
                        origin: networkMessageType));

                // publisherId stays null when absent. Otherwise it holds a boxed byte, ushort,
                // uint, ulong or string, chosen by publisherIdType, and later callbacks receive
                // whichever boxed type was decoded.
                object publisherId = null;
                if (publisherIdPresent)
                {
                    switch (publisherIdType)
                    {
                        case 0b_000:
                            publisherId = decoderFieldNameCapturer.ReadByte("PublisherId:Byte");
                            break;
                        case 0b_001:
                            publisherId = decoderFieldNameCapturer.ReadUInt16("PublisherId:UInt16");
                            break;
                        case 0b_010:
                            publisherId = decoderFieldNameCapturer.ReadUInt32("PublisherId:UInt32");
                            break;
                        case 0b_011:
                            publisherId = decoderFieldNameCapturer.ReadUInt64("PublisherId:UInt64");
                            break;
                        case 0b_100:
                            publisherId = decoderFieldNameCapturer.ReadString("PublisherId:String");
                            break;
                        // Types 5 to 7 have no encoding here and produce a failure. LastFieldName
                        // at this point is still "ExtendedFlags1", or "ExtendedFlags2" if that
                        // byte was read.
                        default:
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                AddMessageDetails(new UAEngineException(23101,
                                $"Unknown PublisherId type ({publisherIdType}) in UADP NetworkMessage parser."),
                                tickReceived, dateTimeOffsetReceived, origin, decoderFieldNameCapturer.LastFieldName, null,
                                decoderFieldNameCapturer.LastFieldPosition));
                    }
                }

                // This is called even when no PublisherId was present, with null, so the callback
                // decides whether anonymous messages pass.
                if (!networkMessageParserCallbacks.AcceptPublisherId(publisherId, false))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.PublisherId, message: null,
                        origin: (publisherId?.GetType(), publisherId)));

                // The discovery flag-combination checks apply only when Relaxed is false. Each
                // check returns the first violation found, in the order listed.
                if ((networkMessageType == (byte) UadpNetworkMessageType.UadpDiscoveryProbe ||
                     networkMessageType == (byte) UadpNetworkMessageType.UadpDiscoveryAnnouncement) && !Relaxed)
                {
                    // Check for invalid flags per specification.
                    if (groupHeaderPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23102,
                            $"GroupHeader must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (payloadHeaderPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23103,
                            $"PayloadHeader must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (!publisherIdPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23104,
                            $"PublisherId must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (!extendedFlags1Present)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23105,
                            $"ExtendedFlags1 must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (dataSetClassIdPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23106,
                            $"DataSetClassId must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (timestampPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23107,
                            $"Timestamp must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (picoSecondsIncluded)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23108,
                            $"PicoSeconds must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (!securityPresent)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23109,
                            $"Security (header) must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    if (!extendedFlags2Present)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23110,
                            $"ExtendedFlags2 must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    // Only the probe forbids chunking, so a chunked announcement passes this
                    // block.
                    if (chunkMessage && networkMessageType == (byte) UadpNetworkMessageType.UadpDiscoveryProbe)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23111,
                            "Chunk message is not allowed in the UADP NetworkMessage with UADP discovery probe payload."),
                            tickReceived, dateTimeOffsetReceived, origin));

                    // Reserved bits are inspected only in this strict discovery block. Elsewhere
                    // they are decoded but not otherwise used.
                    if (reserved1 || reserved2 || reserved3)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23112,
                            $"ExtendedFlags2 reserved bits must be zero in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                }

                // An absent DataSetClassId is represented as Guid.Empty, and the callback is
                // consulted in both cases.
                var dataSetClassId = Guid.Empty;
                if (dataSetClassIdPresent)
                    dataSetClassId = decoderFieldNameCapturer.ReadGuid("DataSetClassId");

                if (!networkMessageParserCallbacks.AcceptDataSetClassId(publisherId, dataSetClassId))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.DataSetClassId, message: null,
                        origin: (publisherId, dataSetClassId)));

                // Group fields default to 0 when the group header or an individual field is
                // absent. These zeros are what the callbacks and the message receive.
                var writerGroupId = (ushort) 0;
                var groupVersion = (uint) 0;
                var networkMessageNumber = (ushort) 0;
                var sequenceNumber = (ushort) 0;

                if (groupHeaderPresent)
                {
                    // The four group flag bits each enable one field, and enabled fields follow in
                    // the fixed order WriterGroupId, GroupVersion, NetworkMessageNumber,
                    // SequenceNumber.
                    var groupFlags = decoderFieldNameCapturer.ReadByte("GroupHeader.GroupFlags");
                    var writerGroupIdEnabled = (groupFlags & 0x01) != 0;
                    var groupVersionEnabled = (groupFlags & 0x02) != 0;
                    var networkMessageNumberEnabled = (groupFlags & 0x04) != 0;
                    var sequenceNumberEnabled = (groupFlags & 0x08) != 0;

                    if (writerGroupIdEnabled)
                        writerGroupId = decoderFieldNameCapturer.ReadUInt16("GroupHeader.WriterGroupId");

                    if (groupVersionEnabled)
                        groupVersion = decoderFieldNameCapturer.ReadUInt32("GroupHeader.GroupVersion");

                    if (networkMessageNumberEnabled)
                    {
                        networkMessageNumber = decoderFieldNameCapturer.ReadUInt16("GroupHeader.NetworkMessageNumber");
                        // A present NetworkMessageNumber of 0 is a format error. The reported
                        // sequenceNumber is still 0 here, because it is read after this field.
                        if (networkMessageNumber == 0x0000)
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                AddMessageDetails(new UAEngineException(23113,
                                "NetworkMessageNumber must not be 0 in UADP NetworkMessage parser."),
                                tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));
                    }

                    if (sequenceNumberEnabled)
                        sequenceNumber = decoderFieldNameCapturer.ReadUInt16("GroupHeader.SequenceNumber");
                }

                // The group callback receives the zero defaults when no group header was present.
                if (!uadpNetworkMessageParserCallbacks.AcceptGroup(publisherId, writerGroupId, groupVersion, networkMessageNumber))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.Group, message: null,
                        origin: (publisherId, writerGroupId, groupVersion, networkMessageNumber)));

                // The writer ID list stays null without a payload header. This differs from an
                // empty list and skips the writer ID filter below.
                ushort[] dataSetWriterIds = null;
                if (payloadHeaderPresent)
                {
                    // A chunk payload header carries exactly one DataSetWriterId instead of a
                    // count-prefixed list.
                    if (chunkMessage)
                    {
                        var chunkDataSetWriterId =
                            decoderFieldNameCapturer.ReadUInt16("PayloadHeader:Chunk.DataSetWriterId");
                        dataSetWriterIds = new[] {chunkDataSetWriterId};
                    }
                    else
                    {
                        switch (networkMessageType)
                        {
                            case (byte) UadpNetworkMessageType.DataSetMessage:
                                // Count is a single byte, so 1 to 255 writer IDs follow, each a
                                // UInt16. For example, count 3 reads 6 more bytes.
                                var count = decoderFieldNameCapturer.ReadByte("PayloadHeader:DataSet.Count");
                                if (count == 0)
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                        AddMessageDetails(new UAEngineException(23114,
                                        "There must be at least one DataSetMessage in the UADP NetworkMessage with DataSetMessage payload (the Count field in the UADP DataSet payload header must not be zero)."),
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                        sequenceNumber));
                                dataSetWriterIds = new ushort[count];
                                for (var i = 0; i < count; i++)
                                    dataSetWriterIds[i] = decoderFieldNameCapturer.ReadUInt16(FormattableString.Invariant($"PayloadHeader:DataSet.DataSetWriterIds[{i}]"));
                                break;
                            case (byte) UadpNetworkMessageType.UadpDiscoveryProbe:
                            case (byte) UadpNetworkMessageType.UadpDiscoveryAnnouncement:
                                // Discovery message types with a payload header flag set fail
                                // here. This point is reached in relaxed mode, where the earlier
                                // flag check is skipped.
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                    AddMessageDetails(new UAEngineException(23143,
                                    $"Cannot parse PayloadHeader in UADP NetworkMessage, because the network message type ({networkMessageType}) has no associated payload header."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber));
                            default:
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                    AddMessageDetails(new UAEngineException(23115,
                                        $"Cannot parse PayloadHeader due to unknown network message type ({networkMessageType}) in UADP NetworkMessage."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber));
                        }
                    }
                }

                // The message is rejected only if no listed writer ID is accepted, so a single
                // accepted ID keeps the whole message. Any stops calling the callback at the first
                // acceptance.
                if (dataSetWriterIds != null && !dataSetWriterIds.Any(id =>
                    uadpNetworkMessageParserCallbacks.AcceptDataSetWriterId(publisherId, writerGroupId, id)))
                        return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            (rejectionReasons: UadpNetworkMessageRejectionReasons.DataSetWriterIds, message: null,
                            origin: (publisherId, writerGroupId, dataSetWriterIds)));

                // The first writer ID, or 0 without a payload header, identifies the writer for
                // all later callbacks, metadata lookup and key handling.
                var dataSetWriterId = dataSetWriterIds?[0] ?? 0;

                // An absent timestamp is represented by DateTime.MinValue, and absent picoseconds
                // by 0.
                var timestamp = DateTime.MinValue;
                if (timestampPresent)
                    timestamp = decoderFieldNameCapturer.ReadDateTime("Timestamp");

                var picoSeconds = (ushort) 0;
                if (picoSecondsIncluded)
                    picoSeconds = decoderFieldNameCapturer.ReadUInt16("PicoSeconds");

                // Parse promoted fields.
                Dictionary<ushort, object> promotedFieldValues = null;
                DataSetMetaDataType promotedFieldsDataSetMetaData = null;
                // The promoted fields block is length-prefixed. Whether or not its contents are
                // decoded, the stream is positioned just past it afterwards.
                if (promotedFields)
                {
                    // If promoted field are present, the data set writer Ids should contain exactly one element.
                    if (dataSetWriterIds != null && dataSetWriterIds.Length != 1)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23116,
                            $"PromotedFields cannot be provided with more than one ({dataSetWriterIds.Length}) DataSetMessage in the UADP NetworkMessage."),
                            tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));

                    // Size counts the bytes after the Size field itself. For example, a stream at
                    // 40 with Size 12 gives after = 52.
                    var size = decoderFieldNameCapturer.ReadUInt16("PromotedFields.Size");
                    var after = stream.Position + size;

                    // Decoding needs both a metadata source and the callback's consent. Otherwise
                    // the block is skipped by the seek below, promotedFieldValues stays null and
                    // no metadata is obtained.
                    if (dataSetMetaDataCallback != null && uadpNetworkMessageParserCallbacks.ShouldParsePromotedFields(publisherId, writerGroupId, groupVersion))
                    {
                        // Locators identify the writer by PublisherId, WriterGroupId and the first
                        // DataSetWriterId. The other two slots are left null.
                        var locators = new PubSubLocators(publisherId, writerGroupId, null, dataSetWriterId, null);
                        {
                            var result = dataSetMetaDataCallback.ObtainDataSetMetaData(
                                origin, locators, dataSetClassId, new ConfigurationVersionDataSelector(0, 0, true, true, false), true);
                            // A metadata lookup failure ends parsing with that failure unchanged.
                            if (!result.Succeeded)
                                return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(result);
                            promotedFieldsDataSetMetaData = result.Value;
                        }

                        var fields = promotedFieldsDataSetMetaData.Fields;
                        promotedFieldValues = new Dictionary<ushort, object>();
                        // A negative encoded count is clamped to 0. The loop covers only indices
                        // present in both the metadata and the message, so fields 5 and count 3
                        // visit indices 0 to 2.
                        var count = Math.Max(decoderFieldNameCapturer.ReadInt32(FormattableString.Invariant($"PromotedFields.Fields.Count")), 0);
                        for (var i = 0; i < Math.Min(fields.Count, count); i++)
                        {
                            var field = fields[i];
                            // A null entry in the metadata field list is treated as a
                            // configuration error, not skipped.
                            if (field == null)
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                    AddMessageDetails(new UAEngineException(23117,
                                        "UADP NetworkMessage parser requires that FieldMetaData is not null."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber));
                            // Only fields flagged as promoted consume bytes. Others are passed
                            // over without reading, so values are keyed by their metadata index,
                            // not by their order in the block.
                            if ((field.FieldFlags & 0x00000001) != 0) // PromotedField bit flag
                            {
                                // The index becomes the ushort dictionary key, so it must fit in
                                // 16 bits.
                                if (i > 0xFFFF)
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                        AddMessageDetails(new UAEngineException(23118,
                                            $"DataSetMetaData has specified a promoted field with an index ({i}) that is too high in UADP NetworkMessage parser."),
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                        sequenceNumber));

                                // The raw value is decoded by the shared data set field reader
                                // through the underlying decoder, not the field-name capturer,
                                // using the metadata entry at index i.
                                var rawResult = UadpDataSetMessageParser.ReadRawDataField(
                                    decoder, promotedFieldsDataSetMetaData, i, uadpRawDataParserCallbacks);
                                if (!rawResult.Succeeded)
                                    return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(rawResult);
                                // Overrun is checked after each field against the end computed
                                // from Size. Reading past it fails rather than letting the next
                                // header be parsed from payload bytes.
                                if (stream.Position > after)
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                        AddMessageDetails(new UAEngineException(23119,
                                            $"PromotedFields overrun (after decoding promoted field with index {i}) in UADP NetworkMessage parser."),
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                        sequenceNumber));
                                var value = rawResult.Value;

                                var index = (ushort)i;
                                promotedFieldValues[index] = value;
                            }
                        }
                    }

                    // Seeking to the computed end realigns the stream whether fields were decoded
                    // fully, partly or not at all.
                    stream.Seek(after, SeekOrigin.Begin);
                }

                // The callback sees null metadata and values when promoted fields were absent or
                // not decoded.
                if (!uadpNetworkMessageParserCallbacks.AcceptPromotedFields(publisherId, writerGroupId, groupVersion, promotedFieldsDataSetMetaData, promotedFieldValues))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.PromotedFields, message: null,
                        origin: (publisherId, writerGroupId, groupVersion, promotedFieldsDataSetMetaData, promotedFieldValues)));

                // Parse security header.
                var signatureIncluded = false;
                // Without a security header, the message is treated as neither signed nor
                // encrypted, with token 0, no nonce and no footer.
                var isCiphered = false;
                var securityTokenId = (uint) 0;
                var messageNonce = null as byte[];
                var securityFooterSize = (ushort) 0;
                if (securityPresent)
                {
                    // SecurityFlags bit 0 means signed, bit 1 encrypted, bit 2 footer present and
                    // bit 3 key reset requested.
                    var securityFlags = decoderFieldNameCapturer.ReadByte("SecurityHeader.SecurityFlags");
                    signatureIncluded = (securityFlags & 0x01) != 0;
                    isCiphered = (securityFlags & 0x02) != 0;
                    var securityFooterEnabled = (securityFlags & 0x04) != 0;
                    var forceKeyReset = (securityFlags & 0x08) != 0;

                    securityTokenId = decoderFieldNameCapturer.ReadUInt32("SecurityHeader.SecurityTokenId");
                    // A signed or encrypted message needs a non-zero SecurityTokenId to pick keys.
                    if (signatureIncluded || isCiphered)
                    {
                        if (securityTokenId == 0x00000000)
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                AddMessageDetails(new UAEngineException(23120,
                                    "SecurityTokenId must not be 0 in UADP NetworkMessage parser (0 is not valid for an IntegerId), except when bits 1 and 2 of the SecurityFlags are 0."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber, dataSetWriterId, securityTokenId));
                    }
                    else
                    {
                        // A non-zero token on an unsecured message is a failure only in strict
                        // mode. In relaxed mode the token is kept and passed on.
                        if (!Relaxed)
                        {
                            if (securityTokenId != 0x00000000)
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                    AddMessageDetails(new UAEngineException(23142,
                                        $"SecurityTokenId is {securityTokenId}, but it must be 0 in UADP NetworkMessage parser when bits 1 and 2 of the SecurityFlags are 0."),
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber, dataSetWriterId, securityTokenId));
                        }
                    }

                    // The nonce length is one byte, so the nonce is 0 to 255 bytes. Each byte is
                    // read separately so a truncated nonce reports its exact index.
                    var nonceLength = (byte) decoderFieldNameCapturer.ReadByte("SecurityHeader.NonceLength");

                    messageNonce = new byte[nonceLength];
                    for (var i = 0; i < nonceLength; i++)
                        messageNonce[i] =
                            decoderFieldNameCapturer.ReadByte(FormattableString.Invariant($"SecurityHeader.MessageNonce[{i}]"));

                    // Without a footer flag, the footer size stays 0 and nothing is trimmed from
                    // decrypted data.
                    if (securityFooterEnabled)
                        securityFooterSize = decoderFieldNameCapturer.ReadUInt16("SecurityHeader.SecurityFooterSize");

                    // Key reset signalling is forwarded only for secured messages, together with
                    // whether the flag was set and the token in use.
                    if (signatureIncluded || isCiphered)
                    {
                        uadpNetworkMessageParserCallbacks.ForceKeyReset(publisherId, writerGroupId, dataSetWriterId, forceKeyReset, securityTokenId);
                    }
                }

                // The security filter sees the decoded flags, not whether signing or decryption
                // will be performed.
                if (!uadpNetworkMessageParserCallbacks.AcceptSecurity(publisherId, signatureIncluded, isCiphered))
                    return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                        (rejectionReasons: UadpNetworkMessageRejectionReasons.Security, message: null,
                        origin: (publisherId, signatureIncluded, isCiphered)));

                // If the payload is not requested, payloadSize stays 0 and payload stays null, and
                // no signature check or decryption happens.
                var payloadSize = (long) 0;
                byte[] payload = null;
                if (uadpNetworkMessageParserCallbacks.ShouldParsePayload(publisherId, writerGroupId,
                    dataSetWriterId))
                {
                    ReceiverSecurityMethods receiverSecurityMethods = null;

                    // Each check runs only if the message requests it and the callback agrees. A
                    // signed message can therefore be accepted without verification.
                    var shouldVerifySignature = signatureIncluded &&
                                                uadpNetworkMessageParserCallbacks.ShouldVerifySignature(publisherId,
                                                    writerGroupId, dataSetWriterId);

                    var shouldDecryptData = isCiphered &&
                                            uadpNetworkMessageParserCallbacks.ShouldDecryptData(publisherId,
                                                writerGroupId, dataSetWriterId);

                    // Security methods are obtained once for both purposes, keyed by the same
                    // locators and token.
                    if (shouldVerifySignature || shouldDecryptData)
                    {
                        var getMethodsResult = uadpNetworkMessageParserCallbacks
                            .ObtainReceiverSecurityMethods(origin, publisherId, writerGroupId, dataSetWriterId,
                                securityTokenId);
                        if (!getMethodsResult.Succeeded)
                            return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(getMethodsResult);
                        receiverSecurityMethods = getMethodsResult.Value;
                    }

                    if (shouldVerifySignature)
                    {
                        // The current position is saved so header parsing can resume after the
                        // signature pass.
                        var positionBeforeVerification = stream.Position;

                        // The signature covers the whole network message, from its start.
                        stream.Seek(beforePosition, SeekOrigin.Begin);
                        // The length passed is from the message start to the end of the stream,
                        // which includes the trailing signature that VerifySignature splits off.
                        var verifySignatureResult = VerifySignature(receiverSecurityMethods, stream, streamLength - beforePosition);
                        if (!verifySignatureResult.Succeeded)
                        {
                            // A verification error is enriched with locator details before being
                            // returned unchanged.
                            AddMessageDetails(verifySignatureResult.Exception,
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber, dataSetWriterId, securityTokenId);
                            return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(verifySignatureResult);
                        }
                        // A mismatch is a failure, not a rejection.
                        if (!verifySignatureResult.Value)
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                AddMessageDetails(new UAEngineException(23121,
                                    "The UADP NetworkMessage signature is incorrect."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber,
                                    dataSetWriterId, securityTokenId));

                        // Restores the position so payload extraction starts right after the
                        // headers.
                        stream.Seek(positionBeforeVerification, SeekOrigin.Begin);
                    }

                    // Signature size is 0 when no security methods were obtained. The trailing
                    // signature is then not subtracted, even for a signed message that was not
                    // verified.
                    var signatureSize = receiverSecurityMethods?.SignatureSize ?? 0;

                    // payloadSize is the offset of the payload from the message start, not its
                    // length. For example, 20 header bytes give 20.
                    var longPayloadOffset = stream.Position - beforePosition;
                    payloadSize = longPayloadOffset;   // 64-bit value

                    // Reading the entire payload stream (it to the end) here, including the SecurityFooter.
                    var longPayloadAndSecurityFooterSize = streamLength - signatureSize - stream.Position;
                    if (longPayloadAndSecurityFooterSize < 0)
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                            AddMessageDetails(new UAEngineException(23122,
                            $"The resulting payload and security footer size is negative ({longPayloadAndSecurityFooterSize}) in UADP NetworkMessage parser."),
                            tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));

                    // An encrypted message that is not decrypted leaves payload null while
                    // payloadSize still holds the offset.
                    if (isCiphered)
                    {
                        if (shouldDecryptData)
                        {
                            var decryptDataResult =
                                DecryptData(receiverSecurityMethods, messageNonce, stream,
                                    longPayloadAndSecurityFooterSize);
                            if (!decryptDataResult.Succeeded)
                            {
                                AddMessageDetails(decryptDataResult.Exception,
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                        sequenceNumber, dataSetWriterId, securityTokenId);
                                return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(decryptDataResult);
                            }

                            var decryptedPayload = decryptDataResult.Value;
                            // The footer is cut from the end of the decrypted bytes using the
                            // encrypted span length. With 48 and a footer of 8, the first 40
                            // decrypted bytes are kept.
                            if (securityFooterSize == 0)
                                payload = decryptedPayload;
                            else
                            {
                                var count = longPayloadAndSecurityFooterSize - securityFooterSize;
                                if (count < 0)
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                                        AddMessageDetails(new UAEngineException(23123,
                                        $"The resulting payload size is negative ({count}) in UADP NetworkMessage parser."),
                                        tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));
                                payload = new byte[count];
                                Array.Copy(decryptedPayload, payload, count);
                            }
                        }
                    }
                    else
                    {
                        // Unencrypted data is read as is, so any security footer stays at the end
                        // of the payload. Only the signature is excluded.
                        payload = stream.ReadFull(longPayloadAndSecurityFooterSize);
                    }
                }

                // The writer ID array is wrapped in a UInt16Collection, or left null when no
                // payload header existed.
                var networkMessage = new UadpNetworkMessage(tickReceived, dateTimeOffsetReceived, origin,
                    chunkMessage,
                    networkMessageType, publisherId, dataSetClassId, writerGroupId, groupVersion,
                    networkMessageNumber, sequenceNumber,
                    dataSetWriterIds == null ? null : new UInt16Collection(dataSetWriterIds),
                    timestamp, picoSeconds,
                    promotedFieldValues, signatureIncluded, isCiphered, payloadSize, payload, retain, compressed);

                // None with a non-null message is the only outcome that carries a parsed message.
                return ValueResult.Success<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(
                    (rejectionReasons: UadpNetworkMessageRejectionReasons.None, message: networkMessage, null));
            }
            catch (Exception exception)
            {
                // Only exceptions the decoder utilities classify as expected become failures with
                // the last field name and position attached. Any other exception propagates.
                if (BinaryDecoderUtilities.IsExpectedException(exception))
                {
                    if (exception is EndOfStreamException)
                        exception.AddDetail("This may indicate a malformed UADP network message.");

                    if (exception is ServiceResultException serviceResultException)
                        serviceResultException.ImproveMessage();
                    AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin,
                        decoderFieldNameCapturer.LastFieldName, null, decoderFieldNameCapturer.LastFieldPosition);
                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons, UadpNetworkMessage, object)>(exception);
                }
                throw;
            }
            finally
            {
                // Runs on every exit, including the early returns, so the decoder is detached
                // however parsing ends.
                decoder.Detach();
            }
        }

        /// <summary>
        /// Whether the current message is parsed using the 'Relaxed' mode defined by the OPC UA Specification.
        /// </summary>
        public bool Relaxed => true;

        /// <summary>
        /// Decrypts the bytes from the current position through payloadAndSecurityFooterSize with
        /// the receiver's decrypting function and returns the decrypted bytes. The nonce length
        /// must equal the method's configured nonce size, and a missing function is a failure.
        /// </summary>
        [NotNull]
        private ValueResult<byte[]> DecryptData([NotNull] ReceiverSecurityMethods receiverSecurityMethods, [NotNull] byte[] messageNonce, [NotNull] Stream stream, long payloadAndSecurityFooterSize)
        {
            // A nonce length mismatch is a failure, checked before any data is touched. For
            // example, an empty nonce fails whenever a non-zero size is configured.
            if (messageNonce.Length != receiverSecurityMethods.MessageNonceSize)
                return ValueResult.Failure<byte[]>(
                    new UAEngineException(23124,
                        $"The message nonce length ({messageNonce.Length}) is incorrect (should be {receiverSecurityMethods.MessageNonceSize}) in UADP NetworkMessage parser."));
            var decryptingFunction = receiverSecurityMethods.DecryptingFunction;
            if (decryptingFunction == null)
                return ValueResult.Failure<byte[]>(
                    new UAEngineException(23125,
                        "No decrypting function is defined for data decryption in UADP NetworkMessage parser."));
            byte[] data;

            // Wrap the input stream with a stream that represents part (or all) of the input stream.
            using (var truncatedStream =
                stream.ToTruncated(stream.Position + payloadAndSecurityFooterSize, true))
            {
                // The decrypting function receives the nonce and the bounded view and returns a
                // stream, which is read to its end into the result array.
                var decryptedStream = decryptingFunction(messageNonce, truncatedStream);
                data = decryptedStream.ReadToArrayOfBytes();
            }

            return ValueResult.Success(data);
        }

        /// <summary>
        /// Computes a signature over the first longCount minus SignatureSize bytes from the current
        /// position and compares it with the SignatureSize bytes that follow. It returns false on a
        /// mismatch and a failure if the message is shorter than the signature or no signing
        /// function exists.
        /// </summary>
        [NotNull]
        private ValueResult<bool> VerifySignature([NotNull] SecurityMethods securityMethods, [NotNull] Stream stream,
            long longCount)
        {
            var position = stream.Position;
            var signatureSize = securityMethods.SignatureSize;

            // For example, longCount 100 and SignatureSize 32 give 68 signed bytes, followed by
            // the 32-byte signature.
            var longCountWithoutSignatureSize = longCount - signatureSize;
            if (longCountWithoutSignatureSize < 0)
                return ValueResult.Failure<bool>(
                    new UAEngineException(23126,
                        $"The UADP NetworkMessage ({longCount} bytes) is shorter than the signature ({signatureSize} bytes)."));

            var signingFunction = securityMethods.SigningFunction;
            if (signingFunction == null)
                return ValueResult.Failure<bool>(new UAEngineException(23127,
                    "No signing function is defined for signature verification in UADP NetworkMessage parser."));

            byte[] calculatedSignature;

            // Wrap the input stream with a stream that represents part (or all) of the input stream.
            using (var truncatedStream = stream.ToTruncated(longCountWithoutSignatureSize, true))
            {
                // Apply the signature function to the arguments.
                calculatedSignature = signingFunction(truncatedStream);
            }

            // Seeking from the saved start places the stream exactly at the stored signature,
            // wherever the signing function left the position.
            stream.Seek(position + longCountWithoutSignatureSize, SeekOrigin.Begin);

            // Read the expected signature.
            var expectedSignature = stream.ReadFull(signatureSize);

            // The comparison is element by element, so a length difference also counts as a
            // mismatch.
            var signatureIsOk = expectedSignature.SequenceEqual(calculatedSignature);

            return ValueResult.Success(signatureIsOk);
        }
    }
}
