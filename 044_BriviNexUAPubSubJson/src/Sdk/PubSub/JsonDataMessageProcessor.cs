/*
 * Takes parsed JSON data messages, unpacks each DataSetMessage with its field data, and hands them
 * one by one to a splitting observer keyed by writer identity. For each key, CreateTargetObserver
 * builds a chain that drops repeated sequence numbers, can restore sequence order inside a
 * reordering window, and ends in ProcessMessage, which calls the keep-alive or the data callback.
 * The owning JsonUAMessageProcessor is told through DataSetMessageAccepted whenever a message
 * carries at least one DataSetMessage. Errors and completion are forwarded to the splitter
 * unchanged.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Metatypes;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

// ReSharper disable UnusedVariable

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonDataMessageProcessor class

internal class JsonDataMessageProcessor : IObserver<(long, object, JsonDataMessage)>
{
    #region Construction

    public JsonDataMessageProcessor([NotNull] JsonUAMessageProcessor jsonUAMessageProcessor,
        [NotNull] IJsonDataMessageProcessorCallbacks jsonDataMessageProcessorCallbacks)
    {
        JsonDataMessageProcessorCallbacks = jsonDataMessageProcessorCallbacks;
        _jsonUAMessageProcessor = jsonUAMessageProcessor;
        _dynamicSplittingObserver =
            new DynamicSplittingObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData),
                (ushort, string, int)>(GetSplittingKey, CreateTargetObserver);
    }
    #endregion

    #region Internal properties

    /// <summary>
    /// Set in Process after each DataSetMessage is handed to the splitter, whether or not the
    /// filtering chain later drops it; it stays -1 until the first DataSetMessage arrives.
    /// </summary>
    internal long LastProcessedSequenceNumber { get; private set; } = -1;

    #endregion

    #region Private methods

    [NotNull]
    private static IObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)> CreateMessageOrderingObserver(
        [NotNull] IObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)> orderedMessageObserver,
        int reorderingAreaSize)
    {
        // Orders by DataSetMessageSequenceNumber as a wrapping 32-bit counter within
        // reorderingAreaSize. The second observer argument is a null observer, so whatever the
        // ordering observer sends there is discarded.
        return new MessageOrderingObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)>(
            CircularCounterType.UInt32,
            tuple => tuple.Item2.DataSetMessageSequenceNumber,
            reorderingAreaSize,
            orderedMessageObserver,
            NullObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)>.Instance);
    }

    [NotNull]
    private static IObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)> CreateSequenceFilteringObserver(
        [NotNull] IObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)> innerObserver,
        bool allowReordering)
    {
        // A Correlate result of zero, meaning the number equals the last processed one, is always
        // dropped. With reordering off, only positive results pass; with reordering on, any
        // nonzero result passes.
        bool func(int correlateResult) =>
            correlateResult != 0 && (allowReordering || correlateResult > 0);

        // The state starts at -1, so the first message of each writer always passes; numbers
        // outside the UInt32 range also bypass the comparison instead of being filtered.
        return new StatefulFilteringObserver
            <(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData), long>(
            innerObserver,
            (lastProcessedSequenceNumber, messageTuple) => lastProcessedSequenceNumber == -1 ||
                !SequenceNumberType.UInt32.IsValid(messageTuple.Item2.DataSetMessageSequenceNumber) ||
                func(SequenceNumberType.UInt32.Correlate(messageTuple.Item2
                        .DataSetMessageSequenceNumber,
                    lastProcessedSequenceNumber)),
            (lastProcessedSequenceNumber, messageTuple) => messageTuple.Item2
                .DataSetMessageSequenceNumber,
            -1
        );
    }

    private static (ushort, string, int) GetSplittingKey((JsonDataMessage, JsonDataSetMessage, DataSetFieldsData) tuple)
    {
        var id = tuple.Item2.DataSetWriterId;
        var name = tuple.Item2.DataSetWriterName;
        // The message index is part of the key only when the writer id is 0. For example, id 5 at
        // index 2 keys as (5, name, 0), while id 0 at index 2 keys as (0, name, 2).
        var index = id == 0 ? tuple.Item2.DataSetMessageIndex : 0;
        return (id, name, index);
    }

    public void OnCompleted()
    {
        _dynamicSplittingObserver.OnCompleted();
    }

    public void OnError(Exception error)
    {
        _dynamicSplittingObserver.OnError(error);
    }

    public void OnNext((long, object, JsonDataMessage) value)
    {
        Process(value);
    }

    #endregion

    #region Protected methods

    [NotNull]
    protected IJsonDataMessageProcessorCallbacks JsonDataMessageProcessorCallbacks { get; }

    protected virtual void ProcessMessage([NotNull] JsonDataMessage jsonDataMessage,
        [NotNull] JsonDataSetMessage jsonDataSetMessage,
        [NotNull] DataSetFieldsData dataSetFieldsData)
    {
        // Keep-alive messages reach their callback without the field data.
        if (jsonDataSetMessage.IsKeepAlive)
            JsonDataMessageProcessorCallbacks.OnKeepAliveMessage(jsonDataMessage, jsonDataSetMessage);
        else
            JsonDataMessageProcessorCallbacks.OnDataMessage(jsonDataMessage, jsonDataSetMessage, dataSetFieldsData);
    }

    #endregion

    #region Private properties

    [NotNull]
    private readonly DynamicSplittingObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData),
        (ushort, string, int)> _dynamicSplittingObserver;

    [NotNull] private readonly JsonUAMessageProcessor _jsonUAMessageProcessor;

    #endregion

    #region Private methods

    [NotNull]
    private IObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)> CreateTargetObserver(
        (ushort, string, int) keyTuple)
    {
        var emittingObserver = new
            ActionDefinedObserver<(JsonDataMessage, JsonDataSetMessage, DataSetFieldsData)>(
                messageTuple =>
                {
                    ProcessMessage(messageTuple.Item1, messageTuple.Item2, messageTuple.Item3);
                });
        // The reordering size is read once per key, when that key's chain is built. A size of 0
        // turns off both the ordering observer and the filter's acceptance of nonzero results
        // other than positive ones.
        var reorderingAreaSize = JsonDataMessageProcessorCallbacks.ReorderingAreaSize;
        // The filter runs first. After it, messages go straight to ProcessMessage when the size is
        // 0 or the sequence number is -1; all others pass through the ordering observer.
        return CreateSequenceFilteringObserver(
            ObserverUtilities.IfThenElse(
                messageTuple => reorderingAreaSize == 0 || messageTuple.Item2.DataSetMessageSequenceNumber == -1,
                () => emittingObserver,
                () => CreateMessageOrderingObserver(emittingObserver, reorderingAreaSize)),
            reorderingAreaSize != 0);
    }

    private void Process((long, object, JsonDataMessage) input)
    {
        var (_, _, jsonDataMessage) = input;
        var dataSetMessageAndDataList = jsonDataMessage.DataSetMessageAndDataList;
        if (dataSetMessageAndDataList == null)
            return;
        // Acceptance is reported once per network message, before any of its DataSetMessages is
        // dispatched. A null list has already returned without reporting, and an empty list is not
        // reported.
        if (dataSetMessageAndDataList.Count != 0)
            _jsonUAMessageProcessor.DataSetMessageAccepted(input.Item1);
        foreach (var (jsonDataSetMessage, dataSetFieldsData) in dataSetMessageAndDataList)
        {
            _dynamicSplittingObserver.OnNext((jsonDataMessage, jsonDataSetMessage, dataSetFieldsData));
            LastProcessedSequenceNumber = jsonDataSetMessage.DataSetMessageSequenceNumber;
        }
    }

    #endregion
}

#endregion
