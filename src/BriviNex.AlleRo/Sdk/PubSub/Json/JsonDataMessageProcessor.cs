/*
 * Consumes received JSON data messages and breaks each into (message, dataset message, field data)
 * triples. The triples are fed to a splitting observer, which is given a writer-key function and a
 * factory for per-key pipelines. Each pipeline filters by sequence number, optionally reorders,
 * and then calls back through ProcessMessage. Process reports the message to the UA message
 * processor before any triple is split out. Completion and errors go to the splitting observer.
 */
using System.Collections.Immutable;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    internal class JsonDataMessageProcessor : IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, object Origin, JsonDataMessage Value)>
    {
        /// <summary>
        /// Sequence number of the last dataset message handed to the splitting observer, whether or
        /// not its pipeline later dropped it. Starts at -1.
        /// </summary>
        internal long LastProcessedSequenceNumber { get; private set; } = -1;

        /// <summary>
        /// Keyed by (writer id, writer name, index), with GetSplittingKey computing the key and
        /// CreateTargetObserver building the pipeline for a key.
        /// </summary>
        [NotNull]
        private readonly DynamicSplittingObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData),
            (ushort dataSetWriterIdKey, string dataSetWriterNameKey, int dataSetMessageIndexKey)>
            _dynamicSplittingObserver;

        [NotNull]
        private readonly JsonUAMessageProcessor _jsonUAMessageProcessor;

        public JsonDataMessageProcessor([NotNull] JsonUAMessageProcessor jsonUAMessageProcessor,
            [NotNull] IJsonDataMessageProcessorCallbacks jsonDataMessageProcessorCallbacks)
        {
            this.JsonDataMessageProcessorCallbacks = jsonDataMessageProcessorCallbacks;

            _jsonUAMessageProcessor = jsonUAMessageProcessor;
            _dynamicSplittingObserver = new DynamicSplittingObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage,
                DataSetFieldsData dataSetFieldsData), (ushort dataSetWriterIdKey, string dataSetWriterNameKey, int dataSetMessageIndexKey)>
                (GetSplittingKey, CreateTargetObserver);
        }

        [NotNull]
        private static IObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)>
            CreateMessageOrderingObserver([NotNull] IObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)> orderedMessageObserver,
                int reorderingAreaSize, int sequenceRestartThreshold)
        {
            // Orders on DataSetMessageSequenceNumber (Item2 is the dataset message) as a UInt32
            // circular counter. Messages the ordering observer drops go to NullObserver, so they
            // reach no callback.
            return new MessageOrderingObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)>
                (circularCounterType: CircularCounterType.UInt32,
                    getSequenceNumberFunction: tuple => tuple.Item2.DataSetMessageSequenceNumber,
                    reorderingAreaSize: reorderingAreaSize, sequenceRestartThreshold: sequenceRestartThreshold, orderedMessageObserver: orderedMessageObserver,
                    droppedMessageObserver: NullObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)>.Instance);
        }

        [NotNull]
        private static IObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)>
            CreateSequenceFilteringObserver([NotNull] IObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)> innerObserver,
                bool allowReordering)
        {
            // A correlation of zero is always rejected. A positive one is always accepted, and a
            // negative one is accepted only when reordering is allowed. For example, with
            // allowReordering false, results 1, 0 and -1 give accepted, rejected and rejected.
            bool IsAcceptedCorrelation(int correlateResult) => correlateResult != 0 && (allowReordering || correlateResult > 0);

            // The state is the last passed sequence number, starting at -1, and the first message
            // always passes. Numbers that fail the UInt32 validity check skip the comparison and
            // always pass, yet still become the new state.
            return new StatefulFilteringObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData), long>(innerObserver: innerObserver,
                predicate: (lastProcessedSequenceNumber, messageTuple) => lastProcessedSequenceNumber == -1 ||
                    !SequenceNumberType.UInt32.IsValid(messageTuple.jsonDataSetMessage.DataSetMessageSequenceNumber) ||
                    IsAcceptedCorrelation(SequenceNumberType.UInt32.Correlate(messageTuple.jsonDataSetMessage.DataSetMessageSequenceNumber, lastProcessedSequenceNumber)),
                transition: (lastProcessedSequenceNumber, messageTuple) => messageTuple.Item2.DataSetMessageSequenceNumber, initialState: -1);
        }

        /// <summary>
        /// For example, writer id 5 at index 2 gives (5, name, 0). Writer id 0 at index 2 gives (0,
        /// name, 2), so messages without a writer id are told apart by their position.
        /// </summary>
        private static (ushort dataSetWriterIdKey, string dataSetWriterNameKey, int dataSetMessageIndexKey) GetSplittingKey((JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData) tuple)
        {
            var dataSetWriterIdKey = tuple.jsonDataSetMessage.DataSetWriterId;
            var dataSetWriterNameKey = tuple.jsonDataSetMessage.DataSetWriterName;
            var dataSetMessageIndexKey = (dataSetWriterIdKey == 0) ? tuple.jsonDataSetMessage.DataSetMessageIndex : 0;
            return (dataSetWriterIdKey, dataSetWriterNameKey, dataSetMessageIndexKey);
        }

        /////////////////////////
        // IObserver

        public void OnCompleted()
        {
            // Completion and errors are forwarded so that the per-key pipelines can see them too.
            _dynamicSplittingObserver.OnCompleted();
        }

        public void OnError(Exception error)
        {
            _dynamicSplittingObserver.OnError(error);
        }

        public void OnNext((long TickReceived, DateTimeOffset DateTimeOffsetReceived, object Origin, JsonDataMessage Value) value)
        {
            this.Process(value);
        }

        /////////////////////////

        [NotNull]
        protected IJsonDataMessageProcessorCallbacks JsonDataMessageProcessorCallbacks { get; }

        /// <summary>
        /// Keep-alive messages go only to OnKeepAliveMessage and never to OnDataMessage.
        /// dataSetFieldsData may be null.
        /// </summary>
        protected virtual void ProcessMessage([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage, [CanBeNull] DataSetFieldsData dataSetFieldsData)
        {
            if (jsonDataSetMessage.IsKeepAlive)
            {
                this.JsonDataMessageProcessorCallbacks.OnKeepAliveMessage(jsonDataMessage, jsonDataSetMessage);
                return;
            }

            this.JsonDataMessageProcessorCallbacks.OnDataMessage(jsonDataMessage, jsonDataSetMessage, dataSetFieldsData);
        }

        [NotNull]
        private IObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)> CreateTargetObserver((ushort dataSetWriterIdKey, string dataSetWriterNameKey, int dataSetMessageIndexKey) keyTuple)
        {
            var emittingObserver = new ActionDefinedObserver<(JsonDataMessage jsonDataMessage, JsonDataSetMessage jsonDataSetMessage, DataSetFieldsData dataSetFieldsData)>(
                (messageTuple) =>
                {
                    this.ProcessMessage(messageTuple.jsonDataMessage, messageTuple.jsonDataSetMessage, messageTuple.dataSetFieldsData);
                });

            // Both settings are read once, when the pipeline for a key is built. Later changes on
            // the callbacks object do not affect pipelines that already exist.
            var reorderingAreaSize = JsonDataMessageProcessorCallbacks.ReorderingAreaSize;
            var sequenceRestartThreshold = JsonDataMessageProcessorCallbacks.SequenceRestartThreshold;
            // The sequence filter runs first, then the branch. With reorderingAreaSize 0, every
            // message goes straight to the emitter and only positive correlations pass the filter.
            // Otherwise, messages whose sequence number is -1 bypass ordering and the rest go
            // through the ordering observer.
            return CreateSequenceFilteringObserver(
                ObserverUtilities.IfThenElse(
                    (messageTuple) => reorderingAreaSize == 0 || messageTuple.jsonDataSetMessage.DataSetMessageSequenceNumber == -1,
                    () => emittingObserver,
                    () => CreateMessageOrderingObserver(orderedMessageObserver: emittingObserver, reorderingAreaSize, sequenceRestartThreshold)
                ),
                allowReordering: reorderingAreaSize != 0
            );
        }

        private void Process((long TickReceived, DateTimeOffset DateTimeOffsetReceived, object Origin, JsonDataMessage Value) input)
        {
            var message = input.Value;
            var dataSetMessageAndDataList = message.DataSetMessageAndDataList;
            // A null list ends processing with no notification. An empty list skips both the
            // notification and the loop.
            if (dataSetMessageAndDataList == null)
                return;
            if (dataSetMessageAndDataList.Count > 0)
            {
                // ReSharper disable PossibleNullReferenceException
                this._jsonUAMessageProcessor.AcceptDataSetMessage(message);
                // ReSharper restore PossibleNullReferenceException
            }

            // Dataset messages are pushed in list order, one at a time.
            foreach (var (jsonDataSetMessage, dataSetFieldsData) in dataSetMessageAndDataList)
            {
                _dynamicSplittingObserver.OnNext((message, jsonDataSetMessage, dataSetFieldsData));
                // Updated after each push, so after the loop it holds the last entry's number
                // regardless of which writer key it had.
                this.LastProcessedSequenceNumber = jsonDataSetMessage.DataSetMessageSequenceNumber;
            }
        }
    }
}
