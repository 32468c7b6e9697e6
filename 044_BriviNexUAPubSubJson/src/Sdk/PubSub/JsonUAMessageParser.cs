using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.UAPubSubJson.Sdk.Extensions;
using BriviNex.UAPubSubJson.Sdk.Utilities;
using Opc.Ua;
using JsonDecoder = Opc.Ua.JsonDecoder;
using Newtonsoft.Json;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Parses a transport message containing a network message web, encoded in JSON.
    /// </summary>
    public class JsonUAMessageParser : MessageParser
    {
        /// <summary>
        /// Add message details to an exception.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The "dataSetWriterName" information is especially important if it is the case that multiple dataset readers
        /// may read the same dataset writer, but using different metadata containing a renamed field, so that the
        /// dataset writer name becomes critical.
        /// </para>
        /// </remarks>
        /// <param name="exception"></param>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">Dataset writer identifier.</param>
        /// <param name="sequenceNumber"></param>
        /// <param name="dataSetWriterName">Dataset writer name (may be null or empty).</param>
        [JetBrains.Annotations.NotNull]
        protected static Exception AddMessageDetails(
            [JetBrains.Annotations.NotNull] Exception exception,
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, long sequenceNumber,
            [JetBrains.Annotations.CanBeNull] string dataSetWriterName)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(messageId, nameof(messageId));

            // The writer name is added last, after the common details from the base overload.
            return AddMessageDetails(exception, tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber)
                .AddDetail($"Dataset writer name \"{dataSetWriterName}\".");
        }

        /// <summary>
        /// Add message details to an exception.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The "dataSetWriterName" information is especially important if it is the case that multiple dataset readers
        /// may read the same dataset writer, but using different metadata containing a renamed field, so that the
        /// dataset writer name becomes critical.
        /// </para>
        /// </remarks>
        /// <param name="exception"></param>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">Dataset writer identifier.</param>
        /// <param name="sequenceNumber"></param>
        /// <param name="dataSetWriterName">Dataset writer name (may be null or empty).</param>
        /// <param name="jsonDataSetMessageType"></param>
        [JetBrains.Annotations.NotNull]
        protected static Exception AddMessageDetails(
            [JetBrains.Annotations.NotNull] Exception exception,
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, long sequenceNumber,
            [JetBrains.Annotations.CanBeNull] string dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(messageId, nameof(messageId));

            // The dataset message type is added after the writer name, so details always appear in
            // the same order.
            return AddMessageDetails(exception, tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName)
                .AddDetail($"JSON dataset message type {jsonDataSetMessageType}.");
        }

        /// <summary>
        /// Test if to accept the network message, given the publisher identifier and dataset class identifier.
        /// </summary>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="publisherIdString">Publisher identifier string (may be null).</param>
        /// <param name="dataSetClassId">Dataset class identifier.</param>
        /// <returns>
        /// Reason for rejecting the message, together with additional rejection information, or
        /// <see cref="JsonMessageRejectionReasons"/>.<see cref="JsonMessageRejectionReasons.None"/> if the message is accepted.
        /// </returns>
        // ReSharper disable RedundantNameQualifier
        private static (JsonMessageRejectionReasons, object) AcceptNetwork(
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.CanBeNull] string publisherIdString, Guid dataSetClassId)
        // ReSharper restore RedundantNameQualifier
        {
            // The publisher is checked before the class. When the publisher is rejected,
            // AcceptDataSetClassId is never called.
            if (!callbacks.AcceptPublisherId(publisherIdString, true))
            {
                return (JsonMessageRejectionReasons.PublisherId, publisherIdString);
            }
            if (!callbacks.AcceptDataSetClassId(publisherIdString, dataSetClassId))
            {
                return (JsonMessageRejectionReasons.DataSetClassId, (publisherIdString, dataSetClassId));
            }

            return (JsonMessageRejectionReasons.None, null);
        }

        /// <summary>
        /// Determines whether the JSON decoder provided is positioned on a network message with a UA message header.
        /// </summary>
        /// <param name="jsonDecoder"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        private static bool HasUAMessageHeader([JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder)
        // ReSharper restore RedundantNameQualifier
        {
            // Both fields must be present. A MessageId without MessageType is not taken as a
            // network message header.
            return jsonDecoder.HasField("MessageId") && jsonDecoder.HasField("MessageType");
        }

        /// <summary>
        /// Message parsing parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public JsonMessageParsingParameters MessageParsingParameters
        {
            get { return _messageParsingParameters; }
            // ReSharper disable once AssignNullToNotNullAttribute
            set { Always.RequiresNotNull(value, nameof(value)); _messageParsingParameters = value; }
        }

        /// <summary>
        /// Parse the network message countained in the transport message provided.
        /// </summary>
        /// <remarks>
        /// <para>
        /// o If the transport message contains no network message, an exception is returned.
        /// o If the transport message contains just one network message, the function returns
        ///   the same result as would <see cref="ParseMultiple"/> return.
        /// o If the transport message contains more than one network messages, an exception is returned.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="buffer">Buffer containing the transport message web encoded.</param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="retain">The retain flag of the transport message.</param>
        /// <returns>
        /// Network message.
        /// </returns>
        // ReSharper disable RedundantNameQualifier
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        public ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)> Parse(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] byte[] buffer,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            bool retain)
        // ReSharper restore RedundantNameQualifier
        // ReSharper restore RedundantNameQualifier
        {
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(buffer, nameof(buffer));
            Always.RequiresNotNull(callbacks, nameof(callbacks));
            Always.RequiresNotNull(jsonCallbacks, nameof(jsonCallbacks));

            IReadOnlyList<ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)>> results =
                ParseMultiple(tickReceived, origin, buffer, callbacks, jsonCallbacks, retain);
            switch (results.Count)
            {
                // ParseMultiple may return an empty list for an empty array, so zero results is a
                // real failure case here.
                case 0:
                    // ReSharper disable once HeuristicUnreachableCode
                    return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                        new CustomException("There are no OPC UA PubSub JSON network messages in the transport message.")
                            .SetErrorId("{A774ACE2}"));
                case 1:
                    return results[0];
                // Parse accepts exactly one network message. Transports that batch several
                // messages must use ParseMultiple.
                default:
                    return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                        new CustomException("There is more than one OPC UA PubSub JSON network message in the transport message.")
                            .SetErrorId("{0AEA3BEF}"));
            }
        }

        /// <summary>
        /// Parse the network messages countained in the transport message provided.
        /// </summary>
        /// <remarks>
        /// <para>
        /// o If there are no network messages in the transport message, the function returns an empty list.
        /// o If there are network messages in the transport message, the function returns a list, representing
        ///   (possibly exceptions) that occurred in parsing all network messages.
        /// o If the transport message uses any other encoding than JSON, an exception is returned.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="buffer">Buffer containing the transport message web encoded.</param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="retain">The retain flag of the transport message.</param>
        /// <returns></returns>
        [JetBrains.Annotations.NotNull]
        [ElementsNotNull]
        public IReadOnlyList<ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)>> ParseMultiple(
            long tickReceived,
            [JetBrains.Annotations.NotNull] object origin, [JetBrains.Annotations.NotNull] byte[] buffer,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            bool retain)
        {
            Always.RequiresNotNull(origin, nameof(origin));
            Always.RequiresNotNull(buffer, nameof(buffer));
            Always.RequiresNotNull(callbacks, nameof(callbacks));
            Always.RequiresNotNull(jsonCallbacks, nameof(jsonCallbacks));

            if (!callbacks.AcceptOrigin(origin))
            {
                // A rejected origin is a successful result with a rejection reason, not a failure.
                // The info holds the origin's type and value.
                return new [] {ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                    JsonMessageRejectionReasons.Origin, null, (origin.GetType(), origin)))};
            }

            string s = null;
            try
            {
                s = Encoding.UTF8.GetString(buffer);
                // Some senders wrap the whole JSON text in doubled braces, for example "{{...}}".
                // Exactly one outer brace is removed from each end so that the reader sees a
                // single object. A text that starts with "{{" but does not end with "}}" is left
                // as it is.
                if (s.StartsWith("{{", StringComparison.Ordinal) && s.EndsWith("}}", StringComparison.Ordinal))
                {
                    s = s.Mid(1, s.Length - 2);
                }
                using(JsonTextReader jsonTextReader = new JsonTextReader(new StringReader(s)))
                {
                    bool isArray;
                    bool? hasMultiple = null;
                    // Auto-recognition looks at the first token that is not a comment. The reader
                    // is then already past the '[' or '{', and the later array parsing relies on
                    // that position.
                    if (MessageParsingParameters.AutoRecognizeMessageFormat)
                    {
                        // Need to determine if this is an array, but cannot use ReadField.
                        do
                        {
                        } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);
                        isArray = jsonTextReader.TokenType == JsonToken.StartArray;
                    }
                    else
                    {
                        // Depending on whether the feature is enabled, multiple messages in the transport model
                        // may be present.
                        hasMultiple = jsonCallbacks.GetMultipleNetworkMessages();
                        if (hasMultiple.Value)
                        {
                            isArray = true;
                        }
                        else
                        {
                            JsonNetworkMessageContentMask networkMessageContentMask = jsonCallbacks.GetNetworkMessageContentMask();
                            // An array is expected when neither a network message header nor a
                            // single dataset message is declared. The top level is then a bare
                            // array of dataset messages.
                            isArray = !networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader) &&
                                      !networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage);
                        }
                    }
                    if (isArray)
                    {
                        // Determine how many messages are in the transport message.
                        if (!hasMultiple.HasValue)
                        {
                            // A second reader over the same text is used to look ahead, so that
                            // the main reader keeps its position.
                            using (var jsonTextReader2 = new JsonTextReader(new StringReader(s)))
                            {
                                hasMultiple = HasMultipleNetworkMessages(jsonTextReader2);
                            }
                        }

                        // When hasMultiple is false, an array here is one network message made of
                        // dataset messages, and it is parsed with isArray set.
                        if (hasMultiple.Value)
                        {
                            // Multiple network messages - parse them all.
                            return ParseNetworkMessageArray(tickReceived, origin, callbacks, jsonCallbacks, jsonTextReader, retain);
                        }
                    }
                    // Just a single network message - parse this one.
                    return new []{ParseNetworkMessage(tickReceived, origin, callbacks, jsonCallbacks, jsonTextReader, isArray, retain)};
                }
            }
            catch (Exception exception)
            {
                // Only the decoding exceptions listed as expected become failure results. Any
                // other exception is rethrown to the caller.
                if (JsonDecoderUtilities.IsExpectedException(exception))
                {
                    if (exception is EndOfStreamException)
                    {
                        // Running out of input usually means truncated or unbalanced JSON. The
                        // auto-recognition state is added because a wrong declared layout gives
                        // the same symptom.
                        exception.AddDetail("This may indicate a malformed OPC UA PubSub JSON message.");
                        exception.AddDetail($"Auto-recognition of JSON message format: {MessageParsingParameters.AutoRecognizeMessageFormat.ToOnOrOffString()}.");
                    }
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                    if (exception is JsonReaderException)
                    {
                        // ReSharper disable once ConstantConditionalAccessQualifier
                        // ReSharper disable once ConstantNullCoalescingCondition
                        if ((s?.Length ?? 0) > 0 && s[0] != '{' && s[0] != '[')
                        {
                            // This check only picks a better error message and never changes the
                            // outcome. It applies when the text is not JSON, holds control
                            // characters other than space, newline, carriage return and tab, and
                            // the low four bits of the first byte equal 1. The failure then says
                            // the payload may be a binary UADP message.
                            if (s.Any(c => c < 32 && !" \n\r\t".Contains(c))
                                && buffer.Length > 0
                                && (buffer[0] & 0x0F) == 1
                            )
                            {
                                return new []{ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                                    new CustomException(
                                        $@"Invalid OPC UA PubSub JSON message. It can be binary (UADP) message instead. Bytes: {buffer.ToStringWithDimensions(null, ArrayFormattingParameters.OfByteHexLimitedTo5)}",
                                        exception)
                                        .SetErrorId("{209E175C}"))};
                            }
                        }

                        // Fall through.
                    }
                    // Fall through.
                    return new[]
                    {ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(exception)};
                }
                throw;
            }
        }

        /// <summary>
        /// Whether to allow missing MessageId, and auto-generate on in this situation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// OPC UA PubSub JSON specification says that MessageId is mandatory. This however causes
        /// certain incompatibility when using features such as keep-alive messages. So, the
        /// "relaxed" setting allows a MessageId without a value (in violation of the specification), and
        /// supplies one on its own.
        /// </para>
        /// </remarks>
        private bool RelaxedMessageId
        {
            get { return true; }
        }


        /// <summary>
        /// Determine if the network message provided is an array with multiple elements.
        /// </summary>
        /// <param name="jsonTextReader"></param>
        /// <returns></returns>
        bool HasMultipleNetworkMessages([JetBrains.Annotations.NotNull] JsonTextReader jsonTextReader)
        {
            // Note: We need to find out what exactly is, in the array, so that we can initialize the JsonDecoder better.
            do
            {
            } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);
            // A top level that is not an array is never counted as multiple messages.
            if (jsonTextReader.TokenType != JsonToken.StartArray)
            {
                return false;
            }

            // The array holds network messages only when its first element has both MessageId and
            // MessageType. Otherwise it is read as an array of dataset messages.
            return HasUAMessageHeader(new JsonDecoder(typeof(object), jsonTextReader, ServiceMessageContext));
        }

        /// <summary>
        /// Create a complementary (defaulting) message identifier, to be used when the MessageId information
        /// is missing in the JSON network message.
        /// </summary>
        /// <returns></returns>
        // ReSharper disable once InconsistentNaming
        [JetBrains.Annotations.NotNull]
        string NewComplementaryMessageId()
        {
            return FormattableString.Invariant($"BriviNex:{ _complementaryMessageIdObjectCounter.Next() }");
        }

        /// <summary>
        /// Contractual validation helper.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        void ObjectInvariant()
        {
        }

        /// <summary>
        /// Parses the top level of one JSON network message.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="jsonTextReader"></param>
        /// <param name="isArray">Whether the transport message is a JSON array.</param>
        /// <param name="retain"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        private ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)> ParseNetworkMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] JsonTextReader jsonTextReader,
            bool isArray, bool retain)
        // ReSharper restore RedundantNameQualifier
        {
            if (isArray)
            {
                // A bare array carries no network header, so the publisher is null and the class
                // identifier is empty. Callbacks still get to reject the message on those values.
                string publisherIdString = null;
                string publisherIdStringType = string.Empty;
                var dataSetClassId = Guid.Empty;

                // Accept it?
                var (rejectionReason, rejectionInfo) = AcceptNetwork(callbacks, publisherIdString, dataSetClassId);
                if (rejectionReason != JsonMessageRejectionReasons.None)
                {
                    return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                        rejectionReason, null, rejectionInfo));
                }

                ValueResult<List<(JsonDataSetMessage, DataSetFieldsData)>> resultList =
                    ParseDataSetOrDataSetDataMessageArray(tickReceived, origin, jsonTextReader, callbacks, jsonCallbacks,
                        publisherIdStringType, publisherIdString, dataSetClassId);
                if (!resultList.Succeeded)
                {
                    return ValueResult.FromFailed<(JsonMessageRejectionReasons, JsonUAMessage, object)>(resultList);
                }

                var dataSetMessageAndDataList = resultList.Value;

                var uaDataMessage = new JsonDataMessage(tickReceived, origin,
                    publisherIdString, dataSetClassId,
                    null,
                    string.Empty, null,
                    dataSetMessageAndDataList, retain);
                return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                    JsonMessageRejectionReasons.None, uaDataMessage, null));
            }
            else
            {
                var jsonDecoder = new JsonDecoder(typeof(object), jsonTextReader, ServiceMessageContext);

                // With auto-recognition, the fields present in the JSON decide the layout.
                // Otherwise the declared NetworkMessageHeader flag decides it, even if the fields
                // are missing.
                if (MessageParsingParameters.AutoRecognizeMessageFormat
                        ? HasUAMessageHeader(jsonDecoder)
                        : jsonCallbacks.GetNetworkMessageContentMask().HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader))
                {
                    return ParseUAMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks, retain);
                }
                else
                {
                    string publisherIdString = null;
                    string publisherIdStringType = string.Empty;
                    var dataSetClassId = Guid.Empty;

                    // Accept it?
                    var (rejectionReason, rejectionInfo) = AcceptNetwork(callbacks, publisherIdString, dataSetClassId);
                    if (rejectionReason != JsonMessageRejectionReasons.None)
                    {
                        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                            rejectionReason, null, rejectionInfo));
                    }

                    var dataSetMessageAndDataList = new List<(JsonDataSetMessage, DataSetFieldsData)>();
                    // A single header-less object is one dataset message with index 0. Its failure
                    // is reported through the callbacks and leaves the list empty, rather than
                    // failing the network message.
                    ParseAndAddDataSetOrDataSetDataMessage(tickReceived, origin,
                        jsonDecoder, callbacks, jsonCallbacks,
                        publisherIdStringType, publisherIdString, dataSetClassId, dataSetMessageAndDataList, 0);

                    var uaDataMessage = new JsonDataMessage(tickReceived, origin,
                        publisherIdString, dataSetClassId,
                        null,
                        string.Empty, null,
                        dataSetMessageAndDataList, retain);
                    return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                        JsonMessageRejectionReasons.None, uaDataMessage, null));
                }
            }
        }

        /// <summary>
        /// Parses all objects in the top level arrayJSON network messages.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="jsonTextReader"></param>
        /// <param name="retain"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [ElementsNotNull]
        private IReadOnlyList<ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)>> ParseNetworkMessageArray(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] JsonTextReader jsonTextReader,
            bool retain)
        // ReSharper restore RedundantNameQualifier
        {
            // Reads up to the BeginArray if it has not been read yet, skipping comments.
            do
            {
            } while ((jsonTextReader.TokenType == JsonToken.None || jsonTextReader.TokenType == JsonToken.Comment) && jsonTextReader.Read());
            if (jsonTextReader.TokenType != JsonToken.StartArray)
            {
                return new [] {ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                    AddMessageDetails(
                        new UAEngineException(23213,
                            $"When parsing network message array, the OPC UA PubSub JSON message parser expected '[' (start of array), but encountered a token of type '{jsonTextReader.TokenType}' instead."),
                        tickReceived, origin))};
            }

            // Skip message separators.
            do
            {
            } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);

            // An empty array gives an empty list. Parse then turns that into its "no network
            // messages" failure.
            if (jsonTextReader.TokenType == JsonToken.EndArray)
            {
                // Empty array - no messages parsed - produce empty result.
                return new ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)>[] { };
            }

            var result = new List<ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)>>();
            // ReSharper disable LoopVariableIsNeverChangedInsideLoop
            do
            // ReSharper restore LoopVariableIsNeverChangedInsideLoop
            {
                // Got one, parse it.
                var networkMessageResult = ParseNetworkMessage(tickReceived, origin, callbacks, jsonCallbacks, jsonTextReader, false, retain);
                result.Add(networkMessageResult);

                // Skip message separators.
                do
                {
                } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);
            } while (jsonTextReader.TokenType == JsonToken.StartObject);

            // A token that is neither an object nor ']' adds one failure after the results already
            // collected.
            if (jsonTextReader.TokenType != JsonToken.EndArray)
            {
                result.Add(ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                    AddMessageDetails(
                        new UAEngineException(23214,
                            $"When parsing network message array, the OPC UA PubSub JSON message parser expected ']' (end of array), but encountered a token of type '{jsonTextReader.TokenType}' instead."),
                        tickReceived, origin)));
            }
            return result;
        }

        /// <summary>
        /// Parses one JSON network message encoded using the UA message format.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="retain"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)> ParseUAMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            bool retain)
        // ReSharper restore RedundantNameQualifier
        {
            // Reads the MessageId. It may be missing, in which case we look at the mode.
            string messageId = ReadMessageId(jsonDecoder);
            // A null identifier here means MessageId was missing entirely. A present-but-null
            // identifier has already been replaced by ReadMessageId.
            if (messageId == null)
            {
                return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                    AddMessageDetails(
                        new UAEngineException(23212, "The OPC UA PubSub JSON message is missing a mandatory MessageId value in the OPC UA PubSub JSON message parser."),
                        tickReceived, origin));
            }

            // If the message type is not recognized, stop.
            string messageType = jsonDecoder.ReadString("MessageType");
            // The message type is filtered by the callbacks before it is recognised. A rejected
            // type gives a rejection result, not an unknown-type failure.
            if (!jsonCallbacks.AcceptMessageType(messageType))
            {
                return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((JsonMessageRejectionReasons.MessageType, null, messageType));
            }

            switch (messageType)
            {
                case "ua-data":
                    return ParseDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks, messageId, messageType, retain);

                case "ua-metadata":
                    return ParseMetaDataMessage(tickReceived, origin, jsonDecoder, jsonCallbacks, messageId, messageType, retain);

                default:
                    return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                        AddMessageDetails(
                            new UAEngineException(23210,
                                $"The OPC UA PubSub JSON message with message ID {messageId} specifies an unknown message type \"{messageType}\" in the OPC UA PubSub JSON message parser."),
                            tickReceived, origin));
            }
        }

        /// <summary>
        /// Read the message identifier from the decoder provided.
        /// </summary>
        /// <param name="jsonDecoder"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.CanBeNull]
        private string ReadMessageId([JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder)
        // ReSharper restore RedundantNameQualifier
        {
            // Remember the MessageId, which is mandatory except the "relaxed" mode.
            string messageId = jsonDecoder.ReadString("MessageId");
            // The relaxed rule covers only a MessageId field that is present with a null value. An
            // absent MessageId still yields null here, and ParseUAMessage then fails with error
            // 23212.
            if (messageId == null && RelaxedMessageId && jsonDecoder.HasField("MessageId"))
            {
                // The generated identifier is "BriviNex:" followed by a counter value, for example
                // "BriviNex:17". The counter is per parser instance, so generated identifiers are
                // unique within one parser.
                messageId = NewComplementaryMessageId();
            }
            return messageId;
        }

        /// <summary>
        /// Test if to accept the dataset message, given certain parameters provided.
        /// </summary>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="publisherId"></param>
        /// <param name="dataSetMessageIndex"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">The dataset writer identifier.</param>
        /// <param name="dataSetWriterName"></param>
        /// <param name="jsonDataSetMessageType"></param>
        /// <param name="metaDataVersionMajorVersion"></param>
        /// <param name="metaDataVersionMinorVersion"></param>
        /// <param name="statusCode"></param>
        /// <returns>
        /// Reason for rejecting the message, together with additional rejection information,
        /// if any of the callbacks object rejected the message, or
        /// <see cref="JsonDataSetMessageRejectionReasons"/>.<see cref="JsonDataSetMessageRejectionReasons.None"/> if the dataset
        /// message is accepted.
        /// </returns>
        // ReSharper disable RedundantNameQualifier
        private static (JsonDataSetMessageRejectionReasons, object) AcceptDataSet(
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.CanBeNull] object publisherId, int dataSetMessageIndex, Guid dataSetClassId, ushort dataSetWriterId, [JetBrains.Annotations.CanBeNull] string dataSetWriterName,
            JsonDataSetMessageType jsonDataSetMessageType, uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion, uint statusCode)
        // ReSharper restore RedundantNameQualifier
        {
            // The checks run in a fixed order and stop at the first rejection. Only that reason
            // and its own info tuple are returned.
            if (!jsonCallbacks.AcceptDataSetIndex(publisherId, dataSetClassId, dataSetMessageIndex))
            {
                return (JsonDataSetMessageRejectionReasons.DataSetIndex,
                    (publisherId, dataSetClassId, dataSetMessageIndex));
            }
            if (!jsonCallbacks.AcceptDataSetWriterId(publisherId, dataSetClassId, dataSetWriterId))
            {
                return (JsonDataSetMessageRejectionReasons.DataSetWriterId,
                    (publisherId, dataSetClassId, dataSetWriterId));
            }
            if (!jsonCallbacks.AcceptDataSetWriterName(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName))
            {
                return (JsonDataSetMessageRejectionReasons.DataSetWriterName,
                    (publisherId, dataSetClassId, dataSetWriterName));
            }
            if (!jsonCallbacks.AcceptDataSetMessageType(publisherId, dataSetWriterId, dataSetWriterName, jsonDataSetMessageType))
            {
                return (JsonDataSetMessageRejectionReasons.DataSetMessageType,
                    (publisherId, dataSetWriterId, jsonDataSetMessageType));
            }
            if (!jsonCallbacks.AcceptMetaDataVersion(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName,
                metaDataVersionMajorVersion, metaDataVersionMinorVersion))
            {
                return (JsonDataSetMessageRejectionReasons.MetaDataVersion,
                    (publisherId, dataSetClassId, dataSetWriterId, metaDataVersionMajorVersion, metaDataVersionMinorVersion));
            }
            if (!jsonCallbacks.AcceptStatus(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, statusCode))
            {
                return (JsonDataSetMessageRejectionReasons.Status, (publisherId, dataSetClassId, dataSetWriterId, statusCode));
            }

            return (JsonDataSetMessageRejectionReasons.None, null);
        }

        /// <summary>
        /// Determines whether the JSON decoder provided is positioned on a non-empty dataset message.
        /// </summary>
        /// <param name="jsonDecoder"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        private static bool HasDataSetMessageHeader([JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder)
        // ReSharper restore RedundantNameQualifier
        {
            // Either field is enough to treat the object as a dataset message with a header. A
            // bare field map has neither field.
            var result = jsonDecoder.HasField("DataSetWriterId")
            || jsonDecoder.HasField("Payload");
            return result;
        }

        /// <summary>
        /// Recognizes the data fields format.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">Dataset writer identifier.</param>
        /// <param name="dataSetWriterName">Dataset writer name (may be null or empty).</param>
        /// <param name="sequenceNumber"></param>
        /// <param name="fieldNames"></param>
        /// <param name="jsonDataSetMessageType"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        private static ValueResult<(bool, bool)> RecognizeDataFieldsFormat(long tickReceived,
            [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId,
            Guid dataSetClassId, ushort dataSetWriterId, [JetBrains.Annotations.CanBeNull] string dataSetWriterName, long sequenceNumber,
            [ElementsNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<string> fieldNames,
            JsonDataSetMessageType jsonDataSetMessageType)
        // ReSharper restore RedundantNameQualifier
        {
            // Recognize the format of the fields provided.
            Sign fieldEncodedAsDataValue = Sign.Positive;
            Sign fieldEncodedUsingReversibleEncoding = Sign.Positive;
            var first = false;
            var index = 0;
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var fieldName in fieldNames)
            {
                // Missing in a delta frame does not require us to determine the format.
                if (jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame)
                {
                    var fieldValue = jsonDecoder.GetField(fieldName);
                    if (fieldValue == null)
                    {
                        continue;
                    }
                }

                index++;

                var fieldEncodedAsDataValue2 = JsonDecoderUtilities.IsNonReversibleDataValue(jsonDecoder.GetField(fieldName));
                // The "first" flag actually means "a field has already been seen". Conflicts are
                // tested only from the second counted field onward, because the first field sets
                // the baseline.
                if (first)
                {
                    if (SignUtilities.Conflict(fieldEncodedAsDataValue, fieldEncodedAsDataValue2))
                    {
                        return ValueResult.Failure<(bool, bool)>(
                            AddMessageDetails(
                                new UAEngineException(23201,
                                    "Cannot recognize data fields format in OPC UA PubSub JSON message parser; some fields are non-reversibly encoded DataValue-s, and some are not."),
                                tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber,
                                dataSetWriterName, jsonDataSetMessageType));
                    }
                }
                fieldEncodedAsDataValue = SignUtilities.Min(fieldEncodedAsDataValue, fieldEncodedAsDataValue2);
                var fieldEncodedUsingReversibleEncoding2 = JsonDecoderUtilities.IsReversibleVariant(jsonDecoder.GetField(fieldName));
                if (first)
                {
                    if (SignUtilities.Conflict(fieldEncodedUsingReversibleEncoding, fieldEncodedUsingReversibleEncoding2))
                    {
                        return ValueResult.Failure<(bool, bool)>(
                            AddMessageDetails(
                                new UAEngineException(23202,
                                    "Cannot recognize data fields format in OPC UA PubSub JSON message parser; some fields are reversibly encoded Variant-s, and some are not."),
                                tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber,
                                dataSetWriterName, jsonDataSetMessageType));
                    }
                }
                fieldEncodedUsingReversibleEncoding = SignUtilities.Min(fieldEncodedUsingReversibleEncoding, fieldEncodedUsingReversibleEncoding2);
                first = true;
            }

            // Each Sign starts Positive and is only lowered by Min, so a single field that is not
            // a DataValue makes the result non-Positive. For example, if every field is a
            // non-reversible DataValue and none is a reversible Variant, encodeAsDataValue is true
            // and useReversibleEncoding is false. If every field is a reversible Variant,
            // useReversibleEncoding is true and encodeAsDataValue is forced to false.
            var encodeAsDataValue = fieldEncodedAsDataValue == Sign.Positive && fieldEncodedUsingReversibleEncoding != Sign.Positive;
            var useReversibleEncoding = fieldEncodedUsingReversibleEncoding == Sign.Positive;
            return ValueResult.Success((encodeAsDataValue, useReversibleEncoding));
        }

        /// <summary>
        /// Parses one dataset message, and add its parsed representation as a tuple to the list provided.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If an error occurs, the error is added to internal structures of the parser callbacks object.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId"></param>
        /// <param name="publisherId"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetMessageAndDataList"></param>
        /// <param name="dataSetMessageIndex"></param>
        // ReSharper disable RedundantNameQualifier
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private void ParseAndAddDataSetOrDataSetDataMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            [JetBrains.Annotations.NotNull] List<(JsonDataSetMessage, DataSetFieldsData)> dataSetMessageAndDataList, int dataSetMessageIndex)
        // ReSharper restore RedundantNameQualifier
        {
            ValueResult<(JsonDataSetMessage, DataSetFieldsData)> resultDataSetMessageAndData =
                ParseDataSetOrDataSetDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks, messageId, publisherId, dataSetClassId, dataSetMessageIndex);
            // Null means a callback rejected the dataset message. Rejection has already been
            // reported, so nothing is added here.
            if (resultDataSetMessageAndData != null)
            {
                if (resultDataSetMessageAndData.Succeeded)
                {
                    (JsonDataSetMessage, DataSetFieldsData) dataSetMessageAndData = resultDataSetMessageAndData.Value;
                    dataSetMessageAndDataList.Add(dataSetMessageAndData);
                }
                else
                {
                    // A failed dataset message in an array is reported and skipped, so the other
                    // dataset messages of the same network message still count.
                    jsonCallbacks.OnDataSetFailure(publisherId, dataSetClassId, resultDataSetMessageAndData);
                }
            }
        }

        /// <summary>
        /// Parses one OPC UA PubSub JSON data message.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="messageType"></param>
        /// <param name="retain"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)> ParseDataMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] string messageType,
            bool retain)
        // ReSharper restore RedundantNameQualifier
        {
            // With auto-recognition, every optional header field is looked for. Without it, only
            // the fields the callbacks declare are read, and that decides the read order.
            JsonNetworkMessageContentMask networkMessageContentMask = MessageParsingParameters.AutoRecognizeMessageFormat
                ? JsonNetworkMessageContentMask.PublisherId | JsonNetworkMessageContentMask.DataSetClassId | JsonNetworkMessageContentMask.ReplyTo
                : jsonCallbacks.GetNetworkMessageContentMask();

            string publisherIdString = networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.PublisherId)
                ? jsonDecoder.ReadString("PublisherId")
                : null;
            // A missing DataSetClassId becomes Guid.Empty. Callbacks must read the empty Guid as
            // "not given".
            Guid dataSetClassId = networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId)
                ? (Guid)jsonDecoder.ReadGuid("DataSetClassId")
                : Guid.Empty;

            // Accept it?
            var (rejectionReason, rejectionInfo) = AcceptNetwork(callbacks, publisherIdString, dataSetClassId);
            if (rejectionReason != JsonMessageRejectionReasons.None)
            {
                return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                    rejectionReason, null, rejectionInfo));
            }

            // Ingest the publisher ID to get its effective representation.
            object publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);

            // ReplyTo is read and discarded. Reading it keeps the decoder consistent with the
            // declared content mask.
            if (networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.ReplyTo))
            {
                jsonDecoder.ReadString("ReplyTo");
            }

            // The messages may be a single dataset message, or an array of them.
            object messages = jsonDecoder.GetField("Messages");
            List<object> messageList = null;
            // Under auto-recognition, a Messages value that is not an array is taken as one
            // dataset message. Without auto-recognition, an array is required unless
            // SingleDataSetMessage is declared.
            if (MessageParsingParameters.AutoRecognizeMessageFormat)
            {
                messageList = messages as List<object>;
            }
            else if (!networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
            {
                messageList = messages as List<object>;
                if (messageList == null)
                {
                    return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                        AddMessageDetails(
                            new UAEngineException(23203,
                                $"The OPC UA PubSub JSON message parser expected an array for the Messages field of data message with message ID {messageId}."),
                            tickReceived, origin, messageId, publisherId, dataSetClassId));
                }
            }

            List<(JsonDataSetMessage, DataSetFieldsData)> dataSetMessageAndDataList;
            if (messageList == null)
            {
                // A single dataset message object is pushed so that its fields resolve at the top
                // of the decoder stack. It is popped right after, whatever the result.
                jsonDecoder.GetStack().Push(messages);
                ValueResult<(JsonDataSetMessage, DataSetFieldsData)> resultDataSetMessageAndData =
                    ParseDataSetOrDataSetDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                        messageId, publisherId, dataSetClassId, 0);
                jsonDecoder.GetStack().Pop();
                // Null means the dataset message was rejected by a callback. The data message is
                // then still produced, with an empty dataset list.
                if (resultDataSetMessageAndData == null)
                {
                    dataSetMessageAndDataList = new List<(JsonDataSetMessage, DataSetFieldsData)>();
                }
                else
                {
                    // Unlike in an array, a failure of the only dataset message fails the whole
                    // network message.
                    if (!resultDataSetMessageAndData.Succeeded)
                    {
                        return ValueResult.FromFailed<(JsonMessageRejectionReasons, JsonUAMessage, object)>(resultDataSetMessageAndData);
                    }
                    (JsonDataSetMessage, DataSetFieldsData) dataSetMessageAndData = resultDataSetMessageAndData.Value;
                    dataSetMessageAndDataList = new List<(JsonDataSetMessage, DataSetFieldsData)> { dataSetMessageAndData };
                }
            }
            else
            {
                dataSetMessageAndDataList = ParseDataSetOrDataSetDataMessageArray(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                    messageId, publisherId, dataSetClassId, messageList);
            }

            var uaDataMessage = new JsonDataMessage(tickReceived, origin,
                publisherId, dataSetClassId,
                null,
                messageId, messageType,
                dataSetMessageAndDataList, retain);
            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((
                JsonMessageRejectionReasons.None, uaDataMessage, null));
        }

        /// <summary>
        /// Parses the dataset message (or its dataset data message extension).
        /// </summary>
        /// <remarks>
        /// <para>
        /// The parsed array of <see cref="JsonDataSetMessage"/> structures is returned in the callback, one by one.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId">Dataset class identifier.</param>
        /// <param name="dataSetMessageIndex"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.CanBeNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonDataSetMessage, DataSetFieldsData)> ParseDataSetOrDataSetDataMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId, int dataSetMessageIndex)
        // ReSharper restore RedundantNameQualifier
        {
            bool hasDataSetMessageHeader;
            if (MessageParsingParameters.AutoRecognizeMessageFormat)
            {
                hasDataSetMessageHeader = HasDataSetMessageHeader(jsonDecoder);
            }
            else
            {
                // Looking at the declared content mask rather than at the presence of fields.
                JsonNetworkMessageContentMask dataSetMessageContentMask = jsonCallbacks.GetNetworkMessageContentMask();
                hasDataSetMessageHeader = dataSetMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader);
            }

            // Parsing dataset message with dataset data message extension, when present, or just dataset data message.

            if (hasDataSetMessageHeader)
            {
                return ParseDataSetMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                    messageId, publisherId, dataSetClassId,
                    dataSetMessageIndex);
            }

            // Note: We have no dataset message header, so we need to supply default values,
            // especially regarding the DataSetMessageType.

            JsonDataSetMessageType jsonDataSetMessageType = jsonCallbacks.GetDefaultDataSetMessageType(publisherId, dataSetMessageIndex, 0, null);

            // Reject in callback, if required.
            var (rejectionReason, rejectionInfo) = AcceptDataSet(jsonCallbacks, publisherId, dataSetMessageIndex,
                dataSetClassId,0, null,
                jsonDataSetMessageType,
                0, 0, 0);
            if (rejectionReason != JsonDataSetMessageRejectionReasons.None)
            {
                // Just reporting dataset message rejection to the parser callbacks, and return as if
                // there was no data.
                jsonCallbacks.OnDataSetRejected(publisherId, dataSetClassId, rejectionReason, rejectionInfo);
                return null;
            }

            return ParseDataSetDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                messageId, publisherId, dataSetClassId, 
                0, null, dataSetMessageIndex, -1,
                DateTime.MinValue,
                0, 0, 0,
                jsonDataSetMessageType, true);
        }

        /// <summary>
        /// Parses dataset message array.
        /// </summary>
        /// <param name="tickReceived"></param>
        /// <param name="origin"></param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId"></param>
        /// <param name="publisherId"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="list"></param>
        /// <returns>List of the parsed dataset messages together with their data.</returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private List<(JsonDataSetMessage, DataSetFieldsData)> ParseDataSetOrDataSetDataMessageArray(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            [JetBrains.Annotations.NotNull, ElementsCanBeNull] List<object> list)
        // ReSharper restore RedundantNameQualifier
        {
            int count = list.Count;
            var dataSetMessageAndDataList = new List<(JsonDataSetMessage, DataSetFieldsData)>();
            if (count != 0)
            {
                Stack<object> stack = jsonDecoder.GetStack();
                var dataSetMessageIndex = 0;
                // Each array element is pushed in turn, and the index counts every element,
                // including rejected or failed ones. For example, if element 1 fails, element 2
                // still gets index 2.
                foreach (object item in list)
                {
                    stack.Push(item);
                    ParseAndAddDataSetOrDataSetDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                        messageId, publisherId, dataSetClassId,
                        dataSetMessageAndDataList, dataSetMessageIndex);
                    stack.Pop();
                    dataSetMessageIndex++;
                }
            }
            return dataSetMessageAndDataList;
        }

        /// <summary>
        /// Parses the dataset message (or its dataset data message extension).
        /// </summary>
        /// <remarks>
        /// <para>
        /// The parsed array of <see cref="JsonDataSetMessage"/> structures is returned in the callback, one by one.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonTextReader"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId">Dataset class identifier.</param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<List<(JsonDataSetMessage, DataSetFieldsData)>> ParseDataSetOrDataSetDataMessageArray(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonTextReader jsonTextReader,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId)
        // ReSharper restore RedundantNameQualifier
        {
            var dataSetMessageAndDataList = new List<(JsonDataSetMessage, DataSetFieldsData)>();

            // Reads up to the StartArray if it has not been read yet, skipping comments.
            do
            {
            } while ((jsonTextReader.TokenType == JsonToken.None || jsonTextReader.TokenType == JsonToken.Comment) && jsonTextReader.Read());
            if (jsonTextReader.TokenType != JsonToken.StartArray)
            {
                return ValueResult.Failure<List<(JsonDataSetMessage, DataSetFieldsData)>>(
                    AddMessageDetails(
                        new UAEngineException(23208,
                            $"When parsing dataset or dataset data message array, the OPC UA PubSub JSON message parser expected '[' (start of array), but encountered a token of type '{jsonTextReader.TokenType}' instead."),
                        tickReceived, origin, messageId, publisherId, dataSetClassId));
            }
            // Skip message separators.
            do
            {
            } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);
            // Empty array? We're done.
            if (jsonTextReader.TokenType == JsonToken.EndArray)
            {
                return ValueResult.Success(dataSetMessageAndDataList);
            }

            // Positioned on first  message, create a JsonDecoder for reading their contents.
            var jsonDecoder = new JsonDecoder(typeof(object), jsonTextReader, ServiceMessageContext);

            // Parse the messages in the array.
            bool didReadMessage = false;
            int dataSetMessageIndex = 0;
            // ReSharper disable LoopVariableIsNeverChangedInsideLoop
            do
            // ReSharper restore LoopVariableIsNeverChangedInsideLoop
            {
                // Reset the JsonDecoder for succeeding iterations.
                if (didReadMessage)
                {
                    // The decoder is built once on the first element, and Reset prepares it for
                    // the next object the reader is on. It is not called before the first element.
                    jsonDecoder.Reset();
                }

                ParseAndAddDataSetOrDataSetDataMessage(tickReceived, origin, jsonDecoder, callbacks, jsonCallbacks,
                    messageId, publisherId, dataSetClassId, dataSetMessageAndDataList, dataSetMessageIndex);

                // Skip message separators.
                do
                {
                } while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment);
                didReadMessage = true;
                dataSetMessageIndex++;
            } while (jsonTextReader.TokenType == JsonToken.StartObject);

            if (jsonTextReader.TokenType != JsonToken.EndArray)
            {
                return ValueResult.Failure<List<(JsonDataSetMessage, DataSetFieldsData)>>(
                    AddMessageDetails(
                        new UAEngineException(23209,
                            $"When parsing dataset or dataset data message array, the OPC UA PubSub JSON message parser expected ']' (end of array), but encountered a token of type '{jsonTextReader.TokenType}' instead."),
                        tickReceived, origin, messageId, publisherId, dataSetClassId));
            }

            return ValueResult.Success(dataSetMessageAndDataList);
        }

        /// <summary>
        /// Parses one dataset field based on the information given.
        /// </summary>
        /// <param name="jsonDecoder"></param>
        /// <param name="fieldName"></param>
        /// <param name="timestamp"></param>
        /// <param name="statusCode"></param>
        /// <param name="fieldMetaData"></param>
        /// <param name="isDeltaFrame"></param>
        /// <param name="encodeAsDataValue"></param>
        /// <param name="useReversibleEncoding"></param>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<DataValue> ParseDataSetField(
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] string fieldName, DateTime timestamp, uint statusCode,
            [JetBrains.Annotations.CanBeNull] FieldMetaData fieldMetaData, bool isDeltaFrame, bool encodeAsDataValue, bool useReversibleEncoding)
        // ReSharper restore RedundantNameQualifier
        {
            DataValue dataValue;
            // In a delta frame, a field that cannot be read yields a null value with success.
            // Callers treat this as "not sent", not as an error.
            if (isDeltaFrame && !jsonDecoder.ReadField(fieldName, out _))
            {
                return ValueResult.Success<DataValue>(null);
            }
            if (encodeAsDataValue)
            {
                dataValue = jsonDecoder.ReadNonReversibleDataValue(fieldName, fieldMetaData,
                    MessageParsingParameters.RecognizedNonReversibleBuiltInTypesMask);
            }
            else
            {
                // A plain Variant carries no status or timestamp of its own, so the ones from the
                // dataset message header are attached here. With encodeAsDataValue, the field
                // carries its own status and timestamp instead.
                dataValue = new DataValue(
                    useReversibleEncoding
                        ? jsonDecoder.ReadVariant(fieldName)
                        : jsonDecoder.ReadNonReversibleVariant(fieldName, fieldMetaData,
                            MessageParsingParameters.RecognizedNonReversibleBuiltInTypesMask),
                    statusCode, timestamp);
            }
            return ValueResult.Success(dataValue);
        }

        /// <summary>
        /// Parses the dataset data message.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId">Dataset class identifier.</param>
        /// <param name="dataSetWriterId">Dataset writer identifier.</param>
        /// <param name="dataSetWriterName">Dataset writer name (may be null or empty).</param>
        /// <param name="dataSetMessageIndex"></param>
        /// <param name="sequenceNumber"></param>
        /// <param name="timestamp"></param>
        /// <param name="statusCode"></param>
        /// <param name="metaDataVersionMajorVersion"></param>
        /// <param name="metaDataVersionMinorVersion"></param>
        /// <param name="jsonDataSetMessageType"></param>
        /// <param name="jsonDataSetMessageTypeIsFromDefault"></param>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonDataSetMessage, DataSetFieldsData)> ParseDataSetDataMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId, [JetBrains.Annotations.CanBeNull] string dataSetWriterName,
            int dataSetMessageIndex, long sequenceNumber, DateTime timestamp,
            uint statusCode, uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion,
            JsonDataSetMessageType jsonDataSetMessageType,
            bool jsonDataSetMessageTypeIsFromDefault)
        // ReSharper restore RedundantNameQualifier
        {
            // Note: We can get null metadata here when "RequireDataSetMetadata" is false.

            // ReSharper disable AccessToModifiedClosure
            ValueResult<DataSetMetaDataType> obtainDataSetMetaDataResult = callbacks.ObtainDataSetMetaData(
                publisherId, dataSetClassId,
                0,
                dataSetWriterId, dataSetWriterName,
                new ConfigurationVersionDataSelector(metaDataVersionMajorVersion, metaDataVersionMinorVersion, false, true),
                false);
            // ReSharper restore AccessToModifiedClosure
            DataSetMetaDataType dataSetMetaData;
            if (obtainDataSetMetaDataResult.Succeeded)
            {
                dataSetMetaData = obtainDataSetMetaDataResult.Value;
            }
            else
            {
                // The metadata failure is reported even when parsing continues without metadata.
                jsonCallbacks.OnMetaDataFailure(publisherId, dataSetClassId, metaDataVersionMajorVersion, metaDataVersionMinorVersion,
                    obtainDataSetMetaDataResult);

                // When metadata is not required, parsing goes on without it. Field types then come
                // only from the JSON itself, and positional indices are limited as described
                // below.
                if (MessageParsingParameters.RequireDataSetMetadata)
                {
                    return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                        AddMessageDetails(
                                new UAEngineException(23204,
                                    $"Metadata (major version {metaDataVersionMajorVersion}, minor version {metaDataVersionMinorVersion}) is required but not available in the OPC UA PubSub JSON message parser.",
                                    obtainDataSetMetaDataResult.Exception),
                                tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber,
                                dataSetWriterName, jsonDataSetMessageType));
                }

                dataSetMetaData = null; // Just to be sure.
            }

            // A null list means the decoder is not positioned on a JSON object, for example when
            // the payload is an array or a scalar.
            IReadOnlyList<string> fieldNames = jsonDecoder.FieldNames()?.ToList();
            if (fieldNames == null)
            {
                return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                    AddMessageDetails(
                            new UAEngineException(23205,
                                "The OPC UA PubSub JSON message parser expected an object for the dataset data message."),
                            tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber,
                            dataSetWriterName, jsonDataSetMessageType));
            }

            bool fieldNamesAreGuaranteedComplete;
            if (dataSetMetaData != null)
            {
                // If we have metadata, we can thoroughly enumerate all fields,
                // so we know the fields for sure, even before Reader Overlay is applied.
                fieldNames = dataSetMetaData.Fields.Select(@field => @field.Name).ToList();
                fieldNamesAreGuaranteedComplete = true;
                // Only a defaulted type is corrected. A MessageType given in the message itself is
                // kept even when fields are missing.
                if (jsonDataSetMessageTypeIsFromDefault &&
                    jsonDataSetMessageType == JsonDataSetMessageType.KeyFrame)
                {
                    // A KeyFrame type that came only from the default is not trusted when the
                    // payload has fewer fields than the metadata. For example, 3 payload fields
                    // against 5 metadata fields turns it into a DeltaFrame, so missing fields are
                    // skipped instead of being read.
                    int? fieldNamesCount = jsonDecoder.FieldNames()?.Count;
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                    var actualFieldCount = fieldNamesCount ?? 0;
                    var metadataFieldCount = fieldNames.Count;
                    if (actualFieldCount < metadataFieldCount)
                    {
                        // Some fields are missing - must be a delta frame.
                        jsonDataSetMessageType = JsonDataSetMessageType.DeltaFrame;
                    }
                }
            }
            else
            {
                // No metadata; the fields present in the message are complete unless this is a delta frame.
                fieldNamesAreGuaranteedComplete = jsonDataSetMessageType != JsonDataSetMessageType.DeltaFrame;
            }

            // Parse the fields.
            ValueResult<(Dictionary<int, DataValue>, Dictionary<string, DataValue>)> parseFieldsResult =
                ParseDataSetDataFields(tickReceived, origin, jsonDecoder, jsonCallbacks,
                    messageId, publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName,
                    sequenceNumber, timestamp, statusCode,
                    dataSetMetaData,
                    fieldNames, fieldNamesAreGuaranteedComplete,
                    jsonDataSetMessageType);
            if (!parseFieldsResult.Succeeded)
            {
                return ValueResult.FromFailed<(JsonDataSetMessage, DataSetFieldsData)>(parseFieldsResult);
            }

            (var valuesByIndex, var valuesByName) = parseFieldsResult.Value;

            // Gather data values for all field names, in order, as an array.
            // ReSharper disable ConstantConditionalAccessQualifier
            // ReSharper disable once ConstantNullCoalescingCondition
            var dataValues = dataSetMetaData == null ? null : new DataValue[dataSetMetaData.Fields.Count];
            // ReSharper restore ConstantConditionalAccessQualifier
            if (dataSetMetaData != null)
            {
                var count = dataSetMetaData.Fields.Count;
                for (var fieldIndex = 0; fieldIndex < count; fieldIndex++)
                {
                    // A metadata field with a null name is looked up under the empty string,
                    // because dictionary keys cannot be null.
                    if (valuesByName.TryGetValue(dataSetMetaData.Fields[fieldIndex].Name ?? "", out DataValue dataValue))
                    {
                        dataValues[fieldIndex] = dataValue;
                    }
                }
            }

            var dataSetMessage = new JsonDataSetMessage(
                dataSetWriterId,
                dataSetWriterName,
                dataSetMessageIndex, sequenceNumber, timestamp, statusCode,
                metaDataVersionMajorVersion, metaDataVersionMinorVersion,
                null,
                dataValues,
                () => obtainDataSetMetaDataResult,
                jsonDataSetMessageType);

            var dataSetData = new DataSetFieldsData(dataSetMetaData, valuesByIndex, valuesByName, null);
            return ValueResult.Success((dataSetMessage, dataSetData));
        }

        /// <summary>
        /// Parses the dataset data fields.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId"></param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">Dataset writer identifier.</param>
        /// <param name="dataSetWriterName">Dataset writer name (may be null or empty).</param>
        /// <param name="sequenceNumber"></param>
        /// <param name="timestamp"></param>
        /// <param name="statusCode"></param>
        /// <param name="dataSetMetaData"></param>
        /// <param name="fieldNames"></param>
        /// <param name="fieldNamesAreGuaranteedComplete"></param>
        /// <param name="jsonDataSetMessageType"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(Dictionary<int, DataValue>, Dictionary<string, DataValue>)> ParseDataSetDataFields(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId, [JetBrains.Annotations.CanBeNull] string dataSetWriterName,
            long sequenceNumber, DateTime timestamp, uint statusCode,
            [JetBrains.Annotations.CanBeNull] DataSetMetaDataType dataSetMetaData,
            [ElementsNotNull, JetBrains.Annotations.NotNull] IReadOnlyList<string> fieldNames, bool fieldNamesAreGuaranteedComplete,
            JsonDataSetMessageType jsonDataSetMessageType)
        // ReSharper restore RedundantNameQualifier
        {
            // Figure out the format, for conversion to native objects, which we need to be able to
            // pass it to user callbacks.
            bool encodeAsDataValue;
            bool useReversibleEncoding;
            if (MessageParsingParameters.AutoRecognizeMessageFormat)
            {
                ValueResult<(bool, bool)> recognizeDataFieldsFormatResult = RecognizeDataFieldsFormat(tickReceived, origin, jsonDecoder,
                    messageId, publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, sequenceNumber,
                    fieldNames, jsonDataSetMessageType);
                if (!recognizeDataFieldsFormatResult.Succeeded)
                {
                    return ValueResult.FromFailed<(Dictionary<int, DataValue>, Dictionary<string, DataValue>)>(recognizeDataFieldsFormatResult);
                }

                encodeAsDataValue = recognizeDataFieldsFormatResult.Value.Item1;
                useReversibleEncoding = recognizeDataFieldsFormatResult.Value.Item2;
            }
            else
            {
                var fieldContentMask = jsonCallbacks.GetDataSetFieldContentMask(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName);
                encodeAsDataValue = fieldContentMask.EncodeAsDataValue();
                // Below specification level 3, the reversible flag comes from the field content
                // mask. From level 3 on, it comes from the ReversibleFieldEncoding bit of the
                // dataset message content mask.
                if ((int)MessageParsingParameters.SpecificationLevel < 3)
                {
                    useReversibleEncoding = fieldContentMask.UseReversibleEncoding();
                }
                else
                {
                    useReversibleEncoding = (jsonCallbacks.GetDataSetMessageContentMask(publisherId, dataSetClassId) &
                                             JsonDataSetMessageContentMask.ReversibleFieldEncoding) != 0;
                }
            }

            bool isDeltaFrame = jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame;

            // Dictionaries in which to collect field values, by index and by name.
            var fieldValuesByIndex = new Dictionary<int, DataValue>(fieldNames.Count);
            var fieldValuesByName = new Dictionary<string, DataValue>(fieldNames.Count);

            var fieldIndex = 0;
            foreach (var fieldName in fieldNames)
            {
                var fieldMetaData = dataSetMetaData?.Fields?.FirstOrDefault(data => data?.Name == fieldName);
                ValueResult<DataValue> parseFieldResult = ParseDataSetField(jsonDecoder,
                    fieldName, timestamp, statusCode,
                    fieldMetaData, isDeltaFrame, encodeAsDataValue, useReversibleEncoding);
                if (!parseFieldResult.Succeeded)
                {
                    return ValueResult.FromFailed<(Dictionary<int, DataValue>, Dictionary<string, DataValue>)>(parseFieldResult);
                }
                DataValue dataValue = parseFieldResult.Value;
                if (dataValue != null)
                {
                    fieldValuesByName[fieldName] = dataValue;
                    // Indexed values are stored only when the index of a name is reliable.
                    // Name-keyed values are stored in every case.
                    if (fieldNamesAreGuaranteedComplete)
                    {
                        fieldValuesByIndex[fieldIndex] = dataValue;
                    }
                }
                fieldIndex++;
            }

            return ValueResult.Success((fieldValuesByIndex, fieldValuesByName));
        }

        /// <summary>
        /// Parses a dataset keep-alive message. The resulting <see cref="JsonDataSetMessage"/> is tagged with the
        /// <see cref="JsonDataSetMessageType.KeepAlive"/> message type.
        /// </summary>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="publisherId"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetWriterId">The dataset writer identifier.</param>
        /// <param name="dataSetWriterName"></param>
        /// <param name="dataSetMessageIndex"></param>
        /// <param name="sequenceNumber"></param>
        /// <param name="timestamp"></param>
        /// <param name="statusCode"></param>
        /// <param name="metaDataVersionMajorVersion"></param>
        /// <param name="metaDataVersionMinorVersion"></param>
        /// <returns></returns>
        [JetBrains.Annotations.NotNull]
        private ValueResult<(JsonDataSetMessage, DataSetFieldsData)> ParseDataSetKeepAliveMessage(
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId, [JetBrains.Annotations.CanBeNull] string dataSetWriterName,
            int dataSetMessageIndex, long sequenceNumber, DateTime timestamp, uint statusCode,
            uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion)
        {
            // A keep-alive has no field values. Metadata is fetched lazily only when the message
            // asks for it, so no metadata lookup happens during parsing.
            var dataSetMessage = new JsonDataSetMessage(
                dataSetWriterId,
                dataSetWriterName,
                dataSetMessageIndex, sequenceNumber, timestamp, statusCode,
                metaDataVersionMajorVersion, metaDataVersionMinorVersion,
                null,
                null,
                delegate
                {
                    // ReSharper disable AccessToModifiedClosure
                    return callbacks.ObtainDataSetMetaData(publisherId, dataSetClassId,
                        0,
                        dataSetWriterId, dataSetWriterName,
                        new ConfigurationVersionDataSelector(metaDataVersionMajorVersion, metaDataVersionMinorVersion, false, true),
                        false);
                    // ReSharper restore AccessToModifiedClosure
                },
                JsonDataSetMessageType.KeepAlive);
            // No values
            var dataSetData = default(DataSetFieldsData);
            return ValueResult.Success((dataSetMessage, dataSetData));
        }

        /// <summary>
        /// Parses one dataset message.
        /// </summary>
        /// <remarks>
        /// <para>
        /// In the "DataSetMessageHeader" part of the dataset message, we can find the message type, but it may not be present.
        /// Further, there may be additional information in the header, such as message index, in situations such as
        /// with the JSON message. So, the message needs to be properly parsed out into additional fields as described by
        /// <see cref="JsonDataSetMessage"/>.
        /// </para>
        /// </remarks>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="callbacks">Object that implements selected network message parser callbacks.</param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId"></param>
        /// <param name="publisherId">Publisher identifier (may be null).</param>
        /// <param name="dataSetClassId"></param>
        /// <param name="dataSetMessageIndex"></param>
        /// <returns></returns>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.CanBeNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonDataSetMessage, DataSetFieldsData)> ParseDataSetMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin,
            [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] INetworkMessageParserCallbacks callbacks,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] object publisherId, Guid dataSetClassId,
            int dataSetMessageIndex)
        // ReSharper restore RedundantNameQualifier
        {
            // With auto-recognition, all header fields are looked for; each is decoded only when present.
            var dataSetMessageContentMask = MessageParsingParameters.AutoRecognizeMessageFormat
                ? JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.MetaDataVersion |
                  JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Timestamp |
                  JsonDataSetMessageContentMask.Status | JsonDataSetMessageContentMask.MessageType |
                  JsonDataSetMessageContentMask.DataSetWriterName
                : jsonCallbacks.GetDataSetMessageContentMask(publisherId, dataSetClassId);

            // Encoding values based on the fields present:
            // Reading the DataSetWriterId (possibly defaulted if not present).
            string dataSetWriterName = null;
            ushort dataSetWriterId = 0;
            if (dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterId))
            {
                // A DataSetWriterId sent as a string is accepted in relaxed form. The text is also
                // kept as the writer name, and a number is parsed from it.
                if (jsonDecoder.ReadField("DataSetWriterId", out var fieldValue) && (fieldValue is string))
                {
                    string dataSetWriterIdString = jsonDecoder.ReadString("DataSetWriterId");
                    dataSetWriterName = dataSetWriterIdString;
                    // A non-null return from TryToUInt16 means the conversion failed. The failure
                    // is only reported through OnDataSetFailure, and parsing of this dataset
                    // message continues rather than returning.
                    if (ConvertUtilities.TryToUInt16(dataSetWriterIdString, CultureInfo.InvariantCulture, out dataSetWriterId) != null)
                    {
                        ValueResult<(JsonDataSetMessage, DataSetFieldsData)> failedResult = ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                            AddMessageDetails(
                                    new UAEngineException(23211,
                                        $"In the OPC UA PubSub JSON message parser, the DataSetWriterId field is a string (accepting as relaxed), and it has an invalid value \"{dataSetWriterIdString}\" that cannot be converted to a UInt16."),
                                    tickReceived, origin, messageId, publisherId, dataSetClassId));
                        jsonCallbacks.OnDataSetFailure(publisherId, dataSetClassId, failedResult);
                    }

                }
                else
                {
                    // This is the default and expected behavior.
                    dataSetWriterId = jsonDecoder.ReadUInt16("DataSetWriterId");
                }
            }

            // Reading the dataSetWriterName (although we already have a numeric DataSetWriterId).
            if (dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterName)
                && jsonDecoder.HasField("DataSetWriterName"))
            {
                // An explicit DataSetWriterName wins over a name taken from a string
                // DataSetWriterId.
                dataSetWriterName = jsonDecoder.ReadString("DataSetWriterName");
            }

            // Reading the SequenceNumber (possibly defaulted if not present).
            long sequenceNumber = dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.SequenceNumber) &&
                                  jsonDecoder.HasField("SequenceNumber")
                ? jsonDecoder.ReadUInt32("SequenceNumber")
                : -1;

            // Reading metadata as encodeable, possibly forcing it at least to an empty metadata structure, if required.
            ConfigurationVersionDataType metaDataVersion =
                dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MetaDataVersion)
                    ? jsonDecoder.ReadEncodeable<ConfigurationVersionDataType>("MetaDataVersion")
                    : new ConfigurationVersionDataType();

            // Under auto-recognition a missing MetaDataVersion is tolerated, and the versions then
            // fall back to 0 through the null-conditional reads further down.
            if (metaDataVersion == null && !MessageParsingParameters.AutoRecognizeMessageFormat)
            {
                return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                    AddMessageDetails(
                        new UAEngineException(23206,
                            "In the OPC UA PubSub JSON message parser, the MetaDataVersion structure is missing."),
                        tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName));
            }

            // Reading the timestamp of the data values.
            DateTime timestamp = dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Timestamp)
                ? jsonDecoder.ReadDateTime("Timestamp")
                : DateTime.MinValue;
            // Reading the status of the data values.
            StatusCode statusCode = dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Status) &&
                                    jsonDecoder.HasField("Status")
                ? jsonDecoder.ReadStatusCode("Status")
                : (StatusCode)0;

            // Dataset type - by default, or according to the content.
            var jsonDataSetMessageType = jsonCallbacks.GetDefaultDataSetMessageType(publisherId, dataSetMessageIndex, dataSetWriterId, dataSetWriterName);
            var jsonDataSetMessageTypeIsFromDefault = true;
            if (dataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MessageType))
            {
                string messageType = jsonDecoder.ReadString("MessageType");
                if (messageType != null)
                {
                    if (!JsonDataSetMessageTypeUtilities.TryParseJson(messageType, out jsonDataSetMessageType))
                    {
                        // Error id 23206 is shared with the missing MetaDataVersion failure, so
                        // the message text tells the two cases apart.
                        return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                            AddMessageDetails(
                                new UAEngineException(23206, $"In the OPC UA PubSub JSON message parser, the MessageType (for the dataset) has an invalid value, \"{messageType}\"."),
                                tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName));
                    }
                    jsonDataSetMessageTypeIsFromDefault = false;
                }
            }

            // Reject in callback, if required.
            var (rejectionReason, rejectionInfo) = AcceptDataSet(jsonCallbacks, publisherId, dataSetMessageIndex,
                dataSetClassId, dataSetWriterId, dataSetWriterName,
                jsonDataSetMessageType,
                metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0,
                statusCode.Code);
            // A rejection returns null rather than a failure. Callers must treat null as "dropped
            // on purpose": it is neither added to the list nor reported as a failure.
            if (rejectionReason != JsonDataSetMessageRejectionReasons.None)
            {
                // Just reporting dataset message rejection to the parser callbacks, and return as if
                // there was no data.
                jsonCallbacks.OnDataSetRejected(publisherId, dataSetClassId, rejectionReason, rejectionInfo);
                return null;
            }

            // Determine if we should attempt to parse a payload as dataset data messages.
            if (!jsonDecoder.HasField("Payload"))
            {
                // No payload, produce a keep-alive message.
                return ParseDataSetKeepAliveMessage(jsonDecoder, callbacks, publisherId, dataSetClassId,
                    dataSetWriterId, dataSetWriterName,
                    dataSetMessageIndex, sequenceNumber, timestamp, statusCode.Code,
                    metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0);
            }

            // Reading the data set payload, and parse it as a dataset fields data message.
            object payload = jsonDecoder.GetField("Payload");
            // Payload is present here but its value is null. This case is an error, unlike a
            // missing Payload.
            if (payload == null)
            {
                return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                    AddMessageDetails(
                        new UAEngineException(23207,
                            "In the OPC UA PubSub JSON message parser, the Payload field is missing from the DataSetMessage."),
                        tickReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName,
                        jsonDataSetMessageType));
            }

            // The decoder reads fields relative to the top of its stack. The payload is pushed so
            // that field names resolve inside it, and it must be popped afterwards so that the
            // caller's position is restored.
            jsonDecoder.GetStack().Push(payload);
            ValueResult<(JsonDataSetMessage, DataSetFieldsData)> resultDataSetMessageAndData = ParseDataSetDataMessage(tickReceived, origin,
                jsonDecoder, callbacks, jsonCallbacks,
                messageId, publisherId, dataSetClassId,
                dataSetWriterId, dataSetWriterName,
                dataSetMessageIndex, sequenceNumber, timestamp, statusCode.Code,
                metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0,
                jsonDataSetMessageType, jsonDataSetMessageTypeIsFromDefault);
            jsonDecoder.GetStack().Pop();
            return resultDataSetMessageAndData;
        }

        /// <summary>
        /// Parses one OPC UA PubSub JSON metadata message.
        /// </summary>
        /// <param name="tickReceived">Tick (local time) when the transport message was received.</param>
        /// <param name="origin">A piece of information about the origin from which the transport message was received.</param>
        /// <param name="jsonDecoder"></param>
        /// <param name="jsonCallbacks">Object that implements selected JSON message parser callbacks.</param>
        /// <param name="messageId">Message identifier.</param>
        /// <param name="messageType"></param>
        /// <param name="retain"></param>
        // ReSharper disable RedundantNameQualifier
        [JetBrains.Annotations.NotNull]
        [Throws(typeof(FormatException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(Newtonsoft.Json.JsonException))]
        [Throws(typeof(OverflowException))]
        [Throws(typeof(ServiceResultException))]
        private ValueResult<(JsonMessageRejectionReasons, JsonUAMessage, object)> ParseMetaDataMessage(
            long tickReceived, [JetBrains.Annotations.NotNull] object origin, [JetBrains.Annotations.NotNull] JsonDecoder jsonDecoder,
            [JetBrains.Annotations.NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            [JetBrains.Annotations.NotNull] string messageId, [JetBrains.Annotations.CanBeNull] string messageType,
            bool retain)
        // ReSharper restore RedundantNameQualifier
        {
            // A metadata message must carry a PublisherId, unlike a data message.
            string publisherIdString = jsonDecoder.ReadString("PublisherId");
            if (publisherIdString == null)
            {
                return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage, object)>(
                    AddMessageDetails(
                        new CustomException("The mandatory PublisherID is missing from the JSON DataSetMetaData in OPC UA PubSub JSON message parser."),
                        tickReceived, origin));
            }

            // We do ignore the DataSetClassId.

            // dataSetWriterId
            ushort dataSetWriterId = jsonDecoder.ReadUInt16("DataSetWriterId");

            // metadata
            DataSetMetaDataType dataSetMetaData = jsonDecoder.ReadEncodeable<DataSetMetaDataType>("MetaData");

            // dataSetWriterName
            string dataSetWriterName = jsonDecoder.ReadString("DataSetWriterName");

            // Note: We don't care about the messageType (ua-metadata), as we already know this is a metadata message.

            // Ingest the publisher ID to get its effective representation.
            object publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);

            // Metadata messages are never run through the acceptance callbacks in this parser.
            var metaData = new JsonMetaDataMessage(
                tickReceived, origin,
                publisherId,
                messageId, messageType,
                dataSetWriterId, dataSetWriterName,
                dataSetMetaData,
                retain);

            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage, object)>((JsonMessageRejectionReasons.None, metaData, null));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private readonly LongObjectCounter<Guid> _complementaryMessageIdObjectCounter = new LongObjectCounter<Guid>(Guid.NewGuid());

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private JsonMessageParsingParameters _messageParsingParameters = new JsonMessageParsingParameters();
    }
}
