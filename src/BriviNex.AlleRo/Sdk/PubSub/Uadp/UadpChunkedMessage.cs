namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpChunkedMessage
    {
        /// <summary>
        /// The constructor keeps the given array reference as ChunkData without copying it, so any
        /// later change by the caller to that array is visible through this message.
        /// </summary>
        public UadpChunkedMessage(ushort messageSequenceNumber, uint chunkOffset, uint totalSize, [JetBrains.Annotations.NotNull] byte[] chunkData)
        {
            ChunkData = chunkData;
            ChunkOffset = chunkOffset;
            MessageSequenceNumber = messageSequenceNumber;
            TotalSize = totalSize;
        }

        // ----------------------------------------------------------------------------------------

        #region Object properties

        [JetBrains.Annotations.NotNull]
        public byte[] ChunkData { get; }

        /// <summary>
        /// ChunkOffset is the position of this chunk's bytes within the whole message, and
        /// TotalSize is the length of that whole message.
        /// </summary>
        public uint ChunkOffset { get; }

        /// <summary>
        /// Chunks that carry the same MessageSequenceNumber belong to the same message.
        /// </summary>
        public ushort MessageSequenceNumber { get; }

        public uint TotalSize { get; }

        #endregion
    }
}
