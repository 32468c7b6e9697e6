/*
 * Connects UADP keep-alive message handling to a ToolkitUadpNetworkMessageProcessor for one
 * dataset reader. A parse failure is first handled by the base class and then reported through
 * ReportProcessingError, which passes it to the reader's data sink. A parsed keep-alive message
 * also gets base handling first. It is then forwarded to ProcessKeepAliveMessage together with its
 * enclosing network and dataset messages.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp
{
    /// <summary>
    /// Processes UADP keep-alive messages and passes them to the toolkit UADP NetworkMessage processor.
    /// </summary>
    /// <seealso cref="UadpNetworkMessageProcessor"/>
    /// <seealso cref="UadpNetworkMessageParser"/>
    /// <seealso cref="IUadpNetworkMessageParserHandler"/>
    internal class ToolkitUadpKeepAliveMessageProcessor : UadpKeepAliveMessageProcessor
    {
        /// <summary>
        /// BITE
        /// </summary>
        [NotNull]
        private readonly ToolkitUadpNetworkMessageProcessor _toolkitUadpNetworkMessageProcessor;

        /// <summary>
        /// BITE
        /// </summary>
        /// <param name="toolkitUadpNetworkMessageProcessor">BITE</param>
        public ToolkitUadpKeepAliveMessageProcessor([NotNull] ToolkitUadpNetworkMessageProcessor
            toolkitUadpNetworkMessageProcessor)
        {
            // The caller supplies the network processor, and this class uses it for both error
            // reporting and message forwarding. This class keeps no other state.
            _toolkitUadpNetworkMessageProcessor = toolkitUadpNetworkMessageProcessor;
        }

        /// <inheritdoc />
        protected override void OnParseFailure(OperationResult operationResult)
        {
            base.OnParseFailure(operationResult);

            // Report error
            _toolkitUadpNetworkMessageProcessor.ReportProcessingError(this, operationResult);
        }

        /// <inheritdoc />
        protected override void ProcessMessage(UadpNetworkMessage uadpNetworkMessage,
            UadpDataSetMessage uadpDataSetMessage, UadpKeepAliveMessage uadpKeepAliveMessage)
        {
            base.ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpKeepAliveMessage);

            _toolkitUadpNetworkMessageProcessor.ProcessKeepAliveMessage(uadpNetworkMessage,
                uadpDataSetMessage, uadpKeepAliveMessage);
        }
    }
}
