/*
 * Forwards decoded UADP event messages to a shared ToolkitUadpNetworkMessageProcessor after the
 * base event processor has handled them, and reports parse failures to it as processing errors.
 * The network processor is given at construction and is the only state kept.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;

internal class ToolkitUadpEventMessageProcessor : BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp.UadpEventMessageProcessor
{
    #region Initialization

    public ToolkitUadpEventMessageProcessor(
        [NotNull] ToolkitUadpNetworkMessageProcessor toolkitUadpNetworkMessageProcessor)
    {
        _toolkitUadpNetworkMessageProcessor = toolkitUadpNetworkMessageProcessor;
    }
    #endregion

    #region Overridden members

    protected override void OnParseFailure(OperationResult operationResult)
    {
        base.OnParseFailure(operationResult);
        _toolkitUadpNetworkMessageProcessor.ReportProcessingError(this, operationResult);
    }

    protected override void ProcessMessage(
        UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage,
        UadpEventMessage uadpEventMessage)
    {
        // Base handling comes first. The network processor then receives the network message, the
        // enclosing DataSet message and the event.
        base.ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpEventMessage);
        _toolkitUadpNetworkMessageProcessor.ProcessEventMessage(
            uadpNetworkMessage, uadpDataSetMessage, uadpEventMessage);
    }
    #endregion

    #region Private members
    [NotNull]
    private readonly ToolkitUadpNetworkMessageProcessor _toolkitUadpNetworkMessageProcessor;
    #endregion
}
