/*
 * Turns received byte buffers into JSON PubSub messages and routes them to per-type processors.
 * Process overrides the NetworkMessageProcessor hook and parses a buffer with a lazily created
 * JsonUAMessageParser, which may yield several messages. Parse failures go to the processor
 * callbacks, rejected messages are traced, and accepted ones reach ProcessMessage. That method
 * sends data messages to a JsonDataMessageProcessor and metadata messages to a
 * JsonMetaDataMessageProcessor, each taken from an Initialize holder, and anything else to an
 * empty overridable hook. The data processor calls back into this object through
 * DataSetMessageAccepted.
 */
using System;
using JetBrains.Annotations;
using Newtonsoft.Json;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Json;

// ReSharper disable InconsistentNaming

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonMessageProcessor class

internal class JsonUAMessageProcessor : NetworkMessageProcessor
{
    #region Construction

    public JsonUAMessageProcessor(
        [NotNull] ITiming timing,
        [NotNull] INetworkMessageProcessorCallbacks networkMessageProcessorCallbacks,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [NotNull] IJsonDataMessageProcessorCallbacks jsonDataMessageProcessorCallbacks,
        [NotNull] IJsonMetaDataMessageProcessorCallbacks jsonMetaDataMessageProcessorCallbacks)
        : base(
            Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(networkMessageProcessorCallbacks, nameof(networkMessageProcessorCallbacks)),
            Check.PassThroughNonNull(networkMessageParserCallbacks, nameof(networkMessageParserCallbacks)))
    {
        JsonDataMessageProcessorCallbacks = jsonDataMessageProcessorCallbacks;
        JsonMessageParserCallbacks = jsonMessageParserCallbacks;
        JsonMetaDataMessageProcessorCallbacks = jsonMetaDataMessageProcessorCallbacks;
        // The sub-processors and the parser are built through overridable factory methods, so a
        // derived class can substitute its own. The data processor is given this instance so it
        // can report accepted messages.
        _initializeJsonDataMessageProcessor = new Initialize<JsonDataMessageProcessor>(CreateJsonDataMessageProcessor);
        _initializeJsonMetaDataMessageProcessor =
            new Initialize<JsonMetaDataMessageProcessor>(CreateJsonMetaDataMessageProcessor);
        _lazyJsonNetworkMessageParser =
            new Lazy<JsonUAMessageParser>(CreateJsonNetworkMessageParser);
        TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} Network message parser callbacks: {1}",
            TracingLineage, NetworkMessageParserCallbacks);
        TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} JSON network message parser callbacks: {1}",
            TracingLineage, JsonMessageParserCallbacks);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// The value is read only when the parser is created. Assigning a new object afterwards does
    /// not reach an existing parser, because the Lazy factory that copies it into the parser runs
    /// only once.
    /// </summary>
    [BriviNex.BaseLib.Testing.InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public JsonMessageParsingParameters MessageParsingParameters
    {
        get => _messageParsingParameters;
        set => _messageParsingParameters = value;
    }

    #endregion

    #region Protected methods

    [NotNull]
    protected virtual JsonUAMessageParser CreateJsonNetworkMessageParser()
    {
        // Runs once, through the Lazy value, on the first call to GetJsonNetworkMessageParser.
        return new JsonUAMessageParser
        {
            MessageParsingParameters = MessageParsingParameters,
        };
    }

    [NotNull]
    protected JsonUAMessageParser GetJsonNetworkMessageParser()
    {
        return _lazyJsonNetworkMessageParser.Value;
    }

    protected virtual void OnReject(JsonMessageRejectionReasons jsonMessageRejectionReasons,
        [CanBeNull] object value)
    {
        // Only traces the rejection; a derived class can override this hook to react in another
        // way.
        TraceSource.TraceEvent(TraceEventType.Warning, 0, "{0:B} Reject '{1}': {2}", TracingLineage,
            jsonMessageRejectionReasons, value);
    }

    protected override void Process(long tickReceived, object origin, byte[] buffer, bool retain)
    {
        var messageParser = GetJsonNetworkMessageParser();
        foreach (var parseResult in messageParser.ParseMultiple(tickReceived, origin, buffer,
                     NetworkMessageParserCallbacks, JsonMessageParserCallbacks, retain))
        {
            // A failed result ends processing of the whole buffer: results already dispatched stay
            // dispatched, and later ones are not read. For example, if a buffer yields three
            // results and the second fails, the first reaches ProcessMessage, the failure is
            // reported once, and the third is never examined.
            if (!parseResult.Succeeded)
            {
                NetworkMessageProcessorCallbacks.OnParseFailure(this, messageParser,
                    (OperationResult) parseResult);
                return;
            }

            // Pattern matching does not leave variables defined in the enclosing scope.
            var (jsonMessageRejectionReasons, jsonMessage, value) = parseResult.Value;
            // A rejection also stops the loop, so messages that follow a rejected one in the same
            // buffer are not processed.
            if (jsonMessageRejectionReasons != JsonMessageRejectionReasons.None)
            {
                OnReject(jsonMessageRejectionReasons, value);
                return;
            }

            ProcessMessage(tickReceived, origin, jsonMessage);
        }
    }

    [NotNull]
    protected virtual JsonDataMessageProcessor CreateJsonDataMessageProcessor()
    {
        return new JsonDataMessageProcessor(this, JsonDataMessageProcessorCallbacks);
    }

    [NotNull]
    protected virtual JsonMetaDataMessageProcessor CreateJsonMetaDataMessageProcessor()
    {
        return new JsonMetaDataMessageProcessor(JsonMetaDataMessageProcessorCallbacks);
    }

    protected virtual void OnUnsupportedNetworkMessageType([NotNull] System.Type jsonMessageType,
        [NotNull] object origin)
    {
    }

    protected virtual void ProcessMessage(long tickReceived, [NotNull] object origin, [NotNull] JsonUAMessage jsonUAMessage)
    {
        // Data messages are tested first. A message matching neither check goes to
        // OnUnsupportedNetworkMessageType with its runtime type.
        if (jsonUAMessage is JsonDataMessage jsonDataMessage)
        {
            GetJsonDataMessageProcessor(jsonDataMessage)
                .OnNext((tickReceived, origin, jsonDataMessage));
            return;
        }

        if (jsonUAMessage is JsonMetaDataMessage jsonMetaDataMessage)
        {
            GetJsonMetaDataMessageProcessor(jsonMetaDataMessage)
                .OnNext((tickReceived, origin, jsonMetaDataMessage));
            return;
        }

        OnUnsupportedNetworkMessageType(jsonUAMessage.GetType(), origin);
    }

    #endregion

    #region Protected properties

    [NotNull] protected IJsonDataMessageProcessorCallbacks JsonDataMessageProcessorCallbacks { get; }

    [NotNull] protected IJsonMessageParserCallbacks JsonMessageParserCallbacks { get; }

    [NotNull] protected IJsonMetaDataMessageProcessorCallbacks JsonMetaDataMessageProcessorCallbacks { get; }

    #endregion

    #region Private fields and properties

    [NotNull]
    private readonly Initialize<JsonDataMessageProcessor> _initializeJsonDataMessageProcessor;

    [NotNull]
    private readonly Initialize<JsonMetaDataMessageProcessor> _initializeJsonMetaDataMessageProcessor;

    [NotNull] private readonly Lazy<JsonUAMessageParser> _lazyJsonNetworkMessageParser;

    /// <summary>
    /// When the switch is at its declared default of Error, the Information events from the
    /// constructor and the Warning events from OnReject fall below its level.
    /// </summary>
    [Switch(TraceSourceName, typeof(SourceSwitch),
        SwitchDescription = "Processing of JSON network messages.")]
    [SwitchDefault(TraceSourceName, "Error")]
    [TraceSource(TraceSourceName)]
    [NotNull]
    private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    #endregion

    #region Private methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private JsonDataMessageProcessor GetJsonDataMessageProcessor(
        [NotNull] JsonDataMessage jsonDataMessage)
    {
        // The message argument is not used, so every data message goes to the one processor the
        // holder yields and shares that processor's per-key sequence state.
        return _initializeJsonDataMessageProcessor.Value;
    }

    [NotNull]
    private JsonMetaDataMessageProcessor GetJsonMetaDataMessageProcessor(
        [NotNull] JsonMetaDataMessage jsonMetaDataMessage)
    {
        // As with data messages, the argument is not used, and all metadata messages share one
        // processor.
        return _initializeJsonMetaDataMessageProcessor.Value;
    }

    [NotNull] private JsonMessageParsingParameters _messageParsingParameters = new();
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.Sdk.JsonUAMessageProcessor";

    #endregion
}

#endregion
