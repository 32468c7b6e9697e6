/*
 * Builds the receive-side processor for UADP-encoded PubSub messages. For each reader group and
 * data set reader it creates toolkit callbacks for subscribing, message and raw data parsing,
 * payload parsing and discovery. It hands them to one UadpNetworkMessageProcessor, which it
 * returns in a successful result. The security methods provider and key provider control given at
 * construction are passed to the message parser callbacks of every processor it builds.
 */
using System.Collections.Generic;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;
using UadpDataSetReaderMessageDataType = Opc.Ua.UadpDataSetReaderMessageDataType;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    internal class UadpReceiveMessageMapping : ReceiveMessageMapping<UadpDataSetReaderMessageDataType>
    {
        #region Constructor

        /// <summary>
        /// Timing goes to the base class, and the two security services are kept for use by every
        /// processor created later.
        /// </summary>
        public UadpReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISecurityMethodsProvider securityMethodsProvider,
            [NotNull] ISecurityKeyProviderControl securityKeyProviderControl) : base(Check.PassThroughNonNull(timing))
        {
            _securityKeyProviderControl = securityKeyProviderControl;
            _securityMethodsProvider = securityMethodsProvider;
        }

        #endregion Constructor

        #region Protected methods

        protected override ValueResult<INetworkMessageProcessor> CreateNetworkMessageProcessor(Opc.Ua.ReaderGroupDataType readerGroupData,
            Opc.Ua.DataSetReaderDataType dataSetReaderData, Opc.Ua.UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData,
            KeyValuePairCollection promotedFieldsFilter, bool captureMode)
        {
            // In capture mode the discovery source, data sink and discovery sink are passed as
            // null and only the capture sink is given. In normal mode the capture sink is null.
            // The parsing callbacks also receive the flag.
            var networkMessageProcessors = new List<INetworkMessageProcessor>();

            // Callbacks
            var uadpProcessorCallbacks = new ToolkitUadpProcessorCallbacks(this.Transport,
                this.Transport.DataTypeSchemaHeader, this.Transport.PubSubConnectionData, readerGroupData, dataSetReaderData,
                (captureMode ? null : this.Transport.DiscoverySource), uadpDataSetReaderMessageData,
                (captureMode ? null : this.Transport.DataSink), (captureMode ? null : this.Transport.DiscoverySink),
                (captureMode ? this.Transport.CaptureSink : null), captureMode);

            // These generic callbacks apply the reader's MessageOriginFilter property and label
            // capture notifications with the mapping name "Uadp".
            var networkMessageProcessorCallbacks = new ToolkitNetworkMessageProcessorCallbacks("Uadp",
                this.Transport, readerGroupData, dataSetReaderData.DataSetReaderProperties, dataSetReaderData,
                (captureMode ? this.Transport.CaptureSink : null), captureMode);

            // Network message processor
            var uadpReceiverCallbacks = new ToolkitUadpNetworkMessageProcessorCallbacks(this.Transport.DataTypeSchemaHeader,
                readerGroupData.GroupProperties);

            // Network message parser
            var networkMessageParserCallbacks = new ToolkitUadpNetworkMessageParserCallbacks(this.Transport.DataTypeSchemaHeader,
                readerGroupData, dataSetReaderData, uadpDataSetReaderMessageData, promotedFieldsFilter, _securityMethodsProvider,
                _securityKeyProviderControl, captureMode);

            // UADP raw data parser
            var rawDataParserCallbacks = new CachingUadpRawDataParserCallbacks(new ToolkitUadpRawDataParserCallbacks());

            // Payload parser
            var dataSetPayloadParserCallbacks = new ToolkitUadpDataSetPayloadParserCallbacks(dataSetReaderData, captureMode);
            // Probe and announcement payloads are parsed by their own callbacks, while the decoded
            // probe and announcement messages go to the same subscriber callbacks as data set
            // messages.
            var discoveryProbePayloadParserCallbacks = new ToolkitUadpDiscoveryProbePayloadParserCallbacks(captureMode);
            var discoveryAnnouncementPayloadParserCallbacks =
                new ToolkitUadpDiscoveryAnnouncementPayloadParserCallbacks(captureMode);

            // One ToolkitUadpProcessorCallbacks object fills the subscriber, error, packet, data
            // set message and both discovery message roles. The generic callbacks come first as
            // the positional argument.
            var networkMessageProcessor = new UadpNetworkMessageProcessor(networkMessageProcessorCallbacks,
            subscriberCallbacks: uadpProcessorCallbacks,
            networkMessageProcessorCallbacks: uadpReceiverCallbacks,
            messageParserCallbacks: networkMessageParserCallbacks,
            rawDataParserCallbacks: rawDataParserCallbacks,
            errorCallback: uadpProcessorCallbacks,
            packetCallback: uadpProcessorCallbacks,
            dataSetMessageCallbacks: uadpProcessorCallbacks,
            dataSetPayloadParserCallbacks: dataSetPayloadParserCallbacks,
            discoveryProbePayloadParserCallbacks: discoveryProbePayloadParserCallbacks,
            discoveryProbeMessageCallback: uadpProcessorCallbacks,
            discoveryAnnouncementPayloadParserCallbacks: discoveryAnnouncementPayloadParserCallbacks,
            discoveryAnnouncementMessageCallback: uadpProcessorCallbacks
            );

            networkMessageProcessors.Add(networkMessageProcessor);

            // The list always holds exactly one processor at this point.
            return ValueResult.Success(NetworkMessageProcessorCompositor.NullOrSingleOrComposite(networkMessageProcessors));
        }

        #endregion Protected methods

        #region Private fields

        [NotNull]
        private readonly ISecurityKeyProviderControl _securityKeyProviderControl;

        [NotNull]
        private readonly ISecurityMethodsProvider _securityMethodsProvider;

        #endregion Private fields
    }
}
