/*
 * Builds and drives JSON network message generation on the send side. Adding a writer group
 * creates one JsonNetworkMessageGenerator. Adding a data set writer creates a
 * JsonDataSetMessageGenerator and attaches it to its group's generator, and removals detach and
 * forget them. Both lookups are keyed by object reference and guarded by one lock, and
 * SendDataSets asks a group's generator to produce messages for the current tick. A group must be
 * added before its writers, because a writer added to an unknown group is silently skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using JsonWriterGroupMessageDataType = Opc.Ua.JsonWriterGroupMessageDataType;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    internal class JsonSendMessageMapping : SendMessageMapping<JsonWriterGroupMessageDataType, Opc.Ua.JsonDataSetWriterMessageDataType>, IConfigurablePart
    {
        #region Constructor

        public JsonSendMessageMapping([NotNull] ITiming timing) : base(Check.PassThroughNonNull(timing))
        {
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Reported as the content type and character encoding of the produced payloads;
        /// UTF8.BodyName yields "utf-8".
        /// </summary>
        public override string OutputContentType { get; } = "application/json";

        public override string OutputEncodingName { get; } = System.Text.Encoding.UTF8.BodyName;

        /// <summary>
        /// Assigned to each generator at creation, so a new object set here reaches only generators
        /// created later.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set => _messageFormattingParameters = value;
        }

        #endregion Public properties

        #region IConfigurablePart members

        public object ConfigurableObject => this;

        public System.Type PartType => this.GetStaticType();

        #endregion IConfigurablePart members

        #region Public members

        /// <summary>
        /// The group's network message generator is itself returned as the observable of encoded
        /// messages paired with the data set messages they carry. An unknown group, or one already
        /// removed, gives a failure result instead of throwing.
        /// </summary>
        public override ValueResult<IObservable<(byte[] encodedMessage, IEnumerable<DataSetMessage> dataSetMessages)>> CreateSendObservable(
            Opc.Ua.WriterGroupDataType writerGroupData)
        {
            lock (_serialize)
            {
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var jsonNetworkMessageGenerator))
                    return ValueResult.Failure<IObservable<(byte[] encodedMessage, IEnumerable<DataSetMessage> dataSetMessages)>>(
                        new CustomException($"JSON NetworkMessage generator for writer group \"{writerGroupData.Name}\" is not available.")
                            .SetErrorId("BriviNex.{D274E2D6}"));

                return ValueResult.Success<IObservable<(byte[] encodedMessage, IEnumerable<DataSetMessage> dataSetMessages)>>(
                    jsonNetworkMessageGenerator);
            }
        }

        /// <summary>
        /// When both the writer and its group are known, detaches the writer's generator from the
        /// group's generator before forgetting it, so the group stops including that writer. A
        /// writer that was never recorded, for example because its group was missing when it was
        /// added, skips straight to base processing.
        /// </summary>
        public override void RemoveDataSetWriter(Opc.Ua.WriterGroupDataType writerGroupData,
            Opc.Ua.DataSetWriterDataType dataSetWriterData)
        {
            lock (_serialize)
            {
                if (_dataSetWriterGeneratorDictionary.TryGetValue(dataSetWriterData, out var dataSetMessageGenerator))
                {
                    // Remove it from the parent.
                    if (_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var jsonNetworkMessageGenerator))
                    {
                        jsonNetworkMessageGenerator.RemoveDataSetMessageGenerator(dataSetMessageGenerator);
                    }

                    // Remove from the dictionary
                    _dataSetWriterGeneratorDictionary.RemoveExisting(dataSetWriterData);
                }

                // Continue default processing.
                base.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
            }
        }

        public override void RemoveWriterGroup(Opc.Ua.WriterGroupDataType writerGroupData)
        {
            // The base class runs first and outside the lock. Remove, unlike RemoveExisting,
            // tolerates a group that was never added.
            base.RemoveWriterGroup(writerGroupData);

            lock (_serialize)
            {
                _writerGroupGeneratorDictionary.Remove(writerGroupData);
            }
        }

        /// <summary>
        /// Looks up the generator under the lock but calls Generate after releasing it, so
        /// generation for one group does not block adding or removing others. A group that is not
        /// found, for example one already removed, sends nothing.
        /// </summary>
        public override void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset, Opc.Ua.WriterGroupDataType writerGroupData)
        {
            JsonNetworkMessageGenerator jsonNetworkMessageGenerator;
            lock (_serialize)
            {
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out jsonNetworkMessageGenerator))
                    return;
            }

            jsonNetworkMessageGenerator.Generate(currentTick, currentDateTimeOffset);
        }

        public override void TransportStarted(Transport transport)
        {
            base.TransportStarted(transport);
        }

        public override void TransportStopping(Transport transport)
        {
            base.TransportStopping(transport);
        }

        #endregion Public members

        #region Protected methods

        /// <summary>
        /// The base class runs first, outside the lock. The writer's generator is then built with
        /// both generic and JSON-specific callbacks and reuses the parent's
        /// JsonNetworkMessageGeneratorCallbacks.
        /// </summary>
        protected override void AddDataSetWriter(Opc.Ua.WriterGroupDataType writerGroupData, Opc.Ua.DataSetWriterDataType dataSetWriterData,
            JsonWriterGroupMessageDataType jsonWriterGroupMessageData, Opc.Ua.JsonDataSetWriterMessageDataType jsonDataSetWriterMessageData)
        {
            // Default processing
            base.AddDataSetWriter(writerGroupData, dataSetWriterData, jsonWriterGroupMessageData, jsonDataSetWriterMessageData);

            lock (_serialize)
            {
                // Obtain the parent object, continue only if succeeded
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var jsonNetworkMessageGeneratorParent))
                    return;

                // Create it.
                var dataSetMessageGeneratorCallbacks =
                    new ToolkitDataSetMessageGeneratorCallbacks(this.Transport.PubSubConnectionData, writerGroupData, dataSetWriterData,
                        this.Transport.PublishedDataSetDataCollection, this.Transport.DataSource);

                var dataSetMessageGeneratorJsonCallbacks =
                    new Json.ToolkitJsonDataSetMessageGeneratorCallbacks(this.Transport.PubSubConnectionData, writerGroupData,
                        jsonDataSetWriterMessageData);

                var jsonDataSetMessageGenerator =
                    new JsonDataSetMessageGenerator(dataSetMessageGeneratorCallbacks,
                        jsonNetworkMessageGeneratorParent.JsonNetworkMessageGeneratorCallbacks, dataSetMessageGeneratorJsonCallbacks)
                    { MessageFormattingParameters = this.MessageFormattingParameters };

                // Add it to the dictionary
                _dataSetWriterGeneratorDictionary.AddNew(dataSetWriterData, jsonDataSetMessageGenerator);

                // Add it to the parent.
                jsonNetworkMessageGeneratorParent.AddDataSetMessageGenerator(jsonDataSetMessageGenerator);
            }
        }

        /// <summary>
        /// Builds the group's generator outside the lock and only registers it under the lock, so
        /// construction does not hold up other callers. It pairs group-level callbacks fed by the
        /// transport's data source with JSON-specific callbacks from the group's message settings.
        /// </summary>
        protected override void AddWriterGroup(Opc.Ua.WriterGroupDataType writerGroupData, JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
        {
            // Default processing
            base.AddWriterGroup(writerGroupData, jsonWriterGroupMessageData);

            // Network message generator callbacks
            var networkMessageGeneratorCallbacks =
                new ToolkitNetworkMessageGeneratorCallbacks(this.Transport.PubSubConnectionData, writerGroupData, this.Transport.DataSource);

            var jsonNetworkMessageGeneratorJsonCallbacks =
                new Json.ToolkitJsonNetworkMessageGeneratorCallbacks(jsonWriterGroupMessageData);

            var jsonNetworkMessageGenerator =
                new JsonNetworkMessageGenerator(networkMessageGeneratorCallbacks, jsonNetworkMessageGeneratorJsonCallbacks)
                { MessageFormattingParameters = this.MessageFormattingParameters };


            lock (_serialize)
            {
                // Keyed by reference: adding another WriterGroupDataType instance with equal
                // content creates a separate entry, and every later call must pass this same
                // instance to find it.
                _writerGroupGeneratorDictionary.AddNew(writerGroupData, jsonNetworkMessageGenerator);
            }
        }

        /// <summary>
        /// Not called in this file; it lists for invariant checking the fields that must stay
        /// non-null.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Invariant.Require(_dataSetWriterGeneratorDictionary != null);
            Invariant.Require(_serialize != null);
            Invariant.Require(_messageFormattingParameters != null);
            Invariant.Require(_writerGroupGeneratorDictionary != null);
        }

        #endregion Protected methods

        #region Private fields

        /// <summary>
        /// Maps each data set writer configuration, by reference, to the generator created for it,
        /// so that removal can find the generator to detach from its group.
        /// </summary>
        [NotNull, ElementsNotNull] private readonly Dictionary<Opc.Ua.DataSetWriterDataType, JsonDataSetMessageGenerator>
            _dataSetWriterGeneratorDictionary =
                new Dictionary<Opc.Ua.DataSetWriterDataType, JsonDataSetMessageGenerator>(ReferenceEqualityComparer<Opc.Ua.DataSetWriterDataType>.Default);

        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        /// <summary>
        /// A single lock covers both dictionaries and the attaching or detaching of generators, so
        /// a writer's entry and its parent's generator list change together.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        [NotNull, ElementsNotNull]
        private readonly Dictionary<Opc.Ua.WriterGroupDataType, JsonNetworkMessageGenerator> _writerGroupGeneratorDictionary =
            new Dictionary<Opc.Ua.WriterGroupDataType, JsonNetworkMessageGenerator>(ReferenceEqualityComparer<Opc.Ua.WriterGroupDataType>.Default);

        #endregion Private fields
    }
}
