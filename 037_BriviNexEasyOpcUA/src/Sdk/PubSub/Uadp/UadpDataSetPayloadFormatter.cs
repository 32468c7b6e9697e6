/*
 * Lays out a UADP DataSet payload: an optional array of 16-bit message sizes, then each
 * DataSetMessage's header and raw body. ComputeHeaderSize predicts a header's byte count from a
 * content mask and message type, and FormatElement writes one header and body in flag order.
 * Format places each message right after the previous one or at a configured offset that is
 * relative to the network message, padding gaps and configured sizes. It rejects overruns and
 * overlaps, then seeks back to fill in the sizes array. Validation problems and expected encoder
 * exceptions come back as failed OperationResults; any other exception is rethrown.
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

#pragma warning disable 618  // Disable no-longer-used warnings, so that the obsolete code can compile
#pragma warning disable 414
#pragma warning disable 169

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// Holds no state of its own; each Format call builds a fresh encoder over the caller's stream
    /// and detaches it before returning.
    /// </summary>
    internal class UadpDataSetPayloadFormatter : MessageFormatter
    {
        /// <summary>
        /// Adds up header bytes only, not the body: 1 flags byte, plus 1 extended-flags byte when
        /// the condition below holds, then 2 for sequence number, 8 for timestamp, 2 for
        /// picoseconds, 2 for status and 4 each for major and minor version. For example, a key
        /// frame with SequenceNumber|Timestamp gives 1 + 1 + 2 + 8 = 12.
        /// </summary>
        public static int ComputeHeaderSize(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, byte dataSetMessageType)
        {
            var result = 0;
            result++;  // UADP Flags ("Version" and "Type" in OPC UA Specs)
            // The extended-flags byte is counted for any message type other than a key frame, or
            // whenever a timestamp or picoseconds field is present.
            if (dataSetMessageType != UadpDataSetMessage.DATA_KEY_FRAME_MESSAGE_TYPE ||
                ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.Timestamp) != 0) ||
                ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.PicoSeconds) != 0))
            {
                result++;  // Extended Flags 1
            }
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.SequenceNumber) != 0)
                result += 2;
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.Timestamp) != 0)
                result += 8;  // DateTime is 8 bytes
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.PicoSeconds) != 0)
                result += 2;
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.Status) != 0)
                result += 2;
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.MajorVersion) != 0)
                result += 4;
            if ((uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.MinorVersion) != 0)
                result += 4;

            return result;
        }

        /// <summary>
        /// Writes one DataSetMessage with no length prefix and no alignment: the flags byte, the
        /// optional extended-flags byte, the optional header fields in the order of their flag
        /// bits, then MessageData copied as raw bytes.
        /// </summary>
        public static void FormatElement(UadpDataSetMessageContentMask uadpDataSetMessageContentMask, [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] BinaryEncoder binaryEncoder)
        {
            var uadpDataSetMessageIsValid = uadpDataSetMessage.IsValid;
            var uadpDataSetMessageEncodingFlags = uadpDataSetMessage.EncodingFlags;
            var uadpDataSetMessageContentIncludeSequenceNumber = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.SequenceNumber) != 0;
            var uadpDataSetMessageContentIncludeStatus = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.Status) != 0;
            var uadpDataSetMessageContentIncludeMajorVersion = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.MajorVersion) != 0;
            var uadpDataSetMessageContentIncludeMinorVersion = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.MinorVersion) != 0;
            var dataSetMessageType = uadpDataSetMessage.DataSetMessageType;
            var uadpDataSetMessageContentIncludeTimestamp = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.Timestamp) != 0;
            var uadpDataSetMessageContentIncludePicoSeconds = (uadpDataSetMessageContentMask & UadpDataSetMessageContentMask.PicoSeconds) != 0;

            // Compute 1st extension byte flags.
            var extendedFlags1 = dataSetMessageType;
            // The low bits of extended flags 1 hold the message type; bit 4 (16) marks a timestamp
            // and bit 5 (32) marks picoseconds. Example: message type 0 with a timestamp gives 16,
            // so the byte is written.
            if (uadpDataSetMessageContentIncludeTimestamp)
                extendedFlags1 |= 16;  // Timestamp
            if (uadpDataSetMessageContentIncludePicoSeconds)
                extendedFlags1 |= 32;  // PicoSeconds
            // When the message type is 0 and neither timestamp nor picoseconds is present, the
            // byte is omitted and bit 7 of the flags byte stays clear.
            var extendedFlags1Included = extendedFlags1 != 0;

            // Compute flags byte
            byte flags = 0;
            if (uadpDataSetMessageIsValid)
                flags |= 1;  // Valid
            // The encoding value is shifted left by one so that it sits in bits 1 to 2, just above
            // the Valid bit.
            flags |= (byte)(uadpDataSetMessageEncodingFlags << 1);  // byte FieldEncoding that occupies bits 1-2
            if (uadpDataSetMessageContentIncludeSequenceNumber)
                flags |= 8;  // SequenceNumber
            if (uadpDataSetMessageContentIncludeStatus)
                flags |= 16;  // Status
            if (uadpDataSetMessageContentIncludeMajorVersion)
                flags |= 32;  // MajorVersion
            if (uadpDataSetMessageContentIncludeMinorVersion)
                flags |= 64;  // MinorVersion
            // Bit 7 tells a reader that an extended-flags byte follows the flags byte.
            if (extendedFlags1Included)
                flags |= 128;  // ExtendedFlags1

            // Write DataSetMessage header
            binaryEncoder.WriteByte(null, flags);
            if (extendedFlags1Included)
                binaryEncoder.WriteByte(null, extendedFlags1);

            // The optional fields are written in this order: sequence number, timestamp,
            // picoseconds, status, major version, minor version. A reader parses them in that
            // order, so the order must stay in step with the flag bits above.
            if (uadpDataSetMessageContentIncludeSequenceNumber)
            {
                var sequenceNumber = uadpDataSetMessage.DataSetMessageSequenceNumber;
                // The cast keeps only the low 16 bits, so a sequence number of 65537 is written as
                // 1.
                binaryEncoder.WriteUInt16(null, (ushort)sequenceNumber);
            }

            if (uadpDataSetMessageContentIncludeTimestamp)
            {
                // The DateTime takes 8 bytes on the wire, which matches the 8 counted in
                // ComputeHeaderSize.
                binaryEncoder.WriteDateTime(null, uadpDataSetMessage.Timestamp);
            }

            if (uadpDataSetMessageContentIncludePicoSeconds)
            {
                binaryEncoder.WriteUInt16(null, uadpDataSetMessage.Picoseconds);
            }

            if (uadpDataSetMessageContentIncludeStatus)
            {
                // Status
                binaryEncoder.WriteUInt16(null, uadpDataSetMessage.Status);
            }

            if (uadpDataSetMessageContentIncludeMajorVersion)
            {
                binaryEncoder.WriteUInt32(null, uadpDataSetMessage.MetaDataVersionMajorVersion);
            }

            if (uadpDataSetMessageContentIncludeMinorVersion)
            {
                binaryEncoder.WriteUInt32(null, uadpDataSetMessage.MetaDataVersionMinorVersion);
            }

            // Write DataSetMessage body
            var messageData = uadpDataSetMessage.MessageData;
            // The body has no length prefix, so its extent can only be recovered from the sizes
            // array or from a configured size.
            binaryEncoder.WriteRawBytes(messageData, 0, messageData.Length);
        }

        /// <summary>
        /// Lays out all messages in list order and returns on the first failure. Any bytes written
        /// before that failure stay in the stream. A negative offsetInNetworkMessage means the
        /// payload's position in the network message is unknown.
        /// </summary>
        [NotNull]
        public OperationResult Format(bool allowSizes,
            [NotNull] IReadOnlyList<UadpDataSetMessageElement> uadpDataSetMessageElementList,
            int offsetInNetworkMessage, [NotNull] Stream stream)
        {
            var encoder = new BinaryEncoder(stream, ServiceMessageContext, false);
            try
            {
                // Every absolute position is computed relative to this start. The sizes array, if
                // any, also begins here.
                var startPosition = stream.Position;

                var dataSetMessageCount = uadpDataSetMessageElementList.Count;
                var dataSetMessageSizes = new long[dataSetMessageCount];
                // Sizes are written only when allowed and when the count is not exactly one; a
                // single message never carries a sizes array.
                var sizesIncluded = dataSetMessageCount != 1 && allowSizes;
                if (sizesIncluded)
                {
                    // Example: 32768 messages need 65536 bytes of sizes, which is more than 65535,
                    // so the call fails before anything is written.
                    if (dataSetMessageCount * 2 > UInt16.MaxValue)
                    {
                        return OperationResult.Failure(new UAEngineException(24115,
                            $"There are {dataSetMessageCount} dataset messages, and their sizes are included in the UADP DataSet Payload, leaving no room for actual DataSetMessages content."));
                    }

                    // Write placeholders for the sizes array.
                    for (var index = 0; index < dataSetMessageCount; index++)
                    {
                        // Zeros reserve room so that the messages start after the array; the real
                        // values are written into these slots after the loop.
                        encoder.WriteUInt16(null, 0);
                    }
                }

                var dataSetMessageOffsets = new long[dataSetMessageCount];
                for (var dataSetMessageIndex = 0; dataSetMessageIndex < dataSetMessageCount; dataSetMessageIndex++)
                {
                    // A DataSetOffset of 0 means auto-placement, and a configured size of 0 means
                    // no fixed size.
                    var (dataSetOffset, configuredSize, _, uadpDataSetMessageContentMask, uadpDataSetMessage, _) =
                        uadpDataSetMessageElementList[dataSetMessageIndex];

                    long absoluteOffset;
                    long dataSetMessageOffset = dataSetOffset;

                    if (dataSetMessageOffset == 0)
                    {
                        // Auto-increment - the dataset message will be placed right after another.
                        // Thus, the offset passed in may have 0 as the first element (because 0 means auto-increment).
                        absoluteOffset = stream.Position;
                        // Example: offsetInNetworkMessage 20, start 100 and current position 110
                        // give offset 30. When the network offset is unknown, the offset stays 0,
                        // and that leaves this message out of the overlap checks.
                        if (offsetInNetworkMessage >= 0)
                        {
                            dataSetMessageOffset = offsetInNetworkMessage + (absoluteOffset - startPosition);
                        }
                    }
                    else
                    {
                        // Dataset offset specified.
                        if (offsetInNetworkMessage < 0)
                        {
                            // An explicit offset is relative to the network message, so it cannot
                            // be mapped onto the stream without knowing where the payload starts.
                            return OperationResult.Failure(new UAEngineException(24116,
                                $"Cannot position dataset message #{dataSetMessageIndex} with dataset offset {dataSetMessageOffset}, because the offset in the network message is unknown in UADP dataset payload formatter."));
                        }

                        if (dataSetMessageOffset < offsetInNetworkMessage)
                        {
                            return OperationResult.Failure(new UAEngineException(24117,
                                $"The dataset offset {dataSetMessageOffset} of dataset message #{dataSetMessageIndex} is less than the payload offset {offsetInNetworkMessage} in UADP dataset payload formatter."));
                        }

                        // Example: dataset offset 50, payload offset 20 and start position 100
                        // give absolute position 130.
                        absoluteOffset = (dataSetMessageOffset - offsetInNetworkMessage) + startPosition;
                        // Seeking back into bytes already written lets this message overwrite
                        // earlier output; the overlap check below reports clashes with earlier
                        // messages whose offset and size are both non-zero.
                        if (absoluteOffset < stream.Length)
                        {
                            // The offset lies within the part of the buffer already written by previous dataset messages.
                            // Just seek to that position.
                            stream.Seek(absoluteOffset, SeekOrigin.Begin);
                        }
                        else
                        {
                            // If the absolute offset lies at or after the current end of the stream, continue from the end, and write padding if needed.
                            stream.Seek(0, SeekOrigin.End);
                            // Example: stream length 120 and absolute position 130 mean 10 padding
                            // bytes are written before the message.
                            if (absoluteOffset > stream.Length)
                                encoder.WritePadding(absoluteOffset - stream.Length);
                        }

                        // Note: If positioned exactly at the end of the stream, nothing special is needed.
                    }

                    // The recorded value is the offset relative to the network message, or 0 when
                    // it is unknown; the overlap checks read it back.
                    dataSetMessageOffsets[dataSetMessageIndex] = dataSetMessageOffset;

                    FormatElement(uadpDataSetMessageContentMask, uadpDataSetMessage, encoder);

                    // Measured before any padding; when padding is written below, the size becomes
                    // the configured size, so the sizes array holds the padded length.
                    var trueSizeForThisDataSetMessage = stream.Position - absoluteOffset;
                    // A configured size of 0 puts no limit on the message and adds no padding.
                    if (configuredSize != 0)
                    {
                        // If too long, fail - wrong configuration.
                        if (trueSizeForThisDataSetMessage > configuredSize)
                        {
                            return OperationResult.Failure(new UAEngineException(24118,
                                $"The dataset message #{dataSetMessageIndex} has a true size of {trueSizeForThisDataSetMessage} bytes, overrunning its configured size {configuredSize} in UADP dataset payload formatter."));
                        }

                        // If too short, pad so that it matches the configured size.
                        if (trueSizeForThisDataSetMessage < configuredSize)
                        {
                            // The padding advances the stream so that an auto-offset message that
                            // follows starts after the configured size, and is counted in the size.
                            encoder.WritePadding(configuredSize - trueSizeForThisDataSetMessage);
                            trueSizeForThisDataSetMessage = configuredSize;
                        }
                    }

                    // This is the padded size when a configured size applies; both the overlap
                    // check and the sizes array use it.
                    dataSetMessageSizes[dataSetMessageIndex] = trueSizeForThisDataSetMessage;

                    // Now check for overlaps.
                    if (dataSetMessageOffset != 0 && trueSizeForThisDataSetMessage != 0)
                    {
                        // The current message's range is tested against each earlier message,
                        // skipping any earlier message whose recorded offset or size is 0.
                        var trueDataSetMessageRange = Int64Range.CreateFromSize(dataSetMessageOffset,
                            trueSizeForThisDataSetMessage);
                        for (var otherDataSetMessageIndex = 0;
                             otherDataSetMessageIndex < dataSetMessageIndex;
                             otherDataSetMessageIndex++)
                        {
                            if (!(dataSetMessageOffsets[otherDataSetMessageIndex] == 0 ||
                                  dataSetMessageSizes[otherDataSetMessageIndex] == 0)
                                &&
                                Int64Range.CreateFromSize(dataSetMessageOffsets[otherDataSetMessageIndex],
                                    dataSetMessageSizes[otherDataSetMessageIndex]).Overlaps(
                                    trueDataSetMessageRange))
                            {
                                // When both configured offsets are 0, none of the branches below
                                // match, so the error keeps code 24119 and the hint "None.".
                                int subErrorCode = 24119;
                                var hint = "None.";
                                // The configured DataSetOffset values are read here rather than
                                // the computed offsets, so that an auto-placed message can be told
                                // apart from one placed explicitly.
                                var currentDataSetOffset = uadpDataSetMessageElementList[dataSetMessageIndex].DataSetOffset;
                                var otherDataSetOffset = uadpDataSetMessageElementList[otherDataSetMessageIndex].DataSetOffset;
                                // Both writers have the same non-zero dataset offset, and both produce event messages.
                                if (otherDataSetOffset != 0 && otherDataSetOffset == currentDataSetOffset &&
                                    uadpDataSetMessageElementList[otherDataSetMessageIndex].DataSetMessage.DataSetMessageType == UadpDataSetMessage.EVENT_MESSAGE_TYPE &&
                                    uadpDataSetMessageElementList[dataSetMessageIndex].DataSetMessage.DataSetMessageType == UadpDataSetMessage.EVENT_MESSAGE_TYPE)
                                {
                                    subErrorCode = 24120;
                                    hint = "An event dataset producing more than one dataset per publishing interval may be configured with a non-zero dataset offset.";
                                }
                                else if (otherDataSetOffset != 0 && currentDataSetOffset != 0)
                                {
                                    subErrorCode = 24121;
                                    hint = "Conflicting dataset offsets (and/or sizes) might be configured for two different dataset writers.";
                                }
                                else if ((otherDataSetOffset != 0 && currentDataSetOffset == 0) ||
                                         (otherDataSetOffset == 0 && currentDataSetOffset != 0))
                                {
                                    subErrorCode = 24122;
                                    hint = "One dataset writer is configured with non-zero dataset offset, while the other is configured with a zero dataset offset.";
                                }

                                return OperationResult.Failure(new UAEngineException(subErrorCode,
                                    $"The dataset message #{dataSetMessageIndex} at offset {dataSetMessageOffset} with size {trueSizeForThisDataSetMessage} overlaps the dataset message #{otherDataSetMessageIndex} at offset {dataSetMessageOffsets[otherDataSetMessageIndex]} with size {dataSetMessageSizes[otherDataSetMessageIndex]} in UADP dataset payload formatter.\r\nHint: {hint}"));
                            }
                        }
                    }
                }

                if (sizesIncluded)
                {
                    // Fill the placeholders for the sizes
                    var tempOffset = stream.Position;
                    // The write position returns to the reserved slots at the start of the
                    // payload, and each size overwrites its zero placeholder in list order.
                    stream.Seek(startPosition, SeekOrigin.Begin);
                    for (var dataSetMessageIndex = 0; dataSetMessageIndex < dataSetMessageCount; dataSetMessageIndex++)
                    {
                        var dataSetMessageSize = dataSetMessageSizes[dataSetMessageIndex];
                        // Each slot is 16 bits wide, so a message longer than 65535 bytes, padding
                        // included, cannot be recorded.
                        if (dataSetMessageSize > UInt16.MaxValue)
                        {
                            return OperationResult.Failure(new UAEngineException(24123,
                                $"The dataset message #{dataSetMessageIndex} has a size of {dataSetMessageSize} bytes, exceeding the limit ({UInt16.MaxValue}) for payloads with included sizes in UADP dataset payload formatter."));
                        }
                        encoder.WriteUInt16(null, (ushort)dataSetMessageSize);
                    }
                    // The position is restored to where the last message ended, so the caller
                    // continues writing after the payload.
                    stream.Seek(tempOffset, SeekOrigin.Begin);
                }

                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Only exceptions that BinaryEncoderUtilities classes as expected become failure
                // results; any others propagate to the caller.
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                {
                    (exception as ServiceResultException)?.ImproveMessage();  // Seems to be useful
                    return ValueResult.Failure(exception);
                }

                throw;
            }
            finally
            {
                // This runs on every exit, including the early failure returns, so the encoder is
                // detached from the caller's stream each time.
                encoder.Detach();
            }
        }
    }
}
