/*
 * Produces JSON dataset messages for one dataset writer. Each Generate call pulls either a single
 * data sample or every queued event through the parent callbacks, and encodes data as a key frame
 * or a delta frame and events as event messages. When a call yields nothing and the keep-alive
 * period has passed since the last message, it adds a keep-alive message. Data pulls and the
 * keep-alive decision share the previous field values, the position in the key-frame cycle and the
 * tick of the last message, all under one lock. Formatters are built lazily and copy
 * MessageFormattingParameters when first used, so assigning a new parameters object after that
 * does not reach them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ArrayUtilities;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Metatypes;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// JSON dataset message generator.
    /// </summary>
    public partial class JsonDataSetMessageGenerator : DataSetMessageGenerator
    {
        /// <summary>
        /// Its MinimumValue is the initial sequence number that the three-argument constructor
        /// passes on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly CircularCounterType
            SequenceNumberCircularCounterType = CircularCounterType.UInt32NoZero;

        /// <summary>
        /// Position in the current key-frame cycle, with the key frame counted as 1. Zero means no
        /// data message has been built yet, which forces a key frame. With KeyFrameCount 3,
        /// successive pulls go key (1), delta (2), delta (3), key (1), and so on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _dataFramesIncludingKeyFrameInclusive;

        /// <summary>
        /// Field values from the previous data pull, kept so the next pull can build a delta
        /// against them. Null until the first pull succeeds.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        private DataValue[] _lastDataFields;

        /// <summary>
        /// Wraps GetDataSetClassId, which the DataSetClassId property reads through Value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<Guid> _initializeDataSetClassId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonDataSetMessageDataFormatter> _lazyJsonDataSetMessageDataFormatter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Lazy<JsonDataSetMessageFormatter> _lazyJsonDataSetMessageFormatter;

        /// <summary>
        /// Read once in the constructor and passed to every message-data builder. It may be null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly NamespaceTable _namespaceTable;

        /// <summary>
        /// Tick of the last Generate call that produced any message. The value -1 means none yet,
        /// and it blocks keep-alives until a real message has gone out.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _lastDataSetMessageTick = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        /// <summary>
        /// Serializes PullDataMessage with the keep-alive section of PullDataSetMessages, because
        /// both read or write the cycle, last-fields and last-tick state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _sequenceNumber;

        /// <summary>
        /// Instantiates the object.
        /// </summary>
        /// <param name="dataSetMessageGeneratorCallbacks">The callbacks that the object makes to its parent object.</param>
        /// <param name="jsonNetworkMessageGeneratorCallbacks">The JSON-level callbacks that the object makes to
        /// the related network message generator.</param>
        /// <param name="jsonDataSetMessageGeneratorCallbacks">The JSON-level callbacks that the object makes to its parent object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSetMessageGeneratorCallbacks"/> or
        /// <paramref name="jsonNetworkMessageGeneratorCallbacks"/> or
        /// <paramref name="jsonDataSetMessageGeneratorCallbacks"/> is a <see langword="null" /> reference.</exception>
        public JsonDataSetMessageGenerator(
            [NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks,
            [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks,
            [NotNull] IJsonDataSetMessageGeneratorCallbacks jsonDataSetMessageGeneratorCallbacks) :
            this(
                Always.PassThroughNonNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks)),
                Always.PassThroughNonNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks)),
                Always.PassThroughNonNull(jsonDataSetMessageGeneratorCallbacks, nameof(jsonDataSetMessageGeneratorCallbacks)),
                SequenceNumberCircularCounterType.MinimumValue)
        {
        }

        /// <summary>
        /// Instantiates the object.
        /// </summary>
        /// <param name="dataSetMessageGeneratorCallbacks">The callbacks that the object makes to its parent object.</param>
        /// <param name="jsonNetworkMessageGeneratorCallbacks">The JSON-level callbacks that the object makes to
        /// the related network message generator.</param>
        /// <param name="jsonDataSetMessageGeneratorCallbacks">The JSON-level callbacks that the object makes to its parent object.</param>
        /// <param name="sequenceNumber">Initial sequence number.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dataSetMessageGeneratorCallbacks"/> or
        /// <paramref name="jsonNetworkMessageGeneratorCallbacks"/> or
        /// <paramref name="jsonDataSetMessageGeneratorCallbacks"/> is a <see langword="null" /> reference.</exception>
        public JsonDataSetMessageGenerator(
            [NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks,
            [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks,
            [NotNull] IJsonDataSetMessageGeneratorCallbacks jsonDataSetMessageGeneratorCallbacks,
            long sequenceNumber) : base(
                Always.PassThroughNonNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks)))
        {
            // The first callbacks argument was already checked by the base constructor call
            // through PassThroughNonNull.
            Always.RequiresNotNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks));
            Always.RequiresNotNull(jsonDataSetMessageGeneratorCallbacks, nameof(jsonDataSetMessageGeneratorCallbacks));

            // These are stored before the lazy factories below can run, because the factories and
            // FormatDataSetMessage read them.
            JsonDataSetMessageGeneratorCallbacks = jsonDataSetMessageGeneratorCallbacks;
            JsonNetworkMessageGeneratorCallbacks = jsonNetworkMessageGeneratorCallbacks;
            _sequenceNumber = sequenceNumber;
            // None of these delegates runs here. Each runs on first access to its Value.
            _initializeDataSetClassId = new Initialize<Guid>(GetDataSetClassId);
            _lazyJsonDataSetMessageDataFormatter = new Lazy<JsonDataSetMessageDataFormatter>(CreateJsonDataSetMessageDataFormatter);
            _lazyJsonDataSetMessageFormatter = new Lazy<JsonDataSetMessageFormatter>(CreateJsonDataSetMessageFormatter);

            // Fetched once, so the same table is used for every message that this generator
            // builds.
            _namespaceTable = dataSetMessageGeneratorCallbacks.GetNamespaceTable();
        }

        /// <summary>
        /// Dataset class identifier.
        /// </summary>
        public Guid DataSetClassId => _initializeDataSetClassId.Value;

        /// <summary>
        /// Message formatting parameters.
        /// </summary>
        /// <value>
        /// The default value is a specially constructed object that has most properties set to <c>false</c>, so that
        /// the messages are generated in the most minimalistic fashion, with no optional data included.
        /// </value>
        /// <remarks>Setting this value to <see langword="null"/> results in an <see cref="ArgumentNullException"/>.</remarks>
        /// <exception cref="ArgumentNullException">The value set is <see langword="null" />.</exception>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            // Formatters created after this point copy whatever object is held here at that
            // moment.
            get => _messageFormattingParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _messageFormattingParameters = value;
            }
        }

        /// <summary>
        /// Generates messages conveying data or events and performs the specified action with them.
        /// </summary>
        /// <param name="currentTick">The current time, represented in CLR tick units.</param>
        /// <param name="generateDataSetMessagesAction">Action to perform with the generated messages.</param>
        /// <remarks>
        /// This method is intended to be called repeatedly, at a rate close to the expected rate of data or event
        /// notifications from the underlying UA Server.
        /// </remarks>
        public void Generate(
            long currentTick,
            [NotNull] Action<IEnumerable<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>> generateDataSetMessagesAction)
        {
            // The tick must be non-negative, because -1 in _lastDataSetMessageTick is reserved to
            // mean that no message has been sent.
            Always.Requires(currentTick >= 0, nameof(currentTick));
            Always.RequiresNotNull(generateDataSetMessagesAction, nameof(generateDataSetMessagesAction));

            // Pulling happens here, before the action runs. Any events are already taken from the
            // source even if the action ignores the sequence.
            IEnumerable<(JsonDataSetMessage jsonDataSetMessage, bool hasEvents)> dataSetMessages =
                PullDataSetMessages(currentTick);

            generateDataSetMessagesAction(dataSetMessages);
        }

        /// <summary>
        /// A reference to the callbacks of the data set message generator that the object makes to its parent object.
        /// </summary>
        [NotNull]
        protected IJsonDataSetMessageGeneratorCallbacks JsonDataSetMessageGeneratorCallbacks { get; }

        /// <summary>
        /// A reference to the JSON dataset message generator callbacks of the related network message generator.
        /// </summary>
        [NotNull]
        protected IJsonNetworkMessageGeneratorCallbacks JsonNetworkMessageGeneratorCallbacks { get; }

        /// <summary>
        /// Creates a <see cref="JsonDataSetMessageDataFormatter"/>.
        /// </summary>
        /// <returns>JSON dataset message data formatter.</returns>
        [NotNull]
        protected virtual JsonDataSetMessageDataFormatter CreateJsonDataSetMessageDataFormatter()
        {
            // Copies the current parameters reference. Because the formatter is held in a Lazy, a
            // later assignment to MessageFormattingParameters does not change it.
            return new JsonDataSetMessageDataFormatter()
            {
                MessageFormattingParameters = MessageFormattingParameters,
            };
        }

        /// <summary>
        /// Creates a <see cref="JsonDataSetMessageFormatter"/>.
        /// </summary>
        /// <returns>JSON dataset message formatter.</returns>
        [NotNull]
        protected virtual JsonDataSetMessageFormatter CreateJsonDataSetMessageFormatter()
        {
            return new JsonDataSetMessageFormatter()
            {
                MessageFormattingParameters = MessageFormattingParameters,
            };
        }

        /// <summary>
        /// Gets a data set message formatted in the JSON format, using the parametrized dataset message formatter.
        /// </summary>
        /// <param name="jsonDataSetMessage">JSON dataset messages.</param>
        /// <param name="stream">Stream.</param>
        /// <returns>Operation result.</returns>
        [NotNull]
        internal OperationResult FormatDataSetMessage([NotNull] JsonDataSetMessage jsonDataSetMessage, [NotNull] Stream stream)
        {
            // The first call creates the formatter. Each call combines the network-level content
            // mask from the network generator callbacks with the dataset-level mask from this
            // generator's callbacks.
            return _lazyJsonDataSetMessageFormatter.Value.Format(
                JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
                JsonDataSetMessageGeneratorCallbacks.DataSetMessageContentMask,
                jsonDataSetMessage,
                stream);
        }

        [CanBeNull]
        private ValueResult<byte[]> CreateDeltaFrameDataSetMessageData(
            [NotNull, ElementsNotNull] DataValue[] dataFields,
            [NotNull, ElementsNotNull] DataValue[] lastDataFields,
            [CanBeNull] NamespaceTable namespaceTable)
        {
            // Field values that GetDelta returns when comparing the new fields with the previous
            // ones, keyed by field index.
            Dictionary<int, DataValue> delta = GetDelta(dataFields, lastDataFields);
            // Null here means "nothing to send", which is different from a failed result.
            // PullDataMessage passes it up unchanged and PullMessages turns it into an empty
            // sequence.
            if (delta.Count == 0)
            {
                // Indicate that we don't want to generate anything, since there were no changes.
                return null;
            }

            return CreateDataSetMessageData(delta, namespaceTable, JsonDataSetMessageType.DeltaFrame);
        }

        [NotNull]
        private ValueResult<byte[]> CreateEventDataSetMessageData([NotNull, ElementsNotNull] DataValue[] eventFields, [CanBeNull] NamespaceTable namespaceTable)
        {
            return CreateKeyFrameOrEventDataSetMessageData(eventFields, namespaceTable, JsonDataSetMessageType.Event);
        }

        [NotNull]
        private ValueResult<byte[]> CreateKeepAliveDataSetMessageData([CanBeNull] NamespaceTable namespaceTable)
        {
            // A keep-alive carries no fields, so null goes in place of the field dictionary.
            return CreateDataSetMessageData(null, namespaceTable, JsonDataSetMessageType.KeepAlive);
        }

        [NotNull]
        private ValueResult<byte[]> CreateKeyFrameDataSetMessageData(
            [NotNull, ElementsNotNull] DataValue[] dataFields,
            [CanBeNull] NamespaceTable namespaceTable)
        {
            return CreateKeyFrameOrEventDataSetMessageData(dataFields, namespaceTable, JsonDataSetMessageType.KeyFrame);
        }

        [NotNull]
        private ValueResult<byte[]> CreateKeyFrameOrEventDataSetMessageData(
            [NotNull, ElementsNotNull] DataValue[] dataFields,
            [CanBeNull] NamespaceTable namespaceTable,
            JsonDataSetMessageType jsonDataSetMessageType)
        {
            // Numbers every field by position, so [a, b, c] becomes {0: a, 1: b, 2: c}. This is
            // the same shape a delta uses, but it contains all fields.
            Dictionary<int, DataValue> keyFields = dataFields
                        .Select((dataValue, i) => (dataValue, i))
                        .ToDictionary(source => source.i, source => source.dataValue);
            return CreateDataSetMessageData(keyFields, namespaceTable, jsonDataSetMessageType);
        }

        private Guid GetDataSetClassId()
        {
            ValueResult<DataSetMetaDataType> valueResult = DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData();
            // When the metadata cannot be obtained, the class id is Guid.Empty instead of a
            // failure.
            return valueResult.Succeeded ? (Guid)valueResult.Value.DataSetClassId : Guid.Empty;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [CanBeNull]
        private ValueResult<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)> PullDataMessage()
        {
            lock (_serialize)
            {
                // The previous fields are captured before they are overwritten below, so the delta
                // compares the new sample against the old one.
                DataValue[] lastDataFields = _lastDataFields;
                (DateTime time, ushort picoseconds, StatusCode overallStatusCode, DataValue[] dataFields, bool hasEvents)?
                    tuple = DataSetMessageGeneratorCallbacks.PullData();
                // A null pull is a failure with its own error code, not the "nothing changed"
                // null. PullMessages reports it through OnFormatFailure.
                if (tuple == null)
                {
                    return ValueResult.Failure<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>(
                        new UAEngineException(26104, "The JSON dataset message data generator failed pulling data for a message."));
                }

                DataValue[] dataFields = tuple.Value.dataFields;
                // Stored before any formatting, so the next delta compares against this sample
                // even if formatting this message fails.
                _lastDataFields = dataFields;

                // Read on every pull, so a changed KeyFrameCount takes effect within the current
                // cycle. A value of 0 or 1 makes every message a key frame.
                uint dataFramesIncludingKeyFrameInclusive = DataSetMessageGeneratorCallbacks.KeyFrameCount;

                byte[] data;
                JsonDataSetMessageType jsonDataSetMessageType;
                // A delta is built only after a key frame has started the cycle and the cycle is
                // still shorter than KeyFrameCount. Otherwise the else branch sends a key frame.
                if (_dataFramesIncludingKeyFrameInclusive != 0 && _dataFramesIncludingKeyFrameInclusive < dataFramesIncludingKeyFrameInclusive)
                {
                    // The counter is incremented before the delta is built, so a pull with no
                    // changes still uses up a slot. The next key frame therefore follows
                    // KeyFrameCount pulls, not KeyFrameCount messages.
                    _dataFramesIncludingKeyFrameInclusive++;

                    ValueResult<byte[]> deltaFrameDataSetMessageData =
                        CreateDeltaFrameDataSetMessageData(dataFields, lastDataFields, _namespaceTable);
                    if (deltaFrameDataSetMessageData == null)
                    {
                        // No changes: the caller produces no message for this pull.
                        return null;
                    }

                    if (!deltaFrameDataSetMessageData.Succeeded)
                    {
                        return ValueResult.FromFailed<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>(
                            deltaFrameDataSetMessageData);
                    }

                    data = deltaFrameDataSetMessageData.Value;
                    jsonDataSetMessageType = JsonDataSetMessageType.DeltaFrame;
                }
                else
                {
                    // Starts a new cycle in which this key frame is frame 1.
                    _dataFramesIncludingKeyFrameInclusive = 1;

                    ValueResult<byte[]> keyFrameDataSetMessageData =
                        CreateKeyFrameDataSetMessageData(dataFields, _namespaceTable);
                    if (!keyFrameDataSetMessageData.Succeeded)
                    {
                        return ValueResult.FromFailed<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>(
                            keyFrameDataSetMessageData);
                    }

                    data = keyFrameDataSetMessageData.Value;
                    jsonDataSetMessageType = JsonDataSetMessageType.KeyFrame;
                }

                // Builds the message from the pulled time, the numeric part of the overall status
                // code and the encoded data. The pulled HasEvents flag is passed on with it.
                return ValueResult.Success(
                    (CreateDataSetMessage(
                        tuple.Value.time,
                        tuple.Value.overallStatusCode.Code,
                        data,
                        dataFields,
                        jsonDataSetMessageType),
                    tuple.Value.hasEvents));
            }
        }

        [NotNull]
        private IEnumerable<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)> PullDataSetMessages(long currentTick)
        {
            // PullEventMessages is lazy and calls PullEvent for each item, and the sequence below
            // is checked with Any() twice and then returned. It is therefore memoized before any
            // enumeration.
            IEnumerable<(JsonDataSetMessage jsonDataSetMessage, bool hasEvents)> messages =
                PullMessages().MemoizeAll();

            lock (_serialize)
            {
                // The period is compared directly with tick values, so it is in the same units as
                // currentTick.
                double keepAlivePeriod = JsonDataSetMessageGeneratorCallbacks.KeepAlivePeriod;
                // A keep-alive needs four things: a non-negative period, no other message from
                // this call, at least one earlier message, and the period elapsed since that
                // message. For example, with a last tick of 1,000,000 and a period of 500,000, the
                // first call at tick 1,500,000 or later that produces nothing gets a keep-alive.
                if (keepAlivePeriod >= 0 && !messages.Any() && _lastDataSetMessageTick != -1 && currentTick >= _lastDataSetMessageTick + keepAlivePeriod)
                {
                    ValueResult<byte[]> keepAliveDataSetMessageData = CreateKeepAliveDataSetMessageData(_namespaceTable);
                    if (keepAliveDataSetMessageData.Succeeded)
                    {
                        byte[] data = keepAliveDataSetMessageData.Value;
                        // A keep-alive has the minimum UTC time, status 0 and no fields. It is
                        // marked as having no events.
                        JsonDataSetMessage jsonDataSetMessage = CreateDataSetMessage(
                            DateTimeUtilities.MinValueUtc,
                            (uint) 0,
                            data,
                            null,
                            JsonDataSetMessageType.KeepAlive);
                        messages = messages.AppendOne((jsonDataSetMessage, false));
                    }
                    else
                    {
                        // On failure, the problem is reported and no keep-alive is appended. The
                        // last-message tick stays unchanged, so the next idle call tries again.
                        DataSetMessageGeneratorCallbacks.OnFormatFailure(keepAliveDataSetMessageData);
                    }
                }

                if (messages.Any())
                {
                    // Any message, a keep-alive included, restarts the period. While nothing else
                    // arrives, keep-alives repeat once per period.
                    _lastDataSetMessageTick = currentTick;
                }
            }

            return messages;
        }

        [NotNull]
        private IEnumerable<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)> PullEventMessages()
        {
            // Drains events one by one until PullEvent returns null. Each item is pulled only when
            // the consumer asks for it.
            for (;;)
            {
                (DateTime time, ushort picoseconds, StatusCode overallStatusCode, DataValue[] dataFields, bool hasEvents)? tuple =
                    DataSetMessageGeneratorCallbacks.PullEvent();
                if (tuple == null)
                {
                    yield break;
                }

                DataValue[] dataFields = tuple.Value.dataFields;

                ValueResult<byte[]> eventDataSetMessageData =
                    CreateEventDataSetMessageData(dataFields, _namespaceTable);
                if (!eventDataSetMessageData.Succeeded)
                {
                    // A formatting failure is reported and ends this drain. Events after the
                    // failed one are not pulled during this call.
                    DataSetMessageGeneratorCallbacks.OnFormatFailure(eventDataSetMessageData);
                    yield break;
                }

                byte[] data = eventDataSetMessageData.Value;

                JsonDataSetMessage jsonDataSetMessage = CreateDataSetMessage(
                    tuple.Value.time,
                    tuple.Value.overallStatusCode.Code,
                    data,
                    dataFields,
                    JsonDataSetMessageType.Event);

                // Each event keeps the HasEvents flag reported by its own pull.
                yield return (jsonDataSetMessage, tuple.Value.hasEvents);
            }
        }

        [NotNull]
        private IEnumerable<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)> PullMessages()
        {
            // Data takes precedence. If the generator is for data, events are never pulled here,
            // and if it is for neither, the result is empty.
            if (IsData)
            {
                ValueResult<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)> messageResult =
                    PullDataMessage();
                if (messageResult == null)
                {
                    // Indicate that no message should be generated, for logical reasons.
                    return Enumerable.Empty<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>();
                }

                // Failures are reported through the callbacks rather than thrown, and this call
                // then yields no message.
                if (!messageResult.Succeeded)
                {
                    DataSetMessageGeneratorCallbacks.OnFormatFailure(messageResult);
                    return Enumerable.Empty<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>();
                }

                // A data pull yields at most one message per Generate call.
                return new [] { messageResult.Value };
            }

            if (IsEvent)
            {
                return PullEventMessages();
            }

            return Enumerable.Empty<(JsonDataSetMessage JsonDataSetMessage, bool HasEvents)>();
        }
    }
}
