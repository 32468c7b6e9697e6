using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

using Uri = System.Uri;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// <b>JsonNetworkMessageGenerator</b> class can be used for JSON-formatted message generation in the Sdk level.
    /// </summary>
    public class JsonNetworkMessageGenerator : NetworkMessageGenerator
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <b>JsonNetworkMessageGenerator</b> class.
        /// </summary>
        /// <param name="networkMessageGeneratorCallbacks">Network Message Generator's generic callbacks.</param>
        /// <param name="jsonNetworkMessageGeneratorCallbacks">JSON-formatted Network Message Generator's callbacks.</param>
        public JsonNetworkMessageGenerator([NotNull] INetworkMessageGeneratorCallbacks networkMessageGeneratorCallbacks,
            [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks)
            : base(Always.PassThroughNonNull(networkMessageGeneratorCallbacks, nameof(networkMessageGeneratorCallbacks)))
        {
            Always.RequiresNotNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks));

            JsonNetworkMessageGeneratorCallbacks = jsonNetworkMessageGeneratorCallbacks;
            // Each formatter is created on first use and copies the MessageFormattingParameters
            // reference held at that moment. Assigning a new parameters object after the first
            // Generate never reaches an existing formatter.
            _lazyJsonNetworkMessageFormatter = new Lazy<JsonNetworkMessageFormatter>(CreateJsonNetworkMessageFormatter);
            _lazyJsonNetworkMessageDataFormatter = new Lazy<JsonNetworkMessageDataFormatter>(CreateJsonNetworkMessageDataFormatter);
        }

        #endregion // Constructor

        #region Static Methods

        /// <summary>
        /// Collects the data set message elements produced by the given data set message generators.
        /// </summary>
        /// <param name="currentTick">Current value of the tick counter.</param>
        /// <param name="dataSetMessageGenerators">Data set message generators to collect the messages from.</param>
        /// <returns>Data set messages, each with its format function and retain flag.</returns>
        [NotNull]
        private static IEnumerable<(JsonDataSetMessage DataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> FormatFunction, bool Retain)>
            GetDataSetMessageElements(long currentTick, [NotNull] IEnumerable<JsonDataSetMessageGenerator> dataSetMessageGenerators)
        {
            // The Concat chain is lazy. The messages passed to the callback are projected only
            // when the caller enumerates the result, and that happens after this method returns.
            // Each callback call nests one more Concat onto the sequence.
            var result = Enumerable.Empty<(JsonDataSetMessage DataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> FormatFunction, bool Retain)>();
            foreach (JsonDataSetMessageGenerator dataSetMessageGenerator in dataSetMessageGenerators)
            {
                // Bound to this generator, so each data set message is later formatted by the
                // generator that produced it.
                Func<JsonDataSetMessage, Stream, OperationResult> formatDataSetMessageFunction = dataSetMessageGenerator.FormatDataSetMessage;
                dataSetMessageGenerator.Generate(currentTick, (IEnumerable<(JsonDataSetMessage, bool)> messages) =>
                {
                    result = result.Concat(messages.Select(tuple =>
                        (DataSetMessage: tuple.Item1, FormatFunction: formatDataSetMessageFunction, Retain: tuple.Item2)));
                });
            }
            return result;
        }

        #endregion // Static Methods

        #region Properties

        /// <summary>
        /// Parameters used for formatting the JSON messages.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set
            {
                // Null is rejected so the formatters, which read this on creation, always receive
                // parameters.
                Always.RequiresNotNull(value, nameof(value));
                _messageFormattingParameters = value;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Adds a data set message generator.
        /// </summary>
        /// <param name="jsonDataSetMessageGenerator">The data set message generator to add.</param>
        public void AddDataSetMessageGenerator([NotNull] JsonDataSetMessageGenerator jsonDataSetMessageGenerator)
        {
            Always.RequiresNotNull(jsonDataSetMessageGenerator, nameof(jsonDataSetMessageGenerator));

            // The class id is read once here, and removal reads it the same way. A generator's
            // DataSetClassId must not change while it is registered, or removal looks in the wrong
            // set.
            Guid dataSetClassId = jsonDataSetMessageGenerator.DataSetClassId;
            lock (_serialize)
            {
                if (!_jsonDataSetMessageGeneratorSetDictionary.TryGetValue(dataSetClassId, out HashSet<JsonDataSetMessageGenerator> generatorSet))
                {
                    // Membership is by reference, so two distinct generators that compare equal
                    // can both be registered.
                    generatorSet = new HashSet<JsonDataSetMessageGenerator>(ReferenceEqualityComparer<JsonDataSetMessageGenerator>.Default);
                    ((IDictionary<Guid, HashSet<JsonDataSetMessageGenerator>>)_jsonDataSetMessageGeneratorSetDictionary).AddNew(dataSetClassId, generatorSet);
                }
                ((ISet<JsonDataSetMessageGenerator>)generatorSet).AddNew(jsonDataSetMessageGenerator);
            }
        }

        /// <summary>
        /// Generates the network messages from all data set message generators.
        /// </summary>
        /// <param name="messageIdProvider">Function that provides network message IDs.</param>
        /// <param name="currentTick">Current value of the tick counter.</param>
        public void Generate([NotNull] Func<string> messageIdProvider, long currentTick)
        {
            Always.RequiresNotNull(messageIdProvider, nameof(messageIdProvider));
            // Ticks must be non-negative.
            Always.Requires(currentTick >= 0, nameof(currentTick));

            lock (_serialize)
            {
                // With the DataSetClassId flag, each class gets its own network messages stamped
                // with that class id. Without it, all classes are merged and stamped with
                // Guid.Empty.
                if (JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId))
                {
                    foreach (KeyValuePair<Guid, HashSet<JsonDataSetMessageGenerator>> pair in _jsonDataSetMessageGeneratorSetDictionary)
                    {
                        Guid dataSetClassId = pair.Key;
                        HashSet<JsonDataSetMessageGenerator> generatorSet = pair.Value;
                        Generate(currentTick, messageIdProvider, GetDataSetMessageElements(currentTick, generatorSet), dataSetClassId);
                    }
                    return;
                }

                var jsonDataSetMessageElements = Enumerable.Empty<(JsonDataSetMessage DataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> FormatFunction, bool Retain)>();
                foreach (KeyValuePair<Guid, HashSet<JsonDataSetMessageGenerator>> pair in _jsonDataSetMessageGeneratorSetDictionary)
                {
                    HashSet<JsonDataSetMessageGenerator> generatorSet = pair.Value;
                    jsonDataSetMessageElements = jsonDataSetMessageElements.Concat(GetDataSetMessageElements(currentTick, generatorSet));
                }
                Generate(currentTick, messageIdProvider, jsonDataSetMessageElements, Guid.Empty);
            }
        }

        /// <summary>
        /// Generates the network messages from all data set message generators, using new GUIDs as message IDs.
        /// </summary>
        /// <param name="currentTick">Current value of the tick counter.</param>
        public void Generate(long currentTick)
        {
            Always.Requires(currentTick >= 0, nameof(currentTick));

            // Every network message produced by this call gets a fresh GUID string as its id.
            Generate(() => Guid.NewGuid().ToString(), currentTick);
        }

        /// <summary>
        /// Removes a data set message generator.
        /// </summary>
        /// <param name="jsonDataSetMessageGenerator">The data set message generator to remove.</param>
        public void RemoveDataSetMessageGenerator([NotNull] JsonDataSetMessageGenerator jsonDataSetMessageGenerator)
        {
            Always.RequiresNotNull(jsonDataSetMessageGenerator, nameof(jsonDataSetMessageGenerator));

            Guid dataSetClassId = jsonDataSetMessageGenerator.DataSetClassId;
            lock (_serialize)
            {
                // The Dictionary indexer throws KeyNotFoundException when no generator of this
                // class was ever added.
                HashSet<JsonDataSetMessageGenerator> generatorSet = _jsonDataSetMessageGeneratorSetDictionary[dataSetClassId];
                ((ISet<JsonDataSetMessageGenerator>)generatorSet).RemoveExisting(jsonDataSetMessageGenerator);
                // An emptied class set is dropped so that Generate does not walk classes that have
                // no generators.
                if (generatorSet.Count == 0)
                    ((IDictionary<Guid, HashSet<JsonDataSetMessageGenerator>>)_jsonDataSetMessageGeneratorSetDictionary).RemoveExisting(dataSetClassId);
            }
        }

        #endregion // Methods

        #region Protected Properties

        /// <summary>
        /// JSON-formatted Network Message Generator's callbacks.
        /// </summary>
        [NotNull]
        protected internal IJsonNetworkMessageGeneratorCallbacks JsonNetworkMessageGeneratorCallbacks { get; }

        #endregion // Protected Properties

        #region Protected Methods

        /// <summary>
        /// Creates the JSON network message formatter.
        /// </summary>
        [NotNull]
        protected virtual JsonNetworkMessageFormatter CreateJsonNetworkMessageFormatter()
        {
            return new JsonNetworkMessageFormatter { MessageFormattingParameters = MessageFormattingParameters };
        }

        /// <summary>
        /// Creates the JSON network message data formatter.
        /// </summary>
        [NotNull]
        protected virtual JsonNetworkMessageDataFormatter CreateJsonNetworkMessageDataFormatter()
        {
            return new JsonNetworkMessageDataFormatter { MessageFormattingParameters = MessageFormattingParameters };
        }

        /// <summary>
        /// Notifies all data set message generators about a formatting failure.
        /// </summary>
        /// <param name="operationResult">The result of the failed formatting operation.</param>
        protected internal void FormatFailure([NotNull] OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));

            lock (_serialize)
            {
                // Runs under the same lock as registration, so the set of notified generators
                // cannot change during notification.
                _jsonDataSetMessageGeneratorSetDictionary.ForAll(pair =>
                    pair.Value.ForAll(generator => generator.DataSetMessageGeneratorCallbacks.OnFormatFailure(operationResult)));
            }
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Internally performs JSON message generation with specified parameters, without serialization, synchronization etc.
        /// </summary>
        /// <param name="currentTick">Current value of the tick counter.</param>
        /// <param name="networkMessageData">All network message data bytes provided by message data enumerable as 1 byte array.</param>
        /// <param name="messageId">Network message ID.</param>
        /// <param name="dataSetClassId">Data set class ID.</param>
        /// <param name="dataSetMessages">Data message enumeration, each item is a data message header.</param>
        /// <param name="retain">True if message should persist on the broker/server, false if should not.</param>
        private void Generate(long currentTick, [NotNull] string messageId, [NotNull] byte[] networkMessageData,
            Guid dataSetClassId, [NotNull] IEnumerable<DataSetMessage> dataSetMessages, bool retain)
        {
            var jsonNetworkMessageFormatter = _lazyJsonNetworkMessageFormatter.Value;

            // The network message is typed "ua-data" and carries origin and publisher id from the
            // generic callbacks.
            var dataMessage = new JsonDataMessage(currentTick, NetworkMessageGeneratorCallbacks.Origin, NetworkMessageGeneratorCallbacks.PublisherId, dataSetClassId,
                networkMessageData, messageId, "ua-data", null, retain);

            FormatAndEmit(stream =>
                    jsonNetworkMessageFormatter.Format(JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask, dataMessage, stream),
                jsonNetworkMessageFormatter, dataSetMessages);
        }

        /// <summary>
        /// Internally performs JSON message generation with specified parameters, without serialization, synchronization etc.
        /// </summary>
        /// <param name="currentTick">Current value of the tick counter.</param>
        /// <param name="messageIdProvider">Function that provides network message IDs.</param>
        /// <param name="jsonDataSetMessageElements">Data set messages, each with its format function and retain flag.</param>
        /// <param name="dataSetClassId">Data set class ID.</param>
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private void Generate(long currentTick, [NotNull] Func<string> messageIdProvider,
            [NotNull] IEnumerable<(JsonDataSetMessage DataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> FormatFunction, bool Retain)>
                jsonDataSetMessageElements,
            Guid dataSetClassId)
        {
            // Chose messages generation mode.
            if (JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
            {
                // Each data set message becomes its own network message with its own id, so the
                // provider is called once per element.
                jsonDataSetMessageElements.ForAll(tuple => InternalGenerate(currentTick, messageIdProvider(),
                    new[] {tuple}, dataSetClassId));
            }
            else
            {
                // All data set messages go into one network message ordered by writer id. OrderBy
                // is stable, so messages with equal writer ids keep the order in which they were
                // gathered. The order across a hash set is not defined.
                var sortedMessages = jsonDataSetMessageElements.OrderBy(tuple => tuple.DataSetMessage.DataSetWriterId);
                // One id is drawn here even when the sequence turns out empty, and nothing is
                // emitted in that case.
                InternalGenerate(currentTick, messageIdProvider(), sortedMessages, dataSetClassId);
            }
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private void InternalGenerate(long currentTick, [NotNull] string messageId,
            [NotNull] IEnumerable<(JsonDataSetMessage DataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> FormatFunction, bool Retain)>
                jsonDataSetMessageElements,
            Guid dataSetClassId)
        {
            var jsonDataSetMessageElementArray = jsonDataSetMessageElements.ToArray();
            // An empty batch produces no network message and no format call.
            if (jsonDataSetMessageElementArray.Length == 0)
                return;

            var jsonNetworkMessageDataFormatter = _lazyJsonNetworkMessageDataFormatter.Value;

            // Get actual data of JsonNetworkMessage.
            byte[] networkMessageData;
            // The using declaration disposes the stream when the method ends, after ToArray has
            // copied the bytes out.
            using var memoryStream = new MemoryStream();
            var result = jsonNetworkMessageDataFormatter.Format(JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
                jsonDataSetMessageElementArray, memoryStream);
            // Nothing is emitted for a failed format, and every registered generator is notified,
            // not only those whose messages were in this batch.
            if (!result.Succeeded)
            {
                // FormatFailure takes _serialize again. Monitor locks are re-entrant, so calling
                // it from inside Generate on the same thread does not deadlock.
                FormatFailure(result);
                return;
            }

            // The formatted data set messages become the payload bytes embedded in the network
            // message.
            networkMessageData = memoryStream.ToArray();

            var dataSetMessages = jsonDataSetMessageElementArray.Select(tuple => tuple.DataSetMessage);

            // Aggregate without a seed throws on an empty sequence. The empty-array return above
            // guarantees at least one element here. Retain is true if any data set message asks
            // for it, e.g. false, true, false gives true.
            var retain = jsonDataSetMessageElementArray.Select(tuple => tuple.Retain).Aggregate((b, b1) => b | b1);

            Generate(currentTick, messageId, networkMessageData, dataSetClassId, dataSetMessages, retain);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // Private Methods

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonNetworkMessageFormatter> _lazyJsonNetworkMessageFormatter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonNetworkMessageDataFormatter> _lazyJsonNetworkMessageDataFormatter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<Guid, HashSet<JsonDataSetMessageGenerator>> _jsonDataSetMessageGeneratorSetDictionary =
            new Dictionary<Guid, HashSet<JsonDataSetMessageGenerator>>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        #endregion // Private Fields
    }
}
