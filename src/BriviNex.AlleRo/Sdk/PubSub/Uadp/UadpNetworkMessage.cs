/*
 * Holds the decoded header values of one UADP network message as immutable properties that the
 * constructor sets once. Origin, publisher ID, data set class ID, the signed and encrypted flags,
 * payload, retain and compressed go to the NetworkMessage base, with origin first checked as
 * non-null. The UADP-specific header fields are kept here. The payload array is kept in the base,
 * with PayloadOffset stored separately here, and several members, including the writer ID list and
 * promoted fields, may be null.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // -------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpNetworkMessage : NetworkMessage
    {
        #region Construction
        /// <summary>
        /// A null is passed to the base constructor between the publisher ID and the class ID; no
        /// constructor argument feeds that slot.
        /// </summary>
        public UadpNetworkMessage(
            long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated, [NotNull] object origin,
            bool isChunkMessage,
            byte networkMessageType, [CanBeNull] object publisherId, Guid dataSetClassId, ushort writerGroupId, uint groupVersion, ushort networkMessageNumber, ushort sequenceNumber,
            [CanBeNull] UInt16Collection dataSetWriterIds,
            DateTime timestamp, ushort picoseconds,
            [CanBeNull, ElementsCanBeNull] Dictionary<ushort, object> promotedFields,
            bool signed, bool encrypted, long payloadOffset, [CanBeNull] byte[] payload,
            bool retain, bool compressed
        )
        :
            base(tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated, Check.PassThroughNonNull(origin, "origin"), publisherId, null, dataSetClassId, signed, encrypted, payload, retain, compressed)
        {
            // The writer ID collection and the promoted-field dictionary are stored by reference
            // and not copied, so later changes the caller makes to them show through.
            DataSetWriterIds = dataSetWriterIds;
            GroupVersion = groupVersion;
            IsChunkMessage = isChunkMessage;
            NetworkMessageNumber = networkMessageNumber;
            NetworkMessageType = networkMessageType;
            PayloadOffset = payloadOffset;
            Picoseconds = picoseconds;
            PromotedFields = promotedFields;
            SequenceNumber = sequenceNumber;
            Timestamp = timestamp;
            WriterGroupId = writerGroupId;
        }
        #endregion

        // ----------------------------------------------------------------------------------------

        #region Object properties

        [CanBeNull]
        public UInt16Collection DataSetWriterIds { get; }

        public uint GroupVersion { get; }

        public bool IsChunkMessage { get; }

        public ushort NetworkMessageNumber { get; }

        public byte NetworkMessageType { get; }

        public long PayloadOffset { get; }

        public ushort Picoseconds { get; }

        [CanBeNull, ElementsCanBeNull]
        public Dictionary<ushort, object> PromotedFields { get; }

        public ushort SequenceNumber { get; }

        /// <summary>
        /// Timestamp and Picoseconds are kept as separate properties; the picoseconds are not
        /// folded into the DateTime.
        /// </summary>
        public DateTime Timestamp { get; }

        public ushort WriterGroupId { get; }

        #endregion
    }
}
