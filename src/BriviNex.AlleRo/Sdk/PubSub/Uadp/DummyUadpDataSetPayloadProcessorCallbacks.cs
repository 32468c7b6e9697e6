using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP data set payload processor callbacks.
/// </summary>
class DummyUadpDataSetPayloadProcessorCallbacks : IUadpDataSetPayloadProcessorCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDataSetPayloadProcessorCallbacks"/> class.
    /// </summary>
    protected DummyUadpDataSetPayloadProcessorCallbacks()
    {
    }

    /// <summary>
    /// Gets the data set offset.
    /// </summary>
    public virtual ushort DataSetOffset => 0;

    /// <summary>
    /// Gets the data set writer ID.
    /// </summary>
    public virtual ushort DataSetWriterId => 0;

    /// <summary>
    /// Gets the reordering area size.
    /// </summary>
    public int ReorderingAreaSize => 0;

    /// <summary>
    /// Gets the sequence restart threshold.
    /// </summary>
    public int SequenceRestartThreshold => int.MaxValue;

    /// <summary>
    /// Called on an unknown data set message type.
    /// </summary>
    /// <param name="tick">Tick.</param>
    /// <param name="dateTimeOffset">Date and time offset.</param>
    /// <param name="dataSetPayloadProcessor">Data set payload processor.</param>
    /// <param name="dataSetMessageType">Data set message type.</param>
    /// <param name="publisherId">Publisher ID.</param>
    /// <param name="writerGroupId">Writer group ID.</param>
    /// <param name="dataSetWriterId">Data set writer ID.</param>
    public void OnUnknownDataSetMessageType(
        long tick,
        DateTimeOffset dateTimeOffset,
        UadpDataSetPayloadProcessor dataSetPayloadProcessor,
        byte dataSetMessageType,
        object publisherId,
        ushort writerGroupId,
        ushort dataSetWriterId)
    {
    }

    /// <summary>
    /// Called on an unparsed message.
    /// </summary>
    /// <param name="uadpNetworkMessage">UADP network message.</param>
    public void OnUnparsedMessage(UadpNetworkMessage uadpNetworkMessage)
    {
    }

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDataSetPayloadProcessorCallbacks Instance = new();
}
