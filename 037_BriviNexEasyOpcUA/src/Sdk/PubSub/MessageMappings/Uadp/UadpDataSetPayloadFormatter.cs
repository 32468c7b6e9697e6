/*
 * Writes a UADP dataset payload: an optional block of 16-bit message sizes, followed by the
 * dataset messages, each a flags header plus its already encoded message data. Format reserves the
 * sizes block first. It then places each message either at the next stream position or at a
 * configured dataset offset turned into a stream position, pads messages up to any configured
 * size, and rejects overlaps between positioned messages. Finally it seeks back to fill in the
 * sizes. ComputeHeaderSize predicts how many header bytes FormatElement writes for the same mask
 * and message type, so the two must change together. Expected exceptions become failure results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

#region class UadpDataSetPayloadFormatter

/// <summary>
/// Formatter for the payload containing dataset messages.
/// </summary>
internal class UadpDataSetPayloadFormatter
{
    /// <summary>
    /// Service Message Context.
    /// </summary>
    [NotNull]
    protected ServiceMessageContext ServiceMessageContext { get; } = new();

    /// <summary>
    /// Adds up the header bytes field by field in the order FormatElement writes them, leaving out
    /// the message data. For example, a data key frame (type 0) with SequenceNumber and Timestamp
    /// gives 1 + 1 + 2 + 8 = 12; the Flags2 byte counts because Timestamp is set. With only
    /// SequenceNumber the result is 1 + 2 = 3.
    /// </summary>
    public static int ComputeHeaderSize(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, byte dataSetMessageType)
    {
        var result = 0;

        // Flags1 byte
        result++;

        // Flags2 byte (dataset message type 0 is a data key frame).
        if (dataSetMessageType != 0 ||
            uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp) ||
            uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds))
        {
            result++;
        }

        // Sequence number.
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber))
        {
            result += 2;
        }

        // Timestamp;
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp))
        {
            result += 8;
        }

        // Picoseconds.
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds))
        {
            result += 2;
        }

        // Status.
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Status))
        {
            result += 2;
        }

        // ConfigurationVersionMajorVersion.
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MajorVersion))
        {
            result += 4;
        }

        // ConfigurationVersionMinorVersion.
        if (uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MinorVersion))
        {
            result += 4;
        }

        return result;
    }

    /// <summary>
    /// Writes Flags1, then Flags2 if needed, then the optional fields in the order sequence number,
    /// timestamp, picoseconds, status, major version and minor version, and last the raw message
    /// data. The content mask decides which optional fields appear. Validity, field encoding,
    /// message type and the field values come from the message.
    /// </summary>
    public static void FormatElement(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, [NotNull] UadpDataSetMessage uadpDataSetMessage,
        [NotNull] BinaryEncoder binaryEncoder)
    {
        var isValid = uadpDataSetMessage.IsValid;
        var encodingFlags = uadpDataSetMessage.EncodingFlags;
        var sequenceNumber = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.SequenceNumber);
        var status = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Status);
        var configurationVersionMajorVersion = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MajorVersion);
        var configurationVersionMinorVersion = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.MinorVersion);
        // The second byte is needed if the message type is not a data key frame, or if timestamp or picoseconds are present.
        var dataSetMessageType = uadpDataSetMessage.DataSetMessageType;
        var timestamp = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.Timestamp);
        var picoseconds = uadpDataSetMessageContentMask.HasFlag(UadpDataSetMessageContentMask.PicoSeconds);
        // Flags2 carries the message type in its low bits, with bit 4 for timestamp and bit 5 for
        // picoseconds. For example, type 1 with a timestamp gives 0x11.
        var flags2Byte = (byte)dataSetMessageType;
        if (timestamp)
        {
            flags2Byte |= 1 << 4;
        }

        if (picoseconds)
        {
            flags2Byte |= 1 << 5;
        }

        // Flags2 is written only when it is non-zero, so a data key frame without timestamp or
        // picoseconds leaves it out, which matches ComputeHeaderSize.
        var writeFlags2 = flags2Byte != 0;

        // Flags:

        // Flags1 byte - bit 0: dataset message is valid, bits 1-2: field encoding.
        var flags1Byte = (byte)0;
        if (isValid)
        {
            flags1Byte |= 1;
        }

        // Field encoding sits in bits 1 and 2. For example, a valid message with encoding 1 and a
        // sequence number gives 0x01 | 0x02 | 0x08 = 0x0B.
        flags1Byte |= (byte)(encodingFlags << 1);
        if (sequenceNumber) flags1Byte |= 1 << 3;
        if (status) flags1Byte |= 1 << 4;
        if (configurationVersionMajorVersion) flags1Byte |= 1 << 5;
        if (configurationVersionMinorVersion) flags1Byte |= 1 << 6;
        // Bit 7 tells a reader that a Flags2 byte follows.
        if (writeFlags2) flags1Byte |= 1 << 7;
        // Write the results.

        // Write the Flags1 byte.
        binaryEncoder.WriteByte(string.Empty, flags1Byte);

        // Write the Flags2 byte, if needed.
        if (writeFlags2)
        {
            binaryEncoder.WriteByte(string.Empty, flags2Byte);
        }

        if (sequenceNumber)
        {
            var dataSetMessageSequenceNumber = uadpDataSetMessage.DataSetMessageSequenceNumber;
            // Only the low 16 bits are sent, and unchecked stops the cast from throwing in a
            // checked context, so 65537 is written as 1.
            binaryEncoder.WriteUInt16(string.Empty, unchecked((ushort)dataSetMessageSequenceNumber));
        }

        if (timestamp)
        {
            binaryEncoder.WriteDateTime(string.Empty, uadpDataSetMessage.Timestamp);
        }

        if (picoseconds)
        {
            binaryEncoder.WriteUInt16(string.Empty, uadpDataSetMessage.Picoseconds);
        }

        if (status)
        {
            binaryEncoder.WriteUInt16(string.Empty, uadpDataSetMessage.Status);
        }

        if (configurationVersionMajorVersion)
        {
            binaryEncoder.WriteUInt32(string.Empty, uadpDataSetMessage.ConfigurationVersionMajorVersion);
        }

        if (configurationVersionMinorVersion)
        {
            binaryEncoder.WriteUInt32(string.Empty, uadpDataSetMessage.ConfigurationVersionMinorVersion);
        }

        var messageData = uadpDataSetMessage.MessageData;
        // The message data is copied byte for byte after the header; this method neither encodes
        // nor checks it.
        binaryEncoder.WriteRawBytes(messageData, 0, messageData.Length);
    }

    /// <summary>
    /// Configuration problems and expected I/O errors come back as a failure result, not as
    /// exceptions. The stream must support seeking when sizes are included or when a message has a
    /// non-zero dataset offset. offsetInNetworkMessage is the offset of the stream's starting
    /// position inside the network message, or negative when that offset is unknown.
    /// </summary>
    [NotNull]
    public OperationResult Format(bool allowSizes, [NotNull, ItemNotNull] IReadOnlyList<UadpDataSetMessageElement> uadpDataSetMessageElementList,
        int offsetInNetworkMessage, [NotNull] Stream stream)
    {
        // A new encoder is built for each call over the caller's stream, using this instance's
        // message context.
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext);
        try
        {
            var firstOffset = stream.Position;
            var dataSetMessageCount = uadpDataSetMessageElementList.Count;
            var sizesFieldOffset = -1L;
            var sizes = new long[dataSetMessageCount];
            // A single message never gets a sizes block, whatever allowSizes says.
            var includeSizes = dataSetMessageCount != 1 && allowSizes;
            if (includeSizes)
            {
                // Each size takes 2 bytes, so 32768 or more messages would need at least 65536
                // bytes for the sizes alone, and that fails here.
                if (dataSetMessageCount * sizeof(ushort) > ushort.MaxValue)
                {
                    return OperationResult.Failure(new CustomException(
                        $"There are {dataSetMessageCount} dataset messages, and their sizes are included in the UADP DataSet Payload, leaving no room for actual DataSetMessages content."));
                }

                // Save position.
                sizesFieldOffset = stream.Position;
                // Write sizes in place.
                for (var index = 0; index < dataSetMessageCount; index++)
                {
                    // Zero placeholders reserve 2 bytes per message. The real sizes are written
                    // over them after every message has been formatted.
                    binaryEncoder.WriteUInt16(string.Empty, default);
                }
            }

            var dataSetMessageOffsetList = new long[dataSetMessageCount];
            for (var index = 0; index < dataSetMessageCount; index++)
            {
                var (dataSetOffset, size, _, uadpDataSetMessageContentMask, uadpDataSetMessage) = uadpDataSetMessageElementList[index];
                var currentOffset = stream.Position;

                // Determine the dataset offset to write.
                // If the offset (actual) is zero, compute based on the stream position and offsetInNetworkMessage.
                var currentDataSetOffset = (long)dataSetOffset;
                // A zero configured offset means the message goes at the current position. Its
                // offset in the network message is worked out only when offsetInNetworkMessage is
                // known; otherwise it stays zero and the message is left out of the overlap check.
                // For example, with offsetInNetworkMessage 20, a stream that started at 100 and is
                // now at 130, the recorded offset is 50.
                if (currentDataSetOffset == 0)
                {
                    if (offsetInNetworkMessage >= 0)
                    {
                        currentDataSetOffset = offsetInNetworkMessage + (currentOffset - firstOffset);
                    }
                }
                else
                {
                    // offset is not zero, write at specified offset.
                    if (offsetInNetworkMessage < 0)
                    {
                        return OperationResult.Failure(new CustomException(
                            $"Cannot position dataset message #{index} with dataset offset {currentDataSetOffset}, because the offset in the network message in unknown in UADP dataset payload formatter."));
                    }

                    // We need access to offset in network message to be able to compute the dataset offset.
                    // If the stream is not at the "needed" position, seek to that position.
                    currentOffset = (currentDataSetOffset - offsetInNetworkMessage) + firstOffset;
                    // A configured offset is mapped back to a stream position. With
                    // offsetInNetworkMessage 20 and a start of 100, offset 50 gives position 130.
                    // If that position lies inside the written data, the stream seeks there, which
                    // can move it backwards; if it lies past the end, zeros fill the gap.
                    if (currentOffset <= stream.Length)
                    {
                        stream.Seek(currentOffset, SeekOrigin.Begin);
                    }
                    else if (currentOffset > stream.Length)
                    {
                        // Cannot seek (position) outside stream.
                        // Not sure what this means, write zeros.
                        binaryEncoder.WritePadding(currentOffset - stream.Length);
                    }
                }

                // Save the obtained dataset offset.
                dataSetMessageOffsetList[index] = currentDataSetOffset;

                // Format the dataset message.
                FormatElement(uadpDataSetMessageContentMask, uadpDataSetMessage, binaryEncoder);
                // The size is measured from the message's own start position, so zeros written
                // before a positioned message are not counted.
                var trueSize = stream.Position - currentOffset;
                // If there is a specified size, check and adjust accordingly.
                if (size != 0)
                {
                    // A configured non-zero size is a fixed slot. Larger content fails, and
                    // smaller content is padded with zeros; for example, 10 bytes in a 16-byte
                    // slot get 6 zero bytes and record size 16.
                    if (trueSize > size)
                    {
                        return OperationResult.Failure(new CustomException(
                            $"The dataset message #{index} has a true size of {trueSize} bytes, overrunning its configured size {size} in UADP dataset payload formatter."));
                    }

                    // If the true size is smaller than the fixed size, write padding (zeros).
                    if (trueSize < size)
                    {
                        // Padding is part of the message, so the recorded size is the configured
                        // one.
                        binaryEncoder.WritePadding(size - trueSize);
                        trueSize = size;
                    }
                }

                // Save the obtained size.
                sizes[index] = trueSize;

                // If non-zero offset and non-zero size, check for overruns.
                if (currentDataSetOffset != 0 && trueSize != 0)
                {
                    // Each message with a non-zero offset and size is compared with every earlier
                    // message that also has both. Messages whose offset stayed zero are never
                    // compared.
                    var thisRange = Int64Range.CreateFromSize(currentDataSetOffset, trueSize);
                    for (var otherIndex = 0; otherIndex < index; otherIndex++)
                    {
                        if (dataSetMessageOffsetList[otherIndex] != 0 &&
                            sizes[otherIndex] != 0 &&
                            Int64Range.CreateFromSize(dataSetMessageOffsetList[otherIndex], sizes[otherIndex]).Overlaps(thisRange))
                        {
                            // The hint only suggests a likely configuration cause, based on the
                            // configured offsets and message types. Whatever hint is chosen, the
                            // result is a failure.
                            var hint = "None.";
                            // Dataset message type 2 is an event.
                            if (uadpDataSetMessageElementList[otherIndex].DataSetOffset != 0 
                                && uadpDataSetMessageElementList[otherIndex].DataSetOffset == uadpDataSetMessageElementList[index].DataSetOffset
                                && uadpDataSetMessageElementList[otherIndex].DataSetMessage.DataSetMessageType == 2 
                                && uadpDataSetMessageElementList[index].DataSetMessage.DataSetMessageType == 2)
                            {
                                hint = "An event dataset producing more than one dataset per publishing interval may be configured with a non-zero dataset offset.";
                            }
                            else if (uadpDataSetMessageElementList[otherIndex].DataSetOffset != 0 && uadpDataSetMessageElementList[index].DataSetOffset != 0)
                            {
                                hint = "Conflicting dataset offsets (and/or sizes) might be configured for two different dataset writers.";
                            }
                            else if (uadpDataSetMessageElementList[otherIndex].DataSetOffset != 0 && uadpDataSetMessageElementList[index].DataSetOffset == 0
                              || uadpDataSetMessageElementList[otherIndex].DataSetOffset == 0 && uadpDataSetMessageElementList[index].DataSetOffset != 0)
                            {
                                hint = "One dataset writer is configured with non-zero dataset offset, while the other is configured with a zero dataset offset.";
                            }

                            return OperationResult.Failure(new CustomException(
                                $"The dataset message #{index} at offset {currentDataSetOffset} with size {trueSize} overlaps the dataset message #{otherIndex} at offset {dataSetMessageOffsetList[otherIndex]} with size {sizes[otherIndex]} in UADP dataset payload formatter.\r\n" +
                                $"Hint: {hint}"));
                        }
                    }
                }
            }

            // The sizes are written over the placeholders. The position after the last message is
            // saved and restored so the caller keeps writing after the payload.
            if (includeSizes)
            {
                // Save position.
                var oldPosition = stream.Position;
                // Seek to sizes field, write sizes.
                stream.Seek(sizesFieldOffset, SeekOrigin.Begin);
                for (var index = 0; index < dataSetMessageCount; index++)
                {
                    var size = sizes[index];
                    // The sizes array holds longs, so a message over 65535 bytes is rejected here
                    // instead of being cut short by the cast.
                    if (size > ushort.MaxValue)
                    {
                        return OperationResult.Failure(new CustomException(
                            $"The dataset message #{index} has a size of {size} bytes, exceeding the limit ({ushort.MaxValue}) for payloads with included sizes in UADP dataset payload formatter."));
                    }

                    binaryEncoder.WriteUInt16(string.Empty, (ushort)size);
                }

                // Restore position.
                stream.Seek(oldPosition, SeekOrigin.Begin);
            }

            return OperationResult.Success;
        }
        catch (Exception exception) when (exception.IsExpectedException())
        {
            // Only exceptions that IsExpectedException accepts become a failure result; all others
            // propagate.
            return ValueResult.Failure(exception);
        }
    }
}

#endregion
