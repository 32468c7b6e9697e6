using System;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UADP data set message element.
/// </summary>
readonly struct UadpDataSetMessageElement
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpDataSetMessageElement"/> struct
    /// which contains the chunk header and chunk data.
    /// </summary>
    /// <param name="dataSetMessageElement">Data set message element.</param>
    /// <param name="dataSetMessageHeaderAndData">Data set message header and data.</param>
    /// <param name="chunkOffset">Chunk offset.</param>
    /// <param name="chunkSize">Chunk size.</param>
    public UadpDataSetMessageElement(
        UadpDataSetMessageElement dataSetMessageElement,
        [NotNull] byte[] dataSetMessageHeaderAndData,
        uint chunkOffset,
        uint chunkSize)
    {
        // This constructor builds a chunk: the header and data bytes are stored and the other
        // fields are copied from the source element.
        ChunkOffset = chunkOffset;
        ChunkSize = chunkSize;
        ConfiguredSize = dataSetMessageElement.ConfiguredSize;
        DataSetClassId = dataSetMessageElement.DataSetClassId;
        DataSetMessage = dataSetMessageElement.DataSetMessage;
        DataSetMessageContentMask = dataSetMessageElement.DataSetMessageContentMask;
        // A non-null array here is what marks the element as a chunk.
        DataSetMessageHeaderAndData = dataSetMessageHeaderAndData;
        DataSetOffset = dataSetMessageElement.DataSetOffset;
        Retain = dataSetMessageElement.Retain;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UadpDataSetMessageElement"/> struct
    /// which contains the entire data set message header and data.
    /// </summary>
    /// <param name="dataSetOffset">Data set offset.</param>
    /// <param name="configuredSize">Configured size.</param>
    /// <param name="dataSetClassId">Data set class ID of data set message.</param>
    /// <param name="dataSetMessageContentMask">Data set message content mask.</param>
    /// <param name="dataSetMessage">Data set message.</param>
    /// <param name="retain">A flag indicating whether the metadata shall be retained.</param>
    public UadpDataSetMessageElement(
        ushort dataSetOffset,
        ushort configuredSize,
        Guid dataSetClassId,
        UadpDataSetMessageContentMask dataSetMessageContentMask,
        [NotNull] UadpDataSetMessage dataSetMessage,
        bool retain)
    {
        // Chunk fields are zero and the byte array is null, so IsChunk is false for a whole
        // message.
        ChunkOffset = 0;
        ChunkSize = 0;
        ConfiguredSize = configuredSize;
        DataSetClassId = dataSetClassId;
        DataSetMessage = dataSetMessage;
        DataSetMessageContentMask = dataSetMessageContentMask;
        // Leaving this null is the only thing that separates a whole message from a chunk.
        DataSetMessageHeaderAndData = null;
        DataSetOffset = dataSetOffset;
        Retain = retain;
    }

    /// <summary>
    /// Gets the chunk offset.
    /// </summary>
    public uint ChunkOffset { get; }

    /// <summary>
    /// Gets the chunk size.
    /// </summary>
    public uint ChunkSize { get; }

    /// <summary>
    /// Gets the configured size.
    /// </summary>
    public ushort ConfiguredSize { get; }

    /// <summary>
    /// Gets the data set class ID.
    /// </summary>
    public Guid DataSetClassId { get; }

    /// <summary>
    /// Gets the data set offset.
    /// </summary>
    public ushort DataSetOffset { get; }

    /// <summary>
    /// Gets the data set message.
    /// </summary>
    [NotNull]
    public UadpDataSetMessage DataSetMessage { get; }

    /// <summary>
    /// Gets the data set message content mask.
    /// </summary>
    public UadpDataSetMessageContentMask DataSetMessageContentMask { get; }

    /// <summary>
    /// Gets the data set message header and data.
    /// </summary>
    [CanBeNull]
    public byte[]? DataSetMessageHeaderAndData { get; }

    /// <summary>
    /// Gets a value indicating whether this element is a chunk or not.
    /// </summary>
    public bool IsChunk => DataSetMessageHeaderAndData is not null;

    /// <summary>
    /// Gets the retain.
    /// </summary>
    public bool Retain { get; }

    /// <summary>
    /// Deconstructs this instance.
    /// </summary>
    /// <param name="dataSetOffset">Data set offset.</param>
    /// <param name="configuredSize">Configured size.</param>
    /// <param name="dataSetClassId">Data set class ID.</param>
    /// <param name="dataSetMessageContentMask">Data set message content mask.</param>
    /// <param name="dataSetMessage">Data set message.</param>
    /// <param name="retain">Retain.</param>
    public void Deconstruct(
        out ushort dataSetOffset,
        out ushort configuredSize,
        out Guid dataSetClassId,
        out UadpDataSetMessageContentMask dataSetMessageContentMask,
        [NotNull] out UadpDataSetMessage dataSetMessage,
        out bool retain)
    {
        // Deconstruction returns only the message fields; chunk offset, chunk size and chunk bytes
        // are not included.
        configuredSize = ConfiguredSize;
        dataSetClassId = DataSetClassId;
        dataSetMessage = DataSetMessage;
        dataSetMessageContentMask = DataSetMessageContentMask;
        dataSetOffset = DataSetOffset;
        retain = Retain;
    }
}
