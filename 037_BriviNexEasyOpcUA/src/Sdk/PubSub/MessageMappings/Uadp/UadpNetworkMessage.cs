/*
 * Carries the header values of a UADP network message together with its payload bytes. The
 * constructor copies each argument into the member of the same name and does no validation. The
 * payload array and a separate offset into it are both kept, and nothing here checks that the
 * offset lies within the array.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpNetworkMessage
    {
        public UadpNetworkMessage([NotNull] object origin, bool isChunkMessage, byte networkMessageType,
            [CanBeNull] object publisherId, Guid dataSetClassId, UInt16 writerGroupId, UInt32 groupVersion,
            UInt16 networkMessageNumber, UInt16 sequenceNumber, [CanBeNull] UInt16Collection dataSetWriterIds,
            Byte requestOrResponseType,
            DateTime timestamp, UInt16 picoseconds,
            [CanBeNull] Dictionary<UInt16, object> promotedFields, long payloadOffset, [NotNull] byte[] payload)
        {
            DataSetClassId = dataSetClassId;
            DataSetWriterIds = dataSetWriterIds;
            GroupVersion = groupVersion;
            IsChunkMessage = isChunkMessage;
            NetworkMessageNumber = networkMessageNumber;
            NetworkMessageType = networkMessageType;
            // Typed as object, and the constructor does not check for null, so the NotNull
            // annotation is only a hint.
            Origin = origin;
            Payload = payload;
            PayloadOffset = payloadOffset;
            Picoseconds = picoseconds;
            PromotedFields = promotedFields;
            PublisherId = publisherId;
            RequestOrResponseType = requestOrResponseType;
            SequenceNumber = sequenceNumber;
            Timestamp = timestamp;
            WriterGroupId = writerGroupId;
        }

        public Guid DataSetClassId;
        [CanBeNull]
        public UInt16Collection DataSetWriterIds { get; }
        public UInt32 GroupVersion { get; }
        public bool IsChunkMessage { get; }
        public UInt16 NetworkMessageNumber { get; }
        public byte NetworkMessageType { get; }
        [NotNull]
        public object Origin { get; }
        [NotNull]
        public byte[] Payload { get; }
        public long PayloadOffset { get; }
        /// <summary>
        /// Stored apart from Timestamp, because a DateTime tick is 100 nanoseconds and cannot hold
        /// picoseconds.
        /// </summary>
        public UInt16 Picoseconds { get; }
        [CanBeNull]
        public Dictionary<UInt16, object> PromotedFields { get; }
        /// <summary>
        /// Typed as object, so value types are boxed. Pure marks reading it as free of side effects
        /// for analyzers.
        /// </summary>
        [CanBeNull]
        public object PublisherId { [Pure] get; }
        public byte RequestOrResponseType { get; }
        public UInt16 SequenceNumber { get; }
        public DateTime Timestamp { get; }
        public UInt16 WriterGroupId { get; }
    }
}
