/*
 * Receives decoded UADP network messages, parses each payload into dataset messages, and sends
 * each accepted dataset message to a processor chosen by its message type. OnNext hands the input
 * to Process, which parses the payload, reports rejected entries through OnReject, and pushes
 * accepted ones into a splitting observer keyed by publisher, writer id and, for writer id 0,
 * message index. Each key gets its own chain from CreateTargetObserver: a stateful sequence
 * filter, then either a direct pass-through or a reordering stage, ending in ProcessMessage. The
 * four type-specific processors and the payload parser come from virtual Create methods and are
 * reached through Initialize wrappers in the Get methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDataSetPayloadProcessor: MessageProcessor, IObserver<(long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated,
    object Origin, UadpNetworkMessage Message)>, ITraceable
{
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.Sdk." + nameof(UadpDataSetPayloadProcessor);

    [PublicAPI]
    public Luid TracingLineage { get; } = Luid.NewLuid();

    /// <summary>
    /// The switch is declared with an Error default, so the TraceInformation calls in the
    /// constructor and in OnReject are filtered out unless the level is raised.
    /// </summary>
    [TraceSource(TraceSourceName)]
    [Switch(TraceSourceName, typeof(SourceSwitch),
        SwitchDescription = "Processing of UADP dataset payloads.")]
    [SwitchDefault(TraceSourceName, "Error")]
    private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    /// <summary>
    /// Splits the stream of (network message, dataset message) pairs by the key from
    /// GetSplittingKey and uses an observer made by CreateTargetObserver for each key, so each
    /// key's filtering and ordering state lives in its own chain.
    /// </summary>
    [NotNull]
    private readonly DynamicSplittingObserver<(UadpNetworkMessage, UadpDataSetMessage), (object PublisherId, ushort DataSetWriterId, int MessageIndex)>
        _dynamicSplittingObserver;
    [NotNull]
    private readonly UadpNetworkMessageProcessor _uadpNetworkMessageProcessor;

    /// <summary>
    /// These wrappers hold the virtual Create methods, and the Get methods read their Value, which
    /// lets a subclass replace any of the processors or the parser.
    /// </summary>
    [NotNull]
    private readonly Initialize<UadpDataDeltaFrameMessageProcessor> _initializeUadpDataDeltaFrameMessageProcessor;
    [NotNull]
    private readonly Initialize<UadpDataKeyFrameMessageProcessor> _initializeUadpDataKeyFrameMessageProcessor;
    [NotNull]
    private readonly Initialize<UadpDataSetPayloadParser> _initializeUadpDataSetPayloadParser;
    [NotNull]
    private readonly Initialize<UadpEventMessageProcessor> _initializeUadpEventMessageProcessor;
    [NotNull]
    private readonly Initialize<UadpKeepAliveMessageProcessor> _initializeUadpKeepAliveMessageProcessor;

    /// <summary>
    /// Process updates this after it pushes each accepted dataset message into the splitting
    /// observer, and it is separate from the state kept by each per-key sequence filter.
    /// </summary>
    internal long LastProcessedSequenceNumber { get; private set; } = -1; // Set here so it is initialized before the first message!

    public UadpDataSetPayloadProcessor([NotNull] UadpNetworkMessageProcessor uadpNetworkMessageProcessor,
        [NotNull] IDataSetMessageProcessorCallbacks dataSetMessageProcessorCallbacks, [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks, 
        [NotNull] IUadpDataSetMessageProcessorCallbacks uadpDataSetMessageProcessorCallbacks, 
        [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks,
        [NotNull] IUadpDataSetPayloadProcessorCallbacks uadpDataSetPayloadProcessorCallbacks,
        [NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
    {
        DataSetMetaDataCallback = dataSetMetaDataCallback;
        DataSetMessageProcessorCallbacks = dataSetMessageProcessorCallbacks;
        UadpRawDataParserCallbacks = uadpRawDataParserCallbacks;
            UadpDataSetMessageProcessorCallbacks = uadpDataSetMessageProcessorCallbacks;
        UadpDataSetPayloadParserCallbacks = uadpDataSetPayloadParserCallbacks;
        UadpDataSetPayloadProcessorCallbacks = uadpDataSetPayloadProcessorCallbacks;
        _uadpNetworkMessageProcessor = uadpNetworkMessageProcessor;
        _dynamicSplittingObserver = new(GetSplittingKey, CreateTargetObserver);
        _initializeUadpDataDeltaFrameMessageProcessor = new(CreateUadpDataDeltaFrameMessageProcessor);
        _initializeUadpDataKeyFrameMessageProcessor = new(CreateUadpDataKeyFrameMessageProcessor);
        _initializeUadpDataSetPayloadParser = new(CreateUadpDataSetPayloadParser);
        _initializeUadpEventMessageProcessor = new(CreateUadpEventMessageProcessor);
        _initializeUadpKeepAliveMessageProcessor = new(CreateUadpKeepAliveMessageProcessor);

        TraceSource.TraceInformation("{0:B} UADP dataset payload parser callbacks: {1}", this.TracingLineage, this.UadpDataSetPayloadParserCallbacks);
    }


    #region // CreateMessageOrderingObserver

    /// <summary>
    /// Wraps the emitting observer in a reordering stage that orders pairs by
    /// DataSetMessageSequenceNumber as a 16-bit circular counter, using the window size and restart
    /// threshold that CreateTargetObserver reads from the callbacks. Its last argument is a
    /// NullObserver, so anything routed to that output is discarded.
    /// </summary>
    [NotNull]
    private static IObserver<(UadpNetworkMessage, UadpDataSetMessage)> CreateMessageOrderingObserver(
        [NotNull] IObserver<(UadpNetworkMessage, UadpDataSetMessage)> orderedMessageObserver,
        int reorderingAreaSize, int sequenceRestartThreshold)
    {
        return new MessageOrderingObserver<(UadpNetworkMessage Message, UadpDataSetMessage MessageSet)>(CircularCounterType.UInt16,
            tuple => tuple.Item2.DataSetMessageSequenceNumber, reorderingAreaSize, sequenceRestartThreshold, orderedMessageObserver,
            NullObserver<(UadpNetworkMessage, UadpDataSetMessage)>.Instance);
    }
    #endregion

    #region // CreateSequenceFilteringObserver

    /// <summary>
    /// Builds the first stage of each per-key chain, a filter whose state is the last sequence
    /// number it saw and which starts at -1.
    /// </summary>
    [NotNull]
    private static IObserver<(UadpNetworkMessage, UadpDataSetMessage)> CreateSequenceFilteringObserver([NotNull] IObserver<(UadpNetworkMessage, UadpDataSetMessage)> innerObserver,
        bool allowReordering)
    {
        // A correlation of zero is always rejected. With allowReordering false only a positive
        // correlation passes, and with it true a negative one passes as well. For example, a
        // reorderingAreaSize of 0 makes allowReordering false, so a correlation result of -1 drops
        // the message.
        bool CorrelateResultPredicate(int correlateResult)
        {
            return (correlateResult != 0) && (allowReordering || (correlateResult > 0));
        }

        bool Predicate(long lastProcessedSequenceNumber, (UadpNetworkMessage, UadpDataSetMessage) messageTuple)
        {
            long sequenceNumber = messageTuple.Item2.DataSetMessageSequenceNumber;
            // Passes every message while the state is still -1, and passes any message whose
            // number is not a valid UInt16 sequence number, so neither case is judged by
            // correlation.
            return (lastProcessedSequenceNumber == -1) || (!SequenceNumberType.UInt16.IsValid(sequenceNumber)) ||
                   CorrelateResultPredicate(SequenceNumberType.UInt16.Correlate(sequenceNumber, lastProcessedSequenceNumber));
        }

        // The state selector returns the incoming message's sequence number, so the next
        // comparison is made against it.
        return new StatefulFilteringObserver<(UadpNetworkMessage, UadpDataSetMessage), long>(innerObserver, Predicate,
            (_, messageTuple) => messageTuple.Item2.DataSetMessageSequenceNumber, -1);
    }
    #endregion


    #region // GetSplittingKey

    /// <summary>
    /// Example: writer id 5 with index 2 gives (publisher, 5, 0), so all messages of that writer
    /// share one chain. Writer id 0 with index 2 gives (publisher, 0, 2), so messages with writer
    /// id 0 are told apart by their position.
    /// </summary>
    private static (object publisherId, ushort dataSetWriterId, int index) GetSplittingKey((UadpNetworkMessage, UadpDataSetMessage) tuple)
    {
        ushort dataSetWriterId = tuple.Item2.DataSetWriterId;
        int index = dataSetWriterId == 0 ? tuple.Item2.DataSetMessageIndex : 0;
        return (tuple.Item1.PublisherId, dataSetWriterId, index);
    }
    #endregion

    /// <summary>
    /// Shows the writer id and dataset offset that this processor was configured with through its
    /// callbacks.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{nameof(UadpDataSetPayloadProcessorCallbacks.DataSetWriterId)} = {UadpDataSetPayloadProcessorCallbacks.DataSetWriterId}, " +
               $"{nameof(UadpDataSetPayloadProcessorCallbacks.DataSetOffset)} = {UadpDataSetPayloadProcessorCallbacks.DataSetOffset}";
    }

    [NotNull]
    protected IDataSetMessageProcessorCallbacks DataSetMessageProcessorCallbacks { get; }

    [NotNull]
    protected IDataSetMetaDataCallback DataSetMetaDataCallback { get; }

    [NotNull]
    protected IUadpRawDataParserCallbacks UadpRawDataParserCallbacks { get; }


    [NotNull]
    protected IUadpDataSetMessageProcessorCallbacks UadpDataSetMessageProcessorCallbacks { get; }

    [NotNull]
    protected IUadpDataSetPayloadParserCallbacks UadpDataSetPayloadParserCallbacks { get; }

    [NotNull]
    protected IUadpDataSetPayloadProcessorCallbacks UadpDataSetPayloadProcessorCallbacks { get; }

    #region // CreateUadpDataDeltaFrameMessageProcessor

    [NotNull]
    protected virtual UadpDataDeltaFrameMessageProcessor CreateUadpDataDeltaFrameMessageProcessor()
    {
        return new UadpDataDeltaFrameMessageProcessor(this.DataSetMessageProcessorCallbacks, 
            this.UadpDataSetPayloadParserCallbacks, this.UadpRawDataParserCallbacks,
            this.UadpDataSetMessageProcessorCallbacks, this.DataSetMetaDataCallback);
    }
    #endregion

    #region // CreateUadpDataKeyFrameMessageProcessor

    [NotNull]
    protected virtual UadpDataKeyFrameMessageProcessor CreateUadpDataKeyFrameMessageProcessor()
    {
        return new UadpDataKeyFrameMessageProcessor(this.DataSetMessageProcessorCallbacks,
            this.UadpDataSetPayloadParserCallbacks, this.UadpRawDataParserCallbacks,
            this.UadpDataSetMessageProcessorCallbacks, this.DataSetMetaDataCallback);
    }
    #endregion

    #region // CreateUadpDataSetPayloadParser

    [NotNull]
    protected virtual UadpDataSetPayloadParser CreateUadpDataSetPayloadParser()
    {
        return new UadpDataSetPayloadParser();
    }
    #endregion

    #region // CreateUadpEventMessageProcessor

    [NotNull]
    protected virtual UadpEventMessageProcessor CreateUadpEventMessageProcessor()
    {
        return new UadpEventMessageProcessor(this.DataSetMessageProcessorCallbacks,
            this.UadpDataSetPayloadParserCallbacks, this.UadpRawDataParserCallbacks,
            this.UadpDataSetMessageProcessorCallbacks, this.DataSetMetaDataCallback);
    }
    #endregion

    #region // CreateUadpKeepAliveMessageProcessor

    [NotNull]
    protected virtual UadpKeepAliveMessageProcessor CreateUadpKeepAliveMessageProcessor()
    {
        return new UadpKeepAliveMessageProcessor(this.DataSetMessageProcessorCallbacks,
            this.UadpDataSetPayloadParserCallbacks, this.UadpRawDataParserCallbacks,
            this.UadpDataSetMessageProcessorCallbacks, this.DataSetMetaDataCallback);
    }
    #endregion

    #region // GetUadpDataDeltaFrameMessageProcessor

    [NotNull]
    protected UadpDataDeltaFrameMessageProcessor GetUadpDataDeltaFrameMessageProcessor()
    {
        return _initializeUadpDataDeltaFrameMessageProcessor.Value;
    }
    #endregion
    #region // GetUadpDataKeyFrameMessageProcessor

    [NotNull]
    protected UadpDataKeyFrameMessageProcessor GetUadpDataKeyFrameMessageProcessor()
    {
        return _initializeUadpDataKeyFrameMessageProcessor.Value;
    }
    #endregion

    #region // GetUadpDataSetPayloadParser

    [NotNull]
    protected UadpDataSetPayloadParser GetUadpDataSetPayloadParser()
    {
        return _initializeUadpDataSetPayloadParser.Value;
    }
    #endregion

    #region // GetUadpEventMessageProcessor

    [NotNull]
    protected UadpEventMessageProcessor GetUadpEventMessageProcessor()
    {
        return _initializeUadpEventMessageProcessor.Value;
    }
    #endregion

    #region // GetUadpKeepAliveMessageProcessor

    [NotNull]
    protected UadpKeepAliveMessageProcessor GetUadpKeepAliveMessageProcessor()
    {
        return _initializeUadpKeepAliveMessageProcessor.Value;
    }
    #endregion


    /// <summary>
    /// Only traces the rejection, and a subclass can override it to act on rejected dataset
    /// messages. value is the third item of the parser's result tuple and may be null.
    /// </summary>
    protected virtual void OnReject([NotNull] UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessageRejectionReasons uadpDataSetMessageRejectionReasons, [CanBeNull] object value)
    {
        TraceSource.TraceInformation("{0:B} Reject '{1}': {2}", this.TracingLineage, uadpDataSetMessageRejectionReasons, value);
    }

    /// <summary>
    /// Values 0 to 3 go to the key frame, delta frame, event and keep-alive processors. Any other
    /// type is reported with the publisher, writer group and writer ids and gets no further
    /// processing.
    /// </summary>
    protected virtual void ProcessMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage)
    {
        var uadpDataSetMessageType = uadpDataSetMessage.DataSetMessageType;
        switch (uadpDataSetMessageType) 
        {
            case 0:
                GetUadpDataKeyFrameMessageProcessor().OnNext((uadpNetworkMessage, uadpDataSetMessage));
                break;
            case 1:
                GetUadpDataDeltaFrameMessageProcessor().OnNext((uadpNetworkMessage, uadpDataSetMessage));
                break;
            case 2:
                GetUadpEventMessageProcessor().OnNext((uadpNetworkMessage, uadpDataSetMessage));
                break;
            case 3:
                GetUadpKeepAliveMessageProcessor().OnNext((uadpNetworkMessage, uadpDataSetMessage));
                break;
            default:
                UadpDataSetPayloadProcessorCallbacks.OnUnknownDataSetMessageType(uadpNetworkMessage.TickReceivedOrGenerated,
                    uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, this, uadpDataSetMessageType, uadpNetworkMessage.PublisherId,
                    uadpNetworkMessage.WriterGroupId, uadpDataSetMessage.DataSetWriterId);
                break;
        }
    }

    #region // CreateTargetObserver

    /// <summary>
    /// Builds the per-key chain that the splitting observer uses. The reordering settings are read
    /// once, when the chain is created, so later changes in the callbacks do not affect keys that
    /// already exist.
    /// </summary>
    [NotNull]
    private IObserver<(UadpNetworkMessage, UadpDataSetMessage)> CreateTargetObserver((object PublisherId, ushort DataSetWriterId, int MessageIndex) keyTuple)
    {
        void Action((UadpNetworkMessage Message, UadpDataSetMessage MessageSet) messageTuple)
        {
            this.ProcessMessage(messageTuple.Message, messageTuple.MessageSet);
        }

        // Final stage, which hands each pair to ProcessMessage.
        var emittingObserver = new ActionDefinedObserver<(UadpNetworkMessage, UadpDataSetMessage)>(Action);
        int reorderingAreaSize = UadpDataSetPayloadProcessorCallbacks.ReorderingAreaSize;
        int sequenceRestartThreshold = UadpDataSetPayloadProcessorCallbacks.SequenceRestartThreshold;

        IObserver<(UadpNetworkMessage, UadpDataSetMessage)> messageOrderingObserver()
        {
            return CreateMessageOrderingObserver(emittingObserver, reorderingAreaSize, sequenceRestartThreshold);
        }

        IObserver<(UadpNetworkMessage, UadpDataSetMessage)> dataSetMessageSequenceFilterObserver()
        {
            bool predicate((UadpNetworkMessage, UadpDataSetMessage) messageTuple)
            {
                // Ordering is bypassed when reordering is off (area size 0) or when the message
                // carries sequence number -1, so those messages reach ProcessMessage directly.
                return (reorderingAreaSize == 0) || (messageTuple.Item2.DataSetMessageSequenceNumber == -1);
            }

            // IfThenElse receives factories for both branches, and the ordering branch builds a
            // MessageOrderingObserver through messageOrderingObserver.
            return ObserverUtilities.IfThenElse(predicate, () => emittingObserver, messageOrderingObserver);
        }
        // Stages run in this order: sequence filter, then bypass or reorder, then emit. The filter
        // allows reordering exactly when the area size is nonzero, so with area size 0 a message
        // whose correlation is negative is dropped instead of reordered.
        return CreateSequenceFilteringObserver(dataSetMessageSequenceFilterObserver(), reorderingAreaSize != 0);
    }
    #endregion

    #region // Process

    private void Process((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Message) input)
    {
        var message = input.Message;
        var uadpNetworkMessageBuffer = message.Payload;
        // A network message without a payload buffer is handed to OnUnparsedMessage and yields no
        // dataset messages.
        if (uadpNetworkMessageBuffer is null)
        {
            UadpDataSetPayloadProcessorCallbacks.OnUnparsedMessage(message);
            return;
        }

        ValueResult<IReadOnlyList<(UadpDataSetMessageRejectionReasons, UadpDataSetMessage, object)>> operationResult;
        // The stream is a read-only view of the payload buffer and is used only for parsing;
        // dataset messages are forwarded after it is disposed.
        using (var stream = new MemoryStream(uadpNetworkMessageBuffer, false))
        {
            var dataSetPayloadParser = this.GetUadpDataSetPayloadParser();
            int reorderingAreaSize = UadpDataSetPayloadProcessorCallbacks.ReorderingAreaSize;
            // The parser gets the configured writer id, the dataset offset and a flag that is true
            // when a reordering area is configured. It returns one tuple per dataset message,
            // holding that message's rejection reasons.
            operationResult = dataSetPayloadParser.Parse(message.TickReceivedOrGenerated,
                message.DateTimeOffsetReceivedOrGenerated, message.Origin, message.Timestamp,
                message.Picoseconds, message.DataSetWriterIds, UadpDataSetPayloadProcessorCallbacks.DataSetWriterId,
                UadpDataSetPayloadProcessorCallbacks.DataSetOffset, -1, reorderingAreaSize != 0, message.PayloadOffset, stream, UadpDataSetPayloadParserCallbacks);
            if (!operationResult.Succeeded)
            {
                // Runs inside the using block, so the stream is still open when the buffer and
                // bytes consumed are attached to the exception. The failure is then reported with
                // publisher and writer group locators.
                AddBufferAndBytesConsumed(operationResult.Exception, uadpNetworkMessageBuffer, stream);
                this.DataSetMessageProcessorCallbacks.OnParseFailure(input.TickReceivedOrGenerated, input.DateTimeOffsetReceivedOrGenerated,
                    this, dataSetPayloadParser, operationResult, new PubSubLocators(message.PublisherId, message.WriterGroupId, 0));
                return;
            }
        }
        var tupleList = operationResult.Value;
        var dataSetMessages = new List<UadpDataSetMessage>();
        // Reasons equal to 0 mean the entry was accepted, and any other combination is passed to
        // OnReject together with its value.
        foreach (var (matchingResults, dataSetMessage, value) in tupleList)
        {
            if (matchingResults == 0)
                dataSetMessages.Add(dataSetMessage);
            else
                this.OnReject(message, matchingResults, value);
        }
        // The network message processor is notified once per network message, and only when at
        // least one entry was accepted.
        if (dataSetMessages.Count > 0)
            _uadpNetworkMessageProcessor.AcceptDataSetMessage(message);

        foreach (var dataSetMessage in dataSetMessages)
        {
            _dynamicSplittingObserver.OnNext((message, dataSetMessage));
            // This is set after the pair has passed into the splitting observer, so it holds the
            // last number forwarded even if that chain's filter drops the message.
            this.LastProcessedSequenceNumber = dataSetMessage.DataSetMessageSequenceNumber;
        }
    }
    #endregion


    /// <summary>
    /// Completion and errors go to the splitting observer rather than straight to the type
    /// processors.
    /// </summary>
    public void OnCompleted() => _dynamicSplittingObserver.OnCompleted();
    public void OnError(Exception error) => _dynamicSplittingObserver.OnError(error);
    public void OnNext((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Message) value) => Process(value);
}
