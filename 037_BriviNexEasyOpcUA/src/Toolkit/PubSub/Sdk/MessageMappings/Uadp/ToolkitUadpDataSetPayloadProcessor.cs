/*
 * Binds the base UADP DataSet payload processor to one DataSet reader of a
 * ToolkitUadpNetworkMessageProcessor. The reader's offset and DataSetWriterId come from the
 * network processor, and each Accept check requires both the base rule and the network processor's
 * rule to pass. The four factory overrides create toolkit key frame, delta frame, event and
 * keep-alive processors that all share the same network processor. Parse failures and unsupported
 * message types are reported to it as processing errors.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpDataSetPayloadProcessor : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataSetPayloadProcessor
{
    #region Initialization

    /// <summary>
    /// The network processor is null checked before it reaches the base constructor, and it is then
    /// kept for the overrides below.
    /// </summary>
    public ToolkitUadpDataSetPayloadProcessor(
        [NotNull] ToolkitUadpNetworkMessageProcessor toolkitUadpNetworkMessageProcessor) : base(
            Check.PassThroughNonNull(toolkitUadpNetworkMessageProcessor, nameof(toolkitUadpNetworkMessageProcessor)))
    {
        _toolkitUadpNetworkMessageProcessor = toolkitUadpNetworkMessageProcessor;
    }

    #endregion

    #region Overridden members
    /// <summary>
    /// Both values are read through on each access, so a change in the network processor's reader
    /// settings is seen at once.
    /// </summary>
    public override ushort DataSetOffset => _toolkitUadpNetworkMessageProcessor.UadpDataSetReaderMessageData.DataSetOffset;
    public override ushort DataSetWriterId => _toolkitUadpNetworkMessageProcessor.DataSetReaderData.DataSetWriterId;

    /// <summary>
    /// The &amp;&amp; short-circuits, so the network processor is asked only after the base has
    /// accepted the version. The same order holds for the two checks below.
    /// </summary>
    public override bool AcceptConfigurationVersion(uint majorVersion, uint minorVersion)
    {
        return base.AcceptConfigurationVersion(majorVersion, minorVersion)
            && _toolkitUadpNetworkMessageProcessor.AcceptDataSetPayloadConfigurationVersion(majorVersion, minorVersion);
    }

    public override bool AcceptDataSetMessageType(byte dataSetMessageType)
    {
        return base.AcceptDataSetMessageType(dataSetMessageType)
            && _toolkitUadpNetworkMessageProcessor.AcceptDataSetPayloadDataSetMessageType(dataSetMessageType);
    }

    public override bool AcceptDataSetWriterId(ushort dataSetWriterId)
    {
        return base.AcceptDataSetWriterId(dataSetWriterId)
            && _toolkitUadpNetworkMessageProcessor.AcceptDataSetPayloadDataSetWriterId(dataSetWriterId);
    }

    /// <summary>
    /// Every sub-processor receives the same network processor, which therefore gets all decoded
    /// frames and events from this payload.
    /// </summary>
    protected override UadpDataDeltaFrameMessageProcessor CreateUadpDataDeltaFrameMessageProcessor()
    {
        return new ToolkitUadpDataDeltaFrameMessageProcessor(_toolkitUadpNetworkMessageProcessor);
    }

    protected override UadpDataKeyFrameMessageProcessor CreateUadpDataKeyFrameMessageProcessor()
    {
        return new ToolkitUadpDataKeyFrameMessageProcessor(_toolkitUadpNetworkMessageProcessor);
    }

    protected override UadpEventMessageProcessor CreateUadpEventMessageProcessor()
    {
        return new ToolkitUadpEventMessageProcessor(_toolkitUadpNetworkMessageProcessor);
    }

    protected override UadpKeepAliveMessageProcessor CreateUadpKeepAliveMessageProcessor()
    {
        return new ToolkitUadpKeepAliveMessageProcessor(_toolkitUadpNetworkMessageProcessor);
    }

    protected override void OnParseFailure(OperationResult operationResult)
    {
        base.OnParseFailure(operationResult);
        _toolkitUadpNetworkMessageProcessor.ReportProcessingError(this, operationResult);
    }

    protected override void OnUnsupportedDataSetMessageType(byte dataSetMessageType)
    {
        base.OnUnsupportedDataSetMessageType(dataSetMessageType);

        // The message includes this processor's ToString result so that the error identifies the
        // instance that raised it.
        _toolkitUadpNetworkMessageProcessor.ReportProcessingError(this, OperationResult.Failure(
            new CustomException($"Unsupported DataSet message type ({dataSetMessageType}) in toolkit UADP DataSetPayload processor ({this})."),
            -1));
    }

    #endregion

    #region Private members

    [NotNull]
    private readonly ToolkitUadpNetworkMessageProcessor _toolkitUadpNetworkMessageProcessor;
    #endregion

}
