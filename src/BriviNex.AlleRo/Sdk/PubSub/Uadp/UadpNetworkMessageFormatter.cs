using BriviNex.BaseLib.IO.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    /// <summary>
    /// Encodes UADP NetworkMessages and computes the envelope sizes around a payload; the size
    /// helpers return -1 when a callback reports a negative count or size, and callers must treat
    /// that as "cannot compute".
    /// </summary>
    internal class UadpNetworkMessageFormatter : MessageFormatter
    {
        /// <summary>
        /// Envelope = everything except the payload: header bytes before it plus security footer
        /// and signature after it. A -1 from the offset computation makes this return -1.
        /// </summary>
        public static int ComputeEnvelopeSize(
            UadpNetworkMessageContentMask uadpNetworkMessageContentMask, [CanBeNull] object publisherId,
            bool securityHeaderEnabled, bool isChunkMessage, byte networkMessageType, bool isEncrypted, long payloadSize,
            [NotNull] Func<int> dataSetWriterIdCountFunction, [NotNull] Func<int> promotedFieldsSizeFunction,
            [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction,
            [NotNull] Func<int> signatureSizeFunction)
        {
            var payloadOffset = ComputePayloadOffset( uadpNetworkMessageContentMask, publisherId, securityHeaderEnabled,
                isChunkMessage, networkMessageType, isEncrypted, payloadSize,
                dataSetWriterIdCountFunction, promotedFieldsSizeFunction, messageNonceSizeFunction, securityFooterSizeFunction);
            if (payloadOffset < 0)
                return -1;

            var footerSize = ComputeFooterSize(securityHeaderEnabled, payloadSize,
                securityFooterSizeFunction, signatureSizeFunction);

            return payloadOffset + footerSize;
        }

        /// <summary>
        /// Footer bytes after the payload; zero whenever there is no security header, whatever the
        /// callbacks would report.
        /// </summary>
        public static int ComputeFooterSize(bool securityHeaderEnabled, long payloadSize,
            [NotNull] Func<long, int> securityFooterSizeFunction, [NotNull] Func<int> signatureSizeFunction)
        {
            if (!securityHeaderEnabled)
                return 0;
            var securityFooterSize = securityFooterSizeFunction.Invoke(payloadSize);

            // The footer callback reports -1 for "no footer reserved", so -1 contributes nothing.
            // Other negative values are passed through and would reduce the total.
            if (securityFooterSize == -1)
                securityFooterSize = 0;

            // The signature size is counted whenever the security header is enabled, even if the
            // message is not signed.
            var signatureSize = signatureSizeFunction.Invoke();
            return securityFooterSize + signatureSize;
        }

        /// <summary>
        /// Size of the PayloadHeader only. Returns -1 when the writer ID count callback reports a
        /// negative count.
        /// </summary>
        public static int ComputePayloadHeaderSize(bool isChunkMessage, byte networkMessageType,
            [NotNull] Func<int> dataSetWriterIdCountFunction)
        {
            var result = 0;
            // From "OPC 10000-14, 1.04": Table 120 - NetworkMessage Layout and Table 155 - DataSetMessage Header Field Encoding

            if (isChunkMessage)
            {
                // DataSetWriterId (UInt16)
                result += sizeof(ushort);
            }

            else
            {
                // Network message types other than 0 contribute no header bytes here. Format
                // rejects them when a PayloadHeader is requested, so the size and the written
                // bytes agree only for type 0 or chunks.
                switch (networkMessageType)
                {
                case 0: // NetworkMessageType == DataSetMessage

                    // Count (Byte)
                    result += sizeof(byte);

                    // DataSetWriterIds (UInt16)
                    var dataSetWriterIdCount = dataSetWriterIdCountFunction.Invoke();
                    // A negative count from the callback means the count is unknown, and the whole
                    // offset computation reports -1.
                    if (dataSetWriterIdCount < 0)
                        return -1;
                    // Example: 3 writer IDs give 1 + 3 * 2 = 7 bytes.
                    result += dataSetWriterIdCount * sizeof(ushort);
                    break;

                case 1: // NetworkMessageType == DiscoveryRequest
                    // The header is empty?
                    break;

                case 2: // NetworkMessageType == DiscoveryResponse
                    // The header is empty?
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Number of bytes written before the payload. It must follow the same flag rules as
        /// Format, or the reserved size will not match the written bytes. Returns -1 when a size
        /// callback fails.
        /// </summary>
        public static int ComputePayloadOffset(UadpNetworkMessageContentMask uadpNetworkMessageContentMask, [CanBeNull] object publisherId,
            bool securityHeaderEnabled, bool isChunkMessage, byte networkMessageType, bool isEncrypted, long payloadSize,
            [NotNull] Func<int> dataSetWriterIdCountFunction, [NotNull] Func<int> promotedFieldsSizeFunction,
            [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
        {
            var result = 0;

            // Start to compute UADP network message size
            // From "OPC 10000-14, 1.04" - "Table 120 - NetworkMessage Layout"

            // NetworkMessageHeader DataSetMessageHeader SecurityHeader PayloadHeader Payload SecurityFooter Reply/Request
            //                     |---------------------------------------------------------------------|

            // Start of UADP Network Message header
            // NetworkMessageHeader = UADPVersion + PublisherId + DataSetClassId + GroupHeader + Timestamp + PicoSeconds + PromotedFields

            // UADPVersion (8) is 1 byte Mandatory field, the size is always 1 byte
            result += 1;

            // ExtendedFlags2 is not mandatory field, it is used only when chunking, promoted fields or a non-DataSetMessage type is needed
            var extendedFlag1Enabled =
                isChunkMessage
                || uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields)
                || networkMessageType != 0;

            // This condition must match how Format decides whether ExtendedFlags1 is written.
            // Format writes it whenever any of its bits is non-zero, including a non-byte
            // PublisherId type.
            if (
                ((publisherId is byte || !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId))
                 && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId))
                && !securityHeaderEnabled
                && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp)
                && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds)
                && !extendedFlag1Enabled
            )
            {
                // If PublisherId is byte or disabled and no other ExtendedFlags1 field is needed, ExtendedFlags1 is omitted
            }
            else
                // Otherwise, ExtendedFlags1 must be available
            {
                // ExtendedFlags1 (8) is 1 byte field, the size is always 1 byte
                result += 1;
            }

            // ExtendedFlags2 is written only for chunks, promoted fields or non-zero message
            // types, and it follows ExtendedFlags1.
            if (extendedFlag1Enabled)
            {
                // ExtendedFlags2 is 1 byte field
                result += 1;
            }

            // Start of NetworkMessage Header

            // PublisherId (9) is not mandatory field
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId))
            {
                var publisherIdSize = 0;
                // A PublisherId of any other type adds 0 bytes, and Format writes nothing for it
                // either.
                switch (publisherId)
                {
                case byte _:
                    publisherIdSize = sizeof(byte);
                    break;
                case ushort _:
                    publisherIdSize = sizeof(ushort);
                    break;
                case uint _:
                    publisherIdSize = sizeof(uint);
                    break;
                case ulong _:
                    publisherIdSize = sizeof(ulong);
                    break;
                case string stringValue:
                    publisherIdSize = BinaryDecoderEncoderUtilities.GetStringSize(stringValue);
                    break;
                }

                result += publisherIdSize;
            }

            // DataSetClassId (10) is not mandatory field
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId))
            {
                // DataSetClassId Size -- 16 bytes
                result += 16;
            }

            // End of NetworkMessage Header

            // Start of GroupHeader

            // GroupHeader is part of NetworkMessageHeader, however, headers for each DataSetMessage headers must be mentioned here for computing the offset
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupHeader))
            {
                // Group Header fields are not mandatory fields
                // GroupHeader = WriterGroupId + GroupVersion + NetworkMessageNumber + SequenceNumber
                // Group Header itself is not mandatory, the GroupFlags should be available (see next condition), when Group Header is available

                // GroupFlags (26) byte is available
                result += 1;

                // WriterGroupId (27) is not mandatory field
                if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.WriterGroupId))
                {
                    // WriterGroupId Size - 2 bytes
                    result += 2;
                }

                // GroupVersion (29) is not mandatory field
                if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupVersion))
                {
                    // GroupVersion Size - 4 bytes
                    result += 4;
                }

                // NetworkMessageNumber (28) is not mandatory field
                if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.NetworkMessageNumber))
                {
                    // NetworkMessageNumber Size - 2 bytes
                    result += 2;
                }

                // SequenceNumber (28) is not mandatory field
                if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.SequenceNumber))
                {
                    // SequenceNumber Size - 2 bytes
                    result += 2;
                }
            }

            // End of GroupHeader

            // PayloadHeader is not mandatory field by itself min / DataSetMessage (NextNetworkMessage) is not mandatory field
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader))
            {
                var dataSetMessagePayloadHeaderSize =
                    ComputePayloadHeaderSize(isChunkMessage, networkMessageType, dataSetWriterIdCountFunction);
                // Propagates the unknown writer ID count as -1 for the whole offset.
                if (dataSetMessagePayloadHeaderSize < 0)
                    return -1;

                result += dataSetMessagePayloadHeaderSize;
            }

            // End of PayloadHeader

            //// Size of Payload can be variable (depending on type, can contain one or multiple DataSetMessages)

            // Timestamp is not mandatory
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp))
            {
                // Network Message can contain
                // "DataSetMessage Timestamp (Only one of these items are available)
                // NetworkMessage Timestamp (Only one of these items are available)"
                // This field will be added to all messages encoding, because it is overhead.
                result += 8;
            }

            // PicoSeconds is not mandatory but is dependent on Timestamp
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds))
            {
                // PicoSeconds Size is 2 bytes
                result += 2;
            }

            // PromotedFields are not mandatory
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields))
            {
                var promotedFieldsSize = promotedFieldsSizeFunction.Invoke();
                // A negative promoted field size means it cannot be predicted, so the offset is
                // unknown.
                if (promotedFieldsSize < 0)
                    return -1;

                // For each DataSetMessage PromotedFieldsSize is added
                // DataSetMessage PromotedFieldsSize is 2 bytes
                result += sizeof(ushort);

                // Payload PromotedFields Size
                result += promotedFieldsSize;
            }

            //// End of Payload

            // SecurityHeader is not mandatory
            if (securityHeaderEnabled)
            {
                // This adds the SecurityHeader after the payload-related fields. That matches the
                // total size but not the field order Format uses, so only the sum is meaningful
                // here.
                result += ComputeSecurityHeaderSize(isEncrypted, payloadSize, messageNonceSizeFunction, securityFooterSizeFunction);
            }

            // The rest of the message cannot be computed
            // SecurityFooter is not mandatory and depends of SecurityHeader. Size is not computable yet (unknown MaxNetworkMessageSize)
            // Signature is not mandatory and depends of SecurityHeader. Size is computable at this stage

            return result;
        }

        /// <summary>
        /// SecurityHeader size: 6 fixed bytes plus the nonce, plus 2 when an encrypted message has
        /// a footer. Example: a 16-byte nonce with a footer gives 1 + 4 + 1 + 16 + 2 = 24.
        /// </summary>
        public static int ComputeSecurityHeaderSize(bool isEncrypted, long payloadSize,
            [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
        {
            var result = 0;

            // SecurityFlags is 1 byte
            result += 1;

            // SecurityTokenId Size is 4 bytes
            result += 4;

            // NonceLength is 1 byte
            result += 1;

            // MessageNonce is 16 bytes (CTR) or 32 bytes (GCM)
            var nonceSize = messageNonceSizeFunction.Invoke();
            result += nonceSize;

            // By the spec: "OPC 10000-14, 1.04", "6.2.8.4 UADPNetworkMessage SecurityHeader":
            // "if (IsEncrypted and SecurityFooterEnabled) SecurityFooterSize (2 bytes) is available"
            if (isEncrypted)
            {
                var footerSize = securityFooterSizeFunction.Invoke(payloadSize);

                // A footer size of -1 means no footer, so no SecurityFooterSize field. Zero still
                // counts as a footer and adds the 2-byte field.
                if (footerSize >= 0)
                {
                    // SecurityFooterSize Size is 2 bytes
                    result += 2;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes one NetworkMessage to the stream at its current position. The stream must be
        /// seekable, because the promoted fields length and the signature both need seeking.
        /// </summary>
        [NotNull]
        public OperationResult Format(long tickGenerated, UadpNetworkMessageContentMask uadpNetworkMessageContentMask, [NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] Stream stream, [NotNull] IUadpNetworkMessageFormatterCallbacks callbacks)
        {
            var securityHeaderEnabled = callbacks.SecurityHeaderEnabled;
            // The encoder writes directly into the caller's stream. It is detached in finally so
            // the stream stays open for the caller.
            var encoder = new BinaryEncoder(stream, ServiceMessageContext, false);

            try
            {
                var publisherIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId);
                var dataSetClassIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId);
                var groupHeaderEnabled= uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupHeader);
                var writerGroupIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.WriterGroupId);
                var groupVersionEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupVersion);
                var networkMessageNumberEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.NetworkMessageNumber);
                var sequenceNumberEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.SequenceNumber);
                var payloadHeaderEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader);
                var timestampEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp);
                var picoSecondsEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds);
                var promotedFieldsEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields);

                var isChunkMessage = uadpNetworkMessage.IsChunkMessage;

                // ExtendedFlags2: chunk, promoted fields and network message type
                byte version = 0;

                if (isChunkMessage)
                    version |= 0x01;

                if (promotedFieldsEnabled)
                    version |= 0x02;

                var networkMessageType = uadpNetworkMessage.NetworkMessageType;
                // The message type occupies bits 2 and up of ExtendedFlags2. Values of 64 or more
                // would shift out of the byte.
                version |= (byte)(networkMessageType << 2);

                // Version is non-zero exactly when one of the other terms holds, so this flag
                // means "ExtendedFlags2 is written".
                var isExtendedFlags1Enabled =
                    (version != 0)   // if some header fields are enabled
                    || isChunkMessage
                    || promotedFieldsEnabled
                    || (networkMessageType != 0);

                // ExtendedFlags1
                var extendedFlags1 = new byte();
                // Bit range 2..0:  PublisherId type (Byte, UInt16, UInt32, UInt64 or String)
                object publisherId = null;
                // Type 0 is both "Byte" and the default. An unknown PublisherId type therefore
                // writes type 0 bits but, in the switch below, casts to byte and throws.
                var publisherIdType = new byte();
                if (publisherIdEnabled)
                {
                    publisherId = uadpNetworkMessage.PublisherId;

                    switch (publisherId)
                    {
                        case byte _:
                            publisherIdType = 0;
                            break;
                        case ushort _:
                            publisherIdType = 1;
                            break;
                        case uint _:
                            publisherIdType = 2;
                            break;
                        case ulong _:
                            publisherIdType = 3;
                            break;
                        case string _:
                            publisherIdType = 4;
                            break;
                    }
                }

                extendedFlags1 |= publisherIdType;

                // Bit range 6..3: DataSetClassId, SecurityMode, Timestamp, PicoSeconds; bit 7: ExtendedFlags2
                if (dataSetClassIdEnabled)
                    extendedFlags1 |= 0x08;

                if (securityHeaderEnabled)
                {
                    extendedFlags1 |= 0x10; // SecurityMode enable
                }
                if (timestampEnabled)
                {
                    extendedFlags1 |= 0x20; // Timestamp enable
                }
                if (picoSecondsEnabled)
                {
                    extendedFlags1 |= 0x40; // PicoSeconds enable
                }
                if (isExtendedFlags1Enabled)
                {
                    extendedFlags1 = (byte)(extendedFlags1 | 0x80); // ExtendedFlags2 enable
                }

                // ExtendedFlags1 is written only if any of its bits is set. A byte PublisherId
                // with no other options omits it.
                var extendedFlags1Enabled = extendedFlags1 != 0;

                // Signing covers everything from here to the end of the payload, so this position
                // is recorded before the first byte is written.
                var payloadOffset = encoder.GetStream().Position; // Start of the message, used for signing

                // UADPVersion (bits 3..0) and flags (bits 7..4)
                byte uadpVersionAndFlags = 1;
                if (publisherIdEnabled)
                    uadpVersionAndFlags |= 0x10;
                if (groupHeaderEnabled)
                    uadpVersionAndFlags |= 0x20;
                if (payloadHeaderEnabled)
                    uadpVersionAndFlags |= 0x40;
                if (extendedFlags1Enabled)
                    uadpVersionAndFlags |= 0x80;

                encoder.WriteByte(null, uadpVersionAndFlags);
                //not mandatory fields - present only if value not default (0)
                if (extendedFlags1Enabled)
                {
                    encoder.WriteByte(null, extendedFlags1);
                }
                if (isExtendedFlags1Enabled)
                {
                    encoder.WriteByte(null, version);
                }

                // PublisherId and DataSetClassId
                if (publisherIdEnabled)
                {
                    // PublisherId - optional
                    switch (publisherIdType)
                    {
                    case 0:
                        encoder.WriteByte(null, (byte)publisherId);
                        break;
                    case 1:
                        encoder.WriteUInt16(null, (ushort)publisherId);
                        break;
                    case 2:
                        encoder.WriteUInt32(null, (uint)publisherId);
                        break;
                    case 3:
                        encoder.WriteUInt64(null, (ulong)publisherId);
                        break;
                    case 4:
                        encoder.WriteString(null, (string)publisherId);
                        break;
                    }
                }

                // DataSetClassId - optional
                if (dataSetClassIdEnabled)
                {
                    encoder.WriteGuid(null, uadpNetworkMessage.DataSetClassId);
                }

                // GroupHeader
                if (groupHeaderEnabled)
                {
                    byte groupFlags = 0;
                    if (writerGroupIdEnabled) groupFlags |= 0x01;
                    if (groupVersionEnabled) groupFlags |= 0x02;
                    if (networkMessageNumberEnabled) groupFlags |= 0x04;
                    if (sequenceNumberEnabled) groupFlags |= 0x08;

                    encoder.WriteByte(null, groupFlags);

                    if (writerGroupIdEnabled)
                    {
                        encoder.WriteUInt16(null, uadpNetworkMessage.WriterGroupId);
                    }

                    if (groupVersionEnabled)
                    {
                        encoder.WriteUInt32(null, uadpNetworkMessage.GroupVersion);
                    }

                    if (networkMessageNumberEnabled)
                    {
                        encoder.WriteUInt16(null, uadpNetworkMessage.NetworkMessageNumber);
                    }

                    if (sequenceNumberEnabled)
                    {
                        encoder.WriteUInt16(null, uadpNetworkMessage.SequenceNumber);
                    }
                }

                var dataSetWriterIdCount = 0;

                // DataSetPayloadHeader
                if (payloadHeaderEnabled)
                {
                    dataSetWriterIdCount = uadpNetworkMessage.DataSetWriterIds?.Count ?? 0;
                    // When the list is null or empty the count is 0 and the default ID 0 is taken.
                    var dataSetWriterId = dataSetWriterIdCount > 0 ? uadpNetworkMessage.DataSetWriterIds[0] : (ushort)0;

                    if (isChunkMessage)
                    {
                        // A chunk carries exactly one writer ID, as a bare UInt16 with no count
                        // byte.
                        if (dataSetWriterIdCount != 1)
                            return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpChunkedNotOneDataSetWriterId, $"Cannot format UADP Chunked NetworkMessage Payload Header, because there are {dataSetWriterIdCount} dataset writer IDs. There must be precisely one."));

                        encoder.WriteUInt16(null, dataSetWriterId);
                    }
                    else
                    {
                        switch (networkMessageType)
                        {
                        case 0: // DataSetMessage
                            var dataSetWriterIds = uadpNetworkMessage.DataSetWriterIds;

                            if (dataSetWriterIdCount == 0)
                                return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetWriterIdCountZero, "Cannot format UADP DataSet Payload Header, because there must be at least one DataSetMessage in the UADP NetworkMessage with DataSetMessage payload."));

                            // The count is written as a single byte, so 255 is the largest value
                            // that can be written.
                            const int maximumCount = 255; // Because it if stored in one byte

                            if (dataSetWriterIdCount > maximumCount)
                                return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpDataSetWriterIdCountMaximumExceeded, $"Cannot format UADP DataSet Payload Header, because there are too many ({dataSetWriterIdCount}) dataset writer IDs. The maximum number is {maximumCount}."));

                            encoder.WriteByte(null, (byte)dataSetWriterIdCount);

                            for (var i = 0; i < dataSetWriterIdCount; ++i)
                            {
                                encoder.WriteUInt16(null, dataSetWriterIds[i]);
                            }

                            break;

                        // Discovery types are not encoded with a PayloadHeader, so they fail here
                        // even though the size computation allows them.
                        default:
                            return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpFormatterNetworkMessageTypeUnknown, $"Cannot format UADP NetworkMessage PayloadHeader due to unknown network message type ({networkMessageType})."));
                        }
                    }
                }

                // Timestamp
                if (timestampEnabled)
                {
                    encoder.WriteDateTime(null, uadpNetworkMessage.Timestamp);
                }

                // PicoSeconds
                if (picoSecondsEnabled)
                {
                    encoder.WriteUInt16(null, uadpNetworkMessage.Picoseconds);
                }

                // Promoted Fields
                if (promotedFieldsEnabled)
                {
                    var promotedFields = uadpNetworkMessage.PromotedFields;
                    if (promotedFields == null)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpPromotedFieldsMissing, "Cannot format UADP DataSet Payload Header, because promoted fields are missing."));

                    // Size of PromotedFields Field
                    ushort promotedFieldsSize = 0;
                    // The length prefix is written as a placeholder 0 and patched afterwards,
                    // because the variant encoding size is known only after writing.
                    var promotedFieldsSizePosition = stream.Position;
                    encoder.WriteUInt16(null, promotedFieldsSize);
                    var promotedFieldsStartPosition = stream.Position;

                    foreach (var kvp in promotedFields)
                    {
                        var variant = VariantUtilities.Create(kvp.Value);
                        encoder.WriteVariant(null, variant);
                    }

                    var promotedFieldsSizeLong = stream.Position - promotedFieldsStartPosition;
                    // Example: fields encoding to 70000 bytes fail here, since the prefix is a
                    // UInt16. The oversize bytes have already been written to the stream.
                    if (promotedFieldsSizeLong > 65535)
                        return OperationResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpPromotedFieldsMaximumSizeExceeded,
                            $"Cannot format UADP DataSet Payload Header, because the size of encoded promoted fields ({promotedFieldsSizeLong}) exceeds the maximum ({ushort.MaxValue})."));

                    promotedFieldsSize = (ushort)promotedFieldsSizeLong;
                    var temporaryPosition = stream.Position;
                    // Seeks back to patch the prefix, then returns to the end so the following
                    // writes append.
                    stream.Seek(promotedFieldsSizePosition, SeekOrigin.Begin);
                    // Write PromotedFields size
                    encoder.WriteUInt16(null, promotedFieldsSize);
                    stream.Seek(temporaryPosition, SeekOrigin.Begin);
                }

                var isSigned = callbacks.IsSigned;
                var isEncrypted = callbacks.IsEncrypted;
                var forceKeyReset = callbacks.ForceKeyReset;

                var payloadSize = uadpNetworkMessage.Payload.Length;

                SenderSecurityMethods securityMethods = null;
                // -1 means no security footer. It stays -1 unless the message is encrypted and an
                // encrypted-size function exists.
                var securityFooterSizeSpecified = -1;

                // If the message is intended to be secured either by signature or encryption,
                if (isSigned || isEncrypted)
                {
                    // Obtain the security methods. (even if the message is encrypted, it is needed to get security footer size; hence, GCM is generally expected here)
                    var securityMethodsResult = callbacks.ObtainSenderSecurityMethods(tickGenerated);
                    if (!securityMethodsResult.Succeeded)
                        return ValueResult.FromFailed(securityMethodsResult);
                    securityMethods = securityMethodsResult.Value;

                    // If the message will be encrypted, it may require to prepare space for a security footer,
                    // depending on the GCM layout. Computing the security footer size requires computing actual encrypted
                    // payload size.
                    if (isEncrypted)
                    {
                        // Obtain the security footer size. A value of -1 means no security footer space should be reserved.
                        var encryptedSizeFunction = securityMethods.ComputeEncryptedSizeFunction;
                        if (encryptedSizeFunction != null)
                        {
                            // The footer is the growth of the payload under encryption. Example:
                            // 100 bytes encrypting to 116 gives a footer of 16.
                            var securityFooterSize = encryptedSizeFunction.Invoke(payloadSize) - payloadSize;
                            if (securityFooterSize > int.MaxValue)
                                return ValueResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpSecurityFooterSizeInternalMaximumExceeded, $"SecurityFooterSize ({securityFooterSize}) is greater then the internal maximum in UADP NetworkMessage formatter."));

                            securityFooterSizeSpecified = (int)securityFooterSize;
                        }
                    }
                }

                // A footer of size 0 still counts as enabled and sets the footer flag.
                var securityFooterEnabled = securityFooterSizeSpecified >= 0;

                byte[] messageNonce = null;
                int messageNonceLength = 0;
                if (securityHeaderEnabled)
                {
                    byte securityFlags = 0;

                    if (isSigned)
                    {
                        securityFlags |= 0x01; // Signed
                    }

                    if (isEncrypted)
                    {
                        securityFlags |= 0x02; // Encrypted
                    }

                    if (securityFooterEnabled)
                    {
                        securityFlags |= 0x04; // Has footer
                    }

                    if (forceKeyReset)
                    {
                        securityFlags |= 0x08; // Force key reset
                    }

                    encoder.WriteByte(null, securityFlags);

                    var securityTokenId = 0U;

                    // The token and nonce are filled whenever signing or encrypting; otherwise
                    // token ID 0 and nonce length 0 are written.
                    if (isSigned || isEncrypted)
                    {
                        // securityMethods is set exactly when signing or encrypting.
                        var token = securityMethods.SecurityToken;
                        if (token.Length != 4)
                            return ValueResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpSecurityTokenSizeInvalid, $"Invalid size of security token ({token.Length} bytes) in UADP NetworkMessage formatter."));

                        securityTokenId = BitConverterUtilities.ToUInt32(token, 0, false);
                        // A token ID of 0 is rejected as an invalid IntegerId.
                        if (securityTokenId == 0)
                            return ValueResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpFormatterSecurityTokenIdZero, "SecurityTokenId must not be 0 in UADP NetworkMessage formatter (0 is not valid for an IntegerId)."));

                        messageNonce = securityMethods.CreateMessageNonceFunction.Invoke();
                        messageNonceLength = messageNonce.Length;
                    }
                    encoder.WriteUInt32(null, securityTokenId);
                    // The length is a single byte, so the check must happen before the nonce bytes
                    // are written.
                    if (messageNonceLength > 255)
                        return ValueResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpNonceLengthMaximumExceeded, $"NonceLength ({messageNonceLength}) is greater then the protocol maximum in UADP NetworkMessage formatter."));
                    encoder.WriteByte(null, (byte)messageNonceLength);
                    for (var i = 0; i < messageNonceLength; i++)
                    {
                        encoder.WriteByte(null, messageNonce[i]);
                    }

                    // The footer size is written as UInt16. It was bounded only by int.MaxValue
                    // above.
                    if (securityFooterSizeSpecified > 65535) // Must fit uint16
                        return ValueResult.Failure(new UAEngineException(UAPubSubEngineErrorCodes.UadpSecurityFooterSizeProtocolMaximumExceeded, $"SecurityFooterSize ({securityFooterSizeSpecified}) is greater then the protocol maximum in UADP NetworkMessage formatter."));
                    if (securityFooterEnabled)
                    {
                        encoder.WriteUInt16(null, (ushort)securityFooterSizeSpecified);
                    }
                }

                // Payload
                if (isEncrypted && securityHeaderEnabled)
                {
                    var encryptingFunction = securityMethods.EncryptingFunction;
                    if (encryptingFunction == null)
                        return ValueResult.Failure<byte[]>(new UAEngineException(UAPubSubEngineErrorCodes.UadpEncryptingFunctionNotDefined, "No encrypting function is defined for data encryption in UADP NetworkMessage formatter."));

                    using (var inputStream = new MemoryStream(uadpNetworkMessage.Payload, false))
                    {
                        // The same nonce written in the header is passed to encryption, so the
                        // receiver can decrypt with the nonce it reads.
                        var encryptedStream = encryptingFunction(messageNonce, inputStream);
                        encryptedStream.CopyTo(stream);
                    }
                }
                else
                {
                    stream.LongWrite(uadpNetworkMessage.Payload, 0, payloadSize);
                }

                var expectedSignatureSize = securityMethods?.SignatureSize;

                // Signing happens last because the signature covers the header and the payload as
                // written, including the encrypted bytes and the patched lengths.
                if (securityHeaderEnabled && isSigned)
                {
                    var securityFooterPosition = stream.Position;

                    // Go to the beginning and compute signature
                    stream.Seek(payloadOffset, SeekOrigin.Begin);
                    var signingFunction = securityMethods.SigningFunction;
                    if (signingFunction == null)
                        return ValueResult.Failure<bool>(new UAEngineException(UAPubSubEngineErrorCodes.UadpFormatterSigningFunctionNotDefined, "No signing function is defined in UADP NetworkMessage formatter."));
                    var signature = signingFunction(stream);

                    // Go back to the end of the stream
                    stream.Seek(securityFooterPosition, SeekOrigin.Begin);
                    stream.Write(signature, 0, signature.Length);
                }

                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Expected encoder errors become a failure result, and any other exception
                // propagates. Partly written bytes stay in the stream in both cases.
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                {
                    (exception as ServiceResultException)?.ImproveMessage();
                    return ValueResult.Failure(exception);
                }
                throw;
            }
            finally
            {
                // Detach runs on every path, including early failure returns, so the encoder never
                // holds on to the caller's stream.
                encoder.Detach();
            }
        }
    }
}
