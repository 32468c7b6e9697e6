using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;

namespace BriviNex.UAPubSubJson
{
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// JSON send message mapping.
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

    internal class JsonSendMessageMapping : SendMessageMapping<JsonWriterGroupMessageDataType,
        JsonDataSetWriterMessageDataType>, IConfigurablePart
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="JsonSendMessageMapping"/> class.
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

        public JsonSendMessageMapping([NotNull] ITiming timing)
            : base(Check.PassThroughNonNull(timing, nameof(timing)))
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates the MIME type description of the output, for example, in the case of a Web transport,
        /// the output content type that should be reported in the header.
        /// </summary>
        ///
        /// <returns>
        /// The output content type, or <b>null</b> if the transport is not suitable for this kind of categorization.
        /// </returns>
        ///
        /// <remarks>
        /// Seems to currently have no meaningful implementation in OPC UA for Web Services, and the name suggests
        /// that these properties should apply to Message Mapping rather than Transport.
        /// </remarks>

        // Properties

        public override string OutputContentType => "application/json";

        /// <summary>
        /// The output is always UTF-8 encoded JSON, matching the application/json content type
        /// above.
        /// </summary>
        public override string OutputEncodingName => "utf-8";

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the message formatting parameters.
        /// </summary>
        ///
        /// <returns>
        /// The message formatting parameters.
        /// </returns>
        ///
        /// <remarks>
        /// This property can always be set.
        /// </remarks>

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set => _messageFormattingParameters = value;
        }

        [NotNull] private JsonMessageFormattingParameters _messageFormattingParameters = new();

        public object ConfigurableObject => this; // self

        public Type PartType => this.GetStaticType();

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves an observable sending sequence of tuples including the payloads
        /// (i.e. message buffer byte arrays that are ready to be transmitted) and corresponding
        /// enumerable sequences of data set messages for a writer group.
        /// </summary>
        ///
        /// <param name="writerGroupData">Writer group data.</param>
        ///
        /// <returns>
        /// An observable sending sequence of tuple values, if successful; a failing result otherwise.
        /// </returns>
        ///
        /// <remarks>
        /// This method can be called both before or after the transport has been started.
        /// </remarks>

        public override ValueResult<IObservable<(byte[] Payload,
            IEnumerable<DataSetMessage> DataSetMessages)>> CreateSendObservable(
                WriterGroupDataType writerGroupData)
        {
            // The lock guards the generator dictionaries, which writers can add or remove while
            // the transport runs.
            lock (_serialize)
            {
                // A writer group without a generator, for example one never added or already
                // removed, yields a failing result instead of an exception.
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var jsonNetworkMessageGenerator))
                {
                    // The failure message names the group so configuration errors can be traced to
                    // it.
                    return ValueResult.Failure<IObservable<(byte[] Payload,
                            IEnumerable<DataSetMessage> DataSetMessages)>>(
                        new CustomException(
                            $"JSON NetworkMessage generator for writer group \"{writerGroupData.Name}\" is not available."));
                }

                // The generator itself is the observable, so subscribers receive each payload with
                // the data set messages that produced it.
                return ValueResult.Success<IObservable<(byte[] Payload,
                    IEnumerable<DataSetMessage> DataSetMessages)>>(
                    jsonNetworkMessageGenerator);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Removes an existing data set writer.
        /// </summary>
        ///
        /// <param name="writerGroupData">Writer group data.</param>
        /// <param name="dataSetWriterData">Data set writer data.</param>
        ///
        /// <remarks>
        /// This method can be called both before or after the transport has been started.
        /// </remarks>

        public override void RemoveDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
        {
            // The data set generator is detached from its network generator and forgotten within
            // one lock, so sending never sees a half-removed writer.
            lock (_serialize)
            {
                // Remove the DataSet message generator

                if (_dataSetWriterGeneratorDictionary.TryGetValue(dataSetWriterData, out var dataSetMessageGenerator))
                {
                    // Remove the DataSet message generator from the NetworkMessage generator

                    if (_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var networkMessageGenerator))
                    {
                        // Detaching is skipped when the writer group is already gone; the data set
                        // generator is still removed from its own dictionary.
                        networkMessageGenerator.RemoveDataSetMessageGenerator(dataSetMessageGenerator);
                    }

                    // This runs only after the lookup succeeded, so removing an existing entry
                    // cannot fail here.
                    _dataSetWriterGeneratorDictionary.RemoveExisting(dataSetWriterData);
                }

                // The base class is told of the removal last, inside the lock, after this class
                // has dropped its own generator.
                base.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Removes an existing writer group.
        /// </summary>
        ///
        /// <param name="writerGroupData">Data set data.</param>
        ///
        /// <remarks>
        /// This method can be called both before or after the transport has been started.
        /// </remarks>

        public override void RemoveWriterGroup(WriterGroupDataType writerGroupData)
        {
            // Unlike adding, the base class is updated first and the generator entry is dropped
            // afterwards, under the lock.
            base.RemoveWriterGroup(writerGroupData);

            lock (_serialize)
            {
                // Remove tolerates a missing entry, so removing an unknown group is a no-op here.
                _writerGroupGeneratorDictionary.Remove(writerGroupData);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Generates and sends NetworkMessages to the transport output.
        /// </summary>
        ///
        /// <param name="currentTick">The current tick.</param>
        /// <param name="writerGroupData">Writer group data.</param>
        ///
        /// <remarks>
        /// This method is meant to be called periodically according to the publishing interval
        /// that the <paramref name="writerGroupData"/> object prescribes.
        /// It can safely be called again in the rare case that resending of the data
        /// may be needed.
        /// </remarks>

        public override void SendDataSets(long currentTick, WriterGroupDataType writerGroupData)
        {
            // The generator is fetched under the lock but run outside it, so a slow generation
            // does not block adding or removing writers.
            JsonNetworkMessageGenerator jsonNetworkMessageGenerator;
            lock (_serialize)
            {
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out jsonNetworkMessageGenerator))
                {
                    // Sending for an unknown or removed writer group silently does nothing.
                    return;
                }
            }
            // A group removed right after the lookup may still generate once with this generator.
            jsonNetworkMessageGenerator.Generate(currentTick);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Informs the message mapping that the transport has just been started.
        /// </summary>
        ///
        /// <param name="transport">The transport that was started.</param>
        ///
        /// <remarks>
        /// The transport's configuration cannot be changed after this method has been called, until
        /// it is stopped.
        /// </remarks>

        public override void TransportStarted(Transport transport)
        {
            // Only the base class behaviour applies when the transport starts.
            base.TransportStarted(transport);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Informs the message mapping that the transport is about to be stopped.
        /// </summary>
        ///
        /// <param name="transport">The transport that is about to be stopped.</param>
        ///
        /// <remarks>
        /// After this method has returned, the transport's configuration can be changed again.
        /// </remarks>

        public override void TransportStopping(Transport transport)
        {
            // Only the base class behaviour applies when the transport stops.
            base.TransportStopping(transport);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Adds a new data set writer.
        /// </summary>
        ///
        /// <param name="writerGroupData">Writer group data.</param>
        /// <param name="dataSetWriterData">Data set writer data.</param>
        /// <param name="jsonWriterGroupMessageData">JSON writer group message data.</param>
        /// <param name="jsonDataSetWriterMessageData">JSON data set writer message data.</param>
        ///
        /// <remarks>
        /// This method can be called both before or after the transport has been started.
        /// </remarks>

        protected override void AddDataSetWriter(WriterGroupDataType writerGroupData,
            DataSetWriterDataType dataSetWriterData,
            JsonWriterGroupMessageDataType jsonWriterGroupMessageData,
            JsonDataSetWriterMessageDataType jsonDataSetWriterMessageData)
        {
            // The base class records the writer first; the JSON generator is added only if the
            // writer group already has a network generator.
            base.AddDataSetWriter(writerGroupData, dataSetWriterData,
                jsonWriterGroupMessageData, jsonDataSetWriterMessageData);

            lock (_serialize)
            {
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var jsonNetworkMessageGenerator))
                {
                    // With no network generator for the group, the writer gets no data set
                    // generator and will not be sent by this mapping.
                    return;
                }

                // Add data set message generator

                var toolkitDataSetMessageGeneratorCallbacks = new ToolkitDataSetMessageGeneratorCallbacks(Transport.PubSubConnectionData,
                    writerGroupData, dataSetWriterData, Transport.PublishedDataSetDataCollection, Transport.DataSource);

                // The JSON callbacks take the keep-alive period and content mask from the writer
                // group and writer message settings.
                var toolkitJsonDataSetMessageGeneratorCallbacks = new Toolkit.ToolkitJsonDataSetMessageGeneratorCallbacks(
                    writerGroupData, jsonDataSetWriterMessageData);

                // The data set generator shares the network generator's JSON callbacks and copies
                // the current formatting parameters, so later changes to
                // MessageFormattingParameters do not reach it.
                var jsonDataSetMessageGenerator = new JsonDataSetMessageGenerator(
                    toolkitDataSetMessageGeneratorCallbacks,
                    jsonNetworkMessageGenerator.JsonNetworkMessageGeneratorCallbacks,
                    toolkitJsonDataSetMessageGeneratorCallbacks)
                {
                    MessageFormattingParameters = MessageFormattingParameters
                };

                // AddNew requires a new key, so adding the same writer object twice fails here
                // before the generator is attached.
                _dataSetWriterGeneratorDictionary.AddNew(dataSetWriterData, jsonDataSetMessageGenerator);

                // Add the DataSet message generator to the NetworkMessage generator

                jsonNetworkMessageGenerator.AddDataSetMessageGenerator(jsonDataSetMessageGenerator);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Adds a new writer group.
        /// </summary>
        ///
        /// <param name="writerGroupData">Writer group data.</param>
        /// <param name="jsonWriterGroupMessageData">JSON writer group message data.</param>
        ///
        /// <remarks>
        /// This method can be called both before or after the transport has been started.
        /// </remarks>

        protected override void AddWriterGroup(WriterGroupDataType writerGroupData, JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
        {
            // The generator is built outside the lock because it only reads configuration; only
            // the dictionary insert needs serialisation.
            base.AddWriterGroup(writerGroupData, jsonWriterGroupMessageData);

            // Create a JSON message generator

            var toolkitNetworkMessageGeneratorCallbacks = new ToolkitNetworkMessageGeneratorCallbacks(Transport.PubSubConnectionData,
                writerGroupData, Transport.DataSource);

            // The JSON network callbacks read the network message content mask from the group's
            // JSON message settings.
            var toolkitJsonNetworkMessageGeneratorCallbacks = new Toolkit.ToolkitJsonNetworkMessageGeneratorCallbacks(jsonWriterGroupMessageData);

            // Formatting parameters are copied now; data set generators added later copy them
            // again separately.
            var jsonNetworkMessageGenerator = new JsonNetworkMessageGenerator(
                toolkitNetworkMessageGeneratorCallbacks,
                toolkitJsonNetworkMessageGeneratorCallbacks)
            {
                MessageFormattingParameters = MessageFormattingParameters
            };

            lock (_serialize)
            {
                // AddNew requires a new key, so adding the same writer group object twice fails.
                _writerGroupGeneratorDictionary.AddNew(writerGroupData, jsonNetworkMessageGenerator);
            }
        }

        /// <summary>
        /// Keys compare by reference, so two equal-valued writer configurations remain separate
        /// entries.
        /// </summary>
        [ElementsNotNull]
        [NotNull] private readonly Dictionary<DataSetWriterDataType, JsonDataSetMessageGenerator> _dataSetWriterGeneratorDictionary =
            new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

        /// <summary>
        /// Keys compare by reference, so the same group object must be passed to add, send and
        /// remove.
        /// </summary>
        [ElementsNotNull]
        [NotNull] private readonly Dictionary<WriterGroupDataType, JsonNetworkMessageGenerator> _writerGroupGeneratorDictionary =
            new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

        /// <summary>
        /// A private lock object keeps outside code from taking this lock.
        /// </summary>
        [NotNull] private readonly object _serialize = new();

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checks that all reference fields stay non-null.
            Check.Invariant(_dataSetWriterGeneratorDictionary != null);
            Check.Invariant(_messageFormattingParameters != null);
            Check.Invariant(_serialize != null);
            Check.Invariant(_writerGroupGeneratorDictionary != null);
        }
    }
}
