/*
 * Builds the UADP network message processors that a reader uses, one for data-plane traffic and
 * one for discovery traffic. Each factory method creates a set of callback objects and passes them
 * by position into a single UadpNetworkMessageProcessor. In the data-plane processor, captureMode
 * switches output from the data and metadata sinks to the capture sink. The discovery processor
 * takes shared singleton or dummy callbacks and sends its output only to the discovery sink.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp
{
    internal class UadpReceiveMessageMapping : ReceiveMessageMapping<UadpDataSetReaderMessageDataType>
    {
        [NotNull]
        private readonly ISecurityKeyProviderControl _securityKeyProviderControl;

        [NotNull]
        private readonly ISecurityMethodsProvider _securityMethodsProvider;

        // ReSharper disable once VirtualMemberCallInConstructor
        public UadpReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] ISecurityMethodsProvider securityMethodsProvider, [NotNull] ISecurityKeyProviderControl securityKeyProviderControl)
            : base(Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)))
        {
            // Only the data-plane network message parser callbacks use the two security providers,
            // so only the data-plane processor can use the security keys and methods.
            _securityKeyProviderControl = securityKeyProviderControl;
            _securityMethodsProvider = securityMethodsProvider;
        }


        [NotNull]
        protected override ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData, KeyValuePairCollection promotedFieldsFilter, bool captureMode)
        {
            // In capture mode, DataSink and MetaDataSink are null and CaptureSink is passed;
            // otherwise it is the other way round. The tenth argument, which is the discovery sink
            // slot in the discovery method, is null here.
            var messageProcessorCallbacks = new ToolkitUadpProcessorCallbacks(Transport, Transport.DataTypeSchemaHeader, Transport.PubSubConnectionData, readerGroupData, dataSetReaderData, uadpDataSetReaderMessageData,
                captureMode ? null : Transport.DataSink, captureMode ? null : Transport.MetaDataSink, captureMode ? Transport.CaptureSink : null, null,
                captureMode);
            var networkMessageProcessorCallbacks = new ToolkitDataPlaneNetworkMessageProcessorCallbacks("Uadp", Transport, readerGroupData, dataSetReaderData.DataSetReaderProperties, dataSetReaderData, captureMode ? Transport.CaptureSink : null, captureMode);
            var uadpNetworkMessageProcessorCallbacks = new ToolkitDataPlaneUadpNetworkMessageProcessorCallbacks(Transport.DataTypeSchemaHeader, readerGroupData.GroupProperties);
            // This is the only callback object that receives the promoted fields filter and the
            // two security providers.
            var uadpNetworkMessageParserCallbacks = new ToolkitDataPlaneUadpNetworkMessageParserCallbacks(Transport.DataTypeSchemaHeader, readerGroupData, dataSetReaderData, uadpDataSetReaderMessageData, promotedFieldsFilter, _securityMethodsProvider, _securityKeyProviderControl, captureMode);
            // Each processor gets a new caching wrapper around the shared singleton, which
            // computes fixed encoded field sizes from the schema header and returns -1 for
            // variable sizes.
            var uadpRawDataParserCallbacks = new CachingUadpRawDataParserCallbacks(ToolkitUadpRawDataParserCallbacks.Instance);
            var uadpDataSetPayloadParserCallbacks = new ToolkitUadpDataSetPayloadParserCallbacks(dataSetReaderData, captureMode);
            var uadpDiscoveryProbePayloadParserCallbacks = new ToolkitDataPlaneUadpDiscoveryProbePayloadParserCallbacks(captureMode);
            var uadpDiscoveryAnnouncementPayloadParserCallbacks = new ToolkitDataPlaneUadpDiscoveryAnnouncementPayloadParserCallbacks(captureMode);
            // In capture mode, the metadata provider is null, so no metadata provider is handed to
            // this callback.
            var dataSetMetaDataCallback = new ToolkitDataSetMetaDataCallback(Transport, Transport.DataTypeSchemaHeader, Transport.PubSubConnectionData, dataSetReaderData, captureMode ? null : Transport.MetaDataProvider, "Uadp");

            // The constructor binds callbacks by position. The same messageProcessorCallbacks
            // object fills six of the fourteen slots, so reordering the arguments changes which
            // role each object plays.
            var messageProcessor = new UadpNetworkMessageProcessor(networkMessageProcessorCallbacks, messageProcessorCallbacks, uadpNetworkMessageProcessorCallbacks, uadpNetworkMessageParserCallbacks, uadpRawDataParserCallbacks, messageProcessorCallbacks,
                messageProcessorCallbacks, messageProcessorCallbacks, uadpDataSetPayloadParserCallbacks,
                uadpDiscoveryProbePayloadParserCallbacks, messageProcessorCallbacks, uadpDiscoveryAnnouncementPayloadParserCallbacks, messageProcessorCallbacks, dataSetMetaDataCallback);
            return ValueResult.Success((INetworkMessageProcessor)messageProcessor);
        }

        [NotNull]
        protected override ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData)
        {
            // The data, metadata and capture sinks are null, and captureMode is false. Only the
            // discovery sink receives output.
            var messageProcessorCallbacks = new ToolkitUadpProcessorCallbacks(Transport, Transport.DataTypeSchemaHeader, Transport.PubSubConnectionData, readerGroupData, dataSetReaderData, uadpDataSetReaderMessageData, null, null, null,
                Transport.DiscoverySink, false);
            // The raw data parser singleton is used here without the caching wrapper. Dummy
            // callbacks fill the data-set payload, discovery probe and metadata slots.
            var messageProcessor = new UadpNetworkMessageProcessor(new ToolkitDiscoveryNetworkMessageProcessorCallbacks(Transport.PubSubConnectionData, Transport.DiscoverySink), messageProcessorCallbacks, ToolkitDiscoveryUadpNetworkMessageProcessorCallbacks.Instance,
                ToolkitDiscoveryUadpNetworkMessageParserCallbacks.Instance, ToolkitUadpRawDataParserCallbacks.Instance, messageProcessorCallbacks, messageProcessorCallbacks, messageProcessorCallbacks,
                DummyUadpDataSetPayloadParserCallbacks.Instance, DummyUadpDiscoveryProbePayloadParserCallbacks.Instance, messageProcessorCallbacks, ToolkitDiscoveryUadpDiscoveryAnnouncementPayloadParserCallbacks.Instance, messageProcessorCallbacks, DummyDataSetMetaDataCallback.Instance);
            return ValueResult.Success((INetworkMessageProcessor)messageProcessor);
        }

    }
}
