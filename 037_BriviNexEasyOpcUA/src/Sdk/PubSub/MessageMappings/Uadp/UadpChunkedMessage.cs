/*
 * Holds one decoded chunk of a chunked UADP network message: the chunk's own sequence number, its
 * byte offset, the announced size of the whole message, and the chunk bytes. The chunk bytes are
 * stored as given, without copying.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpChunkedMessage
    {
        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpChunkedMessage(ushort messageSequenceNumber, uint chunkOffset, uint totalSize, [global::JetBrains.Annotations.NotNullAttribute] byte[] chunkData)
        {
            ChunkData = chunkData;
            ChunkOffset = chunkOffset;
            MessageSequenceNumber = messageSequenceNumber;
            TotalSize = totalSize;
        }



        [global::JetBrains.Annotations.NotNullAttribute]
        public byte[] ChunkData
        {
            get;
        }


        public uint ChunkOffset
        {
            get;
        }


        public ushort MessageSequenceNumber
        {
            get;
        }


        public uint TotalSize
        {
            get;
        }
    }
}
