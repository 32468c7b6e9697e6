/*
 * Turns raw JSON PubSub buffers into dispatched messages. Process parses each buffer with a lazily
 * created JsonMessageParser, sends parse failures to the network callbacks, traces rejected
 * messages and hands accepted ones to ProcessMessage. Data messages go to a
 * JsonDataMessageProcessor kept per publisher key in a locked dictionary and created on first use,
 * while other message types reach an overridable hook that does nothing by default. The parser
 * gets MessageParsingParameters only when it is built, so assigning a new parameters object later
 * does not reach an existing parser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Network message processor for JSON network messages.
    /// </summary>
    internal class JsonNetworkMessageProcessor : NetworkMessageProcessor
    {
        /// <summary>
        /// One name is shared by the switch and trace-source attributes and the lookup below, so
        /// all three refer to the same source.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.Sdk.JsonNetworkMessageProcessor";

        /// <summary>
        /// Trace source.
        /// </summary>
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Processing of JSON network messages.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSource(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// Raw buffer parser.
        /// </summary>
        [NotNull]
        private readonly Lazy<JsonMessageParser> _lazyCreateJsonNetworkMessageParser;

        /// <summary>
        /// Holds one data-message processor per publisher key, so messages from the same publisher
        /// share a processor. Entries are added on demand and are not removed here, and all access
        /// locks on the dictionary itself.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<object, JsonDataMessageProcessor> _jsonDataMessageProcessorDictionary =
            new Dictionary<object, JsonDataMessageProcessor>();

        /// <summary>
        /// Message parsing parameters.
        /// </summary>
        [NotNull]
        private JsonMessageParsingParameters _messageParsingParameters = new JsonMessageParsingParameters();

        /// <summary>
        /// Constructor.
        /// </summary>
        public JsonNetworkMessageProcessor([NotNull] ITiming timing,
            [NotNull] INetworkMessageProcessorCallbacks networkMessageProcessorCallbacks,
            [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
            [NotNull] IJsonNetworkMessageParserCallbacks jsonNetworkMessageParserCallbacks,
            [NotNull] IJsonDataMessageProcessorCallbacks jsonDataMessageProcessorCallbacks)
            : base(Check.PassThroughNonNull(timing), Check.PassThroughNonNull(networkMessageProcessorCallbacks),
                Check.PassThroughNonNull(networkMessageParserCallbacks))
        {
            JsonDataMessageProcessorCallbacks = jsonDataMessageProcessorCallbacks;
            JsonNetworkMessageParserCallbacks = jsonNetworkMessageParserCallbacks;
            // Building the parser is deferred until the first Process call, so parameters assigned
            // after construction but before the first message are still used. Lazy's default mode
            // builds it only once, even under concurrent first calls.
            _lazyCreateJsonNetworkMessageParser = new Lazy<JsonMessageParser>(CreateJsonNetworkMessageParser);

            TraceSource.TraceEvent(TraceEventType.Information, 0,
                "{0:B} Network message parser callbacks: {1}", TracingLineage, NetworkMessageParserCallbacks);
            TraceSource.TraceEvent(TraceEventType.Information, 0,
                "{0:B} JSON network message parser callbacks: {1}", TracingLineage, JsonNetworkMessageParserCallbacks);
        }

        /// <summary>
        /// Message parsing parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public JsonMessageParsingParameters MessageParsingParameters
        {
            get { return _messageParsingParameters; }
            // Only the reference changes; a parser that already exists keeps the object it was
            // given.
            set { _messageParsingParameters = value; }
        }

        [NotNull]
        protected IJsonDataMessageProcessorCallbacks JsonDataMessageProcessorCallbacks { get; }

        [NotNull]
        protected IJsonNetworkMessageParserCallbacks JsonNetworkMessageParserCallbacks { get; }

        /// <summary>
        /// This runs once through the Lazy field, and derived classes can override it to configure
        /// the parser differently.
        /// </summary>
        [NotNull]
        protected virtual JsonMessageParser CreateJsonNetworkMessageParser()
        {
            var messageParser = new JsonMessageParser
            {
                MessageParsingParameters = MessageParsingParameters,
            };
            return messageParser;
        }

        [NotNull]
        protected JsonMessageParser GetJsonNetworkMessageParser() => _lazyCreateJsonNetworkMessageParser.Value;

        /// <summary>
        /// By default this only traces a warning with the reason flags and the extra info, and
        /// derived classes can override it to react.
        /// </summary>
        protected virtual void OnReject(JsonNetworkMessageRejectionReasons jsonNetworkMessageRejectionReasons,
            [CanBeNull] object value)
        {
            TraceSource.TraceEvent(TraceEventType.Warning, 0,
                "{0:B} Reject '{1}': {2}", TracingLineage, jsonNetworkMessageRejectionReasons, value);
        }

        /// <summary>
        /// Parsing has three outcomes: failure goes to the callbacks, a rejection is traced, and
        /// only a message with no rejection flags is processed.
        /// </summary>
        protected override void Process(long tickReceived, [NotNull] object origin, byte[] buffer)
        {
            var messageParser = GetJsonNetworkMessageParser();
            var parseResult = messageParser.Parse(tickReceived, origin, buffer, NetworkMessageParserCallbacks,
                JsonNetworkMessageParserCallbacks);
            if (!parseResult.Succeeded)
            {
                // The parser is passed along so the callback can tell which parser failed on this
                // buffer.
                NetworkMessageProcessorCallbacks.OnParseFailure(this, messageParser, parseResult);
                return;
            }

            (JsonNetworkMessageRejectionReasons rejectionReasons, JsonMessage jsonMessage, object rejectionInfo) =
                parseResult.Value;
            // Any nonzero combination rejects the message. For example, MessageType | PublisherId
            // has the value 3, and because the enum is a Flags enum it is traced as "MessageType,
            // PublisherId".
            if (rejectionReasons != JsonNetworkMessageRejectionReasons.None)
            {
                OnReject(rejectionReasons, rejectionInfo);
                return;
            }

            ProcessMessage(tickReceived, origin, jsonMessage);
        }

        /// <summary>
        /// Each new processor gets this processor as its first argument and shares the same
        /// data-message callbacks.
        /// </summary>
        [NotNull]
        protected virtual JsonDataMessageProcessor CreateJsonDataMessageProcessor() =>
            new JsonDataMessageProcessor(this, JsonDataMessageProcessorCallbacks);

        /// <summary>
        /// Non-data messages are silently dropped unless a derived class overrides this.
        /// </summary>
        protected virtual void OnUnsupportedNetworkMessageType([NotNull] Type jsonMessageType, [NotNull] object origin)
        {
        }

        protected virtual void ProcessMessage(long tickReceived, [NotNull] object origin,
            [NotNull] JsonMessage jsonMessage)
        {
            if (jsonMessage is JsonDataMessage jsonDataMessage)
            {
                var messageProcessor = GetJsonDataMessageProcessor(jsonDataMessage);
                // The receive tick and origin travel with the message as one tuple, so the
                // downstream processor keeps the timing of the original buffer.
                messageProcessor.OnNext((tickReceived, origin, jsonDataMessage));
            }
            else
            {
                OnUnsupportedNetworkMessageType(jsonMessage.GetType(), origin);
            }
        }

        [NotNull]
        private JsonDataMessageProcessor GetJsonDataMessageProcessor([NotNull] JsonDataMessage jsonDataMessage)
        {
            // The lookup and the insert happen under the same lock, so concurrent messages from
            // one publisher cannot create two processors.
            lock (_jsonDataMessageProcessorDictionary)
            {
                var publisherIdObject = GetPublisherIdKey(jsonDataMessage.PublisherId);

                if (!_jsonDataMessageProcessorDictionary.TryGetValue(publisherIdObject, out var cache))
                {
                    cache = CreateJsonDataMessageProcessor();
                    // The key was just found absent while holding the lock, so this insert cannot
                    // meet an existing entry.
                    _jsonDataMessageProcessorDictionary.AddNew(publisherIdObject, cache);
                }
                return cache;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
