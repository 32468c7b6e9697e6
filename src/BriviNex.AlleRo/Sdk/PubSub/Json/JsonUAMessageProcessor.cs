/*
 * Turns raw JSON buffers into network messages and routes each one to a handler chosen by its
 * runtime type. Process asks a parser, created on first use, for every message in a buffer, stops
 * at the first failure or rejection, and raises the network message callback. It then hands data
 * messages to one JsonDataMessageProcessor and discovery messages to one
 * JsonDiscoveryMessageProcessor, each built on first use through overridable factories. The data
 * processor holds a reference back to this instance and calls its AcceptDataSetMessage for each
 * data message that has at least one dataset message. Parsing parameters reach the parser only
 * when it is first created.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Parses raw JSON buffers into network messages and sends data and discovery messages to
    /// processors that are created on first use.
    /// </summary>
    internal class JsonUAMessageProcessor : NetworkMessageProcessor
    {
        /// <summary>
        /// Names the trace source under which the constructor and rejection events are written at
        /// Information level.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.Sdk.JsonUAMessageProcessor";

        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Processing of JSON network messages.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSource(TraceSourceName)]
        private static TraceSource TraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// These wrap the overridable factory methods, so a subclass override decides which
        /// processor is built the first time a message of that kind arrives.
        /// </summary>
        [NotNull]
        private readonly Initialize<JsonDataMessageProcessor> _initializeJsonDataMessageProcessor;

        [NotNull]
        private readonly Initialize<JsonDiscoveryMessageProcessor> _initializeJsonDiscoveryMessageProcessor;

        [NotNull]
        private readonly Lazy<JsonUAMessageParser> _lazyJsonNetworkMessageParser;

        /// <summary>
        /// The parser copies these parameters when it is created lazily. Setting a new value after
        /// the first buffer has been processed does not reach the existing parser.
        /// </summary>
        [NotNull]
        private JsonMessageParsingParameters _messageParsingParameters = new();

        public JsonUAMessageProcessor([NotNull] INetworkMessageProcessorCallbacks networkMessageProcessorCallbacks,
            [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
            [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
            [NotNull] IJsonDataMessageProcessorCallbacks jsonDataMessageProcessorCallbacks,
            [NotNull] IJsonDiscoveryMessageProcessorCallbacks jsonDiscoveryMessageProcessorCallbacks,
            [NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback) : base(
            networkMessageProcessorCallbacks: Check.PassThroughNonNull(networkMessageProcessorCallbacks),
            networkMessageParserCallbacks: Check.PassThroughNonNull(networkMessageParserCallbacks),
            dataSetMetaDataCallback: Check.PassThroughNonNull(dataSetMetaDataCallback))
        {
            this.JsonDataMessageProcessorCallbacks = jsonDataMessageProcessorCallbacks;
            this.JsonMessageParserCallbacks = jsonMessageParserCallbacks;
            this.JsonDiscoveryMessageProcessorCallbacks = jsonDiscoveryMessageProcessorCallbacks;

            // Each sub-processor is created at most once, so per-writer sequence state lasts for
            // the lifetime of this processor.
            _initializeJsonDataMessageProcessor =
                new Initialize<JsonDataMessageProcessor>(this.CreateJsonDataMessageProcessor);
            _initializeJsonDiscoveryMessageProcessor =
                new Initialize<JsonDiscoveryMessageProcessor>(this.CreateJsonDiscoveryMessageProcessor);


            // The parser is not built here but on the first GetJsonNetworkMessageParser call,
            // which is the first Process call; Lazy<T> in its default mode creates it once even
            // with concurrent callers.
            _lazyJsonNetworkMessageParser = new Lazy<JsonUAMessageParser>(this.CreateJsonNetworkMessageParser);

            // These record which callback objects were supplied, prefixed with this instance's
            // tracing lineage.
            TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} Network message parser callbacks: {1}", this.TracingLineage, this.NetworkMessageParserCallbacks);
            TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} JSON network message parser callbacks: {1}", this.TracingLineage, this.JsonMessageParserCallbacks);
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public JsonMessageParsingParameters MessageParsingParameters
        {
            get => _messageParsingParameters;
            set => _messageParsingParameters = value;
        }

        [NotNull]
        protected IJsonDataMessageProcessorCallbacks JsonDataMessageProcessorCallbacks { get; }

        [NotNull]
        protected IJsonMessageParserCallbacks JsonMessageParserCallbacks { get; }

        [NotNull]
        protected IJsonDiscoveryMessageProcessorCallbacks JsonDiscoveryMessageProcessorCallbacks { get; }

        [NotNull]
        protected virtual JsonUAMessageParser CreateJsonNetworkMessageParser()
        {
            // Runs once, from the Lazy, and reads MessageParsingParameters at that moment; an
            // override that builds the parser another way gets no parameters unless it sets them
            // itself.
            return new JsonUAMessageParser { MessageParsingParameters = this.MessageParsingParameters };
        }

        [NotNull]
        protected JsonUAMessageParser GetJsonNetworkMessageParser()
        {
            return _lazyJsonNetworkMessageParser.Value;
        }

        protected virtual void OnReject(JsonMessageRejectionReasons jsonMessageRejectionReasons,
            [CanBeNull] object value)
        {
            // The default handling only traces the reasons and the payload; a subclass can
            // override it to react, and Process stops the buffer either way.
            TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} Reject '{1}': {2}", this.TracingLineage, jsonMessageRejectionReasons, value);
        }

        /// <summary>
        /// One buffer can yield several network messages. Processing of the whole buffer stops at
        /// the first parse failure or rejection, so messages after it in the same buffer are never
        /// delivered, while those before it already have been.
        /// </summary>
        protected override void Process(long tickReceived, DateTimeOffset dateTimeOffsetReceived, object origin, byte[] buffer, bool retain, bool compressed)
        {
            // Fetched once per buffer, so the same parser instance is also passed to
            // SignalParseFailure.
            var jsonNetworkMessageParser = GetJsonNetworkMessageParser();
            foreach (var operationResult in jsonNetworkMessageParser.ParseMultiple(tickReceived,
                dateTimeOffsetReceived, origin, buffer, this.NetworkMessageParserCallbacks,
                this.JsonMessageParserCallbacks, this.DataSetMetaDataCallback, retain, compressed))

            {
                if (!operationResult.Succeeded)
                {
                    // Value is read only after success is confirmed; on failure the parser and
                    // result are reported, and no later results from ParseMultiple are enumerated.
                    SignalParseFailure(tickReceived, dateTimeOffsetReceived, jsonNetworkMessageParser, operationResult, null, 0);
                    return;
                }

                (JsonMessageRejectionReasons jsonMessageRejectionReasons, JsonUAMessage jsonUAMessage, object payload) = operationResult.Value;
                // Zero means no rejection reason; any nonzero value rejects, and the payload
                // rather than the message goes to OnReject.
                if (jsonMessageRejectionReasons != 0)
                {
                    this.OnReject(jsonMessageRejectionReasons, payload);
                    return;
                }

                // The network message callback fires before the message is dispatched to the data
                // or discovery processor.
                this.NetworkMessageProcessorCallbacks.OnNetworkMessage(jsonUAMessage);
                this.ProcessMessage(tickReceived, dateTimeOffsetReceived, origin, jsonUAMessage);
            }
        }

        [NotNull]
        protected virtual JsonDataMessageProcessor CreateJsonDataMessageProcessor()
        {
            // Passing this lets the data processor call AcceptDataSetMessage back here before it
            // splits each non-empty data message by writer.
            return new JsonDataMessageProcessor(this, this.JsonDataMessageProcessorCallbacks);
        }

        [NotNull]
        protected virtual JsonDiscoveryMessageProcessor CreateJsonDiscoveryMessageProcessor()
        {
            return new JsonDiscoveryMessageProcessor(this.JsonDiscoveryMessageProcessorCallbacks);
        }

        /// <summary>
        /// Hook for subclasses; it receives only the message type and origin, not the message
        /// itself.
        /// </summary>
        protected virtual void OnUnsupportedNetworkMessageType([NotNull] Type jsonMessageType, [NotNull] object origin)
        {
        }

        protected virtual void ProcessMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] JsonUAMessage jsonUAMessage)
        {
            // The first matching case wins and returns; each processor receives the receive tick,
            // time and origin together with the message, the same tuple shape the data processor's
            // Process unpacks.
            switch (jsonUAMessage)
            {
                case JsonDataMessage jsonDataMessage:
                    GetJsonDataMessageProcessor(jsonDataMessage).OnNext((tickReceived, dateTimeOffsetReceived, origin,
                        jsonDataMessage));
                    return;
                case JsonDiscoveryMessage jsonDiscoveryMessage:
                    GetJsonDiscoveryMessageProcessor(jsonDiscoveryMessage).OnNext((tickReceived,
                        dateTimeOffsetReceived, origin, jsonDiscoveryMessage));
                    return;
            }

            // Only messages that are neither data nor discovery messages reach this point. By
            // default nothing happens.
            OnUnsupportedNetworkMessageType(jsonUAMessage.GetType(), origin);
        }

        [NotNull]
        private JsonDataMessageProcessor GetJsonDataMessageProcessor([NotNull] JsonDataMessage jsonDataMessage)
        {
            // The message argument is not used; every data message goes to the one shared data
            // processor.
            return _initializeJsonDataMessageProcessor.Value;
        }

        [NotNull]
        private JsonDiscoveryMessageProcessor GetJsonDiscoveryMessageProcessor(
            [NotNull] JsonDiscoveryMessage jsonDiscoveryMessage)
        {
            // Discovery messages share one processor in the same way data messages do; the message
            // argument is not used here either.
            return _initializeJsonDiscoveryMessageProcessor!.Value;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
