/*
 * Turns pulled dataset fields and events into UADP dataset message bodies, each written to a
 * memory stream by a formatter and returned as bytes. PullMessages is the entry point. For data it
 * produces at most one message per call, choosing between a key frame holding every field and a
 * delta frame holding only changed fields. For events it lazily yields one message per pulled
 * event. A frame counter and the fields last pulled, both guarded by a lock, carry the key/delta
 * choice from one call to the next, while keep-alive bodies are made on their own through a
 * separate method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDataSetMessageDataGenerator : DataSetMessageGenerator
{
    /// <summary>
    /// Counts data messages since the last key frame, with the key frame itself counted as 1. It
    /// starts at 0, so the first data pull always yields a key frame. A key frame resets it to 1,
    /// and each delta-frame pull raises it by one, even a pull that yields nothing because no field
    /// changed.
    /// </summary>
    private uint _dataFramesIncludingKeyFrameInclusive;

    /// <summary>
    ///     Represents data fields related to the data signal last sent as key frame/delta frame.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    private DataValue[] _lastDataFields;

    /// <summary>
    ///     See remarks.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This object must be initialized in a thread-safe manner.
    ///     </para>
    /// </remarks>
    [NotNull]
    private readonly Initialize<UadpDataDeltaFrameMessageDataFormatter>
        _initializeUadpDataDeltaFrameMessageDataFormatter;

    /// <summary>
    ///     See remarks.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This object must be initialized in a thread-safe manner.
    ///     </para>
    /// </remarks>
    [NotNull]
    private readonly Initialize<UadpDataKeyFrameMessageDataFormatter>
        _initializeUadpDataKeyFrameMessageDataFormatter;

    /// <summary>
    ///     See remarks.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This object must be initialized in a thread-safe manner.
    ///     </para>
    /// </remarks>
    [NotNull]
    private readonly Initialize<UadpEventMessageDataFormatter> _initializeUadpEventMessageDataFormatter;

    /// <summary>
    ///     See remarks.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This object must be initialized in a thread-safe manner.
    ///     </para>
    /// </remarks>
    [NotNull]
    private readonly Initialize<UadpKeepAliveMessageDataFormatter> _initializeUadpKeepAliveMessageDataFormatter;

    /// <summary>
    /// Held by PullDataMessage so that reading and replacing _lastDataFields and the frame counter
    /// happen as one step per pull; the event and keep-alive paths do not take it.
    /// </summary>
    [NotNull]
    private readonly object _synchronize = new object();

    /// <summary>
    /// The first callbacks object goes to the base class after a null check; the other two are kept
    /// for the formatter calls and the keep-alive size.
    /// </summary>
    public UadpDataSetMessageDataGenerator([NotNull] IDataSetMessageGeneratorCallbacks dataSetMessageGeneratorCallbacks, [NotNull] IUadpDataSetMessageFormatterCallbacks uadpDataSetMessageFormatterCallbacks, [NotNull] IUadpDataSetMessageDataGeneratorCallbacks uadpDataSetMessageDataGeneratorCallbacks)
        : base(Check.PassThroughNonNull(dataSetMessageGeneratorCallbacks, nameof(dataSetMessageGeneratorCallbacks)))
    {
        UadpDataSetMessageDataGeneratorCallbacks = uadpDataSetMessageDataGeneratorCallbacks;

        UadpDataSetMessageFormatterCallbacks = uadpDataSetMessageFormatterCallbacks;

        // Each wrapper is handed the matching virtual factory method rather than an instance, so a
        // derived class can supply its own formatter; the formatters are reached through the
        // wrapper's Value.
        _initializeUadpDataDeltaFrameMessageDataFormatter = new Initialize<UadpDataDeltaFrameMessageDataFormatter>(
            CreateUadpDataDeltaFrameMessageDataFormatter);
        _initializeUadpDataKeyFrameMessageDataFormatter = new Initialize<UadpDataKeyFrameMessageDataFormatter>(
            CreateUadpDataKeyFrameMessageDataFormatter);
        _initializeUadpEventMessageDataFormatter = new Initialize<UadpEventMessageDataFormatter>(
            CreateUadpEventMessageDataFormatter);
        _initializeUadpKeepAliveMessageDataFormatter = new Initialize<UadpKeepAliveMessageDataFormatter>(CreateUadpKeepAliveMessageDataFormatter);
    }


    /// <summary>
    /// Reads the class id from the dataset metadata on every access; when the metadata cannot be
    /// obtained it yields Guid.Empty instead of failing.
    /// </summary>
    public Guid DataSetClassId
    {
        get
        {
            var dataSetMetaDataResult = DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData();
            if (!dataSetMetaDataResult.Succeeded) return Guid.Empty;
            return (Guid)dataSetMetaDataResult.Value.DataSetClassId;
        }
    }

    [NotNull]
    public IUadpDataSetMessageFormatterCallbacks UadpDataSetMessageFormatterCallbacks { get; }

    [NotNull]
    public IUadpDataSetMessageDataGeneratorCallbacks UadpDataSetMessageDataGeneratorCallbacks { get; }

    /// <summary>
    /// Writes a keep-alive body for the configured size into a fresh stream; a formatting failure
    /// is reported through OnFormatFailure and also returned as a failed result.
    /// </summary>
    [NotNull]
    public ValueResult<byte[]> CreateKeepAliveMessageData()
    {
        var uadpKeepAliveMessageDataFormatter = _initializeUadpKeepAliveMessageDataFormatter.Value;
        using var dataStream = new MemoryStream();
        var formatResult = uadpKeepAliveMessageDataFormatter.Format(
            UadpDataSetMessageDataGeneratorCallbacks.ConfiguredSize,
            dataStream);
        if (!formatResult.Succeeded)
        {
            DataSetMessageGeneratorCallbacks.OnFormatFailure(formatResult);
            return ValueResult.FromFailed<byte[]>(formatResult);
        }

        return ValueResult.Success(dataStream.ToArray());
    }

    /// <summary>
    /// For data the sequence has zero or one element. It is empty both when nothing changed since
    /// the previous message (PullDataMessage gives null) and when pulling or formatting failed,
    /// after reporting the failure. For events the sequence is lazy, so no event is pulled until
    /// the caller enumerates it. If neither mode applies the result is empty.
    /// </summary>
    [NotNull]
    public IEnumerable<(byte type, DateTime timestamp, ushort pico, StatusCode status, byte[] generatedData,
        DataValue[] fields, bool isHeartbeat)> PullMessages()
    {
        if (IsData)
        {
            var dataMessageResult = PullDataMessage();
            if (dataMessageResult is null)
                return Array.Empty<(byte type, DateTime timestamp, ushort pico, StatusCode status, byte[]
                    generatedData, DataValue[] fields, bool isHeartbeat)>();

            if (!dataMessageResult.Succeeded)
            {
                DataSetMessageGeneratorCallbacks.OnFormatFailure(dataMessageResult);
                return Array.Empty<(byte type, DateTime timestamp, ushort pico, StatusCode status, byte[]
                    generatedData, DataValue[] fields, bool isHeartbeat)>();
            }

            return new[] { dataMessageResult.Value };
        }

        if (IsEvent) return PullEventMessages();

        return Array.Empty<(byte type, DateTime timestamp, ushort pico, StatusCode status, byte[] generatedData,
            DataValue[] fields, bool isHeartbeat)>();
    }


    /// <summary>
    /// The factory methods are virtual hooks, each invoked through its wrapper rather than called
    /// directly.
    /// </summary>
    [NotNull]
    protected virtual UadpDataDeltaFrameMessageDataFormatter CreateUadpDataDeltaFrameMessageDataFormatter()
    {
        return new UadpDataDeltaFrameMessageDataFormatter();
    }

    [NotNull]
    protected virtual UadpDataKeyFrameMessageDataFormatter CreateUadpDataKeyFrameMessageDataFormatter()
    {
        return new UadpDataKeyFrameMessageDataFormatter();
    }

    [NotNull]
    protected virtual UadpEventMessageDataFormatter CreateUadpEventMessageDataFormatter()
    {
        return new UadpEventMessageDataFormatter();
    }

    [NotNull]
    protected virtual UadpKeepAliveMessageDataFormatter CreateUadpKeepAliveMessageDataFormatter()
    {
        return new UadpKeepAliveMessageDataFormatter();
    }

    /// <summary>
    /// Returns null, not a failure, when no field differs from the previous snapshot, meaning no
    /// message should be sent. The field count must fit in an unsigned 16-bit value: 65,535 fields
    /// pass, while 65,536 fail with UadpGeneratorFieldCountMaximumExceeded before any comparison is
    /// made.
    /// </summary>
    [CanBeNull]
    private ValueResult<byte[]> CreateDataDeltaFrameMessageData([ItemNotNull][NotNull] DataValue[] dataFields,
        [ItemNotNull][NotNull] DataValue[] lastDataFields, [CanBeNull] NamespaceTable namespaceTable)
    {
        var count = dataFields.Length;
        int countMaximum = ushort.MaxValue;
        if (count > countMaximum)
        {
            return ValueResult.Failure<byte[]>(
                new UAEngineException(UAPubSubEngineErrorCodes.UadpGeneratorFieldCountMaximumExceeded,
                    $"The number of data fields ({count}) in the UADP dataset message generator exceeds the maximum ({countMaximum})."));
        }

        // Only the entries GetDelta returns reach the formatter, unlike a key frame, which
        // receives every field.
        var delta = GetDelta(dataFields, lastDataFields);
        if (delta.Count == 0) return null;
        var dataSetFieldsData = new DataSetFieldsData(null, delta, null, namespaceTable);
        var uadpDataDeltaFrameMessageDataFormatter = _initializeUadpDataDeltaFrameMessageDataFormatter.Value;
        using var dataStream = new MemoryStream();
        var formatResult = uadpDataDeltaFrameMessageDataFormatter.Format(
            DataSetMessageGeneratorCallbacks.DataSetFieldContentMask,
            DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData,
            dataSetFieldsData, dataStream, UadpDataSetMessageFormatterCallbacks);
        if (!formatResult.Succeeded)
        {
            DataSetMessageGeneratorCallbacks.OnFormatFailure(formatResult);
            return ValueResult.FromFailed<byte[]>(formatResult);
        }

        return ValueResult.Success(dataStream.ToArray());
    }

    /// <summary>
    /// Every field goes to the formatter keyed by its position, so fields [a, b, c] become {0: a,
    /// 1: b, 2: c}.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]> CreateDataKeyFrameMessageData([ItemNotNull][NotNull] DataValue[] dataFields,
        [CanBeNull] NamespaceTable namespaceTable)
    {
        var dataFieldsDictionary = dataFields
            .Select((dataValue, i) => (dataValue: dataValue, i: i))
            .ToDictionary(source => source.i, source => source.dataValue);
        var dataSetFieldsData = new DataSetFieldsData(null, dataFieldsDictionary, null, namespaceTable);
        var uadpDataKeyFrameMessageDataFormatter = _initializeUadpDataKeyFrameMessageDataFormatter.Value;
        using var dataStream = new MemoryStream();
        var formatResult = uadpDataKeyFrameMessageDataFormatter.Format(
            DataSetMessageGeneratorCallbacks.DataSetFieldContentMask,
            DataSetMessageGeneratorCallbacks.ObtainDataSetMetaData,
            dataSetFieldsData, dataStream, UadpDataSetMessageFormatterCallbacks);
        if (!formatResult.Succeeded)
        {
            DataSetMessageGeneratorCallbacks.OnFormatFailure(formatResult);
            return ValueResult.FromFailed<byte[]>(formatResult);
        }

        return ValueResult.Success(dataStream.ToArray());
    }

    /// <summary>
    /// Builds the event body the same position-keyed way as a key frame, but the event formatter
    /// takes no content mask, metadata or formatter callbacks.
    /// </summary>
    [NotNull]
    private ValueResult<byte[]> CreateEventMessageData([ItemNotNull][NotNull] DataValue[] eventFields,
        [CanBeNull] NamespaceTable namespaceTable)
    {
        var eventFieldsDictionary = eventFields
            .Select((dataValue, i) => (dataValue: dataValue, i: i))
            .ToDictionary(source => source.i, source => source.dataValue);
        var dataSetFieldsData = new DataSetFieldsData(null, eventFieldsDictionary, null, namespaceTable);
        var uadpEventMessageDataFormatter = _initializeUadpEventMessageDataFormatter.Value;
        using var dataStream = new MemoryStream();
        var formatResult = uadpEventMessageDataFormatter.Format(dataSetFieldsData, dataStream);
        // Unlike the data paths, this failure is not reported here; PullEventMessages reports it.
        if (!formatResult.Succeeded) return ValueResult.FromFailed<byte[]>(formatResult);

        return ValueResult.Success(dataStream.ToArray());
    }

    [CanBeNull]
    private ValueResult<
            (byte type, DateTime timestamp, ushort pico, StatusCode status, byte[] generatedData, DataValue[] fields,
                bool isHeartbeat
                )>
        PullDataMessage()
    {
        // The previous snapshot is captured and the new one stored before formatting, so the next
        // pull compares against these fields even if formatting this one fails or finds no change.
        lock (_synchronize)
        {
            var prevDataFields = _lastDataFields;

            var pullDataResult = DataSetMessageGeneratorCallbacks.PullData();
            // A pull without a value becomes a failure rather than an empty result, so
            // PullMessages reports it.
            if (!pullDataResult.HasValue)
                return ValueResult.Failure<(byte, DateTime, ushort, StatusCode, byte[], DataValue[], bool
                )>(
                    new UAEngineException(UAPubSubEngineErrorCodes.UadpPullDataMessageFailure,
                        "The UADP dataset message generator failed pulling data for a message."));

            var dataFields = pullDataResult.Value.DataFields;
            _lastDataFields = dataFields;

            // The snapshot economization depends on whether a key frame message or a delta frame message should be sent:
            uint keyFrameCount = DataSetMessageGeneratorCallbacks.KeyFrameCount;
            // A delta frame is sent only when the metadata version is unchanged, a key frame has
            // already been sent, and fewer than KeyFrameCount messages have gone out since it.
            // With KeyFrameCount 3, successive pulls go key, delta, delta, key (counter 1, 2, 3,
            // 1); with 0 or 1, every pull is a key frame. Because the counter is above 0 here, an
            // earlier pull has already set the previous snapshot.
            if (!pullDataResult.Value.IsMetaDataVersionChanged && _dataFramesIncludingKeyFrameInclusive > 0 &&
                _dataFramesIncludingKeyFrameInclusive < keyFrameCount)
            {
                _dataFramesIncludingKeyFrameInclusive++;
                var createDataDeltaFrameMessageDataResult = CreateDataDeltaFrameMessageData(dataFields, prevDataFields,
                    null);
                // No changed field: null passes through so PullMessages returns an empty sequence,
                // while the counter has still been raised.
                if (createDataDeltaFrameMessageDataResult is null) return null;
                if (!createDataDeltaFrameMessageDataResult.Succeeded)
                    return ValueResult.FromFailed<(byte, DateTime, ushort, StatusCode, byte[], DataValue[], bool
                        )>(createDataDeltaFrameMessageDataResult);

                return ValueResult.Success((
                    (byte)UadpDataSetMessageType.DataDeltaFrame, pullDataResult.Value.Timestamp,
                    pullDataResult.Value.PicoSeconds, pullDataResult.Value.StatusCode, createDataDeltaFrameMessageDataResult.Value,
                    pullDataResult.Value.DataFields, pullDataResult.Value.IsMetaDataVersionChanged
                ));
            }

            // Key frame path, reached on the first pull, on a metadata version change, or once the
            // cycle of KeyFrameCount messages is full.
            _dataFramesIncludingKeyFrameInclusive = 1;
            var createDataKeyFrameMessageDataResult = CreateDataKeyFrameMessageData(dataFields, null);
            if (!createDataKeyFrameMessageDataResult.Succeeded)
                return ValueResult.FromFailed<(byte, DateTime, ushort, StatusCode, byte[], DataValue[], bool
                    )>(createDataKeyFrameMessageDataResult);

            return ValueResult.Success((
                (byte)UadpDataSetMessageType.DataKeyFrame, pullDataResult.Value.Timestamp, pullDataResult.Value.PicoSeconds,
                pullDataResult.Value.StatusCode, createDataKeyFrameMessageDataResult.Value, pullDataResult.Value.DataFields,
                pullDataResult.Value.IsMetaDataVersionChanged
            ));
        }
    }

    /// <summary>
    /// Runs as an iterator: each step pulls one event and yields its message, ending when PullEvent
    /// returns no value. A formatting failure is reported and ends the sequence, so no further
    /// events are pulled in that enumeration.
    /// </summary>
    [NotNull]
    private IEnumerable<(byte type, DateTime timestamp, ushort pico, StatusCode status, byte[] generatedData,
        DataValue[] fields, bool isHeartbeat)>
        PullEventMessages()
    {
        while (DataSetMessageGeneratorCallbacks.PullEvent() is var pullEventResult &&
               pullEventResult.HasValue)
        {
            var eventFields = pullEventResult.Value.DataFields;
            var createdEventMessageDataResult = CreateEventMessageData(eventFields, null);
            if (!createdEventMessageDataResult.Succeeded)
            {
                DataSetMessageGeneratorCallbacks.OnFormatFailure(createdEventMessageDataResult);
                yield break;
            }

            var generatedData = createdEventMessageDataResult.Value;

            var messageResult = (
                (byte)UadpDataSetMessageType.Event, pullEventResult.Value.Timestamp, pullEventResult.Value.PicoSeconds,
                pullEventResult.Value.StatusCode, generatedData, pullEventResult.Value.DataFields,
                pullEventResult.Value.IsMetaDataVersionChanged
            );

            yield return messageResult;
        }
    }
}
