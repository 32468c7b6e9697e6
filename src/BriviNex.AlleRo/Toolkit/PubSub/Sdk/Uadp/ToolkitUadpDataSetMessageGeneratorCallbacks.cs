/*
 * Exposes writer-group settings to the dataset message generator. These are the message ordering,
 * the maximum network message size, whether sizes may be written (from the payload-header
 * content-mask bit), and a keep-alive period derived from the group's keep-alive time and
 * publishing interval.
 */
using Opc.Ua;

using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitUadpDataSetMessageGeneratorCallbacks : IUadpDataSetMessageGeneratorCallbacks
{
    [NotNull]
    private readonly WriterGroupDataType _writerGroupData;

    public ToolkitUadpDataSetMessageGeneratorCallbacks([NotNull] WriterGroupDataType writerGroupData,
        [NotNull] UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
    {
        _writerGroupData = writerGroupData;
        WriteGroupMessageData = uadpWriterGroupMessageData;
    }

    /// <inheritdoc/>
    public virtual bool AllowSizes => (WriteGroupMessageData.NetworkMessageContentMask & (uint)UadpNetworkMessageContentMask.PayloadHeader) != 0;

    /// <inheritdoc/>
    public virtual DataSetOrderingType DataSetOrdering => WriteGroupMessageData.DataSetOrdering;

    /// <inheritdoc/>
    public virtual double KeepAlivePeriod
    {
        get
        {
            var keepAliveTime = _writerGroupData.KeepAliveTime;
            // A negative keep-alive time is passed on as -1.
            if (keepAliveTime < 0)
                return -1.0;

            // The publishing interval is subtracted and the result clamped at zero. For example,
            // 5000 and 1000 give 4000, while 500 and 1000 give 0.
            return Math.Max(keepAliveTime - _writerGroupData.PublishingInterval, 0.0);
        }
    }

    /// <inheritdoc/>
    public virtual uint MaxNetworkMessageSize => _writerGroupData.MaxNetworkMessageSize;

    [NotNull]
    protected UadpWriterGroupMessageDataType WriteGroupMessageData { get; }
}

// ----------------------------------------------------------------------------
