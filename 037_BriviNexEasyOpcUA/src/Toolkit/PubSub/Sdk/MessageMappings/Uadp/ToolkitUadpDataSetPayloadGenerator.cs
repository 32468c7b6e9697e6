/*
 * Supplies the base UADP DataSet payload generator with settings taken from a writer group
 * configuration. Size fields, ordering, keep-alive period and maximum message size are read from
 * WriterGroupDataType and its UADP message settings on each access. Format failures are passed to
 * the owning ToolkitUadpNetworkMessageGenerator.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpDataSetPayloadGenerator : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadGenerator
{
    #region Initialization

    public ToolkitUadpDataSetPayloadGenerator(
        [NotNull] WriterGroupDataType writerGroupData,
        [NotNull] ToolkitUadpNetworkMessageGenerator toolkitUadpNetworkMessageGenerator)
    {
        _toolkitUadpNetworkMessageGenerator = toolkitUadpNetworkMessageGenerator;
        _writerGroupData = writerGroupData;
    }
    #endregion

    #region Overridden members

    /// <summary>
    /// Sizes are allowed only when the group's network message content mask has the PayloadHeader
    /// bit set.
    /// </summary>
    public override bool AllowSizes => (WriteGroupMessageData.NetworkMessageContentMask & (uint)UadpNetworkMessageContentMask.PayloadHeader) != 0;
    public override DataSetOrderingType DataSetOrdering => WriteGroupMessageData.DataSetOrdering;

    /// <summary>
    /// Derived as KeepAliveTime minus PublishingInterval, floored at zero, while a negative
    /// KeepAliveTime yields -1. Example: 5000 and 1000 give 4000, and 500 and 1000 give 0.
    /// </summary>
    public override double KeepAlivePeriod
    {
        get
        {
            var keepAliveTimeMilliseconds = _writerGroupData.KeepAliveTime;
            if (keepAliveTimeMilliseconds < 0)
            {
                return -1;
            }
            var publishingInterval = _writerGroupData.PublishingInterval;
            var allowedPeriod = keepAliveTimeMilliseconds - publishingInterval;
            return Math.Max(allowedPeriod, 0);
        }
    }

    public override uint MaxNetworkMessageSize => _writerGroupData.MaxNetworkMessageSize;

    protected override void OnFormatFailure(OperationResult operationResult)
    {
        base.OnFormatFailure(operationResult);
        // The base hook runs first, then the owning generator receives the failure together with
        // this generator as its source.
        _toolkitUadpNetworkMessageGenerator.ReportFormattingError(this, operationResult);
    }
    #endregion

    #region Private members

    [NotNull]
    private readonly ToolkitUadpNetworkMessageGenerator _toolkitUadpNetworkMessageGenerator;

    [NotNull]
    private readonly WriterGroupDataType _writerGroupData;

    [NotNull]
    private UadpWriterGroupMessageDataType WriteGroupMessageData
    {
        // Falls back to a new default instance when MessageSettings or its Body is null. A body of
        // another type makes the cast throw.
        get => (UadpWriterGroupMessageDataType)_writerGroupData.MessageSettings?.Body
            ?? new UadpWriterGroupMessageDataType();
    }

    #endregion
}
