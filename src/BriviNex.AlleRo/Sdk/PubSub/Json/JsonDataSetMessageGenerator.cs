using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Generates JSON dataset messages.
/// </summary>

[CLSCompliant(false)]
[ComVisible(false)]
public class JsonDataSetMessageGenerator : DataSetMessageGenerator
{
    /// <summary>
    /// A circular counter type for a sequence number member of this component.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly CircularCounterType SequenceNumberCircularCounterType = CircularCounterType.UInt32NoZero;

    /// <summary>
    /// The number of dataset message sent, since the last key frame was sent.
    /// </summary>
    // Value is: 1 when going to send a key frame, 2 after, [key frame count] when going to send the
    // [key frame count - 1]th delta frame; 0 when we do not know what we'll be sending.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private uint _dataFramesIncludingKeyFrameInclusive = 0;
    /// <summary>
    /// The last data fields sent.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull, ItemNotNull]
    private DataValue[]? _lastDataFields = null;

    /// <summary>
    /// Initializes the <see cref="DataSetClassId"/>.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Initialize<Guid> _initializeDataSetClassId;

    /// <summary>
    /// Gets the data set message data formatter.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<JsonDataSetMessageDataFormatter> _lazyJsonDataSetMessageDataFormatter;

    /// <summary>
    /// Gets the data set message formatter.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<JsonDataSetMessageFormatter> _lazyJsonDataSetMessageFormatter;

    /// <summary>
    /// The namespace table.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly NamespaceTable? _namespaceTable;

    /// <summary>
    /// The sequence number of the next dataset message sent.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _sequenceNumber;

    /// <summary>
    /// Time at which we last sent a dataset message.
    /// </summary>
    /// <remarks>Value is -1 in the beginning. This will prevent sending a keep alive
    /// immediately, as necessary calculations for the keep alive (sequence number etc.) would not be done.</remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _lastDataSetMessageTick = -1;

    /// <summary>
    /// Dataset message formatting parameters.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private JsonMessageFormattingParameters _messageFormattingParameters = new();

    /// <summary>
    /// Used for serialization.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serialize = new();

    /// <summary>
    /// Constructor
    /// </summary>

    public JsonDataSetMessageGenerator(
        [NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks,
        [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks,
        [NotNull] IJsonDataSetMessageGeneratorCallbacks jsonDataSetMessageGeneratorCallbacks)
        : this(Always.PassThroughNonNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks)),
            Always.PassThroughNonNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks)),
            Always.PassThroughNonNull(jsonDataSetMessageGeneratorCallbacks, nameof(jsonDataSetMessageGeneratorCallbacks)),
            SequenceNumberCircularCounterType.MinimumValue)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public JsonDataSetMessageGenerator(
        [NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks,
        [NotNull] IJsonNetworkMessageGeneratorCallbacks jsonNetworkMessageGeneratorCallbacks,
        [NotNull] IJsonDataSetMessageGeneratorCallbacks jsonDataSetMessageGeneratorCallbacks,
        long sequenceNumber)
        : base(Always.PassThroughNonNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks)))
    {
        // The base constructor already checked the first callbacks argument; these two checks
        // guard the JSON-specific callbacks before they are stored.
        Always.RequiresNotNull(jsonNetworkMessageGeneratorCallbacks, nameof(jsonNetworkMessageGeneratorCallbacks));
        Always.RequiresNotNull(jsonDataSetMessageGeneratorCallbacks, nameof(jsonDataSetMessageGeneratorCallbacks));

        JsonDataSetMessageGeneratorCallbacks = jsonDataSetMessageGeneratorCallbacks;
        JsonNetworkMessageGeneratorCallbacks = jsonNetworkMessageGeneratorCallbacks;
        // The caller may start from any sequence number; the shorter constructor starts from the
        // minimum value of the circular counter type.
        _sequenceNumber = sequenceNumber;

        // The class ID and both formatters are created on first use, so the callbacks and the
        // formatting parameters are only read when a message is actually built.
        _initializeDataSetClassId = new Initialize<Guid>(GetDataSetClassId);
        // Because the formatters are created lazily, a MessageFormattingParameters value set after
        // the first formatted message no longer reaches that formatter.
        _lazyJsonDataSetMessageDataFormatter = new Lazy<JsonDataSetMessageDataFormatter>(CreateJsonDataSetMessageDataFormatter);
        _lazyJsonDataSetMessageFormatter = new Lazy<JsonDataSetMessageFormatter>(CreateJsonDataSetMessageFormatter);
        // The namespace table is read once here and reused for every message this generator
        // builds.
        _namespaceTable = dataSetMessageGeneratorCallbacks.GetNamespaceTable();
    }

    /// <summary>
    /// Returns the data set class ID.
    /// </summary>
    public Guid DataSetClassId
    {
        get { return _initializeDataSetClassId.Value; }
    }

    /// <summary>
    /// Dataset message formatting parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public JsonMessageFormattingParameters MessageFormattingParameters
    {
        [DebuggerStepThrough]
        get { return _messageFormattingParameters; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            _messageFormattingParameters = value;
        }
    }

    /// <summary>
    /// Generates dataset messages.
    /// </summary>
    /// <param name="currentTick">The current tick count.
    /// Actually, any monotonically increasing count (of microseconds, having little to do with
    /// calendaric date and time) will do.</param>
    /// <param name="generateDataSetMessagesAction">The action that generates dataset messages.</param>

    public void Generate(long currentTick, [NotNull] Action<IEnumerable<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>> generateDataSetMessagesAction)
    {
        // Ticks must be non-negative because -1 in _lastDataSetMessageTick means no message has
        // been sent yet.
        Always.Requires(currentTick >= 0, nameof(currentTick));
        Always.RequiresNotNull(generateDataSetMessagesAction, nameof(generateDataSetMessagesAction));

        // Messages are pulled and memoized before the action runs, so the action sees a fixed list
        // and the pull callbacks are not called again if it enumerates twice.
        var dataSetMessages = PullDataSetMessages(currentTick);
        generateDataSetMessagesAction.Invoke(dataSetMessages);
    }

    /// <summary>
    /// JSON dataset message generator callbacks.
    /// </summary>
    [NotNull]
    protected IJsonDataSetMessageGeneratorCallbacks JsonDataSetMessageGeneratorCallbacks { get; }

    /// <summary>
    /// JSON network message generator callbacks.
    /// </summary>
    [NotNull]
    protected IJsonNetworkMessageGeneratorCallbacks JsonNetworkMessageGeneratorCallbacks { get; }

    /// <summary>
    /// Called to create an instance of the JSON format data set message data formatter.
    /// </summary>

    [NotNull]
    protected virtual JsonDataSetMessageDataFormatter CreateJsonDataSetMessageDataFormatter()
    {
        return new JsonDataSetMessageDataFormatter { MessageFormattingParameters = MessageFormattingParameters };
    }

    /// <summary>
    /// Called to create an instance of the JSON format data set message formatter.
    /// </summary>

    [NotNull]
    protected virtual JsonDataSetMessageFormatter CreateJsonDataSetMessageFormatter()
    {
        return new JsonDataSetMessageFormatter { MessageFormattingParameters = MessageFormattingParameters };
    }

    /// <summary>
    /// Formats a dataset message into the given stream.
    /// </summary>

    [NotNull]
    internal OperationResult FormatDataSetMessage([NotNull] JsonDataSetMessage jsonDataSetMessage, [NotNull] Stream stream)
    {
        return _lazyJsonDataSetMessageFormatter.Value.Format(
            JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
            JsonDataSetMessageGeneratorCallbacks.DataSetMessageContentMask,
            jsonDataSetMessage,
            stream);
    }

    /// <summary>
    /// Tries to create a dataset message.
    /// </summary>

    [NotNull]
    private JsonDataSetMessage CreateDataSetMessage(
        DateTime timestamp,
        uint statusCode,
        [NotNull] byte[] messageData,
        [ItemCanBeNull, CanBeNull] DataValue[]? dataSetFields,
        JsonDataSetMessageType dataSetMessageType)
    {
        // (No need to lock here, we are called from within serialized methods)
        // (All static properties, requiring no serialization)

        var configurationVersionData = DataSetMessageGeneratorCallbacks.ConfigurationVersionData;
        // The message takes the current sequence number, and the counter advances only after
        // construction, so a message that fails to format earlier never uses up a number.
        var jsonDataSetMessage = new JsonDataSetMessage(
            DataSetMessageGeneratorCallbacks.DataSetWriterId,
            DataSetMessageGeneratorCallbacks.DataSetWriterName,
            JsonDataSetMessageGeneratorCallbacks.PublisherId,
            JsonDataSetMessageGeneratorCallbacks.WriterGroupName,
            -1,
            _sequenceNumber,
            timestamp,
            statusCode,
            configurationVersionData.MajorVersion,
            configurationVersionData.MinorVersion,
            messageData,
            dataSetFields,
            DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData,
            dataSetMessageType
            );
        // The counter wraps without ever reaching zero, so after its maximum uint value the next
        // number is the minimum again.
        SequenceNumberCircularCounterType.Increment(ref _sequenceNumber);
        return jsonDataSetMessage;
    }

    /// <summary>
    /// Tries to create dataset message data.
    /// </summary>

    [NotNull]
    private ValueResult<byte[]> CreateDataSetMessageData(
        [ElementsNotNull, CanBeNull] Dictionary<int, DataValue> dataValuesByIndex, [CanBeNull] NamespaceTable? namespaceTable,
        JsonDataSetMessageType jsonDataSetMessageType)
    {
        // A keep-alive passes null here, giving data with no fields.
        var dataSetFieldsData = new DataSetFieldsData(null, dataValuesByIndex, null, namespaceTable);

        var jsonDataSetMessageDataFormatter = _lazyJsonDataSetMessageDataFormatter.Value;
        using var stream = new MemoryStream();
        var operationResult = jsonDataSetMessageDataFormatter.Format(
            JsonNetworkMessageGeneratorCallbacks.NetworkMessageContentMask,
            JsonDataSetMessageGeneratorCallbacks.DataSetMessageContentMask,
            DataSetMessageGeneratorCallbacks.DataSetFieldContentMask,
            DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData,
            dataSetFieldsData,
            jsonDataSetMessageType,
            stream);
        // The failure is reported to the callbacks here, and the failed result is also returned so
        // the caller can stop.
        if (!operationResult.Succeeded)
        {
            DataSetMessageGeneratorCallbacks.OnFormatFailure(operationResult);
            return ValueResult.FromFailed<byte[]>(operationResult);
        }

        return ValueResult.Success(stream.ToArray());
    }

    /// <summary>
    /// Tries to create delta frame dataset message data.
    /// </summary>
    [CanBeNull]
    private ValueResult<byte[]?>? CreateDeltaFrameDataSetMessageData([ItemNotNull, NotNull] DataValue[] dataFields, [ItemNotNull, NotNull] DataValue[] lastDataFields, [CanBeNull] NamespaceTable? namespaceTable)
    {
        // Only changed fields are encoded; when nothing changed, null means no message at all
        // rather than a failure.
        var deltaFields = GetDelta(dataFields, lastDataFields);
        if (deltaFields.Count == 0)
        {
            // Returning null here also means the sequence number does not advance for an unchanged
            // frame.
            return null;
        }

        return CreateDataSetMessageData(deltaFields, namespaceTable, JsonDataSetMessageType.DeltaFrame);
    }

    /// <summary>
    /// Tries to create event dataset message data.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]?> CreateEventDataSetMessageData([ItemNotNull, NotNull] DataValue[] eventFields, [CanBeNull] NamespaceTable? namespaceTable)
    {
        return CreateKeyFrameOrEventDataSetMessageData(eventFields, namespaceTable, JsonDataSetMessageType.Event);
    }

    /// <summary>
    /// Tries to create keep-alive dataset message data.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]?> CreateKeepAliveDataSetMessageData([CanBeNull] NamespaceTable? namespaceTable)
    {
        return CreateDataSetMessageData(null, namespaceTable, JsonDataSetMessageType.KeepAlive);
    }

    /// <summary>
    /// Tries to create key frame dataset message data.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]?> CreateKeyFrameDataSetMessageData([ItemNotNull, NotNull] DataValue[] dataFields, [CanBeNull] NamespaceTable? namespaceTable)
    {
        return CreateKeyFrameOrEventDataSetMessageData(dataFields, namespaceTable, JsonDataSetMessageType.KeyFrame);
    }

    /// <summary>
    /// Tries to create key frame or event dataset message data, containing all the fields.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]> CreateKeyFrameOrEventDataSetMessageData([ItemNotNull, NotNull] DataValue[] dataFields, [CanBeNull] NamespaceTable? namespaceTable,
        JsonDataSetMessageType jsonDataSetMessageType)
    {
        // Every field is keyed by its position, so a key frame with fields A, B, C gives indexes
        // 0, 1, 2, matching the delta frame keys for the same fields.
        var dataValuesByIndex = dataFields
            .Select((dataValue, i) => (DataValue: dataValue, Index: i))
            .ToDictionary(source => source.Index, source => source.DataValue);
        return CreateDataSetMessageData(dataValuesByIndex, namespaceTable, jsonDataSetMessageType);
    }


    /// <summary>
    /// Gets the data set class ID.
    /// </summary>
    private Guid GetDataSetClassId()
    {
        var metaDataValueResult = DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData();
        // If the metadata cannot be obtained, the class ID is the empty Guid; this result is kept
        // by the one-time initializer.
        if (!metaDataValueResult.Succeeded) return Guid.Empty;
        return (Guid)metaDataValueResult.Value.DataSetClassId;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(DataSetClassId != Guid.Empty);
        Debug.Assert(JsonDataSetMessageGeneratorCallbacks != null);
        Debug.Assert(MessageFormattingParameters != null);
    }

    /// <summary>
    /// Tries to pull a data dataset message.
    /// </summary>

    [CanBeNull]
    private ValueResult<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>? PullDataMessage()
    {
        lock (_serialize)
        {
            // The previous fields are captured before being overwritten, because the delta below
            // compares against them.
            var lastDataFields = _lastDataFields;

            var pullResult = DataSetMessageGeneratorCallbacks.PullData();
            if (pullResult == null)
            {
                return ValueResult.Failure<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>(
                    new UAEngineException(26104,
                        "The JSON dataset message data generator failed pulling data for a message."));
            }

            var dataFields = pullResult.Value.DataFields;
            // The new fields are stored even if formatting fails later, so the next delta compares
            // against these values.
            _lastDataFields = dataFields;

            // Decide key/delta frame
            ValueResult<byte[]?>? createMessageDataResult;
            byte[] messageData;
            JsonDataSetMessageType dataSetMessageType;
            var keyFrameCount = DataSetMessageGeneratorCallbacks.KeyFrameCount;
            // A zero counter forces a key frame. With KeyFrameCount 3 the order is key, delta,
            // delta, key, and the counter reads 1, 2, 3 before each delta decision.
            if (_dataFramesIncludingKeyFrameInclusive != 0 && _dataFramesIncludingKeyFrameInclusive < keyFrameCount)
            {
                // The counter advances even when no delta is sent, so unchanged cycles still count
                // toward the next key frame.
                _dataFramesIncludingKeyFrameInclusive++;

                createMessageDataResult = CreateDeltaFrameDataSetMessageData(dataFields, lastDataFields, _namespaceTable);
                if (createMessageDataResult == null)
                {
                    return null;
                }
                if (!createMessageDataResult.Succeeded)
                {
                    return ValueResult.FromFailed<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>(createMessageDataResult);
                }
                messageData = createMessageDataResult.Value; // Using not-null assertion
                dataSetMessageType = JsonDataSetMessageType.DeltaFrame;
            }
            else
            {
                // Restarting at 1 counts this key frame as the first of the next group.
                _dataFramesIncludingKeyFrameInclusive = 1;
                    
                createMessageDataResult = CreateKeyFrameDataSetMessageData(dataFields, _namespaceTable);
                if (!createMessageDataResult.Succeeded)
                {
                    return ValueResult.FromFailed<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>(createMessageDataResult);
                }
                messageData = createMessageDataResult.Value; // Using not-null assertion
                dataSetMessageType = JsonDataSetMessageType.KeyFrame;

            }

            var timestamp = pullResult.Value.Timestamp;
            var pullResultValue = pullResult.Value;
            // The timestamp and status code come from the pull result, not from the time of
            // formatting.
            return ValueResult.Success((CreateDataSetMessage(timestamp, pullResultValue.StatusCode.Code, messageData, dataFields, dataSetMessageType), pullResult.Value.IsMetaDataVersionChanged));
        }
    }

    /// <summary>
    /// Pulls dataset messages.
    /// </summary>
    [NotNull]
    private IEnumerable<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)> PullDataSetMessages(long currentTick)
    {
        // Make sure we do not cause the data generator deadlock by pulling messages and then locking _serialize.
        var dataSetMessages = PullMessages().MemoizeAll();

        // The keep-alive decision and the last-send tick are updated together under the same lock
        // that serializes data pulls.
        lock (_serialize)
        {
            // Decide about the keep alive dataset message
            var keepAlivePeriodMicroseconds = JsonDataSetMessageGeneratorCallbacks.KeepAlivePeriod;
            // A negative keep-alive period turns keep-alives off. With a period of 1000000 and a
            // last send at tick 5000000, the first keep-alive comes at tick 6000000 or later.
            if ((keepAlivePeriodMicroseconds >= 0) &&
                (!dataSetMessages.Any()) &&
                (_lastDataSetMessageTick != -1) &&
                (currentTick >= _lastDataSetMessageTick + keepAlivePeriodMicroseconds))
            {
                var createKeepAliveMessageDataResult = CreateKeepAliveDataSetMessageData(_namespaceTable);
                if (createKeepAliveMessageDataResult.Succeeded)
                {
                    var messageData = createKeepAliveMessageDataResult.Value; // Using not-null assertion
                    // A keep-alive has no fields, a zero status code and the minimum UTC time, but
                    // still takes the next sequence number.
                    var dataSetMessage = CreateDataSetMessage(DateTimeUtilities.MinValueUtc, 0, messageData, null, JsonDataSetMessageType.KeepAlive);
                    dataSetMessages = dataSetMessages.AppendOne((dataSetMessage, false));
                }
                else
                {
                    DataSetMessageGeneratorCallbacks.OnFormatFailure(createKeepAliveMessageDataResult);
                }
            }
            if (dataSetMessages.Any())
            {
                // Any message, a keep-alive included, restarts the keep-alive period.
                _lastDataSetMessageTick = currentTick;
            }
            return dataSetMessages;
        }
    }

    /// <summary>
    /// Tries to pull an event dataset message.
    /// </summary>

    [NotNull]
    private IEnumerable<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)> PullEventMessages()
    {
        // Events are pulled until the callback returns null, so one call can yield several event
        // messages.
        while (true)
        {
            var pull = DataSetMessageGeneratorCallbacks.PullEvent();
            if (pull == null) yield break;
            var dataFields = pull.Value.DataFields;

            var createMessageDataResult = CreateEventDataSetMessageData(dataFields, _namespaceTable);
            if (!createMessageDataResult.Succeeded)
            {
                DataSetMessageGeneratorCallbacks.OnFormatFailure(createMessageDataResult);
                    // A formatting failure ends the loop; events not yet pulled stay with the
                    // callback for the next call.
                    yield break;
            }

            var messageData = createMessageDataResult.Value; // Usage of not-null assertion operator

            var timestamp = pull.Value.Timestamp;
            var pullValue = pull.Value;
            var dataSetMessage = CreateDataSetMessage(timestamp, pullValue.StatusCode.Code, messageData, dataFields, JsonDataSetMessageType.Event);
            yield return (dataSetMessage, pull.Value.IsMetaDataVersionChanged);
        }
    }

    /// <summary>
    /// Pulls dataset messages.
    /// </summary>
    [NotNull]
    private IEnumerable<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)> PullMessages()
    {
        // A writer that is neither data nor event gives no messages, and so only keep-alives.
        if (IsData)
        {
            // At most one data message is pulled per call, while events may give many.
            var pullDataMessageResult = PullDataMessage();
            if (pullDataMessageResult == null)
            {
                return Array.Empty<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>();
            }
            if (!pullDataMessageResult.Succeeded)
            {
                DataSetMessageGeneratorCallbacks.OnFormatFailure(pullDataMessageResult);
                return Array.Empty<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>();
            }
            return new[] { pullDataMessageResult.Value };
        }
        if (IsEvent)
        {
            return PullEventMessages();
        }
        return Array.Empty<(JsonDataSetMessage DataSetMessage, bool IsMetaDataVersionChanged)>();
    }
}
