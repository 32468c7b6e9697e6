/*
 * Plugs delta frame handling into the toolkit UADP receive chain by deferring to a shared
 * ToolkitUadpNetworkMessageProcessor. The base processor asks for DataSet metadata through
 * ObtainDataSetMetaData. The network processor answers that request from the identifying fields of
 * the message. After base processing, each decoded delta frame is passed on to that same network
 * processor, and parse failures are reported to it as processing errors.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpDataDeltaFrameMessageProcessor : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataDeltaFrameMessageProcessor
{
    #region Initialization

    public ToolkitUadpDataDeltaFrameMessageProcessor(
        [NotNull] ToolkitUadpNetworkMessageProcessor toolkitUadpNetworkMessageProcessor)
    {
        _toolkitUadpNetworkMessageProcessor = toolkitUadpNetworkMessageProcessor;
    }
    #endregion

    #region Overridden members

    protected override ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(
        UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
    {
        // Metadata is looked up by publisher id, DataSetClassId, writer group id, group version
        // and DataSetWriterId. The owner's result is returned unchanged, failures included.
        return _toolkitUadpNetworkMessageProcessor.ObtainDataSetMetaData(
            uadpNetworkMessage.PublisherId, uadpNetworkMessage.DataSetClassId,
            uadpNetworkMessage.WriterGroupId, uadpNetworkMessage.GroupVersion,
            uadpDataSetMessage.DataSetWriterId);
    }

    protected override void OnParseFailure(OperationResult operationResult)
    {
        base.OnParseFailure(operationResult);

        _toolkitUadpNetworkMessageProcessor.ReportProcessingError(this, operationResult);
    }

    protected override void ProcessMessage(UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage, UadpDataDeltaFrameMessage uadpDataDeltaFrameMessage)
    {
        // Base processing runs before the frame is forwarded to the network processor.
        base.ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpDataDeltaFrameMessage);
        _toolkitUadpNetworkMessageProcessor.ProcessDataDeltaFrameMessage(
            uadpNetworkMessage, uadpDataSetMessage, uadpDataDeltaFrameMessage);
    }
    #endregion

    #region Private members
    [NotNull]
    private readonly ToolkitUadpNetworkMessageProcessor _toolkitUadpNetworkMessageProcessor;
    #endregion
}
