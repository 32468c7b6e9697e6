/*
 * Plugs key frame handling into the toolkit UADP receive chain through a shared
 * ToolkitUadpNetworkMessageProcessor. The base processor gets its DataSet metadata from that
 * network processor, keyed by fields of the network message and the DataSet message. Each decoded
 * key frame is then handed to the network processor once the base has processed it. Parse failures
 * go to the network processor as processing errors.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpDataKeyFrameMessageProcessor : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpDataKeyFrameMessageProcessor
{
    #region Initialization

    public ToolkitUadpDataKeyFrameMessageProcessor(
        [NotNull] ToolkitUadpNetworkMessageProcessor toolkitUadpNetworkMessageProcessor)
    {
        _toolkitUadpNetworkMessageProcessor = toolkitUadpNetworkMessageProcessor;
    }
    #endregion

    #region Overridden members

    protected override ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(
        UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
    {
        // The five identifiers come from two levels: four from the network message header and the
        // writer id from the DataSet message. The owner's result, success or failure, is returned
        // as is.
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
        UadpDataSetMessage uadpDataSetMessage, UadpDataKeyFrameMessage uadpDataKeyFrameMessage)
    {
        // The base runs first, then the network processor receives the key frame along with its
        // enclosing messages.
        base.ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpDataKeyFrameMessage);
        _toolkitUadpNetworkMessageProcessor.ProcessDataKeyFrameMessage(
            uadpNetworkMessage, uadpDataSetMessage, uadpDataKeyFrameMessage);
    }
    #endregion

    #region Private members
    [NotNull]
    private readonly ToolkitUadpNetworkMessageProcessor _toolkitUadpNetworkMessageProcessor;
    #endregion
}
