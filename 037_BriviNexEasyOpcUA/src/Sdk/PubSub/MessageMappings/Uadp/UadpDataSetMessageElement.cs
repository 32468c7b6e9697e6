/*
 * An immutable value that pairs a UADP data set message with the header settings needed to place
 * it in a network message: offset, configured size, class id and content mask. One constructor
 * builds a whole-message element with no chunk data. The other copies those settings from an
 * existing element and attaches already encoded header-and-data bytes with a chunk offset and
 * size, which marks the new element as a chunk. Deconstruct yields the five settings but none of
 * the chunk fields.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal readonly struct UadpDataSetMessageElement
    {
        /// <summary>
        /// Builds a chunk element: every value except the chunk offset, the chunk size and the byte
        /// array comes from the source element.
        /// </summary>
        public UadpDataSetMessageElement(
            UadpDataSetMessageElement dataSetMessageElement,
            [NotNull] byte[] dataSetMessageHeaderAndData,
            uint chunkOffset,
            uint chunkSize)
        {
            ChunkOffset = chunkOffset;
            ChunkSize = chunkSize;
            ConfiguredSize = dataSetMessageElement.ConfiguredSize;
            DataSetClassId = dataSetMessageElement.DataSetClassId;
            DataSetMessage = dataSetMessageElement.DataSetMessage;
            DataSetMessageContentMask = dataSetMessageElement.DataSetMessageContentMask;
            DataSetMessageHeaderAndData = dataSetMessageHeaderAndData;
            DataSetOffset = dataSetMessageElement.DataSetOffset;
        }

        public UadpDataSetMessageElement(ushort dataSetOffset, ushort configuredSize, Guid dataSetClassId, UadpDataSetMessageContentMask dataSetMessageContentMask,
            [NotNull] UadpDataSetMessage dataSetMessage)
        {
            // Zero chunk values and null bytes make IsChunk false for elements built here.
            ChunkOffset = 0;
            ChunkSize = 0;
            ConfiguredSize = configuredSize;
            DataSetClassId = dataSetClassId;
            DataSetMessage = dataSetMessage;
            DataSetMessageContentMask = dataSetMessageContentMask;
            DataSetMessageHeaderAndData = null;
            DataSetOffset = dataSetOffset;
        }

        public uint ChunkOffset { get; }
        public uint ChunkSize { get; }
        public ushort ConfiguredSize { get; }
        public Guid DataSetClassId { get; }
        public ushort DataSetOffset { get; }
        [NotNull]
        public UadpDataSetMessage DataSetMessage { get; }
        public UadpDataSetMessageContentMask DataSetMessageContentMask { get; }

        [CanBeNull]
        public byte[]? DataSetMessageHeaderAndData { get; }

        /// <summary>
        /// Chunk status depends only on the byte array being present, not on ChunkSize, so an
        /// element with a chunk size of 0 and a byte array still counts as a chunk.
        /// </summary>
        [Pure]
        public bool IsChunk => DataSetMessageHeaderAndData != null;

        /// <summary>
        /// Supports tuple deconstruction into the five settings taken by the second constructor, in
        /// its parameter order.
        /// </summary>
        public void Deconstruct(out ushort dataSetOffset, out ushort configuredSize, out Guid dataSetClassId,
            out UadpDataSetMessageContentMask dataSetMessageContentMask, [NotNull] out UadpDataSetMessage dataSetMessage)
        {
            configuredSize = ConfiguredSize;
            dataSetClassId = DataSetClassId;
            dataSetMessage = DataSetMessage;
            dataSetMessageContentMask = DataSetMessageContentMask;
            dataSetOffset = DataSetOffset;
        }
    }
}
