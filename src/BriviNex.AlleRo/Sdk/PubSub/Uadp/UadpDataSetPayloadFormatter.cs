/*
 * Serializes a UADP DataSet payload, which is an optional table of 16-bit message sizes followed
 * by each DataSetMessage, written through an OPC UA BinaryEncoder into a seekable stream. Format
 * walks the elements in order and places each one either right after the previous one or at an
 * explicit offset measured from where the payload sits in the network message. It then hands each
 * element to FormatElement, which writes the flag bytes, the optional header fields chosen by the
 * content mask and the raw message bytes. After each element Format pads to any configured size
 * and rejects overlaps with earlier elements, and the size table is reserved up front and filled
 * in at the end. ComputeHeaderSize counts the same header fields that FormatElement writes, so the
 * two must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDataSetPayloadFormatter : MessageFormatter
{
    /// <summary>
    /// Returns the header length in bytes that FormatElement would write for this mask and type,
    /// not counting the payload. DataSetFlags2 is counted when the type is nonzero or a timestamp
    /// or picoseconds field is present, which matches FormatElement's test that the built flags
    /// byte is nonzero. Example: type 0 with SequenceNumber and Timestamp gives 1 + 1 + 2 + 8 = 12.
    /// </summary>
    public static int ComputeHeaderSize(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, byte dataSetMessageType)
    {
        int result = 0;

        result += 1; // uint8 DataSetFlags1

        if (((dataSetMessageType != 0) || uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp) || uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds)))
            result += 1; // uint8 DataSetFlags2

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber))
            result += 2; // 	uint16 DataSetMessageSequenceNumber

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp))
            result += 8; // 	UtcTime Timestamp

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds))
            result += 2; // 	uint16 PicoSeconds

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Status))
            result += 2; // 	StatusCode UadpDataSetMessageStatus

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MajorVersion))
            result += 4; // 	uint32 DataSetMetaDataMajorVersion

        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MinorVersion))
            result += 4; // 	uint32 DataSetMetaDataMinorVersion

        return result;
    }

    /// <summary>
    /// Writes one DataSetMessage in this order: DataSetFlags1, then DataSetFlags2 if it is nonzero,
    /// then the optional sequence number, timestamp, picoseconds, status, major version and minor
    /// version, then the message bytes as they are. The presence bits in the flag bytes come from
    /// the same mask tests that decide whether each field is written. The sequence number is
    /// truncated to 16 bits.
    /// </summary>
    public static void FormatElement(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, [NotNull] UadpDataSetMessage uadpDataSetMessage, [NotNull] BinaryEncoder binaryEncoder)
    {
        bool isValid = uadpDataSetMessage.IsValid;
        byte encodingFlags = uadpDataSetMessage.EncodingFlags;

        var sequencePresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber);
        var statusPresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Status);
        var metaDataMajorPresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MajorVersion);
        var metaDataMinorPresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MinorVersion);

        var dataSetMessageType = uadpDataSetMessage.DataSetMessageType;

        bool timestampPresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp);
        bool picoSecondsPresent = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds);

        // DataSetFlags2
        byte dataSetFlags2 = dataSetMessageType;
        // The message type fills the low bits of DataSetFlags2, and timestamp and picoseconds
        // presence are bits 4 and 5, so with type 0 and neither field the byte is 0 and is left
        // out.
        if (timestampPresent)
            dataSetFlags2 |= 1 << 4;

        if (picoSecondsPresent)
            dataSetFlags2 |= 1 << 5;

        // dataSetFlags2 value can now determine whether DataSetFlags2 is present or not
        bool dataSetFlags2Present = dataSetFlags2 != 0;

        // header DataSetFlags1
        byte headerDataSetFlags1 = 0;
        if (isValid)
            headerDataSetFlags1 |= 1;

        // EncodingFlags is shifted to start at bit 1, between the valid bit 0 and the
        // sequence-number bit 3.
        headerDataSetFlags1 |= (byte) (encodingFlags << 1);

        if (sequencePresent)
            headerDataSetFlags1 |= 1 << 3;

        if (statusPresent)
            headerDataSetFlags1 |= 1 << 4;

        if (metaDataMajorPresent)
            headerDataSetFlags1 |= 1 << 5;

        if (metaDataMinorPresent)
            headerDataSetFlags1 |= 1 << 6;

        // Bit 7 tells the reader that a second flags byte follows, so it must be set exactly when
        // DataSetFlags2 is written below.
        if (dataSetFlags2Present)
            headerDataSetFlags1 |= 1 << 7;

        // Write to stream
        // -- header DataSetFlags1
        binaryEncoder.WriteByte(string.Empty, headerDataSetFlags1);
        // -- DataSetFlags2
        if (dataSetFlags2Present)
            binaryEncoder.WriteByte(string.Empty, dataSetFlags2);

        // -- DataSetMessageSequenceNumber
        if (sequencePresent)
        {
            var uadpDataSetMessageSequenceNumber = uadpDataSetMessage.DataSetMessageSequenceNumber;
            binaryEncoder.WriteUInt16(string.Empty, (ushort) uadpDataSetMessageSequenceNumber);
        }

        // -- Timestamp
        if (timestampPresent)
            binaryEncoder.WriteDateTime(string.Empty, uadpDataSetMessage.Timestamp);

        // -- PicoSeconds
        if (picoSecondsPresent)
            binaryEncoder.WriteUInt16(string.Empty, uadpDataSetMessage.Picoseconds);

        // -- Status
        if (statusPresent)
            binaryEncoder.WriteUInt16(string.Empty, uadpDataSetMessage.Status);

        // -- MetaDataMajorVersion
        if (metaDataMajorPresent)
            binaryEncoder.WriteUInt32(string.Empty, uadpDataSetMessage.MetaDataVersionMajorVersion);

        // -- MetaDataMinorVersion
        if (metaDataMinorPresent)
            binaryEncoder.WriteUInt32(string.Empty, uadpDataSetMessage.MetaDataVersionMinorVersion);

        // Payload
        var payload = uadpDataSetMessage.MessageData;
        // The payload is copied as already-encoded bytes with no length prefix, so a reader relies
        // on the size table, a configured size or the end of the message to find where it ends.
        binaryEncoder.WriteRawBytes(payload, 0, payload.Length);
    }

    /// <summary>
    /// Writes the whole payload for the given elements into the stream, starting at its current
    /// position, and returns success or a failure that describes the first problem found.
    /// offsetInNetworkMessage is where this payload begins within the network message, or a
    /// negative value when that is unknown, and explicit dataset offsets need it to be known. On a
    /// failure return, bytes already written stay in the stream.
    /// </summary>
    [NotNull]
    public OperationResult Format(bool allowSizes, [NotNull] IReadOnlyList<UadpDataSetMessageElement> uadpDataSetMessageElementList, int offsetInNetworkMessage, [NotNull] Stream stream)
    {
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext, false);

        try
        {
            // Remember where the Uadp data set payload has started
            long initialStreamPosition = stream.Position;
            int uadpDataSetMessageElementCount = uadpDataSetMessageElementList.Count;

            long startPositionOfSizes = -1;
            long[] elementSizes = new long[uadpDataSetMessageElementCount];

            // A size table is written only when allowed and the element count is not exactly one;
            // with zero elements the table is empty.
            bool writeSizes = uadpDataSetMessageElementCount != 1 && allowSizes;
            if (writeSizes)
            {
                // Each size entry takes two bytes, so for example 32768 elements would need 65536
                // bytes of table, more than a 16-bit sized payload can hold.
                if (uadpDataSetMessageElementCount * 2 > 65535)
                    return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetPayloadNoRoom, $"There are {uadpDataSetMessageElementCount} dataset messages, and their sizes are included in the UADP DataSet Payload, leaving no room for actual DataSetMessages content."));

                // Zero placeholders reserve the table, and their position is remembered so the
                // real sizes can be written back once every element's length is known.
                startPositionOfSizes = stream.Position;
                // Skip enough room, we will fill in the values later
                for (int i = 0; i < uadpDataSetMessageElementCount; i++)
                    binaryEncoder.WriteUInt16(string.Empty, 0);
            }

            long[] elementOffsets = new long[uadpDataSetMessageElementCount];

            for (int index = 0; index < uadpDataSetMessageElementCount; index++)
            {
                var uadpDataSetMessageElement = uadpDataSetMessageElementList[index];
                // Only the configured offset, configured size, content mask and message are used
                // from each element; a zero offset or zero size means that value is not
                // configured.
                var (configuredDataSetOffset, dataSetMessageSize, _, uadpDataSetMessageContentMask, uadpDataSetMessage, _) = uadpDataSetMessageElement;
                long dataSetOffset = configuredDataSetOffset;

                // Figure calculation
                long elementOffset;
                // Without a configured offset the element starts wherever the stream stands. Its
                // offset in the network message is worked out only when the payload's own offset
                // is known; otherwise it stays 0 and the element is left out of the overlap
                // checks.
                if (dataSetOffset == 0) // Naturally following
                {
                    elementOffset = stream.Position;
                    if (offsetInNetworkMessage >= 0)
                    {
                        dataSetOffset = offsetInNetworkMessage + (elementOffset - initialStreamPosition);
                    }
                }
                else // Explicit dataset offset
                {
                    // Verify consistency between dataset / payload offsets
                    if (offsetInNetworkMessage < 0)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpOffsetInNetworkMessageUnknown, $"Cannot position dataset message #{index} with dataset offset {dataSetOffset}, because the offset in the network message is unknown in UADP dataset payload formatter."));
                    if (dataSetOffset < offsetInNetworkMessage)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetOffsetLessThanPayloadOffset, $"The dataset offset {dataSetOffset} of dataset message #{index} is less than the payload offset {offsetInNetworkMessage} in UADP dataset payload formatter."));

                    // Seek forward if we don't already stand there
                    elementOffset = dataSetOffset - offsetInNetworkMessage + initialStreamPosition;
                    // The stream position is the configured offset translated so it is relative to
                    // the payload start. For example, a payload offset of 20 at stream position
                    // 100 and a dataset offset of 50 give position 130.
                    if (elementOffset <= stream.Length)
                    {
                        stream.Seek(elementOffset, SeekOrigin.Begin);
                    }
                    else
                    {
                        // Past the end, the gap is filled with padding from the end of the stream,
                        // because seeking alone would not write the bytes.
                        stream.Seek(0, SeekOrigin.End);
                        binaryEncoder.WritePadding(elementOffset - stream.Length);
                    }
                }

                // The offset recorded for overlap checks is the network-message offset, which is 0
                // for an element whose offset could not be worked out.
                elementOffsets[index] = dataSetOffset;

                // Writing
                FormatElement(uadpDataSetMessageContentMask, uadpDataSetMessage, binaryEncoder);

                // Figure out the size of what we just wrote
                var elementSize = stream.Position - elementOffset;
                // A nonzero configured size fixes the element's length: a longer element fails and
                // a shorter one is padded. For example, 14 bytes written for a size of 20 get 6
                // padding bytes, and the size is recorded as 20.
                if (dataSetMessageSize != 0)
                {
                    if (elementSize > dataSetMessageSize)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetMessageSizeOverrun, $"The dataset message #{index} has a true size of {elementSize} bytes, overrunning its configured size {dataSetMessageSize} in UADP dataset payload formatter."));
                    
                    if (elementSize < dataSetMessageSize)
                    {
                        binaryEncoder.WritePadding(dataSetMessageSize - elementSize);
                        elementSize = dataSetMessageSize;
                    }
                }
                // The recorded size includes the padding, so receivers skipping by the size table
                // land on the next message.
                elementSizes[index] = elementSize;

                // Each placed, nonempty element is compared against every earlier element that has
                // a known offset and size, and the first overlap found is reported.
                if (dataSetOffset != 0 && elementSize != 0)
                {
                    var elementOffsetRange = Int64Range.CreateFromSize(dataSetOffset, elementSize);
                    // Check alignment with other above and below
                    for (int otherIndex = 0; otherIndex < index; otherIndex++)
                    {
                        if (elementOffsets[otherIndex] != 0 && elementSizes[otherIndex] != 0 &&
                            Int64Range.CreateFromSize(elementOffsets[otherIndex], elementSizes[otherIndex]).Overlaps(elementOffsetRange))
                        {
                            int messageCode = UAPubSubEngineErrorCodes.UadpDataSetMessageOverlap;
                            string hint = "None.";

                            var uadpDataSetMessageElement1 = uadpDataSetMessageElementList[index];
                            var dataSetOffset1 = uadpDataSetMessageElement1.DataSetOffset;

                            var uadpDataSetMessageElement2 = uadpDataSetMessageElementList[otherIndex];
                            var dataSetOffset2 = uadpDataSetMessageElement2.DataSetOffset;

                            // The hint uses the configured offsets, not the derived ones. Equal
                            // nonzero offsets on two type-2 messages, offsets configured on both,
                            // and an offset configured on exactly one each get their own error
                            // code; when neither was configured, the generic overlap code and hint
                            // remain.
                            if (dataSetOffset2 != 0 && dataSetOffset2 == dataSetOffset1 &&
                                uadpDataSetMessageElementList[otherIndex].DataSetMessage.DataSetMessageType == 2 &&
                                uadpDataSetMessageElementList[index].DataSetMessage.DataSetMessageType == 2)
                            {
                                messageCode = UAPubSubEngineErrorCodes.UadpDataSetMessageOverlapHintEventWithOffset;
                                hint = "An event dataset producing more than one dataset per publishing interval may be configured with a non-zero dataset offset.";
                            }
                            else if (dataSetOffset2 != 0 && dataSetOffset1 != 0)
                            {
                                messageCode = UAPubSubEngineErrorCodes.UadpDataSetMessageOverlapHintConflictingOffsets;
                                hint = "Conflicting dataset offsets (and/or sizes) might be configured for two different dataset writers.";
                            }
                            else if (dataSetOffset2 != 0 && dataSetOffset1 == 0 || (dataSetOffset2 == 0 && dataSetOffset1 != 0))
                            {
                                messageCode = UAPubSubEngineErrorCodes.UadpDataSetMessageOverlapHintPartialOffsets;
                                hint = "One dataset writer is configured with non-zero dataset offset, while the other is configured with a zero dataset offset.";
                            }

                            return OperationResult.Failure(new UAEngineException(messageCode, $"The dataset message #{index} at offset {dataSetOffset} with size {elementSize} overlaps the dataset message #{otherIndex} at offset {elementOffsets[otherIndex]} with size {elementSizes[otherIndex]} in UADP dataset payload formatter.\r\n" +
                                $"Hint: {hint}"));
                        }
                    }
                }
            }

            // Write the sizes later
            if (writeSizes)
            {
                // After the table is filled, the stream is moved back to the end of the last
                // element so the caller continues writing after the payload. A size over 65535
                // fails here, after all elements have already been written.
                var finalStreamPosition = stream.Position;

                stream.Seek(startPositionOfSizes, SeekOrigin.Begin);

                for (int index = 0; index < uadpDataSetMessageElementCount; index++)
                {
                    var elementSize = elementSizes[index];
                    if (elementSize > UInt16.MaxValue)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetMessageIncludedSizeExceeded, $"The dataset message #{index} has a size of {elementSize} bytes, exceeding the limit ({UInt16.MaxValue}) for payloads with included sizes in UADP dataset payload formatter."));
                    binaryEncoder.WriteUInt16(string.Empty, (ushort) elementSize);
                }

                stream.Seek(finalStreamPosition, SeekOrigin.Begin);
            }

            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            // Expected encoder exceptions become a failure result, after a ServiceResultException
            // has its message improved; any other exception propagates. The encoder is detached in
            // every case.
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
                if (exception is ServiceResultException serviceResultException)
                    serviceResultException.ImproveMessage();
                return ValueResult.Failure(exception);
            }

            throw;
        }
        finally
        {
            binaryEncoder.Detach();
        }
    }
}
