/*
 * Splits a UADP DataSetMessage payload into its individual DataSetMessages and decodes each one's
 * header. Parse reads the optional Sizes table, then takes one of three paths: the single element
 * matching a DataSetWriterId filter, the single element located by a DataSetOffset, or every
 * element in order. Each path positions the shared stream at an element's start and calls
 * ParseElement. ParseElement reads the header flags and fields, asks the callbacks at several
 * points, and copies the remaining element bytes as the body. Rejected elements are still added to
 * the result list with their reason code; only structural errors or expected exceptions fail the
 * whole parse.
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
/// UADP DataSetMessage payload parser.
/// </summary>
internal class UadpDataSetPayloadParser : MessageParser
{
    /// <summary>
    /// Decodes one DataSetMessage header starting at the current stream position and returns a
    /// reason code, the message (null when rejected) and rejection details. Fields are read in UADP
    /// header order, and each optional field is consumed only when its flag is set; skipping or
    /// reordering a read would shift every later field. position must hold the element's start in
    /// the stream, because the body length is computed from it.
    /// </summary>
    private static (
        UadpDataSetMessageRejectionReasons ReasonCode,
        UadpDataSetMessage DataSetMessage,
        object? Details) ParseElement(
        DateTime defaultTimestamp,
        ushort defaultPicoseconds,
        [CanBeNull] UInt16Collection? dataSetWriterIds,
        int lastProcessedSequenceNumber,
        bool allowReordering,
        [NotNull] Stream stream,
        [NotNull] BinaryDecoder binaryDecoder,
        int index,
        [CanBeNull] ushort[]? sizes,
        [NotNull] IUadpDataSetPayloadParserCallbacks callbacks,
        ref long position)
    {
        // Get the DataSetWriterId.
        // This was read from the message earlier, rather than from the DataSetMessage...
        var localDataSetWriterId = (dataSetWriterIds is null) ? (ushort)0 : dataSetWriterIds[index];

        // ReasonCode evaluation.
        if (!callbacks.AcceptDataSetWriterId(localDataSetWriterId))
        {
            // The callback can veto the element before any of its bytes are read; Details carries
            // the rejected writer id.
            return (UadpDataSetMessageRejectionReasons.DataSetWriterId, null!, localDataSetWriterId);
        }

        // Read the special octet - DataSetFlags1.
        var dataSetFlags1 = binaryDecoder.ReadByte(null);
        // Decode it bit-by-bit.
        // Bit 0 - DataSet message valid.
        var isValid = (dataSetFlags1 & 0x01U) != 0;
        // An element with the valid bit cleared is rejected right after its first byte. In the
        // all-elements path, the caller seeks by the Sizes table before the next element, so the
        // unread rest is skipped.
        if (!isValid)
        {
            return (UadpDataSetMessageRejectionReasons.IsValid, null!, null);
        }
        // Is MESSAGE field present?
        //   bit   1 - Field Encoding bit 0.
        //   bit   2 - Field Encoding bit 1.
        var fieldEncoding = (byte)((dataSetFlags1 & 0x06U) >> 1);
        //   bit   3 - SequenceNumber enabled.
        var isSequenceNumberEnabled = (dataSetFlags1 & 0x08U) != 0;
        //   bit   4 - Status enabled.
        var isStatusEnabled = (dataSetFlags1 & 0x10U) != 0;
        //   bit   5 - ConfigurationVersion MajorVersion enabled.
        var isConfigurationVersionMajorVersionEnabled = (dataSetFlags1 & 0x20U) != 0;
        //   bit   6 - ConfigurationVersion MinorVersion enabled.
        var isConfigurationVersionMinorVersionEnabled = (dataSetFlags1 & 0x40U) != 0;
        //   bit   7 - DataSetFlags2 enabled.
        var isDataSetFlags2Enabled = (dataSetFlags1 & 0x80U) != 0;
        // Read DataSetFlags2, if present.
        byte dataSetMessageType = 0;
        // Without DataSetFlags2 the message type stays 0, and neither Timestamp nor Picoseconds is
        // present.
        var isTimestampEnabled = false;
        var isPicosecondsEnabled = false;
        if (isDataSetFlags2Enabled)
        {
            var dataSetFlags2 = binaryDecoder.ReadByte(null);
            // Decode it bit-by-bit.
            //   bits  0-3 - Message type.
            dataSetMessageType = (byte)(dataSetFlags2 & 0x0FU);
            //   bit   4 - Timestamp enabled.
            isTimestampEnabled = (dataSetFlags2 & 0x10U) != 0;
            //   bit   5 - Picoseconds enabled.
            isPicosecondsEnabled = (dataSetFlags2 & 0x20U) != 0;
            // For reserved bits, see https://reference.opcfoundation.org/Core/Part14/v105/docs/7.2.2.4.2
        }

        // ReasonCode evaluation.
        if (!callbacks.AcceptDataSetMessageType(dataSetMessageType))
        {
            return (UadpDataSetMessageRejectionReasons.DataSetMessageType, null!, dataSetMessageType);
        }

        // Read the SequenceNumber field, if present.
        int sequenceNumber = -1;
        if (isSequenceNumberEnabled)
        {
            sequenceNumber = binaryDecoder.ReadUInt16(null);
            if (lastProcessedSequenceNumber >= 0)
            {
                // Correlate compares the two 16-bit numbers. A result of 0 rejects the element
                // with reason SequenceNumber, and +1 rejects it with reason Ordering unless
                // reordering is allowed. A result of -1, or any other value, lets it through.
                switch (SequenceNumberType.UInt16.Correlate(sequenceNumber, lastProcessedSequenceNumber))
                {
                    case -1:
                        break;
                    case +1:
                        if (!allowReordering)
                        {
                            return (UadpDataSetMessageRejectionReasons.Ordering, null!, dataSetMessageType);
                        }

                        break;
                    case 0:
                        return (UadpDataSetMessageRejectionReasons.SequenceNumber, null!, dataSetMessageType);
                }
            }
        }

        // Read the Timestamp field, if present.
        var timestamp = defaultTimestamp;
        if (isTimestampEnabled)
        {
            timestamp = binaryDecoder.ReadDateTime(null);
        }

        // Read the Picoseconds field, if present.
        var picoseconds = defaultPicoseconds;
        if (isPicosecondsEnabled)
        {
            picoseconds = binaryDecoder.ReadUInt16(null);
        }

        // Read the Status field, if present.
        var status = (ushort)0;
        // Status defaults to 0 when the field is absent, and AcceptStatus is consulted either way.
        if (isStatusEnabled)
        {
            status = binaryDecoder.ReadUInt16(null);
        }

        // ReasonCode evaluation.
        if (!callbacks.AcceptStatus(localDataSetWriterId, status))
        {
            return (UadpDataSetMessageRejectionReasons.Status, null!, status);
        }

        // Read the MetaData major version field, if present.
        var metaDataVersionMajor = (uint)0;
        if (isConfigurationVersionMajorVersionEnabled)
        {
            metaDataVersionMajor = binaryDecoder.ReadUInt32(null);
        }

        // Read the MetaData minor version field, if present.
        var metaDataVersionMinor = (uint)0;
        if (isConfigurationVersionMinorVersionEnabled)
        {
            metaDataVersionMinor = binaryDecoder.ReadUInt32(null);
        }

        // isFirst is false only for field encoding 1 and is passed through to the metadata version
        // check.
        var isFirst = fieldEncoding != 1;

        // ReasonCode evaluation.
        if (!callbacks.AcceptMetaDataVersion(localDataSetWriterId, metaDataVersionMajor, metaDataVersionMinor, isFirst))
        {
            return (UadpDataSetMessageRejectionReasons.ConfigurationVersion, null!, (metaDataVersionMajor, metaDataVersionMinor));
        }

        // Without a Sizes table the body runs to the end of the stream; otherwise it is the
        // element size minus the header bytes already read since position. Example: sizes[index] =
        // 40, an element starting at 200 and a header read up to 209 give a 31-byte body.
        int length = (sizes is null)
            ? (int)(stream.Length - stream.Position)
            : sizes[index] - (int)(stream.Position - position);
        var body = stream.ReadFull(length);

        // The message keeps the element's index in the payload and its still undecoded body bytes.
        var dataSetMessage = new UadpDataSetMessage(localDataSetWriterId, index, true, fieldEncoding, dataSetMessageType,
            sequenceNumber, timestamp, picoseconds, status, metaDataVersionMajor, metaDataVersionMinor, body);

        return (UadpDataSetMessageRejectionReasons.None, dataSetMessage, null);
    }

    /// <summary>
    /// Returns one tuple per element that was located and handed to ParseElement, in payload order;
    /// filters that match nothing yield an empty list. A zero entry or an oversized total in the
    /// Sizes table, an offset outside the stream, or an expected exception becomes a failed result;
    /// any other exception propagates.
    /// </summary>
    [NotNull]
    public ValueResult<IReadOnlyList<(
        UadpDataSetMessageRejectionReasons ReasonCode,
        UadpDataSetMessage DataSetMessage,
        object? Details)
        >> Parse(
            long tickReceived,
            DateTimeOffset dateTimeOffsetReceived,
            [NotNull] object origin,
            DateTime defaultTimestamp,
            ushort defaultPicoseconds,
            [CanBeNull] UInt16Collection? dataSetWriterIds,
            ushort dataSetWriterId,
            ushort dataSetOffset,
            int lastProcessedSequenceNumber,
            bool allowReordering,
            long offsetInNetworkMessage,
            [NotNull] Stream stream,
            [NotNull] IUadpDataSetPayloadParserCallbacks callbacks)
    {
        // The decoder is shared by all ParseElement calls and is detached in the finally block on
        // every exit path, including the early returns.
        var binaryDecoder = new BinaryDecoder(stream, ServiceMessageContext, false);
        // The wrapper records the last field name and position read through it, and the catch
        // block attaches them to the error. The header reads inside ParseElement go to
        // binaryDecoder directly.
        var fieldNameCapturingDecoder = new FieldNameCapturingDecoder(binaryDecoder, stream);
        try
        {
            // Decoder-independent positions.
            var payloadPosition = stream.Position;

            // Byte count in the Payload.
            var dataSetMessagesCount = (byte)(dataSetWriterIds?.Count ?? 1);

            // Read the sizes.
            ushort[]? sizes = null;
            // A payload with a single DataSetMessage has no Sizes table, and its element runs to
            // the end of the stream.
            if (dataSetMessagesCount != 1)
            {
                // The Sizes table itself takes two bytes per message, and these are subtracted
                // from the 16-bit limit. For 3 messages the sizes may sum to at most 65535 - 6 =
                // 65529.
                int maximumMessageSize = ushort.MaxValue - (dataSetMessagesCount * 2);
                sizes = new ushort[dataSetMessagesCount];
                var checkMessageSize = 0;
                for (var i = 0; i < dataSetMessagesCount; i++)
                {
                    // Reading through the wrapper under the name Sizes[i] lets an end-of-stream
                    // error point at the exact entry.
                    var messageSize = fieldNameCapturingDecoder.ReadUInt16(FormattableString.Invariant($"Sizes[{i}]"));
                    // A zero size fails the whole payload at once, before any element is parsed.
                    if (messageSize == 0)
                    {
                        return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(
                            new UAEngineException(23132,
                                $"Size of DataSetMessage (for message index {i} out of {dataSetMessagesCount}) is 0 in UADP DataSetMessage payload."));
                    }

                    sizes[i] = messageSize;
                    checkMessageSize += messageSize;
                } // for i

                // The total is checked only after all entries are read, so the error reports the
                // full sum.
                if (checkMessageSize > maximumMessageSize)
                {
                    return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(
                        new UAEngineException(23133,
                            $"Total size ({checkMessageSize}) of the ({dataSetMessagesCount}) data set messages exceeds the maximum ({maximumMessageSize}) in UADP DataSetMessage payload."));
                }
            } // if sizes != null

            var dataSetMessages = new List<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>();

            // Find the DataSetMessage offset.
            var nextPosition = stream.Position;
            // A non-zero dataSetWriterId with a known id list selects at most one element. If the
            // id is not in the list, nothing is parsed and the result is an empty list.
            if ((dataSetWriterIds is not null) && (dataSetWriterId != 0))
            {
                // If there is a dataSetWriterId filter specified, the data set message should start at the position corresponding to it.
                var index = dataSetWriterIds.IndexOf(dataSetWriterId);
                if (index >= 0)
                {
                    // If the index is greater than 0, the stream position has to be advanced; the parser function expects that.
                    if (index != 0)
                    {
                        // Element starts are found by summing the sizes of the preceding elements.
                        // For example, sizes [30, 50, 20] and index 2 move the start 80 bytes past
                        // the end of the Sizes table.
                        for (var i = 0; i < index; i++)
                        {
                            nextPosition += sizes![i];
                        }

                        stream.Seek(nextPosition, SeekOrigin.Begin);
                    }

                    // nextPosition now holds this element's start, which ParseElement needs to
                    // size the body.
                    var result = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering, stream, binaryDecoder, index, sizes, callbacks, ref nextPosition);
                    dataSetMessages.Add(result);
                }
            }
            else if (dataSetOffset != 0)
            {
                // With a Sizes table, the offset must land exactly on some element start; with
                // none, the only element (index 0) is assumed.
                var index = 0;
                if (sizes is not null)
                {
                    // The message size is known. Use the dataSetOffset to locate the right data set message.
                    index = -1;
                    // offset is the first element's position counted from the start of the network
                    // message. Example: offsetInNetworkMessage 20, a 4-byte Sizes table and sizes
                    // [30, 50] give element starts 24 and 54. A dataSetOffset of 54 selects index
                    // 1, while 40 matches nothing and leaves index -1.
                    var offset = offsetInNetworkMessage + (nextPosition - payloadPosition);
                    for (var i = 0; i < dataSetMessagesCount; i++)
                    {
                        if (offset == dataSetOffset)
                        {
                            index = i;
                            break;
                        }

                        offset += sizes[i];
                    } // for i
                } // if

                // Check if the element passes DataSetWriterId filter.
                if ((index >= 0) && (dataSetWriterIds is not null) && (dataSetWriterId != 0) && (dataSetWriterIds.IndexOf(dataSetWriterId) != index))
                {
                    index = -1;
                }

                if (index >= 0)
                {
                    // Converts the network-message offset to a stream position. With
                    // payloadPosition 100, offsetInNetworkMessage 20 and dataSetOffset 54, the
                    // element starts at stream position 134.
                    nextPosition = payloadPosition + dataSetOffset - offsetInNetworkMessage;
                    if (nextPosition < 0)
                    {
                        return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(
                            new UAEngineException(23137,
                                $"The data set offset ({dataSetOffset}) for data set writer Id {dataSetWriterId} (at index {index}) specifies a position before the beginning of the UADP DataSetMessage payload ({offsetInNetworkMessage - payloadPosition})."));
                    }

                    // Length is checked only on seekable streams.
                    if (stream.CanSeek && (nextPosition >= stream.Length))
                    {
                        return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(
                            new UAEngineException(23138,
                                $"The data set offset ({dataSetOffset}) for data set writer Id {dataSetWriterId} (at index {index}) specifies a position after the end of the UADP DataSetMessage payload stream."));
                    }

                    stream.Seek(nextPosition, SeekOrigin.Begin);
                    var result = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering, stream, binaryDecoder, index, sizes, callbacks, ref nextPosition);
                    dataSetMessages.Add(result);
                }
            }
            else
            {
                // Without filters, every element is parsed. The first starts right after the Sizes
                // table, and each later start is the previous start plus the previous size, so the
                // seek also skips whatever a rejected element left unread.
                for (var i = 0; i < dataSetMessagesCount; i++)
                {
                    if (i != 0)
                    {
                        nextPosition += sizes![i - 1];
                        stream.Seek(nextPosition, SeekOrigin.Begin);
                    }

                    var result = ParseElement(defaultTimestamp, defaultPicoseconds, dataSetWriterIds, lastProcessedSequenceNumber, allowReordering, stream, binaryDecoder, i, sizes, callbacks, ref nextPosition);
                    dataSetMessages.Add(result);
                } // for i
            }

            // All the work was done, so just return successful result.
            return ValueResult.Success<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(dataSetMessages);
        }
        catch (Exception exception)
        {
            // Only exceptions classified as expected become a failed result, enriched with hints,
            // the receive time, the origin and the last captured field; all others are rethrown
            // unchanged.
            if (exception.IsExpectedException())
            {
                // We could be polite and add some information about what we were trying to do ("While in the middle of..").
                if (exception is EndOfStreamException)
                {
                    exception.AddDetail("This may indicate a malformed UADP dataset payload.");
                }

                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingDecoder.LastFieldName, fieldPosition: fieldNameCapturingDecoder.LastFieldPosition);

                return ValueResult.Failure<IReadOnlyList<(UadpDataSetMessageRejectionReasons ReasonCode, UadpDataSetMessage DataSetMessage, object? Details)>>(exception);
            }

            throw;
        }
        finally
        {
            binaryDecoder.Detach();
        }
    }
}
