using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using BriviNex.UAPubSubJson.Toolkit;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;

namespace BriviNex.UAPubSubJson
{
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// JSON receive message mapping.
    /// </summary>
    ///
    /// <remarks>
    /// Since this is a configurable object, the members of this class need not be thread-safe.
    /// The class is registered with its global instance configuration only when it is plugged into
    /// a concrete UA transport.
    /// </remarks>
    ///
    /// <threadsafety static="true" instance="false"/>

    // Concrete type

    internal class JsonReceiveMessageMapping : ReceiveMessageMapping<JsonDataSetReaderMessageDataType>, IConfigurablePart
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="JsonReceiveMessageMapping"/> class.
        /// </summary>
        ///
        /// <param name="timing">The timing.</param>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// <list type="bullet">
        /// <item><description><paramref name="timing"/> is <b>null</b>.</description></item>
        /// </list>
        /// </exception>

        // Construction

        public JsonReceiveMessageMapping([NotNull] ITiming timing)
            : base(Check.PassThroughNonNull(timing, nameof(timing)))
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the message parsing parameters.
        /// </summary>
        ///
        /// <returns>
        /// The message parsing parameters.
        /// </returns>
        ///
        /// <remarks>
        /// This property can always be set.
        /// </remarks>

        // Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public JsonMessageParsingParameters MessageParsingParameters
        {
            // The getter never returns null because the field starts with a fresh instance and the
            // invariant below requires it to stay non-null.
            get => _messageParsingParameters;
            set => _messageParsingParameters = value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Message parsing parameters.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="false"/>

        // Implementation

        [NotNull]
        private JsonMessageParsingParameters _messageParsingParameters = new();

        /// <summary>
        /// The configuration system configures this mapping object itself rather than a separate
        /// settings object.
        /// </summary>
        public object ConfigurableObject => this; // self

        public Type PartType => this.GetStaticType();

        protected override ValueResult<IObserver<(long Tick, (object PublisherId, byte[] Payload, bool IsBinary))>> CreateReceiveObserver(
            ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData,
            JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData,
            KeyValuePairCollection promotedFieldsFilter)
        {
            // Observers are collected in a list so the compositor can return nothing, the single
            // observer, or a composite, depending on the count.
            var observerList = new List<IObserver<(long Tick, (object PublisherId, byte[] Payload, bool IsBinary))>>();

            // One callbacks object serves as processor callbacks in three roles below; it is built
            // from the transport's current connection data, sinks and reader settings.
            var toolkitJsonProcessorCallbacks = new ToolkitJsonProcessorCallbacks(
                Transport, Transport.PubSubConnectionData, readerGroupData, dataSetReaderData.DataSetReaderProperties,
                dataSetReaderData, Transport.DataSink, Transport.DiscoverySink);

            // The parser callbacks hold the reader's filters, such as writer id, data set index,
            // writer name and metadata version, and are passed twice below for two parser roles.
            var toolkitNetworkMessageParserCallbacks = new ToolkitJsonMessageParserCallbacks(
                Transport.PubSubConnectionData, Transport.DataTypeSchemaHeader, readerGroupData,
                dataSetReaderData, Transport.DiscoverySource,
                jsonDataSetReaderMessageData);

            // The parameters are copied into the processor when it is created, so a later change
            // to MessageParsingParameters only reaches observers created after it.
            var receiveMessageProcessor = new JsonUAMessageProcessor(
                Timing,
                toolkitJsonProcessorCallbacks,
                toolkitNetworkMessageParserCallbacks,
                toolkitNetworkMessageParserCallbacks,
                toolkitJsonProcessorCallbacks,
                toolkitJsonProcessorCallbacks)
            {
                MessageParsingParameters = MessageParsingParameters
            };

            // Exactly one observer is added, so the compositor returns that processor itself.
            observerList.Add(receiveMessageProcessor);

            return ValueResult.Success(
                ObserverCompositor<(long Tick, (object PublisherId, byte[] Payload, bool IsBinary))>.NullOrSingleOrComposite(
                    observerList));
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checks that the parsing parameters stay non-null.
            Check.Invariant(_messageParsingParameters != null);
        }
    }
}
