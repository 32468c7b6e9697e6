/*
 * Encodes a UADP NetworkMessage (flags, optional publisher ID, DataSetClassId, group header,
 * payload header, timestamp, picoseconds, promoted fields, security header, payload and signature)
 * into a stream, and predicts the byte sizes of those parts without encoding them. The static
 * Compute methods mirror the header layout that Format writes, taking callbacks for the sizes that
 * depend on runtime data (writer ID count, promoted fields, nonce, security footer, signature).
 * ComputeEnvelopeSize combines ComputePayloadOffset, which itself calls ComputePayloadHeaderSize
 * and ComputeSecurityHeaderSize, with ComputeFooterSize. Format writes the parts in the same order
 * the size methods add them, so a change to one side needs the same change on the other. Format
 * needs a seekable stream, because it goes back to patch the promoted-fields length and to sign
 * the message from its first byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// The encoder inside Format is built from the ServiceMessageContext inherited from
/// MessageFormatter; every other member is static and uses no instance state.
/// </summary>
internal class UadpNetworkMessageFormatter : MessageFormatter
{
    /// <summary>
    /// Total bytes added around the payload: header bytes before it plus security footer and
    /// signature after it. A -1 from the offset makes this return -1.
    /// </summary>
    public static int ComputeEnvelopeSize(UadpNetworkMessageContentMask uadpNetworkMessageContentMask,
        [CanBeNull] object publisherId, bool securityHeaderEnabled, bool isChunkMessage, byte networkMessageType, bool isEncrypted, long payloadSize,
        [NotNull] Func<int> dataSetWriterIdCountFunction, [NotNull] Func<int> promotedFieldsSizeFunction,
        [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction, [NotNull] Func<int> signatureSizeFunction)
    {
        // The offset covers every header byte up to the payload, including the security header, so
        // the payload size is passed in for the encrypted footer size query.
        int payloadOffset = ComputePayloadOffset(uadpNetworkMessageContentMask, publisherId,
            securityHeaderEnabled, isChunkMessage, networkMessageType, isEncrypted, payloadSize,
            dataSetWriterIdCountFunction, promotedFieldsSizeFunction, messageNonceSizeFunction, securityFooterSizeFunction);
        // A negative offset means one of the size callbacks reported an error; it is passed on as
        // -1 instead of being added to the footer size.
        if (payloadOffset < 0)
            return -1;
        // Signature and security footer are placed after the payload, so they are not part of the
        // offset and are added separately.
        int footerSize = ComputeFooterSize(securityHeaderEnabled, payloadSize, securityFooterSizeFunction, signatureSizeFunction);
        return payloadOffset + footerSize;
    }

    /// <summary>
    /// Returns the bytes that follow the payload: the security footer plus the signature, or 0 when
    /// there is no security header.
    /// </summary>
    public static int ComputeFooterSize(bool securityHeaderEnabled, long payloadSize,
        [NotNull] Func<long, int> securityFooterSizeFunction, [NotNull] Func<int> signatureSizeFunction)
    {
        if (!securityHeaderEnabled)
            return 0;
        int securityFooterSize = securityFooterSizeFunction(payloadSize);
        // -1 from the footer callback means no footer size is available; it is counted as 0 bytes
        // instead of cutting the total by one.
        if (securityFooterSize == -1)
            securityFooterSize = 0;
        // The signature size is added whenever the security header is enabled; whatever the
        // callback returns for an unsigned message is added as is.
        int signatureSize = signatureSizeFunction();
        return securityFooterSize + signatureSize;
    }
    
    /// <summary>
    /// Returns the PayloadHeader size, or -1 when the writer ID count callback reports a negative
    /// count.
    /// </summary>
    public static int ComputePayloadHeaderSize(bool isChunkMessage, byte networkMessageType, [NotNull] Func<int> dataSetWriterIdCountFunction)
    {
        int result = 0;
        // A chunk message carries a single 2-byte DataSetWriterId and no count byte, which is what
        // Format writes in the chunk branch.
        if (isChunkMessage)
            result += 2;
        else
        {
            switch(networkMessageType)
            {
                case 0:  // NetworkMessageType_DataSetMessage
                    // One count byte, then two bytes per DataSetWriterId; for example 3 writers
                    // give 1 + 3 * 2 = 7 bytes.
                    result += 1;
                    // The count callback is only invoked for a non-chunk DataSetMessage payload
                    // header.
                    int dataSetWriterIdCount = dataSetWriterIdCountFunction();
                    if (dataSetWriterIdCount < 0)
                        return -1;
                    result += dataSetWriterIdCount * 2;
                    break;
                case 1:  // NetworkMessageType_DiscoveryRequest:
                case 2:  // NetworkMessageType_DiscoveryResponse:
                    // Discovery message types, and any type not listed, add nothing to the payload
                    // header size here.
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the sizes of all header parts in wire order and returns the offset of the payload from
    /// the message start, or -1 when the payload header or promoted fields callback fails.
    /// </summary>
    public static int ComputePayloadOffset(UadpNetworkMessageContentMask uadpNetworkMessageContentMask,
        [CanBeNull] object publisherId, bool securityHeaderEnabled, bool isChunkMessage, byte networkMessageType, bool isEncrypted, long payloadSize,
        [NotNull] Func<int> dataSetWriterIdCountFunction, [NotNull] Func<int> promotedFieldsSizeFunction,
        [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
    {
        int result = 0;

        // UADPFlags Data Encoding Description 6.2.2.2.1
        {
            // UADPFlags is always present, so every message starts with at least one byte.
            result += 1;
        }

        // ExtendedFlags1 Data Encoding Description 6.2.2.2.1
        bool extendedFlags2Enabled = isChunkMessage
            || uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields)
            || networkMessageType != 0;
        {
            // ExtendedFlags1 can be left out only when all its bits would be zero. A byte
            // publisher ID has type code 0, so it does not force the byte. For example, a mask
            // with only PublisherId and a UInt16 ID gives 1 + 1 + 2 = 4 bytes, while a byte ID
            // gives 1 + 1 = 2.
            if ((publisherId is byte || !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId))
                && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId)
                && !securityHeaderEnabled && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp)
                && !uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds)
                && !extendedFlags2Enabled)
            {
                // No ExtendedFlag1
            }
            else
            {
                result += 1;
            }
        }

        // ExtendedFlags2 Data Encoding Description 6.2.2.2.1
        if (extendedFlags2Enabled)
        {
            // ExtendedFlags2 is written under the same condition Format uses: a chunk message,
            // promoted fields, or a non-zero network message type.
            result += 1;
        }

        // PublisherId Data Encoding Description 7.2.2.2.2
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId))
        {
            int publisherIdSize = 0;
            // The size follows the runtime type of the ID, matching the type code Format puts in
            // ExtendedFlags1; an ID of any other type, or null, adds 0 bytes.
            switch (publisherId)
            {
                case byte _:
                    publisherIdSize = sizeof(byte);
                    break;
                case UInt16 _:
                    publisherIdSize = sizeof(UInt16);
                    break;
                case UInt32 _:
                    publisherIdSize = sizeof(UInt32);
                    break;
                case UInt64 _:
                    publisherIdSize = sizeof(UInt64);
                    break;
                case String value:
                    // A string is sized by its encoded form, length prefix included, not by its
                    // character count.
                    publisherIdSize = BinaryDecoderEncoderUtilities.GetStringSize(value);
                    break;
            }
            result += publisherIdSize;
        }
        // DataSetClassId Data Encoding Description 6.2.2.2.2
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId))
        {
            // DataSetClassId is written as a Guid, which is 16 bytes.
            result += 16;
        }

        // GroupHeader Data Encoding Description 6.2.2.2.4
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupHeader))
        {
            // GroupFlags is always written when the group header is enabled, even when none of the
            // optional group fields follow it.
            result += 1; // GroupFlags
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.WriterGroupId))
                result += 2; // WriterGroupId
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupVersion))
                result += 4; // GroupVersion
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.NetworkMessageNumber))
                result += 2; // NetworkMessageNumber
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.SequenceNumber))
                result += 2; // SequenceNumber
        }

        // PayloadHeader  Data Encoding Description 7.2.2.2.6
        {
            if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader))
            {
                int payloadHeaderSize = ComputePayloadHeaderSize(isChunkMessage,
                    networkMessageType, dataSetWriterIdCountFunction);
                // A negative payload header size means the writer ID count callback failed, and
                // the whole offset becomes -1.
                if (payloadHeaderSize < 0)
                    return -1;
                result += payloadHeaderSize;
            }
        }
        
        // Timestamp Data Encoding Description 7.2.2.2.7
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp))
        {
            // The timestamp is an 8-byte DateTime as written by WriteDateTime in Format.
            result += 8;
        }

        // PicoSeconds Data Encoding Description 7.2.2.2.7
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds))
        {
            result += 2;
        }

        // PromotedFields Data Encoding Description 7.2.2.2.8
        if (uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields))
        {
            int promotedFieldsSize = promotedFieldsSizeFunction();
            // The callback is checked before anything is added, so a failed size query never
            // produces a partial offset.
            if (promotedFieldsSize < 0)
                return -1;
            // Promoted fields are preceded by a 2-byte length that counts only the encoded fields
            // after it.
            result += 2; // PromotedFieldsSize
            result += promotedFieldsSize;
        }

        // SecurityHeader Data Encoding Description 7.2.2.2.9
        if (securityHeaderEnabled)
        {
            // The security header is the last part before the payload, so it is added last.
            result += ComputeSecurityHeaderSize(isEncrypted, payloadSize,
                messageNonceSizeFunction, securityFooterSizeFunction);
        }

        return result;
    }

    /// <summary>
    /// Returns the security header size. For example, an 8-byte nonce on an encrypted message whose
    /// footer size is known gives 1 + 4 + 1 + 8 + 2 = 16.
    /// </summary>
    public static int ComputeSecurityHeaderSize(bool isEncrypted, long payloadSize,
        [NotNull] Func<int> messageNonceSizeFunction, [NotNull] Func<long, int> securityFooterSizeFunction)
    {
        int result = 0;

        result += 1; // SecurityFlags
        result += 4; // SecurityTokenId
        result += 1; // NonceLength
        // The nonce callback's value is added without a range check; Format itself rejects nonces
        // longer than 255 bytes.
        int messageNonceSize = messageNonceSizeFunction();
        result += messageNonceSize; // MessageNonce
        // The 2-byte footer size field is counted only when the message is encrypted and a footer
        // size can be computed, the same condition under which Format sets the footer flag and
        // writes the field.
        if (isEncrypted && securityFooterSizeFunction(payloadSize) >= 0)
        {
            result += 2; // SecurityFooterId (is not encoded when footer is not available)
        }

        return result;
    }
    
    /// <summary>
    /// Writes one complete NetworkMessage at the stream's current position and returns success or a
    /// failure result; unexpected exceptions are rethrown. Failure results can come after some
    /// bytes were already written, so callers must not treat the stream as unchanged on failure.
    /// </summary>
    [NotNull]
    public OperationResult Format(long tickGenerated, UadpNetworkMessageContentMask uadpNetworkMessageContentMask,
        [NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] Stream stream, [NotNull] IUadpNetworkMessageFormatterCallbacks callbacks)
    {
        // SecurityHeaderEnabled is read once and used both for the ExtendedFlags1 bit and for the
        // decisions to write the security header, encrypt and sign.
        bool securityHeaderEnabled = callbacks.SecurityHeaderEnabled;
        
        // Flags and the message size
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext, false);
        // Every return path, including early failures, passes through the finally block that
        // detaches the encoder from the stream.
        try
        {
            // UADPFlags Data Encoding Description 7.2.2.2.1

            bool publisherIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PublisherId);
            bool groupHeaderEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupHeader);
            bool groupHeaderWriterGroupIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.WriterGroupId);
            bool groupHeaderGroupVersionEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.GroupVersion);
            bool groupHeaderNetworkMessageNumberEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.NetworkMessageNumber);
            bool groupHeaderSequenceNumberEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.SequenceNumber);
            bool payloadHeaderEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PayloadHeader);
            bool timestampEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.Timestamp);
            bool picoSecondsEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PicoSeconds);
            bool promotedFieldsEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.PromotedFields);
            bool dataSetClassIdEnabled = uadpNetworkMessageContentMask.HasFlag(UadpNetworkMessageContentMask.DataSetClassId);

            // ExtendedFlags2 layout: bit 0 marks a chunk, bit 1 marks promoted fields, and the
            // network message type is shifted into bit 2 and up.
            bool isChunkMessage = uadpNetworkMessage.IsChunkMessage;
            byte extendedFlags2 = 0;
            if (isChunkMessage)
                extendedFlags2 |= 0b0001;
            if (promotedFieldsEnabled)
                extendedFlags2 |= 0b0010;
            byte networkMessageType = uadpNetworkMessage.NetworkMessageType;
            extendedFlags2 |= (byte)(networkMessageType << 2);
            // Any non-zero ExtendedFlags2 makes it present, which is the same condition
            // ComputePayloadOffset uses to count it.
            bool extendedFlags2Enabled = extendedFlags2 != 0;
        
            byte publisherIdType = 0;
            object publisherId = null;
            if (publisherIdEnabled)
            {
                publisherId = uadpNetworkMessage.PublisherId;
                // The type code from 0 to 4 goes into the low bits of ExtendedFlags1 and also
                // selects which write method is used for the ID further down.
                switch (publisherId)
                {
                    case byte _:
                        publisherIdType = 0;
                        break;
                    case UInt16 _:
                        publisherIdType = 1;
                        break;
                    case UInt32 _:
                        publisherIdType = 2;
                        break;
                    case UInt64 _:
                        publisherIdType = 3;
                        break;
                    case String _:
                        publisherIdType = 4;
                        break;
                }
            }

            // Bit layout: publisher ID type in bits 0 to 2, DataSetClassId bit 3, security header
            // bit 4, timestamp bit 5, picoseconds bit 6, ExtendedFlags2 present bit 7. For
            // example, a UInt16 publisher ID with a timestamp gives 0x01 | 0x20 = 0x21.
            byte extendedFlags1 = publisherIdType;
            if (dataSetClassIdEnabled)
                extendedFlags1 |= 0b00001000;
            if (securityHeaderEnabled)
                extendedFlags1 |= 0b00010000;
            if (timestampEnabled)
                extendedFlags1 |= 0b00100000;
            if (picoSecondsEnabled)
                extendedFlags1 |= 0b01000000;
            if (extendedFlags2Enabled)
                extendedFlags1 |= 0b10000000;
            // The byte is omitted when all bits are zero, which covers the case of a byte
            // publisher ID with no other extended options.
            bool extendedFlags1Needed = extendedFlags1 != 0;

            // Position of the first message byte, saved so the signing step can seek back and sign
            // from the UADPFlags byte onward.
            long messageOrigin = binaryEncoder.GetStream().Position;

            // The low four bits hold the UADP version 1. Bit 4 marks the publisher ID, bit 5 the
            // group header, bit 6 the payload header and bit 7 ExtendedFlags1; the 0x21 example
            // above gives 0x01 | 0x10 | 0x80 = 0x91.
            byte uadpFlags = 1; // UADP version
            if (publisherIdEnabled)
                uadpFlags |= 0b00010000;
            if (groupHeaderEnabled)
                uadpFlags |= 0b00100000;
            if (payloadHeaderEnabled)
                uadpFlags |= 0b01000000;
            if (extendedFlags1Needed)
                uadpFlags |= 0b10000000;
            // The flag bytes must be written before any field they announce, since a reader
            // decodes the rest of the header from them.
            binaryEncoder.WriteByte(null, uadpFlags);

            if (extendedFlags1Needed)
                binaryEncoder.WriteByte(null, extendedFlags1);
            
            if (extendedFlags2Enabled)
                binaryEncoder.WriteByte(null, extendedFlags2);

            if (publisherIdEnabled)
            {
                // The cast in each case matches the runtime type the earlier switch found, so the
                // unboxing succeeds for the five listed types.
                switch (publisherIdType)
                {
                    case 0:
                        binaryEncoder.WriteByte(null, (byte)publisherId);
                        break;
                    case 1:
                        binaryEncoder.WriteUInt16(null, (UInt16)publisherId);
                        break;
                    case 2:
                        binaryEncoder.WriteUInt32(null, (UInt32)publisherId);
                        break;
                    case 3:
                        binaryEncoder.WriteUInt64(null, (UInt64)publisherId);
                        break;
                    case 4:
                        binaryEncoder.WriteString(null, (string)publisherId);
                        break;
                }
            }

            if (dataSetClassIdEnabled)
            {
                binaryEncoder.WriteGuid(null, uadpNetworkMessage.DataSetClassId);
            }
        
            if (groupHeaderEnabled)
            {
                // GroupFlags Data Encoding Description 7.2.2.2.4
                byte groupFlags = 0;
                // GroupFlags bits 0 to 3 announce WriterGroupId, GroupVersion,
                // NetworkMessageNumber and SequenceNumber, and the fields follow in that same
                // order.
                if (groupHeaderWriterGroupIdEnabled)
                    groupFlags |= 0b000001;
                if (groupHeaderGroupVersionEnabled)
                    groupFlags |= 0b000010;
                if (groupHeaderNetworkMessageNumberEnabled)
                    groupFlags |= 0b000100;
                if (groupHeaderSequenceNumberEnabled)
                    groupFlags |= 0b001000;
                binaryEncoder.WriteByte(null, groupFlags);
            
                if (groupHeaderWriterGroupIdEnabled)
                {
                    binaryEncoder.WriteUInt16(null, uadpNetworkMessage.WriterGroupId);
                }
                if (groupHeaderGroupVersionEnabled)
                {
                    binaryEncoder.WriteUInt32(null, uadpNetworkMessage.GroupVersion);
                }
                if (groupHeaderNetworkMessageNumberEnabled)
                {
                    binaryEncoder.WriteUInt16(null, uadpNetworkMessage.NetworkMessageNumber);
                }
                if (groupHeaderSequenceNumberEnabled)
                {
                    binaryEncoder.WriteUInt16(null, uadpNetworkMessage.SequenceNumber);
                }
            }
        
            // PayloadHeader Data Encoding Description 7.2.2.2.6
            int dataSetWriterCount = 0;
            if (payloadHeaderEnabled)
            {
                // PayloadHeader
                dataSetWriterCount = uadpNetworkMessage.DataSetWriterIds?.Count ?? 0;
                // The first writer ID is read up front for the chunk case; with no IDs it is 0,
                // but the chunk branch fails before writing it unless there is exactly one.
                ushort singleDataSetWriterId = dataSetWriterCount > 0 ? uadpNetworkMessage.DataSetWriterIds[0] : (ushort)0;

                if (isChunkMessage)
                {
                    // A chunk payload header has room for a single writer ID, so any other count
                    // is rejected with 24101.
                    if (dataSetWriterCount != 1)
                        return OperationResult.Failure(new UAEngineException(24101, $"Cannot format UADP Chunked NetworkMessage Payload Header, because there are {dataSetWriterCount} dataset writer IDs. There must be precisely one."));
                    binaryEncoder.WriteUInt16(null, singleDataSetWriterId);
                }
                else
                {
                    switch (networkMessageType)
                    {
                        case 0:  // NetworkMessageType_DataSetMessage
                            UInt16Collection dataSetWriterIds = uadpNetworkMessage.DataSetWriterIds;
                            // A DataSetMessage payload header needs at least one writer ID and at
                            // most 255, because the count is written as one byte.
                            if (dataSetWriterCount == 0)
                                return OperationResult.Failure(new UAEngineException(24102, "Cannot format UADP DataSet Payload Header, because there must be at least one DataSetMessage in the UADP NetworkMessage with DataSetMessage payload."));
                            const int dataSetWriterCountLimit = 255;
                            if (dataSetWriterCount > dataSetWriterCountLimit) // Spec. 7.2.2.2.6
                                return OperationResult.Failure(new UAEngineException(24103, $"Cannot format UADP DataSet Payload Header, because there are too many ({dataSetWriterCount}) dataset writer IDs. The maximum number is {dataSetWriterCountLimit}."));
                            binaryEncoder.WriteByte(null, (byte)dataSetWriterCount);
                            for (int dataSetWriterIndex = 0; dataSetWriterIndex < dataSetWriterCount; dataSetWriterIndex++)
                            {
                                binaryEncoder.WriteUInt16(null, dataSetWriterIds[dataSetWriterIndex]);
                            }
                            break;
                        default:
                            // Only DataSetMessage payload headers can be formatted here; any other
                            // message type with a payload header enabled fails with 24104.
                            return OperationResult.Failure(new UAEngineException(24104, $"Cannot format UADP NetworkMessage PayloadHeader due to unknown network message type ({networkMessageType})."));
                    }
                }
            }

            if (timestampEnabled)
            {
                binaryEncoder.WriteDateTime(null, uadpNetworkMessage.Timestamp);
            }

            if (picoSecondsEnabled)
            {
                binaryEncoder.WriteUInt16(null, uadpNetworkMessage.Picoseconds);
            }

            if (promotedFieldsEnabled)
            {
                // PromotedFields
                // Ref. 7.2.2.2.8
                Dictionary<UInt16, object> promotedFields = uadpNetworkMessage.PromotedFields;
                // The mask announces promoted fields, so a null dictionary is a failure (24125)
                // rather than an empty list.
                if (promotedFields == null)
                    return OperationResult.Failure(new UAEngineException(24125, "Cannot format UADP DataSet Payload Header, because promoted fields are missing."));
                UInt16 promotedFieldsSize = 0;
                // A zero placeholder is written first because the encoded length is known only
                // after the fields are encoded.
                binaryEncoder.WriteUInt16(null, promotedFieldsSize);
                long promotedFieldsOffset = stream.Position;
                foreach (KeyValuePair<UInt16,object> promotedField in promotedFields)
                {
                    // Only the values are encoded, as Variants in the dictionary's enumeration
                    // order; the keys are not written.
                    Variant promotedFieldVariant = VariantUtilities.Create(promotedField.Value);
                    binaryEncoder.WriteVariant(null, promotedFieldVariant);
                }
                long tempOffset = stream.Position - promotedFieldsOffset;
                const long tempOffsetLimit = ushort.MaxValue; // Spec. 7.2.2.2.8
                // The length field is 16 bits, so more than 65535 encoded bytes fail with 24126.
                if (tempOffset > tempOffsetLimit)
                    return OperationResult.Failure(new UAEngineException(24126, $"Cannot format UADP DataSet Payload Header, because the size of encoded promoted fields ({tempOffset}) exceeds the maximum ({tempOffsetLimit})."));
                promotedFieldsSize = (UInt16)tempOffset;
                long tempPos = stream.Position;
                // Seeking two bytes before promotedFieldsOffset rewrites the placeholder itself;
                // the encoder writes into the same stream, so the
                // position must be restored before anything else is written.
                stream.Seek(promotedFieldsOffset - 2, SeekOrigin.Begin);
                binaryEncoder.WriteUInt16(null, promotedFieldsSize);
                // The encoder writes at the stream's current position, so without this seek the
                // next field would overwrite the promoted fields.
                stream.Seek(tempPos, SeekOrigin.Begin);
            }

            bool signingEnabled = callbacks.IsSigned;
            bool encryptionEnabled = callbacks.IsEncrypted;
            bool forceKeyReset = callbacks.ForceKeyReset;
            // The payload is the already encoded body of the message; its length is needed for the
            // encrypted size query and for the plain write below.
            long payloadSize = uadpNetworkMessage.Payload.Length;
            SenderSecurityMethods senderSecurityMethods = null;
            int securityFooterSize = -1;
            if (signingEnabled || encryptionEnabled)
            {
                // Security methods are obtained only when signing or encrypting, so
                // senderSecurityMethods stays null otherwise and must not be used on those paths.
                var senderSecurityMethodsResult = callbacks.ObtainSenderSecurityMethods(tickGenerated);
                if (!senderSecurityMethodsResult.Succeeded)
                    return ValueResult.FromFailed(senderSecurityMethodsResult);

                senderSecurityMethods = senderSecurityMethodsResult.Value;
                if (encryptionEnabled)
                {
                    if (senderSecurityMethods.ComputeEncryptedSizeFunction is {} computeEncryptedSizeFunction)
                    {
                        // The footer size is the growth added by encryption; for example, a
                        // 100-byte payload that encrypts to 112 bytes gives a 12-byte footer.
                        long securityFooterSizeLong = computeEncryptedSizeFunction(payloadSize) - payloadSize;
                        const long securityFooterSizeLimit = Int32.MaxValue;
                        if (securityFooterSizeLong > securityFooterSizeLimit)
                            return ValueResult.Failure(new UAEngineException(24105, $"SecurityFooterSize ({securityFooterSizeLong}) is greater then the internal maximum in UADP NetworkMessage formatter."));
                        // The footer size stays -1 when there is no encryption or no encrypted
                        // size function, which later means no footer flag and no footer size
                        // field.
                        securityFooterSize = (int)securityFooterSizeLong;
                    }
                }
            }

            bool securityFooterSizeAvailable = securityFooterSize >= 0;

            byte[] messageNonce = null;
            int nonceLength = 0;
            if (securityHeaderEnabled)
            {
                // SecurityHeader Data Encoding Description 7.2.2.2.9
                // SecurityFlags
                byte securityFlags = 0;
                if (signingEnabled)
                    securityFlags |= 0b00000001;
                if (encryptionEnabled)
                    securityFlags |= 0b00000010;
                // Flag bits: bit 0 signed, bit 1 encrypted, bit 2 footer size present, bit 3 force
                // key reset; bit 2 must match whether the footer size field is written below.
                if (securityFooterSizeAvailable)
                    securityFlags |= 0b00000100;
                if (forceKeyReset)
                    securityFlags |= 0b00001000;
                binaryEncoder.WriteByte(null, securityFlags);
                // SecurityTokenId
                UInt32 securityTokenId = 0;
                // A token and nonce are obtained whenever signing or encrypting;
                // otherwise the token ID is written as 0 with an empty nonce.
                if (signingEnabled || encryptionEnabled)
                {
                    // securityToken is taken from the security methods obtained above, which exist
                    // whenever signing or encryption is enabled.
                    byte[] securityToken = senderSecurityMethods.SecurityToken;
                    // The format is always 32 bit for NETWORKING-level security in UADP.
                    if (securityToken.Length != sizeof(UInt32))
                        return ValueResult.Failure(new UAEngineException(24106, $"Invalid size of security token ({securityToken.Length} bytes) in UADP NetworkMessage formatter."));
                    // The token ID must be non-zero; 0 fails with 24107.
                    securityTokenId = BitConverterUtilities.ToUInt32(securityToken, 0, false);
                    if (securityTokenId == 0)
                        return ValueResult.Failure(new UAEngineException(24107, "SecurityTokenId must not be 0 in UADP NetworkMessage formatter (0 is not valid for an IntegerId)."));
                    // The nonce is created once per message and the same bytes are passed to the
                    // encrypting function, so the nonce in the header matches the one used for
                    // encryption.
                    messageNonce = senderSecurityMethods.CreateMessageNonceFunction();
                    nonceLength = messageNonce.Length;
                }
                binaryEncoder.WriteUInt32(null, securityTokenId);
                // NonceLength
                if (nonceLength > 0xFF)
                    return ValueResult.Failure(new UAEngineException(24108, $"NonceLength ({nonceLength}) is greater then the protocol maximum in UADP NetworkMessage formatter."));
                // The nonce is written as a one-byte length followed by its bytes; without signing
                // or encryption this is a single zero byte.
                binaryEncoder.WriteByte(null, (byte)nonceLength);
                // MessageNonce
                for (int nonceIndex = 0; nonceIndex < nonceLength; nonceIndex++)
                    binaryEncoder.WriteByte(null, messageNonce[nonceIndex]);
                // SecurityFooterSize
                if (securityFooterSize > ushort.MaxValue)
                    return ValueResult.Failure(new UAEngineException(24109, $"SecurityFooterSize ({securityFooterSize}) is greater then the protocol maximum in UADP NetworkMessage formatter."));
                // The footer size field is written only when its flag bit was set, keeping the
                // header consistent with SecurityFlags.
                if (securityFooterSizeAvailable)
                    binaryEncoder.WriteUInt16(null, (ushort)securityFooterSize);
            } // securityHeaderEnabled

            // Encryption and signing are applied only when the security header is enabled;
            // otherwise the payload is written as is, whatever IsEncrypted and IsSigned report.
            if (securityHeaderEnabled && encryptionEnabled)
            {
                Func<byte[], Stream, Stream> encryptingFunction = senderSecurityMethods.EncryptingFunction;
                if (encryptingFunction == null)
                    return ValueResult.Failure<byte[]>(new UAEngineException(24110, "No encrypting function is defined for data encryption in UADP NetworkMessage formatter."));
                // The payload is wrapped in a read-only memory stream and the encrypting function
                // returns a stream whose entire content is copied to the output after the header.
                using (var memoryStream = new MemoryStream(uadpNetworkMessage.Payload, false))
                    encryptingFunction(messageNonce, memoryStream).CopyTo(stream);
            }
            else
            {
                // We use our special shortcut overload.
                stream.LongWrite(uadpNetworkMessage.Payload, 0L, payloadSize);
            }

            // Signing runs after the payload is written, so the signature covers the header and
            // the payload as it appears in the stream, encrypted or not.
            if (securityHeaderEnabled && signingEnabled)
            {
                // The end position is saved because the signing function is handed the stream
                // positioned at the message start and may leave it anywhere.
                long position = stream.Position;
                // Go back to the beginning of the message and compute the message signature.
                stream.Seek(messageOrigin, SeekOrigin.Begin);
                Func<Stream, byte[]> signingFunction = senderSecurityMethods.SigningFunction;
                if (signingFunction == null)
                    return ValueResult.Failure<bool>(new UAEngineException(24111, "No signing function is defined in UADP NetworkMessage formatter."));
                var signature = signingFunction(stream);
                // Return back to the end and write down the message signature.
                stream.Seek(position, SeekOrigin.Begin);
                // The signature is appended as raw bytes with no length prefix; its size is what
                // ComputeFooterSize gets from the signature callback.
                stream.Write(signature, 0, signature.Length);
            }

            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            // Only exceptions that BinaryEncoderUtilities classifies as expected become failure
            // results, with the message of a ServiceResultException improved first; all others
            // propagate.
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
               (exception as ServiceResultException)?.ImproveMessage();
               return ValueResult.Failure(exception);
            }
            throw;
        }
        finally
        {
            // Detach runs on success, on failure returns and on rethrown exceptions alike.
            binaryEncoder.Detach();
        }
    }
}
