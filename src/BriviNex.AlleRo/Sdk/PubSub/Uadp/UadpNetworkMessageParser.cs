/*
 * Decodes the header of a UADP NetworkMessage from a stream and produces a UadpNetworkMessage that
 * holds the decoded header fields and the payload bytes, which stay encoded. Parse reads the
 * sections in wire order, and after each section it asks a caller-supplied callback whether to
 * continue. A refusal ends parsing with a successful result that carries a rejection reason and a
 * details object instead of a message. Structural errors become failed results whose
 * UAEngineException is enriched by AddMessageDetails. For secured messages, Parse rewinds the
 * stream for VerifySignature and then hands the remaining bytes to DecryptData; both helpers
 * report their errors back to Parse as failed results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// Declares no fields of its own besides the Relaxed property, so all per-message state lives
    /// in the locals of each Parse call.
    /// </summary>
    internal class UadpNetworkMessageParser: MessageParser
    {
        /// <summary>
        /// Has three outcomes: a failed result for malformed or unverifiable input; a successful
        /// result with a rejection reason and a null message when a callback declines; or reason
        /// None with the built message. Callbacks are consulted in wire order (origin, network
        /// message type, chunking, PublisherId, DataSetClassId, group, writer ids, promoted fields,
        /// security), so each callback sees only values already decoded. retain and compressed are
        /// only passed on to the message.
        /// </summary>
        [NotNull]
        public ValueResult<(UadpNetworkMessageRejectionReasons rejectionReasons, UadpNetworkMessage message, object
            details)> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin,
                [NotNull] Stream stream, [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
                [NotNull] IUadpNetworkMessageParserCallbacks uadpNetworkMessageParserCallbacks,
                [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
                [CanBeNull] IDataSetMetaDataCallback dataSetMetaDataCallback, bool retain, bool compressed)
        {
            //
            // Origin check
            //
            if (!networkMessageParserCallbacks.AcceptOrigin(origin))
            {
                // Origin is checked before any byte is read, so a rejected origin leaves the
                // stream position untouched. The details pair the origin's runtime type with the
                // origin itself.
                return ValueResult.Success((UadpNetworkMessageRejectionReasons.Origin, (UadpNetworkMessage)null,
                    (object)(origin.GetType(), origin)));
            }

            // The raw decoder is kept separately because promoted raw fields are read through it
            // directly. Header fields go through the wrapper, which records the name and stream
            // position of the last field read so that decode errors can say where they happened.
            var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
            var decoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
            try
            {
                // Both values are captured before the first byte is read. The start anchors
                // signature verification and the header length, and the length bounds the payload
                // size, so the stream must support Position, Length and Seek.
                long startingStreamPosition = stream.Position;
                long streamLength = stream.Length;

                var uadpVersion = decoder.ReadByte("UADPVersion");
                // The low four bits hold the version number. For example, 0xF1 is version 1 with
                // PublisherId, GroupHeader, PayloadHeader and ExtendedFlags1 all enabled by the
                // high four bits.
                var uadpVersionNumber = (byte)(uadpVersion & 0b0000_1111);
                // A version other than 1 is a rejection rather than a failure, so the caller can
                // tell an unsupported version from a corrupt message.
                if (uadpVersionNumber != 1)
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.Version, (UadpNetworkMessage)null,
                        (object)uadpVersionNumber));
                }
                // Bits 4 to 7 each switch on one optional header section, and each enabled section
                // is read below in this fixed order.
                var publisherIdEnabled = (uadpVersion & 0b0001_0000) != 0;
                var groupHeaderEnabled = (uadpVersion & 0b0010_0000) != 0;
                var payloadHeaderEnabled = (uadpVersion & 0b0100_0000) != 0;
                var extendedFlags1Enabled = (uadpVersion & 0b1000_0000) != 0;

                //
                // ExtendedFlags1
                //
                byte publisherIdType = 0;
                // When ExtendedFlags1 is absent, these flags all stay false and publisherIdType
                // stays 0, so an enabled PublisherId is then read as a single byte.
                bool dataSetClassIdEnabled = false;
                bool timestampEnabled = false;
                bool picoSecondsEnabled = false;
                bool securityHeaderEnabled = false;
                bool extendedFlags2Enabled = false;
                if (extendedFlags1Enabled)
                {
                    var extendedFlags1 = decoder.ReadByte("ExtendedFlags1");
                    // Bits 0 to 2 select the PublisherId encoding used by the switch below; values
                    // 5 to 7 make that switch fail.
                    publisherIdType = (byte)(extendedFlags1 & 0b0000_0111);
                    dataSetClassIdEnabled = (extendedFlags1 & 0b0000_1000) != 0;
                    securityHeaderEnabled = (extendedFlags1 & 0b0001_0000) != 0;
                    timestampEnabled = (extendedFlags1 & 0b0010_0000) != 0;
                    picoSecondsEnabled = (extendedFlags1 & 0b0100_0000) != 0;
                    extendedFlags2Enabled = (extendedFlags1 & 0b1000_0000) != 0;
                }

                //
                // ExtendedFlags2
                //
                bool chunkMessageEnabled = false;
                // Without ExtendedFlags2, the network message type defaults to 0, which the
                // payload header switch treats as the DataSetMessage layout, and chunking and
                // promoted fields stay off.
                bool promotedFieldsEnabled = false;
                byte networkMessageType = 0;
                bool reservedBit5 = false;
                bool reservedBit6 = false;
                bool reservedBit7 = false;
                if (extendedFlags2Enabled)
                {
                    var extendedFlags2 = decoder.ReadByte("ExtendedFlags2");
                    chunkMessageEnabled = (extendedFlags2 & 0b0000_0001) != 0;
                    promotedFieldsEnabled = (extendedFlags2 & 0b0000_0010) != 0;
                    // Bits 2 to 4 give a type from 0 to 7; for example, 0b0000_0100 yields type 1.
                    networkMessageType = (byte)((extendedFlags2 & 0b0001_1100) >> 2);
                    // The reserved bits are only inspected by the strict discovery checks below.
                    reservedBit5 = (extendedFlags2 & 0b0010_0000) != 0;
                    reservedBit6 = (extendedFlags2 & 0b0100_0000) != 0;
                    reservedBit7 = (extendedFlags2 & 0b1000_0000) != 0;
                }

                // The type is offered to the callback even when ExtendedFlags2 was absent, in
                // which case it is 0.
                if (!uadpNetworkMessageParserCallbacks.AcceptNetworkMessageType(networkMessageType))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.NetworkMessageType,
                        (UadpNetworkMessage)null, (object)networkMessageType));
                }

                // Chunked messages get a second, separate check, so a callback can accept a type
                // but refuse it in chunked form.
                if (chunkMessageEnabled && !uadpNetworkMessageParserCallbacks.AcceptChunked(networkMessageType))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.Chunked, (UadpNetworkMessage)null,
                        (object)networkMessageType));
                }

                //
                // PublisherId
                //
                object publisherId = null;
                if (publisherIdEnabled)
                {
                    // The PublisherId keeps the width it was encoded with (byte, ushort, uint,
                    // ulong or string) as a boxed object, so callbacks that compare it see both
                    // its value and its type.
                    switch (publisherIdType)
                    {
                        case 0: publisherId = decoder.ReadByte("PublisherId:Byte"); break;
                        case 1: publisherId = decoder.ReadUInt16("PublisherId:UInt16"); break;
                        case 2: publisherId = decoder.ReadUInt32("PublisherId:UInt32"); break;
                        case 3: publisherId = decoder.ReadUInt64("PublisherId:UInt64"); break;
                        case 4: publisherId = decoder.ReadString("PublisherId:String"); break;
                        // The failure carries the last decoded field name and position, which at
                        // this point is the last flags byte read.
                        default:
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPublisherIdTypeUnknown,
                                    $"Unknown PublisherId type ({publisherIdType}) in UADP NetworkMessage parser."),
                                tickReceived, dateTimeOffsetReceived, origin, decoder.LastFieldName, null,
                                decoder.LastFieldPosition));
                    }
                }

                // Called with null when no PublisherId is present, so the callback decides whether
                // messages without one pass.
                if (!networkMessageParserCallbacks.AcceptPublisherId(publisherId, false))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.PublisherId,
                        (UadpNetworkMessage)null, (object)(publisherId?.GetType(), publisherId)));
                }

                // Applies to discovery probes (type 1) and announcements (type 2), and only when
                // Relaxed is false. The flags must then describe a secured message with
                // PublisherId and both extended flag bytes, and without GroupHeader,
                // PayloadHeader, DataSetClassId, Timestamp or PicoSeconds. Probes also may not be
                // chunked, and the ExtendedFlags2 reserved bits must be zero.
                if ((networkMessageType == 1 || networkMessageType == 2) && !Relaxed)
                {
                    if (groupHeaderEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpGroupHeaderMustNotBeEnabled,
                            $"GroupHeader must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (payloadHeaderEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPayloadHeaderMustNotBeEnabled,
                            $"PayloadHeader must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (!publisherIdEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPublisherIdMustBeEnabled,
                            $"PublisherId must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (!extendedFlags1Enabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpExtendedFlags1MustBeEnabled,
                            $"ExtendedFlags1 must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (dataSetClassIdEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetClassIdMustNotBeEnabled,
                            $"DataSetClassId must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (timestampEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpTimestampMustNotBeEnabled,
                            $"Timestamp must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (picoSecondsEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPicoSecondsMustNotBeEnabled,
                            $"PicoSeconds must not be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (!securityHeaderEnabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpSecurityMustBeEnabled,
                            $"Security (header) must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (!extendedFlags2Enabled)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpExtendedFlags2MustBeEnabled,
                            $"ExtendedFlags2 must be enabled in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (chunkMessageEnabled && networkMessageType == 1)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpChunkMessageNotAllowed,
                            "Chunk message is not allowed in the UADP NetworkMessage with UADP discovery probe payload."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }

                    if (reservedBit5 || reservedBit6 || reservedBit7)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpExtendedFlags2ReservedBitsNotZero,
                            $"ExtendedFlags2 reserved bits must be zero in the UADP NetworkMessage with UADP discovery probe/announcement payload (network message type {networkMessageType})."),
                            tickReceived, dateTimeOffsetReceived, origin));
                    }
                }

                //
                // DataSetClassId
                //
                var dataSetClassId = Guid.Empty;
                // Without the flag, the class id stays Guid.Empty, and AcceptDataSetClassId then
                // receives that value.
                if (dataSetClassIdEnabled)
                {
                    // The decoded UUID is converted to a Guid so that callbacks and the message
                    // use the framework type.
                    dataSetClassId = (Guid)decoder.ReadGuid("DataSetClassId");
                }

                if (!networkMessageParserCallbacks.AcceptDataSetClassId(publisherId, dataSetClassId))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.DataSetClassId,
                        (UadpNetworkMessage)null, (object)(publisherId, dataSetClassId)));
                }

                //
                // GroupHeader
                //
                ushort writerGroupId = 0;
                // Fields not enabled by GroupFlags stay 0 and reach AcceptGroup as 0. A callback
                // cannot tell an absent value from a transmitted 0, except for
                // NetworkMessageNumber, which is never 0 when present.
                uint groupVersion = 0;
                ushort networkMessageNumber = 0;
                ushort sequenceNumber = 0;
                if (groupHeaderEnabled)
                {
                    // Only the low four bits are interpreted, and each enabled field follows in
                    // bit order. For example, flags 0b0000_1001 mean WriterGroupId then
                    // SequenceNumber, 4 bytes in all.
                    var groupFlags = decoder.ReadByte("GroupHeader.GroupFlags");
                    var writerGroupIdEnabled = (groupFlags & 0b0000_0001) != 0;
                    var groupVersionEnabled = (groupFlags & 0b0000_0010) != 0;
                    var networkMessageNumberEnabled = (groupFlags & 0b0000_0100) != 0;
                    var sequenceNumberEnabled = (groupFlags & 0b0000_1000) != 0;

                    if (writerGroupIdEnabled)
                    {
                        writerGroupId = decoder.ReadUInt16("GroupHeader.WriterGroupId");
                    }
                    if (groupVersionEnabled)
                    {
                        groupVersion = decoder.ReadUInt32("GroupHeader.GroupVersion");
                    }
                    if (networkMessageNumberEnabled)
                    {
                        networkMessageNumber = decoder.ReadUInt16("GroupHeader.NetworkMessageNumber");
                        // A transmitted value of 0 is a failure. The sequenceNumber in the details
                        // is still 0 here because it is read afterwards.
                        if (networkMessageNumber == 0)
                        {
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpNetworkMessageNumberZero,
                                "NetworkMessageNumber must not be 0 in UADP NetworkMessage parser."), tickReceived,
                                dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));
                        }
                    }
                    if (sequenceNumberEnabled)
                    {
                        // The sequence number is only passed into error details and the message;
                        // no ordering check is made on it here.
                        sequenceNumber = decoder.ReadUInt16("GroupHeader.SequenceNumber");
                    }
                }

                //
                // Group
                //
                if (!uadpNetworkMessageParserCallbacks.AcceptGroup(publisherId, writerGroupId, groupVersion,
                    networkMessageNumber))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.Group, (UadpNetworkMessage)null,
                        (object)(publisherId, writerGroupId, groupVersion, networkMessageNumber)));
                }

                //
                // PayloadHeader
                //
                ushort[] dataSetWriterIds = null;
                // The writer id list stays null without a PayloadHeader, which means the ids are
                // unknown rather than empty.
                if (payloadHeaderEnabled)
                {
                    // A chunk header carries exactly one writer id, whatever the network message
                    // type.
                    if (chunkMessageEnabled)
                    {
                        var chunkDataSetWriterId = decoder.ReadUInt16("PayloadHeader:Chunk.DataSetWriterId");
                        dataSetWriterIds = [chunkDataSetWriterId];
                    }
                    else
                    {
                        switch (networkMessageType)
                        {
                            case 0:
                                {
                                    // The count is a single byte, so at most 255 writer ids
                                    // follow, each a UInt16. A count of 3 consumes 1 + 3 × 2 = 7
                                    // bytes.
                                    var dataSetMessagesEncodedAtSingleByte = decoder.ReadByte("PayloadHeader:DataSet.Count");
                                    if (dataSetMessagesEncodedAtSingleByte == 0)
                                    {
                                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetMessageCountZero,
                                            "There must be at least one DataSetMessage in the UADP NetworkMessage with DataSetMessage payload (the Count field in the UADP DataSet payload header must not be zero)."),
                                            tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                            sequenceNumber));
                                    }
                                    dataSetWriterIds = new ushort[dataSetMessagesEncodedAtSingleByte];
                                    // Each id is read under its own indexed field name, so a
                                    // truncated list reports the exact index where the input ran
                                    // out.
                                    for (int index = 0; index < dataSetMessagesEncodedAtSingleByte; index++)
                                    {
                                        dataSetWriterIds[index] =
                                            decoder.ReadUInt16(
                                                FormattableString.Invariant(
                                                    $"PayloadHeader:DataSet.DataSetWriterIds[{index}]"));
                                    }
                                    break;
                                }
                            // Discovery types have no payload header layout here, so an enabled
                            // PayloadHeader fails whether Relaxed is true or false.
                            case 1:
                            case 2:
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                    UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPayloadHeaderUnexpected,
                                    $"Cannot parse PayloadHeader in UADP NetworkMessage, because the network message type ({networkMessageType}) has no associated payload header."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber));
                            // Types 3 to 7 reach this branch.
                            default:
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                    UadpNetworkMessage message, object details)>(AddMessageDetails(
                                    new UAEngineException(
                                        UAPubSubEngineErrorCodes.UadpParserNetworkMessageTypeUnknown,
                                        $"Cannot parse PayloadHeader due to unknown network message type ({networkMessageType}) in UADP NetworkMessage."),
                                    tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId,
                                    sequenceNumber));
                        }
                    }
                }
                if (dataSetWriterIds != null)
                {
                    // The message passes if the callback accepts at least one writer id, and all
                    // ids stay in the message, accepted or not. Nothing is asked when the list is
                    // null.
                    if (!dataSetWriterIds.Any(
                        id => uadpNetworkMessageParserCallbacks.AcceptDataSetWriterId(publisherId, writerGroupId, id)))
                    {
                        return ValueResult.Success((UadpNetworkMessageRejectionReasons.DataSetWriterIds,
                            (UadpNetworkMessage)null,
                            (object)(publisherId, writerGroupId, dataSetWriterIds)));
                    }
                }

                // Parse the first ID only. There is no support for more than 1.
                var dataSetWriterId = dataSetWriterIds?[0] ?? (ushort)0;

                // DateTime.MinValue and 0 mark an absent Timestamp and an absent PicoSeconds in
                // the built message.
                DateTime timestamp = DateTime.MinValue;
                if (timestampEnabled)
                {
                    timestamp = decoder.ReadDateTime("Timestamp");
                }

                var picoSeconds = (ushort)0;
                if (picoSecondsEnabled)
                {
                    picoSeconds = decoder.ReadUInt16("PicoSeconds");
                }

                Dictionary<ushort, object> promotedFields = null;
                DataSetMetaDataType dataSetMetaData = null; // Here, only useful for promotedFields
                // Promoted fields are framed by a size prefix, so they can be decoded or skipped
                // without breaking the position of the security header that follows.
                if (promotedFieldsEnabled)
                {
                    // No support for promoted fields when there is more than 1 DataSetWriterId.
                    if (dataSetWriterIds != null && dataSetWriterIds.Length != 1)
                    {
                        // Only reached with a PayloadHeader that lists several writer ids. Without
                        // a PayloadHeader the list is null, and promoted fields are still read.
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPromotedFieldsNotOneDataSetMessage,
                            $"PromotedFields cannot be provided with more than one ({dataSetWriterIds.Length}) DataSetMessage in the UADP NetworkMessage."),
                            tickReceived, dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber));
                    }

                    // The end position is computed right after the size prefix. For example, a
                    // position of 40 after the size and a size of 12 put the end at 52.
                    var promotedFieldsEncodeableSize = decoder.ReadUInt16("PromotedFields.Size");

                    var promotedFieldFinishingPosition = stream.Position + promotedFieldsEncodeableSize;

                    //
                    // This code should only try to obtain the metadata when asked to do so,
                    // i.e. the information to be discarded must not be obtained from the network.
                    //
                    if (dataSetMetaDataCallback != null && uadpNetworkMessageParserCallbacks.ShouldParsePromotedFields(publisherId,
                        writerGroupId, groupVersion))
                    {
                        // The locator uses the first writer id, or 0 without a PayloadHeader. The
                        // decoded fields are interpreted against the metadata returned for it, and
                        // a failed lookup fails the whole parse.
                        var pubSubLocators = new PubSubLocators(publisherId, writerGroupId, null, dataSetWriterId, null);
                        var dataSetMetaDataResult = dataSetMetaDataCallback.ObtainDataSetMetaData(
                            origin, pubSubLocators, dataSetClassId,
                            new ConfigurationVersionDataSelector(0, 0, true, true, false), true);
                        if (!dataSetMetaDataResult.Succeeded)
                        {
                            return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons
                                rejectionReasons, UadpNetworkMessage message, object details)>(
                                    dataSetMetaDataResult);
                        }
                        // The metadata is also handed to AcceptPromotedFields, which is its only
                        // other use in this method.
                        dataSetMetaData = dataSetMetaDataResult.Value;
                        var fields = dataSetMetaData.Fields;
                        promotedFields = new Dictionary<ushort, object>();
                        // A negative encoded count is clamped to 0. The loop stops at the smaller
                        // of that count and the metadata field count, and any encoded fields left
                        // over are passed by the final Seek.
                        var promotedFieldsCount = Math.Max(decoder.ReadInt32("PromotedFields.Fields.Count"), 0);
                        for (var index = 0; index < Math.Min(fields.Count, promotedFieldsCount); index++)
                        {
                            // The loop index is the metadata field index. Only fields whose
                            // FieldFlags bit 0 is set are read from the stream; other fields
                            // advance the index without consuming bytes.
                            var field = fields[index];
                            if (field == null)
                            {
                                return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                    UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(
                                    UAPubSubEngineErrorCodes.UadpFieldMetaDataNull,
                                    "UADP NetworkMessage parser requires that FieldMetaData is not null."),
                                    tickReceived, dateTimeOffsetReceived, origin,
                                    publisherId, writerGroupId, sequenceNumber));
                            }
                            // PromotedField flag.
                            if ((field.FieldFlags & 0b0000_0001) != 0)
                            {
                                // Uint16 can't accommodate "index" otherwise.
                                if (index > ushort.MaxValue)
                                {
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                        UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(
                                        UAPubSubEngineErrorCodes.UadpPromotedFieldIndexOutOfRange,
                                        $"DataSetMetaData has specified a promoted field with an index ({index}) that is too high in UADP NetworkMessage parser."),
                                        tickReceived, dateTimeOffsetReceived, origin,
                                        publisherId, writerGroupId, sequenceNumber));
                                }
                                // Special reading protocol for raw data (which is the encoding used for promoted fields).
                                var readRawDataFieldResult =
                                    UadpDataSetMessageParser.ReadRawDataField(binaryDecoder, dataSetMetaData, index,
                                        uadpRawDataParserCallbacks);
                                // Each field is decoded through the raw decoder, bypassing
                                // field-name capture, in the raw encoding that the metadata gives
                                // for that index. A failed read fails the parse with that result.
                                if (!readRawDataFieldResult.Succeeded) return
                                    ValueResult.FromFailed<(
                                        UadpNetworkMessageRejectionReasons rejectionReasons, UadpNetworkMessage message,
                                        object details)>(readRawDataFieldResult);
                                // Overrun is checked after each field, so a field that reads past
                                // the declared block fails instead of running into the security
                                // header.
                                if (stream.Position > promotedFieldFinishingPosition)
                                {
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                        UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(
                                        UAPubSubEngineErrorCodes.UadpPromotedFieldsOverrun,
                                        $"PromotedFields overrun (after decoding promoted field with index {index}) in UADP NetworkMessage parser."),
                                        tickReceived, dateTimeOffsetReceived, origin,
                                        publisherId, writerGroupId, sequenceNumber));
                                }
                                object value = readRawDataFieldResult.Value;
                                ushort indexUint16 = (ushort)index; // Verified
                                // Keys are metadata field indexes; with bit 0 set on fields 2 and
                                // 5, the dictionary holds keys 2 and 5.
                                promotedFields[indexUint16] = value;
                            }
                        }
                    }
                    // Runs even when nothing was decoded, which skips the whole block. If decoding
                    // stopped before the declared end, the remaining bytes are skipped too.
                    stream.Seek(promotedFieldFinishingPosition, SeekOrigin.Begin);
                }

                //
                // PromotedFields
                //
                if (!uadpNetworkMessageParserCallbacks.AcceptPromotedFields(publisherId, writerGroupId, groupVersion, dataSetMetaData,
                    promotedFields))
                {
                    // Both arguments are null when promoted fields were absent and when they were
                    // present but not decoded, so the callback sees the same values in both cases.
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.PromotedFields,
                        (UadpNetworkMessage)null,
                        (object)(publisherId, writerGroupId, groupVersion, dataSetMetaData, promotedFields)));
                }

                //
                // SecurityHeader
                //
                var signed = false;
                var encrypted = false;
                uint securityTokenId = 0;
                byte[] messageNonce = null;
                ushort securityFooterSize = 0;
                if (securityHeaderEnabled)
                {
                    // Bits 0 to 3 are interpreted: signed, encrypted, footer present and force key
                    // reset.
                    var securityFlags = decoder.ReadByte("SecurityHeader.SecurityFlags");
                    signed = (securityFlags & 0b0000_0001) != 0;
                    encrypted = (securityFlags & 0b0000_0010) != 0;
                    var securityFooterEnabled = (securityFlags & 0b0000_0100) != 0;
                    var forceKeyReset = (securityFlags & 0b0000_1000) != 0;

                    // Parse the token ID.
                    securityTokenId = decoder.ReadUInt32("SecurityHeader.SecurityTokenId");
                    // A token id of 0 is allowed only when neither signing nor encryption is
                    // flagged. The reverse rule, that an unsecured message must use 0, is enforced
                    // only when Relaxed is false.
                    if (signed || encrypted)
                    {
                        if (securityTokenId == 0)
                        {
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(
                                    UAPubSubEngineErrorCodes.UadpParserSecurityTokenIdZero,
                                    "SecurityTokenId must not be 0 in UADP NetworkMessage parser (0 is not valid for an IntegerId), except when bits 1 and 2 of the SecurityFlags are 0."),
                                tickReceived,
                                dateTimeOffsetReceived,
                                origin, publisherId, writerGroupId, sequenceNumber, dataSetWriterId, securityTokenId));
                        }
                    }
                    else if (!Relaxed)
                    {
                        if (securityTokenId != 0)
                        {
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(
                                    UAPubSubEngineErrorCodes.UadpParserSecurityTokenIdNotZero,
                                    $"SecurityTokenId is {securityTokenId}, but it must be 0 in UADP NetworkMessage parser when bits 1 and 2 of the SecurityFlags are 0."),
                                tickReceived,
                                dateTimeOffsetReceived,
                                origin, publisherId, writerGroupId, sequenceNumber, dataSetWriterId, securityTokenId));
                        }
                    }

                    // Parse the nonce.
                    var nonceLength = decoder.ReadByte("SecurityHeader.NonceLength");
                    // The nonce is prefixed by a one-byte length, so it holds 0 to 255 bytes. Its
                    // length is compared with what the keys require only later, in DecryptData.
                    messageNonce = new byte[nonceLength];
                    for (int index = 0; index < nonceLength; index++)
                    {
                        messageNonce[index] =
                            decoder.ReadByte(FormattableString.Invariant(
                                $"SecurityHeader.MessageNonce[{index}]"));
                    }

                    if (securityFooterEnabled)
                    {
                        // Stays 0 without the footer flag, and the decryption path treats 0 as no
                        // footer.
                        securityFooterSize = decoder.ReadUInt16("SecurityHeader.SecurityFooterSize");
                    }

                    if (signed || encrypted)
                    {
                        // Called for every signed or encrypted message, whether or not the reset
                        // bit is set, together with the decoded bit and token id.
                        uadpNetworkMessageParserCallbacks.ForceKeyReset(
                            publisherId, writerGroupId, dataSetWriterId,
                            forceKeyReset, securityTokenId);
                    }
                }

                // Also called when no SecurityHeader was present, with both flags false.
                if (!uadpNetworkMessageParserCallbacks.AcceptSecurity(publisherId, signed, encrypted))
                {
                    return ValueResult.Success((UadpNetworkMessageRejectionReasons.Security,
                        (UadpNetworkMessage)null, (object)(publisherId, signed, encrypted)));
                }

                //
                // Payload
                //

                // We don't need the payloadAndSecurityFooterSize computing
                // if we don't really get the payload bytes.
                var rawMessageSize = 0L;
                // Both stay at their defaults when the payload is not wanted, so the message then
                // has a null payload and an offset of 0.
                byte[] rawMessage = null;

                if (uadpNetworkMessageParserCallbacks.ShouldParsePayload(publisherId, writerGroupId, dataSetWriterId))
                {

                    //
                    // Verify signature
                    //
                    ReceiverSecurityMethods receiverSecurityMethods = null;
                    // A signature is checked, and data decrypted, only when both the header flag
                    // and the callback agree. A signed message whose check the callback declines
                    // is accepted unverified.
                    var verifySignature = signed && uadpNetworkMessageParserCallbacks.ShouldVerifySignature(
                        publisherId, writerGroupId, dataSetWriterId);
                    var decryptData = encrypted && uadpNetworkMessageParserCallbacks.ShouldDecryptData(publisherId,
                        writerGroupId, dataSetWriterId);
                    if (verifySignature || decryptData)
                    {
                        // Security methods are fetched once, keyed by the token id from the
                        // header, and shared by verification and decryption.
                        var securityMethodsResult = uadpNetworkMessageParserCallbacks.ObtainReceiverSecurityMethods(
                            origin, publisherId, writerGroupId, dataSetWriterId, securityTokenId);
                        if (!securityMethodsResult.Succeeded)
                        {
                            return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons
                                rejectionReasons, UadpNetworkMessage message, object details)>(
                                    securityMethodsResult);
                        }
                        receiverSecurityMethods = securityMethodsResult.Value;
                    }

                    if (verifySignature)
                    {
                        // Verification covers the message from its first byte to the end of the
                        // stream. The position is saved, the stream rewound, and the saved
                        // position restored afterwards so payload reading resumes where the header
                        // ended.
                        var savedPosition = stream.Position;
                        stream.Seek(startingStreamPosition, SeekOrigin.Begin);
                        var verifySignatureResult =
                            VerifySignature(receiverSecurityMethods, stream, streamLength - startingStreamPosition);
                        if (!verifySignatureResult.Succeeded)
                        {
                            // The details are attached to the helper's exception before that
                            // failed result is propagated.
                            _ = AddMessageDetails(verifySignatureResult.Exception, tickReceived,
                                dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber,
                                dataSetWriterId, securityTokenId);
                            return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons
                                rejectionReasons, UadpNetworkMessage message, object details)>(
                                    verifySignatureResult);
                        }
                        // A signature that was computed but does not match becomes a failure here,
                        // distinct from an error while computing it.
                        if (!verifySignatureResult.Value)
                        {
                            return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpSignatureIncorrect,
                                    "The UADP NetworkMessage signature is incorrect."), tickReceived,
                                dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber, dataSetWriterId,
                                securityTokenId));
                        }
                        stream.Seek(savedPosition, SeekOrigin.Begin);
                    }

                    //
                    // Compute sizes after successful verification.
                    //
                    var signatureLength = receiverSecurityMethods?.SignatureSize ?? 0;

                    var payloadStartingStreamPosition = stream.Position;

                    // The header length, from the first byte to the payload, becomes the message's
                    // payloadOffset; starting at 0 and reaching the payload at 60 gives 60.
                    rawMessageSize = payloadStartingStreamPosition - startingStreamPosition;

                    // The payload and footer lie between the current position and the signature at
                    // the end. For example, a 200-byte stream, a 32-byte signature and a payload
                    // starting at 60 give 108 bytes.
                    var payloadAndSecurityFooterSize = streamLength - signatureLength - payloadStartingStreamPosition;

                    if (payloadAndSecurityFooterSize < 0)
                    {
                        return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                            UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPayloadAndSecurityFooterSizeNegative,
                                $"The resulting payload and security footer size is negative ({payloadAndSecurityFooterSize}) in UADP NetworkMessage parser."),
                            tickReceived,
                            dateTimeOffsetReceived,
                            origin, publisherId, writerGroupId, sequenceNumber));
                    }

                    // An encrypted message whose decryption the callback declined leaves
                    // rawMessage null, so the message keeps its header fields but has no payload
                    // bytes.
                    if (encrypted)
                    {
                        if (decryptData)
                        {
                            var decryptDataResult = DecryptData(receiverSecurityMethods, messageNonce, stream,
                                payloadAndSecurityFooterSize);
                            if (!decryptDataResult.Succeeded)
                            {
                                _ = AddMessageDetails(decryptDataResult.Exception, tickReceived,
                                    dateTimeOffsetReceived, origin, publisherId, writerGroupId, sequenceNumber,
                                    dataSetWriterId, securityTokenId);
                                return ValueResult.FromFailed<(UadpNetworkMessageRejectionReasons
                                    rejectionReasons, UadpNetworkMessage message, object details)>(
                                        decryptDataResult);
                            }
                            var decryptedRawMessageWithFooter = decryptDataResult.Value;

                            if (securityFooterSize == 0)
                            {
                                rawMessage = decryptedRawMessageWithFooter;
                            }
                            else
                            {
                                // The footer is taken from the end of the decrypted bytes by
                                // copying only the leading part; 108 bytes with an 8-byte footer
                                // keep 100.
                                var rawMessageSizeLong = payloadAndSecurityFooterSize - securityFooterSize;

                                if (rawMessageSizeLong < 0)
                                {
                                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                                        UadpNetworkMessage message, object details)>(AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.UadpPayloadSizeNegative,
                                            $"The resulting payload size is negative ({rawMessageSizeLong}) in UADP NetworkMessage parser."),
                                        tickReceived,
                                        dateTimeOffsetReceived,
                                        origin, publisherId, writerGroupId, sequenceNumber));
                                }

                                rawMessage = new byte[rawMessageSizeLong];
                                Array.Copy(decryptedRawMessageWithFooter, rawMessage, rawMessageSizeLong);
                            }
                        }
                    }
                    else
                    {
                        // On this path the payload is read with any security footer bytes still
                        // attached, because the footer is only cut off on the decryption path.
                        rawMessage = stream.ReadFull((int)payloadAndSecurityFooterSize);
                    }
                }

                // The writer ids are wrapped in a new collection. The payload offset and payload
                // describe bytes relative to the message start.
                var message = new UadpNetworkMessage(tickReceived, dateTimeOffsetReceived, origin,
                    isChunkMessage: chunkMessageEnabled,
                    networkMessageType: networkMessageType,
                    publisherId: publisherId,
                    dataSetClassId: dataSetClassId,
                    writerGroupId: writerGroupId,
                    groupVersion: groupVersion,
                    networkMessageNumber : networkMessageNumber,
                    sequenceNumber: sequenceNumber,
                    dataSetWriterIds: dataSetWriterIds == null ? null : new UInt16Collection(dataSetWriterIds),
                    timestamp: timestamp,
                    picoseconds: picoSeconds,
                    promotedFields: promotedFields,
                    signed: signed,
                    encrypted: encrypted,
                    payloadOffset: rawMessageSize,
                    payload: rawMessage,
                    retain: retain,
                    compressed: compressed
                    );
                return ValueResult.Success((UadpNetworkMessageRejectionReasons.None, message, (object)null));
            }
            catch (Exception exception)
            {
                // Only decoder exceptions that the utility classifies as expected become failed
                // results; any other exception is rethrown unchanged.
                if (BinaryDecoderUtilities.IsExpectedException(exception))
                {
                    // Running out of input usually means a header flag announced more data than
                    // the message held.
                    if (exception is EndOfStreamException)
                    {
                        exception.AddDetail("This may indicate a malformed UADP network message.");
                    }
                    // Additional details, especially for custom codecs.
                    if (exception is ServiceResultException serviceResultException)
                    {
                        serviceResultException.ImproveMessage();
                    }
                    // The details name the last field the wrapper began to read, which locates
                    // truncated or corrupt input.
                    _ = AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin,
                        decoder.LastFieldName, null,
                        decoder.LastFieldPosition);
                    return ValueResult.Failure<(UadpNetworkMessageRejectionReasons rejectionReasons,
                        UadpNetworkMessage message, object details)>(exception);
                }
                throw;
            }
            finally
            {
                // Runs on every exit, including rejections and failures, so the decoder is
                // detached from the stream each time.
                binaryDecoder.Detach();
            }
        }

        /// <summary>
        /// Read in Parse by the discovery-message flag checks and by the rule that unsecured
        /// messages carry a SecurityTokenId of 0.
        /// </summary>
        public bool Relaxed => true; // (Set to "false" for ultra-strict behavior and not interoperable with all products.)

        #region Private methods

        [NotNull]
        private ValueResult<byte[]> DecryptData([NotNull] ReceiverSecurityMethods receiverSecurityMethods,
            [NotNull] byte[] messageNonce, [NotNull] Stream stream,
            long payloadAndSecurityFooterSize)
        {
            // The nonce must match the size required by the security methods exactly; an empty
            // nonce from the header fails unless that size is 0.
            if (messageNonce.Length != receiverSecurityMethods.MessageNonceSize)
            {
                return ValueResult.Failure<byte[]>(
                    new UAEngineException(UAPubSubEngineErrorCodes.UadpMessageNonceLengthIncorrect,
                        $"The message nonce length ({messageNonce.Length}) is incorrect (should be {receiverSecurityMethods.MessageNonceSize}) in UADP NetworkMessage parser."));
            }
            var decryptingFunction = receiverSecurityMethods.DecryptingFunction;
            if (decryptingFunction == null)
            {
                return ValueResult.Failure<byte[]>(new UAEngineException(UAPubSubEngineErrorCodes.UadpDecryptingFunctionNotDefined,
                    "No decrypting function is defined for data decryption in UADP NetworkMessage parser."));
            }
            byte[] bytes;
            // Limits decryption to the payloadAndSecurityFooterSize bytes after the current
            // position, and collects the decrypted stream into one array that Parse then trims by
            // the footer size.
            using (var truncatedStream = stream.ToTruncated(stream.Position + payloadAndSecurityFooterSize, true))
            {
                bytes = decryptingFunction(messageNonce, truncatedStream).ReadToArrayOfBytes();
            }
            return ValueResult.Success(bytes);
        }

        [NotNull]
        private ValueResult<bool> VerifySignature([NotNull] SecurityMethods securityMethods, [NotNull] Stream stream,
            long longCount)
        {
            // The stream must be at the message start, and the signature occupies the last
            // SignatureSize bytes of longCount. For a 120-byte message and a 32-byte signature,
            // bytes 0 to 87 are signed and bytes 88 to 119 are compared.
            var savedPosition = stream.Position;
            var int32SignatureSize = securityMethods.SignatureSize;
            var longPayloadSize = longCount - int32SignatureSize;

            if (longPayloadSize < 0)
            {
                return ValueResult.Failure<bool>(
                    new UAEngineException(UAPubSubEngineErrorCodes.UadpNetworkMessageShorterThanSignature,
                        $"The UADP NetworkMessage ({longCount} bytes) is shorter than the signature ({int32SignatureSize} bytes)."));
            }

            var signingFunction = securityMethods.SigningFunction;
            if (signingFunction == null)
            {
                return ValueResult.Failure<bool>(new UAEngineException(UAPubSubEngineErrorCodes.UadpParserSigningFunctionNotDefined,
                    "No signing function is defined for signature verification in UADP NetworkMessage parser."));
            }

            byte[] computedSignature;
            using (var truncatedStream = stream.ToTruncated(longPayloadSize, true))
            {
                // The signing function recomputes the signature over the signed bytes only.
                computedSignature = signingFunction(truncatedStream);
            }
            // The stream is moved to the start of the received signature, wherever the signing
            // function left it.
            stream.Seek(savedPosition + longPayloadSize, SeekOrigin.Begin);

            // Compares byte for byte. A mismatch returns success with false, which Parse turns
            // into its own failure, so errors during computation stay separate from a wrong
            // signature.
            return ValueResult.Success(
                stream.ReadFull(int32SignatureSize).SequenceEqual(computedSignature));
        }

        #endregion
    }

}
