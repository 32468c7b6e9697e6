/*
 * Splits the payload of a UADP network message into its DataSetMessages and decodes each one's
 * header into a UadpDataSetMessage, keeping the field data as raw bytes. Parse reads the UInt16
 * size array when there is more than one message, then takes one of three paths: one message
 * chosen by writer Id, one chosen by its offset in the network message, or every message in order.
 * Each chosen message goes through ParseElement, which consults the callbacks step by step and
 * returns a reason, a message or the value that was refused. Per-message rejections are entries in
 * a successful list; zero sizes, oversized totals, offsets outside the stream and expected decoder
 * exceptions fail the whole result.
 */
using System;
using System.Collections.Generic;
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
/// Holds no fields; Parse builds a fresh BinaryDecoder from ServiceMessageContext on each call.
/// </summary>
internal class UadpDataSetPayloadParser : MessageParser
{
    /// <summary>
    /// Decodes one DataSetMessage header starting at the current stream position, which equals
    /// position on every call from Parse. Header fields are read in a fixed order (flags1, flags2,
    /// sequence number, timestamp, picoseconds, status, major version, minor version), each only
    /// when its flag bit is set, so these reads cannot be reordered. The first callback that
    /// refuses ends the element with its reason and the refused value as Info, leaving the stream
    /// wherever reading stopped.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
    private static (UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info) ParseElement(
        DateTime defaultTimestamp, ushort defaultPicoseconds, UInt16Collection? dataSetWriterIds, int lastProcessedSequenceNumber, bool allowReordering,
        Stream stream, BinaryDecoder binaryDecoder,
        int index, ushort[]? sizes, IUadpDataSetPayloadParserCallbacks callbacks, ref long position)
    {
        // Without a writer Id list the payload holds a single message whose Id is taken as 0;
        // otherwise the Id comes from the same index as the size entry.
        var dataSetWriterId = dataSetWriterIds == null ? (ushort) 0 : dataSetWriterIds[index];

        if (!callbacks.AcceptDataSetWriterId(dataSetWriterId))
        {
            return (UadpDataSetMessageRejectionReasons.DataSetWriterId, null, dataSetWriterId);
        }

        var dataSetFlags1 = binaryDecoder.ReadByte(null);

        const int invalidBit = 1<<0;
        // When bit 0 of flags1 is clear, the element is returned with reason IsValid and no
        // message, before any further header byte is read.
        if ((dataSetFlags1 & invalidBit) == 0)
        {
            return (UadpDataSetMessageRejectionReasons.IsValid, null, null);
        }

        const byte fieldEncodingBits = (1 << 2) | (1 << 1);
        // Bits 1 and 2 shifted down give a value from 0 to 3; for example flags1 0x05 yields 2 and
        // 0x03 yields 1.
        var fieldEncoding = (byte) ((dataSetFlags1 & fieldEncodingBits) >> 1);

        const int sequenceNumberBit = 1<<3;
        var isSequenceNumberPresent = (dataSetFlags1 & sequenceNumberBit) != 0;

        const int statusBit = 1<<4;
        var isStatusPresent = (dataSetFlags1 & statusBit) != 0;

        const int  configurationVersionMajorVersionBit  = 1<<5;
        const int  configurationVersionMinorVersionBit  = 1<<6;
        var  isConfigurationVersionMajorVersionPresent  = (dataSetFlags1 & configurationVersionMajorVersionBit)  != 0;
        var  isConfigurationVersionMinorVersionPresent  = (dataSetFlags1 & configurationVersionMinorVersionBit)  != 0;

        const int dataSetFlagsType2Bit = 1<<7;
        var isDataSetFlagsType2Present = (dataSetFlags1 & dataSetFlagsType2Bit) != 0;

        // Without flags2 the message type is 0 and no timestamp or picoseconds are read, so the
        // defaults passed in are used.
        byte dataSetMessageType = 0;
        var isTimestampPresent = false;
        var isPicosecondsPresent = false;

        if (isDataSetFlagsType2Present)
        {
            var dataSetFlags2 = binaryDecoder.ReadByte(null);

            // The low four bits of flags2 give the message type, 0 to 15, which the callbacks then
            // accept or refuse.
            const int dataSetMessageTypeBits = (1<<3) | (1<<2) | (1<<1) | (1<<0);
            dataSetMessageType = (byte) (dataSetFlags2 & dataSetMessageTypeBits);

            const int timestampBit = 1<<4;
            isTimestampPresent = (dataSetFlags2 & timestampBit) != 0;

            const int picosecondsBit = 1<<5;
            isPicosecondsPresent = (dataSetFlags2 & picosecondsBit) != 0;
        }

        if (!callbacks.AcceptDataSetMessageType(dataSetMessageType))
        {
            return (UadpDataSetMessageRejectionReasons.DataSetMessageType, null, dataSetMessageType);
        }

        // -1 marks an absent sequence number in the resulting message; a decoded value is 0 to
        // 65535, so it cannot collide.
        var sequenceNumber = -1;
        if (isSequenceNumberPresent)
        {
            sequenceNumber = binaryDecoder.ReadUInt16(null);
            // A negative last sequence number means none has been processed, so any numbered
            // message is accepted without correlation.
            if (lastProcessedSequenceNumber >= 0)
            {
                var sequencingResult = SequenceNumberType.UInt16.Correlate(sequenceNumber, lastProcessedSequenceNumber);
                // Result -1 is accepted, 1 is accepted only when reordering is allowed, and any
                // other value is rejected as SequenceNumber; both rejections carry the message
                // type, not the sequence number, as Info.
                switch (sequencingResult)
                {
                    case -1:
                        // This one is OK.
                        break;
                    case 1:
                        if (!allowReordering)
                        {
                            return (UadpDataSetMessageRejectionReasons.Ordering, null, dataSetMessageType);
                        }
                        break;
                    default: // 0
                        return (UadpDataSetMessageRejectionReasons.SequenceNumber, null, dataSetMessageType);
                }
            }
        }

        var timestamp = defaultTimestamp;
        if (isTimestampPresent)
        {
            timestamp = binaryDecoder.ReadDateTime(null);
        }

        var picoseconds = defaultPicoseconds;
        if (isPicosecondsPresent)
        {
            picoseconds = binaryDecoder.ReadUInt16(null);
        }

        ushort status = 0;
        if (isStatusPresent)
        {
            status = binaryDecoder.ReadUInt16(null);
        }

        // The status callback runs even when no status was encoded, receiving 0 in that case.
        if (!callbacks.AcceptStatus(dataSetWriterId, status))
        {
            return (UadpDataSetMessageRejectionReasons.Status, null, status);
        }

        uint configurationVersionMajorVersion = 0;
        if (isConfigurationVersionMajorVersionPresent)
        {
            configurationVersionMajorVersion = binaryDecoder.ReadUInt32(null);
        }

        uint configurationVersionMinorVersion = 0;
        if (isConfigurationVersionMinorVersionPresent)
        {
            configurationVersionMinorVersion = binaryDecoder.ReadUInt32(null);
        }

        const byte rawDataFieldEncoding = 1;
        // With field encoding 1 the callback is told the version check is not valid, but it still
        // decides acceptance; absent versions are passed as 0.
        var isConfigurationVersionCheckValid = fieldEncoding != rawDataFieldEncoding;
        if (!callbacks.AcceptMetaDataVersion(dataSetWriterId, configurationVersionMajorVersion, configurationVersionMinorVersion, isConfigurationVersionCheckValid))
        {
            return (UadpDataSetMessageRejectionReasons.ConfigurationVersion, null, (configurationVersionMajorVersion, configurationVersionMinorVersion));
        }

        // With sizes, the data length is the declared size minus the header bytes consumed since
        // position; for example size 40 with a 9-byte header leaves 31 bytes. Without sizes the
        // rest of the stream is taken.
        var length = (sizes == null) ? (int) (stream.Length - stream.Position) : (sizes[index] - (int) (stream.Position - position));
        var dataSetMessageDataBytes = stream.ReadFull(length);

        // The data fields stay undecoded as bytes, and index records the message's place in the
        // payload.
        var message = new UadpDataSetMessage(dataSetWriterId,
            index, true, fieldEncoding, dataSetMessageType, sequenceNumber,
            timestamp, picoseconds, status, configurationVersionMajorVersion, configurationVersionMinorVersion,
            dataSetMessageDataBytes, null, null);
        return (UadpDataSetMessageRejectionReasons.None, message, null);
    }

    /// <summary>
    /// Returns one entry per examined DataSetMessage; the list is empty when the requested writer
    /// Id or offset matches nothing. Seeks use SeekOrigin.Begin, so the positions here are absolute
    /// stream positions.
    /// </summary>
    [NotNull]
    public ValueResult<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin,
        DateTime defaultTimestamp, ushort defaultPicoseconds,
        UInt16Collection? dataSetWriterIds, ushort dataSetWriterId, ushort dataSetOffset, int lastProcessedSequenceNumber, bool allowReordering, long offsetInNetworkMessage,
        Stream stream, IUadpDataSetPayloadParserCallbacks callbacks)
    {
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        // Only the size array is read through the capturing decoder, so its last field name, such
        // as Sizes[1], and position go into exception details.
        var capturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            var startPosition = stream.Position;

            // https://reference.opcfoundation.org/v104/Core/docs/Part14/7.2.4.3.2/#7.2.4.3.2.1
            // The Payload of a UADP DataSetMessage is a sequence of message sizes specified as UInt16 values, followed by
            // that number of DataSetMessages and can contain a maximum of 255 DataSetMessages.

            var count = (byte) (dataSetWriterIds?.Count ?? 1);

            // A single message (no writer Id list, or a list of one) has no size array, so sizes
            // stays null and ParseElement takes the rest of the stream.
            ushort[]? sizes = null;
            if (count != 1)
            {
                const int maximumArrayLengthMax = 65535;
                // Caps the summed sizes so that the messages plus the size array fit in 65535
                // bytes; with 3 messages the cap is 65535 - 6 = 65529.
                var maximumTotalSize = maximumArrayLengthMax - (count * 2);

                sizes = new ushort[count];
                int totalSize = 0;

                for (int index = 0; index < count; index++)
                {
                    var size = capturingDecoder.ReadUInt16(FormattableString.Invariant($"Sizes[{index}]"));
                    // A zero size cannot hold even the flags byte, so the whole payload fails,
                    // naming the index.
                    if (size == 0)
                    {
                        return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>>(
                            new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetMessageSizeZero, $"Size of DataSetMessage (for message index {index} out of {count}) is 0 in UADP DataSetMessage payload."));
                    }
                    sizes[index] = size;
                    totalSize += size;
                }

                if (totalSize > maximumTotalSize)
                {
                    return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>>(
                        new UAEngineException(UAPubSubEngineErrorCodes.UadpTotalDataSetMessagesSizeMaximumExceeded, $"Total size ({totalSize}) of the ({count}) data set messages exceeds the maximum ({maximumTotalSize}) in UADP DataSetMessage payload."));
                }
            }

            var messages = new List<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>();

            // Marks the first message, just after the size array; each path advances it by whole
            // declared sizes to reach later messages.
            var position = stream.Position;

            // Writer Id path: the Id picks one index, and the sizes of all earlier messages are
            // summed to seek to it. An Id missing from the list yields an empty list, and the
            // offset path is not tried.
            if (dataSetWriterIds != null && dataSetWriterId != 0)
            {
                var index = dataSetWriterIds.IndexOf(dataSetWriterId);
                if (index >= 0)
                {
                    if (index != 0)
                    {
                        for (int i = 0; i < index; i++)
                        {
                            // For example, sizes 10, 12 and 8 with index 2 move the position
                            // forward 22 bytes.
                            position += sizes![i];
                        }

                        stream.Seek(position, SeekOrigin.Begin);
                    }

                    var (reason, message, info) = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering,
                        stream, binaryDecoder, index, sizes, callbacks, ref position);
                    messages.Add((reason, message, info));
                }
            }
            else if (dataSetOffset != 0)
            {
                // Without sizes, the single message is index 0 and the offset is not compared with
                // any message start.
                var index = 0;

                // "To find a particular DataSetMessage the following 2 cases need to be covered: ..." - We're not supporting the first case, i.e. the case of 'dataSetFlags1.DataSetMessageSize' not present.
                if (sizes != null)
                {
                    index = -1;
                    // p starts at the network-message offset of the first message and adds each
                    // size to reach the next start; for example offset 20 with sizes 10, 12 and 8
                    // gives starts 26, 36 and 48, so dataSetOffset 36 picks index 1. No match
                    // leaves index -1 and an empty list.
                    var p = offsetInNetworkMessage + (position - startPosition);

                    for (int i = 0; i < count; i++)
                    {
                        if (p == dataSetOffset)
                        {
                            index = i;
                            break;
                        }

                        p += sizes[i];
                    }
                }

                if (index >= 0 && dataSetWriterIds != null && dataSetWriterId != 0 && dataSetWriterIds.IndexOf(dataSetWriterId) != index)
                {
                    index = -1;
                }

                if (index >= 0)
                {
                    // Maps the network-message offset back to a stream position; for example start
                    // 0, dataSetOffset 36 and offsetInNetworkMessage 20 give 16, which is the
                    // 6-byte size array plus the 10-byte first message.
                    position = (startPosition + dataSetOffset) - offsetInNetworkMessage;
                    if (position < 0)
                    {
                        return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>>(
                            new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetOffsetBeforeBegin, $"The data set offset ({dataSetOffset}) for data set writer Id {dataSetWriterId} (at index {index}) specifies a position before the beginning of the UADP DataSetMessage payload ({offsetInNetworkMessage - startPosition})."));
                    }

                    // Length is only read for seekable streams, so the end check is skipped
                    // otherwise.
                    if (stream.CanSeek)
                    {
                        var streamPosition = position;
                        if (streamPosition >= stream.Length)
                        {
                            return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>>(
                                new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetOffsetAfterEnd, $"The data set offset ({dataSetOffset}) for data set writer Id {dataSetWriterId} (at index {index}) specifies a position after the end of the UADP DataSetMessage payload stream."));
                        }
                    }

                    stream.Seek(position, SeekOrigin.Begin);

                    var (reason, message, info) = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering,
                        stream, binaryDecoder, index, sizes, callbacks, ref position);
                    messages.Add((reason, message, info));
                }
            }
            else
            {
                // Full path: each later message starts at the previous start plus its declared
                // size, however many bytes ParseElement read, so a rejection part-way through a
                // header does not shift later messages.
                for (int index = 0; index < count; index++)
                {
                    if (index != 0)
                    {
                        position += sizes![index - 1];

                        stream.Seek(position, SeekOrigin.Begin);
                    }

                    var (reason, message, info) = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering,
                        stream, binaryDecoder, index, sizes, callbacks, ref position);
                    messages.Add((reason, message, info));
                }
            }

            // Rejected messages still count as success; callers inspect each entry's Reason.
            return ValueResult.Success((IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>) messages);
        }
        catch(Exception exception) when (BinaryDecoderUtilities.IsExpectedException(exception))
        {
            // Only exceptions the decoder utilities report as expected reach here; they become a
            // failure result after details are added, and others propagate.
            if (exception is EndOfStreamException)
            {
                exception.AddDetail("This may indicate a malformed UADP dataset payload.");
            }
            if (exception is ServiceResultException serviceResultException)
            {
                serviceResultException.ImproveMessage();
            }
            AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, capturingDecoder.LastFieldName, null, capturingDecoder.LastFieldPosition);
            return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons Reason, UadpDataSetMessage? Message, object? Info)>>(exception);
        }
        finally
        {
            // Runs on every exit, including the early failure returns.
            binaryDecoder.Detach();
        }
    }
}
