using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Opc.Ua;
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Generates messages for JSON encoded UA network messages.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.Sdk.PubSub.NetworkMessageGenerator" />
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonNetworkMessageGenerator : NetworkMessageGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JsonNetworkMessageGenerator"/> class.
        /// </summary>
        /// <param name="networkMessageGeneratorCallbacks">
        /// The <see cref="INetworkMessageGeneratorCallbacks"/> object or an object that implements that interface.
        /// </param>
        /// <param name="jsonNetworkMessageGeneratorCallbacks">
        /// The <see cref="IJsonNetworkMessageGeneratorCallbacks"/> object or an object that implements that interface.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="networkMessageGeneratorCallbacks"/> is <see langword="null"/>.
        /// </exception>
        public JsonNetworkMessageGenerator(
            [NotNull] INetworkMessageGeneratorCallbacks networkMessageGeneratorCallbacks,
            [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks)
            : base(networkMessageGeneratorCallbacks.PassThroughNonNull(nameof(networkMessageGeneratorCallbacks)))
        {
            Always.RequiresNotNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks));

            JsonNetworkMessageGeneratorCallbacks = jsonNetworkMessageGeneratorCallbacks;

            // The formatters are created on first use, not here. This lets a derived class
            // override the factory methods and lets MessageFormattingParameters be set before the
            // first Generate call.
            _lazyJsonNetworkMessageFormatter = new Lazy<JsonNetworkMessageFormatter>(CreateJsonNetworkMessageFormatter);
            _lazyJsonNetworkMessageDataFormatter = new Lazy<JsonNetworkMessageDataFormatter>(CreateJsonNetworkMessageDataFormatter);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonNetworkMessageFormatter> _lazyJsonNetworkMessageFormatter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonNetworkMessageDataFormatter> _lazyJsonNetworkMessageDataFormatter;

        /// <summary>
        /// Generators are grouped by DataSetClassId. Each group is a set keyed by reference
        /// identity, so two distinct generators that compare equal by value are both kept. A key
        /// stays present only while its set is non-empty, as RemoveDataSetMessageGenerator
        /// enforces.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<Guid, HashSet<JsonDataSetMessageGenerator>> _jsonDataSetMessageGeneratorSetDictionary =
            new();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new();

        [NotNull]
        // ReSharper disable once UnusedMembersInSuper.Global
        protected internal IJsonNetworkMessageGeneratorCallbacks JsonNetworkMessageGeneratorCallbacks { get; }

        /// <summary>
        /// For an incoming stream of data set messages represented by <paramref name="dataSetMessageGenerators"/>,
        /// correlates each such data set message with a callback (function) for later formatting.
        /// </summary>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this notification is generated.</param>
        /// <param name="dataSetMessageGenerators">
        /// The <see cref="IEnumerable{T}"/> collection of <see cref="JsonDataSetMessageGenerator"/> in which to correlate the data set messages.
        /// </param>
        /// <returns>
        /// The generated <see cref="IEnumerable{T}"/> collection of tuples, each consisting of a data set message, a callback (function), and a boolean indicating whether the message is a keep-alive message.
        /// </returns>
        [NotNull]
        private static IEnumerable<(JsonDataSetMessage JsonDataSetMessage,
            Func<JsonDataSetMessage, Stream, OperationResult> FormatDataSetMessageFunction,
            bool IsKeepAliveMessage)> GetDataSetMessageElements(long currentTick,
            [NotNull] IEnumerable<JsonDataSetMessageGenerator> dataSetMessageGenerators)
        {
            // The result starts empty, so a set whose generators deliver no messages yields an
            // empty sequence rather than null.
            IEnumerable<(JsonDataSetMessage JsonDataSetMessage,
                Func<JsonDataSetMessage, Stream, OperationResult> FormatDataSetMessageFunction,
                bool IsKeepAliveMessage)> result = [];

            foreach (var dataSetMessageGenerator in dataSetMessageGenerators)
            {
                var formatDataSetMessageFunction = dataSetMessageGenerator.FormatDataSetMessage;
                // Each generator's messages are paired with that generator's own
                // FormatDataSetMessage. A merged network message can then format every data set
                // message with the function of the source it came from.
                dataSetMessageGenerator.Generate(currentTick,
                    messages => result = result.Concat(messages.Select(tuple =>
                        (tuple.DataSetMessage, formatDataSetMessageFunction, tuple.DataSetMessage.IsKeepAlive))));
            }

            // The sequence is built with deferred Concat and Select. Nothing is materialized until
            // a consumer enumerates it, which happens in InternalGenerate or in the per-message
            // ForAll. Generate must therefore have delivered its messages to the callback by the
            // time it returns; otherwise they are missing from this call's result.
            return result;
        }

        /// <summary>
        /// Gets or sets the object that specifies the format parameters used in UA-JSON formatting.
        /// </summary>
        [NotNull]
        [property: InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set
            {
                // Null is rejected so that the factory methods always hand a non-null parameters
                // object to the formatters.
                Always.RequiresNotNull(value, nameof(value));
                _messageFormattingParameters = value;
            }
        }

        /// <summary>
        /// Adds a <see cref="JsonDataSetMessageGenerator"/> to the network message generator.
        /// </summary>
        /// <param name="jsonDataSetMessageGenerator">
        /// The <see cref="JsonDataSetMessageGenerator"/> object.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="jsonDataSetMessageGenerator"/> is <see langword="null" />.
        /// </exception>
        public void AddDataSetMessageGenerator([NotNull] JsonDataSetMessageGenerator jsonDataSetMessageGenerator)
        {
            Always.RequiresNotNull(jsonDataSetMessageGenerator, nameof(jsonDataSetMessageGenerator));

            // Set key for data set class dataset message generator
            var currentDataSetClassId = jsonDataSetMessageGenerator.DataSetClassId;

            // All access to the dictionary and its sets goes through this lock. Generate, removal
            // and failure reporting also take it, so a generator cannot be added or removed while
            // a batch is being built.
            lock (_serialize)
            {
                // Retrieve a current json dataset generator with a given DataSetClassId value, create an empty one if not found
                if (!_jsonDataSetMessageGeneratorSetDictionary.TryGetValue(currentDataSetClassId,
                        out var jsonDataSetMessageGeneratorSet))
                {
                    // Reference equality is used so that membership and removal depend on the
                    // instance that was added, not on any Equals override of the generator.
                    jsonDataSetMessageGeneratorSet = new HashSet<JsonDataSetMessageGenerator>(
                        ReferenceEqualityComparer<JsonDataSetMessageGenerator>.Default);
                    // The key was just found to be absent, so adding it cannot collide while the
                    // lock is held.
                    _jsonDataSetMessageGeneratorSetDictionary.AddNew(currentDataSetClassId,
                        jsonDataSetMessageGeneratorSet);
                }

                // Add current (new) json dataset generator for given DataSetClassId value
                jsonDataSetMessageGeneratorSet.AddNew(jsonDataSetMessageGenerator);
            }
        }

        /// <summary>
        /// Generates the network messages with current payload values.
        /// </summary>
        /// <param name="messageIdProvider">
        /// A <see cref="Func{T}"/> delegate that generates a unique payload ID for each JSON network message.
        /// </param>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this operation is called.
        /// </param>
        /// <param name="currentDateTimeOffset">
        /// Requested current timestamp, with bias required for JSON formatting (time zone offset).
        /// </param>
        /// <remarks>
        /// <para>
        /// The JSON network messages are only generated if <see cref="NetworkMessageContentMask"/>
        /// has the relevant fields set.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="messageIdProvider"/> is <see langword="null"/>
        /// </exception>
        public void Generate([NotNull] Func<string> messageIdProvider, long currentTick, DateTimeOffset currentDateTimeOffset)
        {
            Always.RequiresNotNull(messageIdProvider, nameof(messageIdProvider));
            // A negative tick is rejected. The value is forwarded unchanged to every data set
            // message generator and into each network message.
            Always.Requires(currentTick >= 0, nameof(currentTick));

            lock (_serialize)
            {
                // With DataSetClassId in the content mask, each class gets its own network message
                // stamped with that class ID. Generators registered with Guid.Empty form their own
                // group under the Guid.Empty key.
                if (JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId))
                {
                    foreach (var (dataSetClassId, jsonDataSetMessageGeneratorSet) in _jsonDataSetMessageGeneratorSetDictionary)
                    {
                        Generate(currentTick, currentDateTimeOffset, messageIdProvider,
                            GetDataSetMessageElements(currentTick, jsonDataSetMessageGeneratorSet), dataSetClassId);
                    }

                    // Returning here keeps the per-class messages from also going out in the
                    // merged form below.
                    return;
                }

                IEnumerable<(JsonDataSetMessage JsonDataSetMessage,
                    Func<JsonDataSetMessage, Stream, OperationResult> FormatDataSetMessageFunction,
                    bool IsKeepAliveMessage)> jsonDataSetMessageElements = [];

                // Without the DataSetClassId flag, every group is merged into one stream and sent
                // with Guid.Empty as the class ID, so grouping by class has no effect on the
                // output.
                foreach (var (_, jsonDataSetMessageGeneratorSet) in _jsonDataSetMessageGeneratorSetDictionary)
                {
                    jsonDataSetMessageElements = jsonDataSetMessageElements.Concat(
                        GetDataSetMessageElements(currentTick, jsonDataSetMessageGeneratorSet));
                }

                // Generate all data set messages without a data set class.
                Generate(currentTick, currentDateTimeOffset, messageIdProvider, jsonDataSetMessageElements, Guid.Empty);
            }
        }

        /// <summary>
        /// Generates the network messages with current payload values using a default message ID provider that
        /// generates random GUIDs.
        /// </summary>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this operation is called.
        /// </param>
        /// <param name="currentDateTimeOffset">
        /// Requested current timestamp, with bias required for JSON formatting (time zone offset).
        /// </param>
        /// <remarks>
        /// <para>
        /// The JSON network messages are only generated if <see cref="NetworkMessageContentMask"/>
        /// has the relevant fields set.
        /// </para>
        /// </remarks>
        public void Generate(long currentTick, DateTimeOffset currentDateTimeOffset)
        {
            Always.Requires(currentTick >= 0, nameof(currentTick));

            // Each network message receives a fresh random GUID string as its message ID.
            Generate(() => Guid.NewGuid().ToString(), currentTick, currentDateTimeOffset);
        }

        /// <summary>
        /// Removes a <see cref="JsonDataSetMessageGenerator"/> from the network message generator.
        /// </summary>
        /// <param name="jsonDataSetMessageGenerator">
        /// The <see cref="JsonDataSetMessageGenerator"/> object.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="jsonDataSetMessageGenerator"/> is <see langword="null" />.
        /// </exception>
        public void RemoveDataSetMessageGenerator([NotNull] JsonDataSetMessageGenerator jsonDataSetMessageGenerator)
        {
            Always.RequiresNotNull(jsonDataSetMessageGenerator, nameof(jsonDataSetMessageGenerator));

            // Set key for data set class dataset message generator
            var currentDataSetClassId = jsonDataSetMessageGenerator.DataSetClassId;

            lock (_serialize)
            {
                // Retrieve a current json dataset generator with a given DataSetClassId value
                var jsonDataSetMessageGeneratorSet = _jsonDataSetMessageGeneratorSetDictionary[currentDataSetClassId];

                // Remove current (new) json dataset generator for given DataSetClassId value
                jsonDataSetMessageGeneratorSet.RemoveExisting(jsonDataSetMessageGenerator);

                // Delete key value pair, if there is no dataset message generator
                if (jsonDataSetMessageGeneratorSet.Count == 0)
                    _jsonDataSetMessageGeneratorSetDictionary.RemoveExisting(currentDataSetClassId);
            }
        }

        /// <summary>
        /// Creates the <see cref="JsonNetworkMessageFormatter"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="JsonNetworkMessageFormatter"/> object that was create.
        /// </returns>
        [NotNull]
        protected virtual JsonNetworkMessageFormatter CreateJsonNetworkMessageFormatter()
        {
            // This runs once, on the first access to the lazy field, so the formatter keeps the
            // parameters object that was current then; a later assignment to
            // MessageFormattingParameters does not reach it.
            return new JsonNetworkMessageFormatter
            {
                MessageFormattingParameters = MessageFormattingParameters,
            };
        }

        /// <summary>
        /// Creates the <see cref="JsonNetworkMessageDataFormatter"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="JsonNetworkMessageDataFormatter"/> object that was create.
        /// </returns>
        [NotNull]
        protected virtual JsonNetworkMessageDataFormatter CreateJsonNetworkMessageDataFormatter()
        {
            return new JsonNetworkMessageDataFormatter
            {
                MessageFormattingParameters = MessageFormattingParameters,
            };
        }

        /// <summary>
        /// Generates the failure in all data set message generators.
        /// </summary>
        protected internal void FormatFailure([NotNull] OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));

            lock (_serialize)
            {
                // Every generator is notified while the lock is held, so a callback that blocks
                // also holds up Generate, AddDataSetMessageGenerator and
                // RemoveDataSetMessageGenerator.
                _jsonDataSetMessageGeneratorSetDictionary.ForAll(pair =>
                    pair.Value.ForAll(generator => generator.DataSetMessageGeneratorCallbacks.OnFormatFailure(operationResult)));
            }
        }

        /// <summary>
        /// Creates a <see cref="JsonDataMessage"/> from the formatted network message data, then formats it and
        /// emits it to the consumers.
        /// </summary>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this operation is called.
        /// </param>
        /// <param name="currentDateTimeOffset">
        /// Requested current timestamp, with bias required for JSON formatting (time zone offset).
        /// </param>
        /// <param name="messageId">
        /// A unique payload ID for the JSON network message.
        /// </param>
        /// <param name="networkMessageData">
        /// The formatted network message data.
        /// </param>
        /// <param name="dataSetClassId">
        /// The data set class ID value.
        /// </param>
        /// <param name="dataSetMessages">
        /// The data set messages contained in the network message.
        /// </param>
        /// <param name="retain">
        /// Determines whether the network message should be retained.
        /// </param>
        /// <param name="compressed">
        /// Determines whether the network message data is compressed.
        /// </param>
        private void Generate(long currentTick, DateTimeOffset currentDateTimeOffset,
            [NotNull] string messageId,
            [NotNull] byte[] networkMessageData,
            Guid dataSetClassId,
            [NotNull] IEnumerable<DataSetMessage> dataSetMessages,
            bool retain,
            bool compressed)
        {
            var jsonNetworkMessageFormatter = _lazyJsonNetworkMessageFormatter.Value;

            // "ua-data" is passed as the message type of this data network message. The publisher
            // ID and writer group name are read from the base callbacks on every call, so changes
            // to them apply to the next message.
            var jsonNetworkMessage = new JsonDataMessage(currentTick, currentDateTimeOffset, new object(),
                NetworkMessageGeneratorCallbacks.PublisherId, NetworkMessageGeneratorCallbacks.WriterGroupName,
                dataSetClassId, networkMessageData, messageId, "ua-data", null, retain, compressed);

            // The formatting lambda reads NetworkMessageContentMask when FormatAndEmit invokes it,
            // not when the lambda is created.
            FormatAndEmit(stream => jsonNetworkMessageFormatter.Format(
                    JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask, jsonNetworkMessage, stream),
                jsonNetworkMessageFormatter, dataSetMessages);
        }

        /// <summary>
        /// <para>
        /// With given <paramref name="currentTick"/> and current message data, determines how the JSON
        /// network message should be generated, then
        /// </para>
        /// <para>
        /// If necessary, creates a network message from the <paramref name="jsonDataSetMessageElements" />
        /// And if thereafter there are data set messages available, formats the resulting <see cref="JsonDataMessage"/>
        /// and emits it, so that it could be sent to the consumers.
        /// </para>
        /// </summary>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this operation is called.
        /// </param>
        /// <param name="currentDateTimeOffset">
        /// Requested current timestamp, with bias required for JSON formatting (time zone offset).
        /// </param>
        /// <param name="messageIdProvider">
        /// A <see cref="Func{T}"/> delegate that generates a unique payload ID for each JSON network message.
        /// </param>
        /// <param name="jsonDataSetMessageElements">
        /// The <see cref="IEnumerable{T}"/> collection of tuples, each consisting of a data set message, a callback (function), and a boolean indicating whether the message is a keep-alive message.
        /// </param>
        /// <param name="dataSetClassId">
        /// The data set class ID value.
        /// </param>
        private void Generate(long currentTick, DateTimeOffset currentDateTimeOffset,
            [NotNull] Func<string> messageIdProvider,
            [NotNull] IEnumerable<(JsonDataSetMessage JsonDataSetMessage,
                Func<JsonDataSetMessage, Stream, OperationResult> FormatDataSetMessageFunction,
                bool IsKeepAliveMessage)> jsonDataSetMessageElements, Guid dataSetClassId)
        {
            // Under SingleDataSetMessage, each data set message becomes its own network message
            // with its own ID. For example, three data set messages give three calls to
            // messageIdProvider and three network messages.
            if (JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
            {
                jsonDataSetMessageElements.ForAll(tuple =>
                    InternalGenerate(currentTick, currentDateTimeOffset, messageIdProvider(),
                        new[] { tuple }, dataSetClassId));
            }
            else
            {
                // In combined mode the ID is requested before it is known whether any message
                // exists. An empty input still consumes one ID from messageIdProvider, and
                // InternalGenerate then sends nothing. OrderBy is stable, so messages with equal
                // DataSetWriterId keep their generation order.
                InternalGenerate(currentTick,  currentDateTimeOffset, messageIdProvider(),
                    jsonDataSetMessageElements.OrderBy(tuple => tuple.JsonDataSetMessage.DataSetWriterId),
                    dataSetClassId);
            }
        }

        /// <summary>
        /// Uses the <see cref="JsonNetworkMessageDataFormatter"/> to format the network message data, and then emits the network message to the consumers.
        /// </summary>
        /// <param name="currentTick">
        /// Requested current time, as a copy of <see cref="Environment.TickCount64"/>
        /// obtained at the moment that this operation is called.
        /// </param>
        /// <param name="currentDateTimeOffset">
        /// Requested current timestamp, with bias required for JSON formatting (time zone offset).
        /// </param>
        /// <param name="jsonDataSetMessageElements">
        /// The <see cref="IEnumerable{T}"/> collection of tuples, each consisting of a data set message, a callback (function), and a boolean indicating whether the message is a keep-alive message.
        /// </param>
        /// <param name="messageId">
        /// A unique payload ID for the JSON network message.
        /// </param>
        /// <param name="dataSetClassId">
        /// The data set class ID value.
        /// </param>
        [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression")]
        [SuppressMessage("ReSharper", "ForCanBeConvertedToForeach")]
        private void InternalGenerate(long currentTick, DateTimeOffset currentDateTimeOffset,
            [NotNull] string messageId,
            [NotNull] [InstantHandle] IEnumerable<(JsonDataSetMessage JsonDataSetMessage,
                Func<JsonDataSetMessage, Stream, OperationResult> FormatDataSetMessageFunction,
                bool IsKeepAliveMessage)> jsonDataSetMessageElements, Guid dataSetClassId)
        {
            // The elements are materialized once here. This drives the deferred generation exactly
            // once and lets the array be read again for formatting, the message list and the
            // retain flag.
            var arrayOfJsonDataSetMessageElements = jsonDataSetMessageElements.ToArray();

            // An empty batch sends nothing. This guard also keeps the seedless Aggregate below
            // from being called on an empty sequence, where it would throw.
            if (arrayOfJsonDataSetMessageElements.Length == 0)
                return;

            var jsonNetworkMessageDataFormatter = _lazyJsonNetworkMessageDataFormatter.Value;

            byte[] networkMessageData;
            using (var dataStream = new MemoryStream())
            {
                // Format the network message data to the array.
                var operationResult = jsonNetworkMessageDataFormatter.Format(
                    JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
                    arrayOfJsonDataSetMessageElements, dataStream);

                if (!operationResult.Succeeded)
                {
                    // A formatting failure is reported to every registered generator, not only the
                    // sources in this batch, and no network message is emitted. FormatFailure
                    // takes the same lock again; this works because Monitor locks are re-entrant
                    // on the owning thread.
                    FormatFailure(operationResult);
                    return;
                }

                networkMessageData = dataStream.ToArray();
            }

            // Select dataset messages.
            var dataSetMessages = arrayOfJsonDataSetMessageElements.Select(tuple => tuple.JsonDataSetMessage);

            // Determine whether any of the messages is a keep-alive message.
            var retain = arrayOfJsonDataSetMessageElements
                .Select(tuple => tuple.IsKeepAliveMessage).Aggregate((anyKeepAlive, isKeepAlive) => anyKeepAlive | isKeepAlive);

            // Use the general method to generate the message from the constructed fields.
            Generate(currentTick, currentDateTimeOffset, messageId, networkMessageData, dataSetClassId, dataSetMessages,
                retain, false);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
