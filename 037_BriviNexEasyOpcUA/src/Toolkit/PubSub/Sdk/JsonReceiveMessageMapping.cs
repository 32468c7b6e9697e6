/*
 * Builds the receive-side processor for JSON-encoded PubSub messages. For each reader group and
 * data set reader it wires toolkit callbacks into a JsonUAMessageProcessor and returns it in a
 * successful result. The processor takes the parsing parameters current at creation time. Capture
 * mode decides whether decoded data goes to the transport's data and discovery sinks or to its
 * capture sink.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using Test = BriviNex.UnitTestLib.Testers;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    internal class JsonReceiveMessageMapping : ReceiveMessageMapping<JsonDataSetReaderMessageDataType>, IConfigurablePart
    {
        #region Constructor

        public JsonReceiveMessageMapping([NotNull] ITiming timing)
            : base(Check.PassThroughNonNull(timing))
        {
        }
        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Applied to each processor as it is created, so assigning a new object here affects only
        /// processors built afterwards.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageParsingParameters MessageParsingParameters
        {
            get => _messageParsingParameters;
            set => _messageParsingParameters = value;
        }

        #endregion Public properties

        #region IConfigurablePart members

        /// <summary>
        /// Exposes the mapping itself as the object to configure, and its static type as the part
        /// type.
        /// </summary>
        public object ConfigurableObject => this;

        public System.Type PartType => this.GetStaticType();

        #endregion IConfigurablePart members

        #region Protected methods

        protected override ValueResult<INetworkMessageProcessor> CreateNetworkMessageProcessor(ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData, JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData,
            KeyValuePairCollection promotedFieldsFilter, bool captureMode)
        {
            // In capture mode the data and discovery sinks are passed as null and only the capture
            // sink is given; otherwise it is the reverse, so one processor never feeds both.
            var networkMessageProcessors = new List<INetworkMessageProcessor>();

            // This is not really a network message processor, but the JSON network message format does not
            // provide hooks for "supported messages" hooks.
            var jsonToolkitProcessorCallbacks = new Json.ToolkitJsonProcessorCallbacks(this.Transport, this.Transport.PubSubConnectionData,
                readerGroupData, dataSetReaderData.DataSetReaderProperties, dataSetReaderData,
                (captureMode ? null : this.Transport.DataSink), (captureMode ? null : this.Transport.DiscoverySink),
                (captureMode ? this.Transport.CaptureSink : null), captureMode);

            // Network message parser
            var networkMessageParserCallbacks = new Json.ToolkitJsonMessageParserCallbacks(this.Transport.PubSubConnectionData,
                this.Transport.DataTypeSchemaHeader, readerGroupData, dataSetReaderData, this.Transport.DiscoverySource,
                jsonDataSetReaderMessageData, captureMode);
            // One callbacks object serves the network message, payload and supported-message
            // roles, while the parser callbacks also receive parsing errors.
            var networkMessageProcessor = new JsonUAMessageProcessor(
                networkMessageCallbacks: jsonToolkitProcessorCallbacks,
                messageParserCallbacks: networkMessageParserCallbacks,
                parsingErrorCallback: networkMessageParserCallbacks,
                payloadCallback: jsonToolkitProcessorCallbacks,
                supportedMessageCallback: jsonToolkitProcessorCallbacks)
            { MessageParsingParameters = this.MessageParsingParameters };

            networkMessageProcessors.Add(networkMessageProcessor);

            // The list always holds exactly one processor at this point.
            return ValueResult.Success(NetworkMessageProcessorCompositor.NullOrSingleOrComposite(networkMessageProcessors));
        }


        /// <summary>
        /// Not called in this file; it states for invariant checking that the parsing parameters
        /// field stays non-null.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Invariant.Require(_messageParsingParameters != null);
        }

        #endregion Protected methods

        #region Private fields

        [NotNull]
        private JsonMessageParsingParameters _messageParsingParameters = new JsonMessageParsingParameters();
        #endregion Private fields
    }
}
