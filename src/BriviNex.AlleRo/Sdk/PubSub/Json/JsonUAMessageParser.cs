#pragma warning disable 1591 // Ignore missing XML comment warnings
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using JetBrains.Annotations;

using Newtonsoft.Json;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Compression;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;

using static System.FormattableString;

/// <summary>
/// OPC UA JSON message parser.
/// </summary>
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class JsonUAMessageParser
    : MessageParser
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once InconsistentNaming
    private readonly LongObjectCounter<Guid> _complementaryMessageIdObjectCounter = new(Guid.NewGuid());

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private JsonMessageParsingParameters _messageParsingParameters = new();

    /// <summary>
    /// 
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue((string?)null, typeof(ArgumentNullException))]
    public JsonMessageParsingParameters MessageParsingParameters
    {
        get => _messageParsingParameters;
        set
        {
            // The parameters may be replaced at any time, but never with null.
            Always.RequiresNotNull(value);
            _messageParsingParameters = value;
        }
    }
    
    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="buffer"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <returns></returns>
    [NotNull]
    public ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, 
        object? RejectionDetails)> Parse(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] byte[] buffer,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, bool retain, bool compressed)
    {
        // Sanity
        Always.RequiresNotNull(origin);
        Always.RequiresNotNull(buffer);
        Always.RequiresNotNull(networkMessageParserCallbacks);
        Always.RequiresNotNull(jsonMessageParserCallbacks);

        // Parse multiple network messages
        var resultMultiple = ParseMultiple(tickReceived, dateTimeOffsetReceived, origin, buffer,
            networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback, retain, compressed);
        // Parse accepts exactly one network message. Zero messages, for example an empty array, or
        // more than one become failures rather than a partial result.
        return resultMultiple.Count switch
        {
            0 => ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                new CustomException("There are no OPC UA PubSub JSON network messages in the transport message.")
                    .SetErrorId("BriviNex.{A774ACE2}")),
            1 => resultMultiple[0],
            _ => ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                new CustomException("There is more than one OPC UA PubSub JSON network message in the transport message.")
                    .SetErrorId("BriviNex.{0AEA3BEF}")),
        };
    }

    /// <summary>
    /// Parses a buffer expected to have multiple OPC UA JSON PubSub network messages into
    /// a sequence of JSON UA messages.
    /// </summary>
    /// <remarks>
    /// The position of <paramref name="buffer"/> within <paramref name="origin"/> is currently not used.
    /// </remarks>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="buffer"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <returns></returns>
    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>>
        ParseMultiple(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] byte[] buffer,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, bool retain, bool compressed)
    {
        // Sanity
        Always.RequiresNotNull(origin);
        Always.RequiresNotNull(buffer);
        Always.RequiresNotNull(networkMessageParserCallbacks);
        Always.RequiresNotNull(jsonMessageParserCallbacks);

        // Early decision based on origin
        if (!networkMessageParserCallbacks.AcceptOrigin(origin))
        {
            return new[]
            {
                ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    (JsonMessageRejectionReasons.Origin, null, (origin.GetType(), origin)))
            };
        }

        // Get the text from buffer
        var text = UTF8Encoding.UTF8.GetString(buffer);

        // Workaround for lack of builder message support
        if (text.StartsWith("{{", StringComparison.Ordinal) && text.EndsWith("}}", StringComparison.Ordinal))
        {
            text = text.Mid(1, text.Length - 2);
        }

        // Create JSON text reader
        using (var jsonTextReader = new JsonTextReader(new StringReader(text)))
        {
            // Start FEM
            using (var firstChanceExceptionMonitor = new FirstChanceExceptionMonitor())
            {
                try
                {
                    // Decide if multiple messages
                    bool isArray;
                    bool? hasMultipleNetworkMessages = null;

                    // In auto-recognition only the first non-comment token decides: '[' suggests
                    // an array, anything else a single object. The explicit branch instead relies
                    // on the callback masks.
                    if (MessageParsingParameters.AutoRecognizeMessageFormat)
                    {
                        // Assume that multiple messages means an array of messages
                        // Find beginning of JSON
                        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
                        while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
                        {
                        }

                        // Check if array
                        isArray = jsonTextReader.TokenType == JsonToken.StartArray;
                    }
                    else
                    {
                        // Parsing parameters specifying a particular format, use them
                        hasMultipleNetworkMessages = jsonMessageParserCallbacks.GetMultipleNetworkMessages();
                        // Multiple network messages always imply an array of network messages.
                        if (hasMultipleNetworkMessages.Value)
                        {
                            isArray = true;
                        }
                        else
                        {
                            var networkMessageContentMask = jsonMessageParserCallbacks.GetNetworkMessageContentMask();
                            // Without a network message header and without the single-dataset
                            // flag, the payload is a bare array of dataset messages. For example,
                            // a mask with neither flag gives isArray = true.
                            isArray = !networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader) &&
                                      !networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage);
                        }
                    }

                    // Check if there are multiple network messages
                    if (isArray)
                    {
                        // The first reader has already moved past '[', so a second reader over the
                        // same text re-scans from the start to look inside the first element. This
                        // happens only in auto-recognition, where the flag is still unknown.
                        if (!hasMultipleNetworkMessages.HasValue)
                        {
                            using var jsonTextReader2 = new JsonTextReader(new StringReader(text));
                            // The array holds network messages only if its first element carries a
                            // MessageId and a MessageType. Otherwise it is treated as an array of
                            // dataset messages.
                            hasMultipleNetworkMessages = HasMultipleNetworkMessages(jsonTextReader2);
                        }

                        // Parse as network messages if it has multiple network messages
                        if (hasMultipleNetworkMessages.Value)
                        {
                            // On the auto-recognition path the reader is positioned on '['.
                            // ParseNetworkMessageArray reads a first token itself only when
                            // the reader has not read any token yet.
                            return ParseNetworkMessageArray(tickReceived, dateTimeOffsetReceived, origin,
                                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                                jsonTextReader, retain, compressed);
                        }
                    }

                    // Default to parse the buffer (JObject or array) as (potentially array of) network messages
                    return new[]
                    {
                        ParseNetworkMessage(tickReceived, dateTimeOffsetReceived, origin,
                            networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                            jsonTextReader, isArray, retain, compressed)
                    };
                }
                catch (Exception exception) when (JsonDecoderUtilities.IsExpectedException(exception))
                {
                    // The original exception is enriched in place. It is only replaced by a new
                    // wrapper in the UADP case.
                    bool addedEtiquette = false;

                    // Add probable cause for an error that is just EOF
                    var lastException = firstChanceExceptionMonitor.LastException;
                    // The last first-chance exception is attached as the base cause, because the
                    // exception caught here can be a less specific one raised later, for example
                    // an end-of-stream error.
                    if (lastException is not null)
                    {
                        exception.ImputeBaseException(lastException);
                    }

                    switch (lastException)
                    {
                        case EndOfStreamException:
                            exception.AddDetail("This may indicate a malformed OPC UA PubSub JSON message.");
                            addedEtiquette = true;
                            break;
                        case JsonReaderException:
                            // Prettier report for a particularly obnoxious error some claim to be harmless
                            if (text.Length > 0 && text[0] != '{' && text[0] != '[' && 
                                text.Any(c => c < ' ' && !" \n\r\t".Contains(c)))
                            {
                                // Check if the message is a GZIP one
                                if (CompressionUtilities.HasGZipHeader(buffer))
                                {
                                    return new[]
                                    {
                                        ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                                            new CustomException(
                                                    "Invalid OPC UA PubSub JSON message. The message is probably " +
                                                    $"compressed using GZIP. Bytes: {buffer.ToString(null, ArrayFormattingParameters.OfByteHexLimitedTo5)}",
                                                    exception)
                                                .SetErrorId("BriviNex.{725203D1}"))
                                    };
                                }

                                // Check if the message is a UADP one instead
                                if (buffer.Length > 0 && (buffer[0] & 0xF) == 1)
                                {
                                    exception = new CustomException(
                                            "Invalid OPC UA PubSub JSON message. " +
                                            $"It can be binary (UADP) message instead. Bytes: {buffer.ToString(null, ArrayFormattingParameters.OfByteHexLimitedTo5)}",
                                            exception)
                                        .SetErrorId("BriviNex.{209E175C}");
                                    addedEtiquette = true;
                                }
                            }
                            break;
                        case ServiceResultException serviceResultException:
                            serviceResultException.ImproveMessage();
                            break;
                    }

                    // The auto-recognition setting is reported only for the causes above, where
                    // the chosen format may be the reason for the failure.
                    if (addedEtiquette)
                    {
                        exception.AddDetail("Auto-recognition of JSON message format: " +
                                            MessageParsingParameters.AutoRecognizeMessageFormat.ToOnOrOffString() + ".");
                    }

                    if (exception is not IOException) // Not useful for disk issues
                    {
                        // The JSON text is shortened to 92 characters and put on one line, so that
                        // large payloads do not flood the error detail.
                        exception.AddDetail(@"JSON text: """ +
                            text.Ellipt(92).MakeSingleLine() + @"""."); // Limiting excess verbosity 
                    }

                    return new[]
                    {
                        ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(exception)
                    };
                }
            } // dispose firstChanceExceptionMonitor
        } // dispose jsonTextReader
    }

    /// <summary>
    /// Indicates if the relaxed message ID test is to be used.
    /// </summary>
    /// <remarks>
    /// This is a legacy compatibility mode in which messages with no MessageID are assigned a
    /// phantom one. As opposed to complete validation failure.
    /// </remarks>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool RelaxedMessageId => true;

    private bool HasMultipleNetworkMessages([NotNull] JsonTextReader jsonTextReader)
    {
        // Skip over comments, since "jsonTextReader" in the "Parse" function has been used to test for comments
        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
        while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
        {
        }

        // Check if array
        if (jsonTextReader.TokenType != JsonToken.StartArray)
        {
            return false;
        }

        // Check array contents
        var jsonDecoder3 = new JsonDecoder3(typeof(object), jsonTextReader, ServiceMessageContext);
        return HasUAMessageHeader(jsonDecoder3);
    }

    [NotNull]
    private string NewComplementaryMessageId()
    {
        // IDs look like "BriviNex:" followed by the counter value. They are invariant-culture
        // formatted, so the text does not depend on locale.
        return Invariant($"BriviNex:{_complementaryMessageIdObjectCounter.Next()}");
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>
        ParseNetworkMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, [NotNull] JsonTextReader jsonTextReader,
        bool isArray, bool retain, bool compressed)
    {
        // Read values from it into various local variables 
        if (isArray)
        {
            // The message is an array, presumably from UADP but possibly JSON
            // Artificial phantom values follow
            var publisherIdString = GetPhantomPublisherIdString();
            var writerGroupName = "";
            var dataSetClassId = Guid.Empty;

            // Test network
            var (acceptNetwork, acceptNetworkDetails) = AcceptNetwork(networkMessageParserCallbacks, publisherIdString, dataSetClassId);
            if (acceptNetwork != JsonMessageRejectionReasons.None)
            {
                return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    (acceptNetwork, null, acceptNetworkDetails));
            }
                    
            // Parse data
            var parseDataSetOrDataSetDataResult = ParseDataSetOrDataSetDataMessageArray(tickReceived, dateTimeOffsetReceived, origin, 
                jsonTextReader, networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                writerGroupName, publisherIdString, null, dataSetClassId);
            if (!parseDataSetOrDataSetDataResult.Succeeded)
            {
                return ValueResult.FromFailed<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(parseDataSetOrDataSetDataResult);
            }
            // Publisher ID and writer group name are taken from the first dataset message that
            // carries them, because a header-less array has no network-level values.
            var dataSetMessageAndDataList = parseDataSetOrDataSetDataResult.Value;
                        
            // Get publisher ID from the collected messages
            var publisherId = 
                dataSetMessageAndDataList
                    .Select(tuple => tuple.dataSetMessage.PublisherId)
                    .FirstOrDefault(o => o != null);

            // Get writer group ID from the collected messages
            var writerGroupName2 =
                dataSetMessageAndDataList
                    .Select(tuple => tuple.dataSetMessage.WriterGroupName)
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s));
                        
            // Create the message instance
            var jsonDataMessage = new JsonDataMessage(tickReceived, dateTimeOffsetReceived, origin,
                publisherId, writerGroupName2, dataSetClassId, null, "", null, dataSetMessageAndDataList, retain, compressed);
                        
            // All fine
            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                (JsonMessageRejectionReasons.None, jsonDataMessage, null));

            static string? GetPhantomPublisherIdString() => null;
        }
        
        // Default case - JSON object(s)
        var jsonDecoder3 = new JsonDecoder3(typeof(object), jsonTextReader, ServiceMessageContext)
            { UpdateNamespaceTable = true };

        // In auto-recognition a header means both MessageId and MessageType are present. Otherwise
        // the network message content mask decides.
        if (MessageParsingParameters.AutoRecognizeMessageFormat
                ? HasUAMessageHeader(jsonDecoder3)
                : jsonMessageParserCallbacks.GetNetworkMessageContentMask().HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader))
        {
            // Proper OPC UA network message with a header. We have workarounds for incorrectly encoded values.
            var fieldNameCapturingJsonDecoder = new FieldNameCapturingJsonDecoder(jsonDecoder3);
            try
            {
                return ParseUAMessage(tickReceived, dateTimeOffsetReceived, origin,
                    fieldNameCapturingJsonDecoder, networkMessageParserCallbacks,
                    jsonMessageParserCallbacks, dataSetMetaDataCallback, retain, compressed);
            }
            catch (Exception exception) when (JsonDecoderUtilities.IsExpectedException(exception))
            {
                MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin,
                    fieldNameCapturingJsonDecoder.LastFieldName, fieldNameCapturingJsonDecoder.FieldPath,
                    fieldNameCapturingJsonDecoder.LastFieldPosition);

                if (exception is not IOException) // Not useful for disk issues
                {
                    // The decoder position is added only for non-IO errors, alongside the last
                    // field name and path captured by the wrapper.
                    exception.AddDetail($"JSON decoder current position: {jsonDecoder3.CurrentPosition}.");
                }
                // The exception is enriched and then rethrown. The outer handler in ParseMultiple
                // turns it into a failure result.
                throw;
            }
        }

        // A UADP-to-JSON transcoded message without header, and without multiple messages
        {
            // Artificial phantom values follow
            var publisherIdString = GetPhantomPublisherIdString();
            var writerGroupName = "";
            var dataSetClassId = Guid.Empty;

            // Test network
            var (acceptNetwork, acceptNetworkDetails) = AcceptNetwork(networkMessageParserCallbacks, publisherIdString, dataSetClassId);
            if (acceptNetwork != JsonMessageRejectionReasons.None)
            {
                return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    (acceptNetwork, null, acceptNetworkDetails));
            }

            // Parse data
            var dataSetMessageAndDataList = new List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>();

            // Parse a single dataset message
            var fieldNameCapturingJsonDecoder = new FieldNameCapturingJsonDecoder(jsonDecoder3);
            try
            {
                ParseAndAddDataSetOrDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingJsonDecoder,
                    networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                    writerGroupName, publisherIdString, null, dataSetClassId,
                    dataSetMessageAndDataList, 0);
            }
            catch (Exception exception) when (JsonDecoderUtilities.IsExpectedException(exception))
            {
                MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin,
                    fieldNameCapturingJsonDecoder.LastFieldName, fieldNameCapturingJsonDecoder.FieldPath,
                    fieldNameCapturingJsonDecoder.LastFieldPosition);
                throw;
            }

            // Get publisher ID from the collected messages
            var publisherId = 
                dataSetMessageAndDataList
                    .Select(tuple => tuple.dataSetMessage.PublisherId)
                    .FirstOrDefault(o => o != null);
                        
            // Get writer group ID from the collected messages
            var writerGroupName2 =
                dataSetMessageAndDataList
                    .Select(tuple => tuple.dataSetMessage.WriterGroupName)
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s));

            // Create the message instance
            var jsonDataMessage = new JsonDataMessage(tickReceived, dateTimeOffsetReceived, origin,
                publisherId, writerGroupName2, dataSetClassId, null, "", null, dataSetMessageAndDataList, retain, compressed);

            // All fine
            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                (JsonMessageRejectionReasons.None, jsonDataMessage, null));

            static string? GetPhantomPublisherIdString() => null;
        }
    }

    /// <summary>
    /// Parses a JSON array of network messages.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private IReadOnlyList<ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>>
        ParseNetworkMessageArray(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, [NotNull] JsonTextReader jsonTextReader,
        bool retain, bool compressed)
    {
        // Comments are skipped until '['
        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
        while ((jsonTextReader.TokenType == JsonToken.None || jsonTextReader.TokenType == JsonToken.Comment) && jsonTextReader.Read())
        {
        }

        // Check if array
        if (jsonTextReader.TokenType != JsonToken.StartArray)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonNetworkMessageStartArrayExpected, "When parsing network message array, " +
                "the OPC UA PubSub JSON message parser expected '[' (start of array), " +
                $"but encountered a token of type '{jsonTextReader.TokenType}' instead.");
            return new[]
            {
                ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin))
            };
        }

        // Skip comments after '['
        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
        while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
        {
        }

        // Get empty arrays out of the way early
        if (jsonTextReader.TokenType == JsonToken.EndArray)
        {
            // An empty array yields no results, and Parse reports that as "no network messages".
            return Array.Empty<ValueResult<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>>();
        }

        // Iterate through elements
        var resultList = new List<ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>>();
        do
        {
            // Each element is parsed as one network message object, never as a nested array.
            var result = ParseNetworkMessage(tickReceived, dateTimeOffsetReceived, origin,
                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                jsonTextReader, false, retain, compressed);
            resultList.Add(result);

            // Skip to next element
            // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
            while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
            {
            }
        } while (jsonTextReader.TokenType == JsonToken.StartObject);

        // Check for end of array
        if (jsonTextReader.TokenType != JsonToken.EndArray)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonNetworkMessageEndArrayExpected, "When parsing network message array, " +
                "the OPC UA PubSub JSON message parser expected ']' (end of array), " +
                $"but encountered a token of type '{jsonTextReader.TokenType}' instead.");
            resultList.Add(ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin)));
        }

        return resultList;
    }
    
    /// <summary>
    /// Parses a single UA network message.
    /// </summary>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)> 
        ParseUAMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, bool retain, bool compressed)
    {
        // Read the message ID
        var messageId = ReadMessageId(jsonDecoder3);
        // Under the relaxed message ID rule, null here means the MessageId member is entirely
        // absent.
        if (messageId is null)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonMessageIdMissing, "The OPC UA PubSub JSON message is missing a mandatory MessageId value " +
                "in the OPC UA PubSub JSON message parser.");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }

        // Find the network message header
        var messageType = jsonDecoder3.ReadString(nameof(JsonUAMessage.MessageType));

        // Test if the message type is acceptable
        if (!jsonMessageParserCallbacks.AcceptMessageType(messageType))
        {
            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                (JsonMessageRejectionReasons.MessageType, null, messageType));
        }
                
        // Switch based on the network message type
        switch (messageType)
        {
            case "ua-application":
                return ParseApplicationMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                    jsonMessageParserCallbacks, messageId, messageType, retain, compressed);

            case "ua-connection":
                return ParseConnectionMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                    jsonMessageParserCallbacks, messageId, messageType, retain, compressed);

            case "ua-endpoints":
                return ParseEndpointsMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                    jsonMessageParserCallbacks, messageId, messageType, retain, compressed);

            case "ua-data":
                return ParseDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                    networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                    messageId, messageType, retain, compressed);

            case "ua-metadata":
                return ParseMetaDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3, 
                    jsonMessageParserCallbacks, messageId, messageType, retain, compressed, true);

            case "ua-status":
                return ParseStatusMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3, 
                    jsonMessageParserCallbacks, messageId, messageType, retain, compressed);
            
            // Types that pass AcceptMessageType but are not known here become failures with error
            // 23210.
            default:
            {
                var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonMessageTypeUnknown, "The OPC UA PubSub JSON message with message ID " + messageId +
                    $" specifies an unknown message type \"{messageType}\" in the OPC UA PubSub JSON message parser.");
                return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
            }
        }
    }

    [CanBeNull]
    private string? ReadMessageId([NotNull] IJsonDecoder3 jsonDecoder3)
    {
        // Note that due to derived classes, reading a messageId is not a standardized operation.
        var messageId = jsonDecoder3.ReadString(nameof(JsonUAMessage.MessageId));

        // Handle legacy compatibility case
        if (messageId is null && RelaxedMessageId)
        {
            // A phantom ID is assigned only when MessageId is present but does not read as a
            // string, for example a JSON null. A missing member still yields null.
            if (jsonDecoder3.HasField(nameof(JsonUAMessage.MessageId)))
            {
                // Artificial phantom values follow
                messageId = NewComplementaryMessageId();
            }
        }
        return messageId;
    }

    #region DataSet acceptance

    private static (JsonDataSetMessageRejectionReasons dataSetMessageRejectionReasons, object? details)
        AcceptDataSet([NotNull] IJsonMessageParserCallbacks jsonCallbacks,
            object? publisherId, int dataSetMessageIndex, string? writerGroupName, Guid dataSetClassId, ushort dataSetWriterId,
            string? dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType, uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion,
            uint statusCode)
    {
        // Test if the writer group name is acceptable
        if (!jsonCallbacks.AcceptWriterGroupName(publisherId, writerGroupName))
        {
            return (JsonDataSetMessageRejectionReasons.WriterGroupName,
                (publisherId, dataSetClassId, dataSetWriterName));
        }

        // Test if the index is acceptable
        if (!jsonCallbacks.AcceptDataSetIndex(publisherId, dataSetClassId, dataSetMessageIndex))
        {
            return (JsonDataSetMessageRejectionReasons.DataSetIndex,
                (publisherId, dataSetClassId, dataSetMessageIndex));
        }

        // Test dataset writer ID if it is acceptable
        if (!jsonCallbacks.AcceptDataSetWriterId(publisherId, dataSetClassId, dataSetWriterId))
        {
            return (JsonDataSetMessageRejectionReasons.DataSetWriterId,
                (publisherId, dataSetClassId, dataSetWriterId));
        }

        // Test dataset writer name if it is acceptable
        if (!jsonCallbacks.AcceptDataSetWriterName(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName))
        {
            return (JsonDataSetMessageRejectionReasons.DataSetWriterName,
                (publisherId, dataSetClassId, dataSetWriterName));
        }

        // Test dataset message type if it is acceptable
        if (!jsonCallbacks.AcceptDataSetMessageType(publisherId, dataSetWriterId, dataSetWriterName, jsonDataSetMessageType))
        {
            return (JsonDataSetMessageRejectionReasons.DataSetMessageType,
                (publisherId, dataSetWriterId, jsonDataSetMessageType));
        }

        // Test metadata version if it is acceptable
        if (!jsonCallbacks.AcceptMetaDataVersion(publisherId, dataSetClassId, dataSetWriterId, 
                dataSetWriterName, metaDataVersionMajorVersion, metaDataVersionMinorVersion))
        {
            return (JsonDataSetMessageRejectionReasons.MetaDataVersion,
                (publisherId, dataSetClassId, dataSetWriterId, metaDataVersionMajorVersion, metaDataVersionMinorVersion));
        }

        // Test the status code if it is acceptable
        if (!jsonCallbacks.AcceptStatus(publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, statusCode))
        {
            return (JsonDataSetMessageRejectionReasons.Status,
                (publisherId, dataSetClassId, dataSetWriterId, statusCode));
        }

        // None means every filter accepted the dataset.
        return (JsonDataSetMessageRejectionReasons.None, null);

    }

    #endregion
    
    #region Recognition of wire formats

    /// <summary>
    /// Generates all hypotheses in a good order.
    /// </summary>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "TupleTypeAsBacking")]
    private static IEnumerable<(JsonDataSetFieldContentType, JsonEncodingType)> GenerateHypotheses()
    {
        // This order assumes that the more specific syntax has preference
        return new (JsonDataSetFieldContentType, JsonEncodingType)[]
        {
            // Verbose
            (JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode, JsonEncodingType.Verbose),
            (JsonDataSetFieldContentType.DataValueFlatTopLevel, JsonEncodingType.Verbose),
            (JsonDataSetFieldContentType.VariantFlatTopLevelRawMode, JsonEncodingType.Verbose),
            (JsonDataSetFieldContentType.VariantFlatTopLevel, JsonEncodingType.Verbose),
            
            // Compact
            (JsonDataSetFieldContentType.DataValueRawMode, JsonEncodingType.Compact),
            (JsonDataSetFieldContentType.DataValue, JsonEncodingType.Compact),
            (JsonDataSetFieldContentType.VariantRawMode, JsonEncodingType.Compact),
            (JsonDataSetFieldContentType.Variant, JsonEncodingType.Compact),

            // Reversible and non-reversible
            (JsonDataSetFieldContentType.DataValue, JsonEncodingType.Reversible),
            (JsonDataSetFieldContentType.DataValue, JsonEncodingType.NonReversible),
            (JsonDataSetFieldContentType.Variant, JsonEncodingType.Reversible),
            (JsonDataSetFieldContentType.Variant, JsonEncodingType.NonReversible),

            // Raw data
            (JsonDataSetFieldContentType.RawData, JsonEncodingType.Reversible),
            (JsonDataSetFieldContentType.RawData, JsonEncodingType.NonReversible),
        };
    }

    #endregion
    
    [NotNull]
    private ValueResult<(JsonDataSetMessage dataSetMessage, DataSetFieldsData? dataSetFieldsData)>
        ParseDataSetKeepAliveMessage(
            [NotNull] object origin,
            [NotNull] IJsonDecoder3 jsonDecoder3,
            [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
            [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
            [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback,
            object? publisherId, Guid dataSetClassId, ushort dataSetWriterId, string? dataSetWriterName, string? writerGroupName, 
            int dataSetMessageIndex, long sequenceNumber, DateTime timestamp, uint statusCode,
            uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion)
    {
        // Get metadata object; may not be successful, which is OK
        PubSubLocators pubSubLocators;
        // The keep-alive path only builds a deferred provider; metadata is obtained only if a
        // consumer invokes it. The data path below calls the callback eagerly.
        Func<ValueResult<DataSetMetaDataType>>? metaDataResultProvider = null;
        if (dataSetMetaDataCallback != null && jsonMessageParserCallbacks.ShouldParseDataSetDataFields)
        {
            pubSubLocators = new PubSubLocators(publisherId, 0, writerGroupName, dataSetWriterId, dataSetWriterName);
            metaDataResultProvider = () => dataSetMetaDataCallback.ObtainDataSetMetaData(origin,
                pubSubLocators,
                dataSetClassId,
                new ConfigurationVersionDataSelector(metaDataVersionMajorVersion, metaDataVersionMinorVersion, false, true, false),
                false); // The caller may call the callback with quiet=true later again to disable logging, 
                        // but because it is the same result, no harm is done.
        }

        var jsonDataSetMessage = new JsonDataSetMessage(
            dataSetWriterId, dataSetWriterName, publisherId, writerGroupName, dataSetMessageIndex,
            sequenceNumber, timestamp, statusCode,
            metaDataVersionMajorVersion, metaDataVersionMinorVersion,            
            null, null, metaDataResultProvider,
            JsonDataSetMessageType.KeepAlive); // A keep-alive does not have explicit type but is recognized by an absent payload

        // Done
        return ValueResult.Success<(JsonDataSetMessage, DataSetFieldsData?)>(
            (jsonDataSetMessage, null));
    }

    /// <summary>
    /// Parses a dataset or dataset data message and adds it to the list when successful.
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="writerGroupName"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="dataSetMessageAndDataList"></param>
    /// <param name="dataSetMessageIndex"></param>
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private void ParseAndAddDataSetOrDataSetDataMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback,
        [NotNull] string messageId, object? publisherId, string? writerGroupName, Guid dataSetClassId,
        [NotNull] List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)> dataSetMessageAndDataList,
        int dataSetMessageIndex)
    {
        var parseDataSetOrDataSetDataMessageResult = ParseDataSetOrDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                messageId, publisherId, writerGroupName, dataSetClassId, dataSetMessageIndex);
        // A null result means the dataset was rejected by a callback. It is dropped silently here
        // because OnDataSetRejected was already called.
        if (parseDataSetOrDataSetDataMessageResult is not null)
        {
            if (parseDataSetOrDataSetDataMessageResult.Succeeded)
            {       
                var dataSetMessageAndData = parseDataSetOrDataSetDataMessageResult.Value;
                dataSetMessageAndDataList.Add(dataSetMessageAndData);
            }
            else
            {
                // Failed datasets are reported through the callback and left out of the list, so
                // one bad dataset does not fail the whole network message.
                jsonMessageParserCallbacks.OnDataSetFailure(publisherId, dataSetClassId, parseDataSetOrDataSetDataMessageResult);
            }
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="messageId"></param>
    /// <param name="messageType"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)> 
        ParseDataMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, [NotNull] string messageId, [CanBeNull] string? messageType,
        bool retain, bool compressed)
    {
        // Determine the content
        var jsonNetworkMessageContentMask = MessageParsingParameters.AutoRecognizeMessageFormat
            ? JsonNetworkMessageContentMask.PublisherId | JsonNetworkMessageContentMask.DataSetClassId |
              JsonNetworkMessageContentMask.ReplyTo | JsonNetworkMessageContentMask.WriterGroupName
            : jsonMessageParserCallbacks.GetNetworkMessageContentMask();

        // Read publisherId as a string (if any)
        var publisherIdString = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.PublisherId)
            ? jsonDecoder3.ReadString(nameof(JsonDataMessage.PublisherId))
            : null;

        // Read datasetclassid (if any)
        var dataSetClassId = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetClassId)
            ? (Guid)jsonDecoder3.ReadGuid(nameof(JsonDataMessage.DataSetClassId))
            : Guid.Empty;

        // Test network
        var (acceptNetwork, acceptNetworkDetails) = AcceptNetwork(networkMessageParserCallbacks, publisherIdString, dataSetClassId);
        // Network-level rejection is a successful result carrying the reason and details, not a
        // failure.
        if (acceptNetwork != JsonMessageRejectionReasons.None)
        {
            return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                (acceptNetwork, null, acceptNetworkDetails));
        }

        // Ingest publisher ID object(s) if any
        var publisherId = jsonMessageParserCallbacks.IngestPublisherId(publisherIdString);
                    
        // ReplyTo is read so that the value is consumed, and is then discarded.
        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.ReplyTo))
        {
            // This property is reserved for future use as specified in [OPCUA-P14-3.1.8].
            jsonDecoder3.ReadString(nameof(JsonDataMessage.ReplyTo));
        }                    
        
        // Get writer group name (if any)
        string? writerGroupName = null;
        // Both the mask flag and the actual member are required, so a mask that promises
        // WriterGroupName does not fail when it is absent.
        if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.WriterGroupName) &&
            jsonDecoder3.HasField(nameof(JsonDataMessage.WriterGroupName)))
        {
            writerGroupName = jsonDecoder3.ReadString(nameof(JsonDataMessage.WriterGroupName));
        }

        // Read and branch by contained data set message count
        var messages = jsonDecoder3.GetField("Messages");
        
        List<object?>? messageArray = null;
        if (MessageParsingParameters.AutoRecognizeMessageFormat)
        {
            // In auto-recognition, a Messages value that is not a list is treated as a single
            // dataset message.
            messageArray = messages as List<object?>; // Cast
        }
        else if (!jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
        {
            messageArray = messages as List<object?>; // Cast
            if (messageArray == null)
            {
                var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataMessageMessagesArrayExpected, "The OPC UA PubSub JSON message parser " +
                    "expected an array for the " + "Messages" + " field of data message with message ID " +
                    messageId + ".");
                return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                    MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId));
            }
        }

        List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)> dataSetMessageAndDataList;

        if (messageArray == null)
        {
            // Parse a single dataset message
            jsonDecoder3.Stack.Push(messages);
            var parseDataSetOrDataSetDataMessageResult = ParseDataSetOrDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                messageId, publisherId, writerGroupName, dataSetClassId, 0);
            jsonDecoder3.Stack.Pop();
            
            // A rejected single dataset still yields a data message, with an empty dataset list.
            if (parseDataSetOrDataSetDataMessageResult is null) // when data set message was rejected
            {
                dataSetMessageAndDataList = new List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>();
            }
            else if (parseDataSetOrDataSetDataMessageResult.Succeeded)
            {
                var dataSetMessageAndData = parseDataSetOrDataSetDataMessageResult.Value;
                dataSetMessageAndDataList = new List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>() { dataSetMessageAndData };
            }
            else
            {
                // A failed single dataset fails the whole network message, unlike the array path
                // where failures are only reported through the callback.
                return ValueResult.FromFailed<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(parseDataSetOrDataSetDataMessageResult);
            }
        }
        else
        {
            // Parse multiple dataset messages
            dataSetMessageAndDataList =
                ParseDataSetOrDataSetDataMessageArray(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                    networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                    messageId, publisherId, writerGroupName, dataSetClassId, messageArray);
        }
                    
        // Create the message instance
        var jsonDataMessage = new JsonDataMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, writerGroupName, dataSetClassId, null, messageId, messageType, dataSetMessageAndDataList, retain, compressed);

        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonDataMessage, null));
    }

    /// <summary>
    /// Parses a single dataset field.
    /// </summary>
    /// <param name="jsonDecoder3"></param>
    /// <param name="fieldName"></param>
    /// <param name="timestamp"></param>
    /// <param name="statusCode"></param>
    /// <param name="dataSetMetaData"></param>
    /// <param name="fieldMetaData"></param>
    /// <param name="isDeltaFrame"></param>
    /// <param name="jsonDataSetFieldContentType"> </param>
    /// <param name="jsonEncodingType"></param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<DataValue?> ParseDataSetField([NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] string fieldName, DateTime timestamp, uint statusCode,
        DataSetMetaDataType? dataSetMetaData, FieldMetaData? fieldMetaData, bool isDeltaFrame,
        JsonDataSetFieldContentType jsonDataSetFieldContentType, JsonEncodingType jsonEncodingType)
    {
        // If a delta frame, it may be missing from the response
        if (isDeltaFrame && !jsonDecoder3.ReadField(fieldName, out _))
        {
            return ValueResult.Success<DataValue?>(null);
        }
        
        // Raw mode
        var rawMode = jsonDataSetFieldContentType.RawMode();
        
        // The recognized built-in types
        var recognizedBuiltInTypeList = jsonEncodingType == JsonEncodingType.NonReversible
            ? MessageParsingParameters.RecognizedNonReversibleBuiltInTypeList 
            : MessageParsingParameters.RecognizedReversibleOrOptimizedBuiltInTypeList;

        // Relaxed mode
        var relaxed = jsonEncodingType == JsonEncodingType.NonReversible ? RelaxedNonReversible : RelaxedReversibleOrOptimized;
    
        DataValue? dataValue;
        // DataValue content types are decoded with a DataValue reader. Variant and raw content
        // types are read as a Variant and then wrapped.
        if (jsonDataSetFieldContentType.AnyDataValue())
        {
            // It is either an mandatory DataValue, a non-mandatory DataValue, or the parser does it not recognise a field content type directly
            
            if (jsonDataSetFieldContentType.Lossless(jsonEncodingType))
            {
                dataValue = jsonDecoder3.ReadLosslessDataValue(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType);
            }
            else if (jsonDataSetFieldContentType.FlatTopLevelOrRawData())
            {
                dataValue = jsonDecoder3.ReadFlatTopLevelDataValue(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType,
                    rawMode, recognizedBuiltInTypeList, relaxed);
            }
            else
            {
                dataValue = jsonDecoder3.ReadPureRawModeDataValue(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType,
                    recognizedBuiltInTypeList, relaxed);
            }
        }
        else
        {
            Variant variant;

            if (jsonDataSetFieldContentType.Lossless(jsonEncodingType))
            {
                variant = jsonDecoder3.ReadLosslessVariant(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType, relaxed);
            }
            else if (jsonDataSetFieldContentType.FlatTopLevelOrRawData())
            {
                variant = jsonDecoder3.ReadFlatTopLevelOrRawDataVariant(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType,
                    rawMode, recognizedBuiltInTypeList, relaxed);
            }
            else
            {
                variant = jsonDecoder3.ReadPureRawModeVariant(fieldName,
                    dataSetMetaData, fieldMetaData, jsonEncodingType,
                    recognizedBuiltInTypeList, relaxed);
            }

            // ReSharper disable once MergeConditionalExpression
            dataValue = jsonDataSetFieldContentType.AnyVariant()
                ? MessageParser.FieldVariantToDataValue(variant, (StatusCode)statusCode, timestamp, 0) // The last bits should be zeros
                : new DataValue(variant, (StatusCode) statusCode, timestamp);
        }
            
        return ValueResult.Success(dataValue);
    }

    /// <summary>
    /// Parses a data set data message.
    /// </summary>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)> ParseDataSetDataMessage(
        long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, [NotNull] string messageId, object? publisherId, Guid dataSetClassId,
        ushort dataSetWriterId, string? dataSetWriterName, string? writerGroupName, 
        int dataSetMessageIndex, long sequenceNumber, DateTime timestamp, uint statusCode,
        uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion,
        JsonDataSetMessageType jsonDataSetMessageType, bool jsonDataSetMessageTypeIsFromDefault)
    {
        // Smarts
        DataValue?[]? dataValueArray = null;

        // Get field metadata
        Func<ValueResult<DataSetMetaDataType>>? metaDataResultProvider = null;
        DataSetFieldsData? dataSetFieldsData = null;
        
        if (dataSetMetaDataCallback != null && jsonMessageParserCallbacks.ShouldParseDataSetDataFields)
        {
            var pubSubLocators = new PubSubLocators(publisherId, 0, writerGroupName, dataSetWriterId, dataSetWriterName);
            
            var obtainDataSetMetaDataResult = dataSetMetaDataCallback.ObtainDataSetMetaData(
                origin,
                pubSubLocators,
                dataSetClassId,
                new ConfigurationVersionDataSelector(metaDataVersionMajorVersion, metaDataVersionMinorVersion, false, true, false),
                false); // The caller may call the callback with quiet=true later again to disable logging, 
                        // but because it is the same result, no harm is done.
            DataSetMetaDataType? dataSetMetaData;
            if (obtainDataSetMetaDataResult.Succeeded)
            {
                // We're good
                dataSetMetaData = obtainDataSetMetaDataResult.Value;
            }
            else
            {
                // Check if there is a failure, or if the data cannot be recognized otherwise
                // (Failures may occur also with unmodified underlying callbacks, e.g. loading a certificate from a remote authority fails)
                jsonMessageParserCallbacks.OnMetaDataFailure(publisherId, dataSetClassId, 
                    metaDataVersionMajorVersion, metaDataVersionMinorVersion,
                    obtainDataSetMetaDataResult);

                // If it had to be there, then this cannot proceed..
                if (MessageParsingParameters.RequireDataSetMetadata)
                {
                    var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetMetadataRequired, "Metadata " +
                        $"(major version {metaDataVersionMajorVersion}, minor version {metaDataVersionMinorVersion}) " +
                        "is required but not available in the OPC UA PubSub JSON message parser.", obtainDataSetMetaDataResult.Exception);
                    return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                        AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId,
                        dataSetWriterId, sequenceNumber, dataSetWriterName, jsonDataSetMessageType));
                }

                // .. otherwise let's soldier on
                dataSetMetaData = null;
            }
            // The provider always returns the result already obtained, failed or not, so later
            // callers see the same outcome without a second lookup.
            metaDataResultProvider = () => obtainDataSetMetaDataResult;

            // Now decide whether the field names are guaranteed to be complete
            var fieldNames = jsonDecoder3.FieldNames()?.ToList();
            // FieldNames returning null means the current value is not a JSON object, for example
            // a bare number or an array as the payload.
            if (fieldNames is null)
            {
                var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetDataObjectExpected, "The OPC UA PubSub JSON message parser " +
                    "expected an object for the dataset data message.");
                return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData)>(
                    AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId,
                        dataSetWriterId, sequenceNumber, dataSetWriterName, jsonDataSetMessageType));
            }

            bool fieldNamesAreGuaranteedComplete;
            if (dataSetMetaData is null)
            {
                // Without metadata the names come from the JSON object itself. They count as
                // complete unless the message is a delta frame, which may omit fields.
                fieldNamesAreGuaranteedComplete = jsonDataSetMessageType != JsonDataSetMessageType.DeltaFrame;
            }
            else
            {
                // When metadata is known, its field names replace the names found in the JSON
                // object. Fields are then looked up in metadata order, and JSON members not
                // described by the metadata are not parsed.
                fieldNames = dataSetMetaData.Fields.Select(field => field.Name).ToList();
                fieldNamesAreGuaranteedComplete = true;
                // Only a message type that came from the default, not one read from the message,
                // may be downgraded. For example, metadata with 5 fields and a payload with 3
                // members turns a defaulted KeyFrame into a DeltaFrame, so the 2 missing fields
                // are tolerated instead of failing.
                if (jsonDataSetMessageTypeIsFromDefault && jsonDataSetMessageType == JsonDataSetMessageType.KeyFrame)
                {
                    if ((jsonDecoder3.FieldNames()?.Count ?? 0) < fieldNames.Count)
                    {
                        // All the fields are not present.
                        // Override the parameters just parsed from a default.
                        jsonDataSetMessageType = JsonDataSetMessageType.DeltaFrame;
                    }
                }
            }
            
            // Parse with field names, metadata and delta-access requirement
            var parseDataSetDataFieldsResult = ParseDataSetDataFields(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3, jsonMessageParserCallbacks,
                        messageId, publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, sequenceNumber, timestamp, statusCode,
                        dataSetMetaData, fieldNames, fieldNamesAreGuaranteedComplete, jsonDataSetMessageType);
            if (!parseDataSetDataFieldsResult.Succeeded)
            {
                return ValueResult.FromFailed<(JsonDataSetMessage, DataSetFieldsData)>(parseDataSetDataFieldsResult);
            }

            var (dataValueFieldsPartial, dataValueFields, parsedNamespaceTable) = parseDataSetDataFieldsResult.Value;
                        
            // Create an array (as required by the general API) from the fields we parsed
            if (dataSetMetaData is not null)
            {
                // dataValueArray is aligned with the metadata field order. For example, with
                // metadata fields [A, B, C] and a payload holding only A and C, the array becomes
                // [A, null, C].
                var fieldCount = dataSetMetaData.Fields!.Count; // Since we create the data set ourselves via new..
                dataValueArray = new DataValue[fieldCount];
                for (int i = 0; i < fieldCount; i++)
                {
                    // A metadata field with a null name is looked up under the empty string.
                    if (dataValueFields.TryGetValue(dataSetMetaData.Fields![i].Name ?? "", out var dataValue))
                    {
                        dataValueArray[i] = dataValue;
                    }
                }
            }

            // Create the OPC UA wrapper
            dataSetFieldsData = new DataSetFieldsData(dataSetMetaData, dataValueFieldsPartial, dataValueFields, parsedNamespaceTable);
        }
        
        // Create the message instance
        var jsonDataSetMessage = new JsonDataSetMessage(
            dataSetWriterId, dataSetWriterName, publisherId, writerGroupName, dataSetMessageIndex,
            sequenceNumber, timestamp, statusCode,
            metaDataVersionMajorVersion, metaDataVersionMinorVersion,
            null, dataValueArray, metaDataResultProvider,
            jsonDataSetMessageType);

        // Done
        return ValueResult.Success((jsonDataSetMessage, dataSetFieldsData!));
    }

    /// <summary>
    /// Analyses a JSON DataSetField (given by its field name) and parses it into a DataValue object.
    /// </summary>
    /// <param name="jsonDecoder3"> </param>
    /// <param name="jsonCallbacks"> </param>
    /// <param name="messageId"> </param>
    /// <param name="publisherId"> </param>
    /// <param name="dataSetClassId"> </param>
    /// <param name="dataSetWriterId"> </param>
    /// <param name="dataSetWriterName"> </param>
    /// <param name="sequenceNumber"> </param>
    /// <param name="timestamp"></param>
    /// <param name="statusCode"></param>
    /// <param name="dataSetMetaData"></param>
    /// <param name="fieldNames"></param>
    /// <param name="fieldNamesAreGuaranteedComplete"></param>
    /// <param name="jsonDataSetMessageType"></param>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(Dictionary<int, DataValue?> dataValueDictionaryPartial,
        Dictionary<string, DataValue?> dataValueDictionary, NamespaceTable namespaceTable)> 
        ParseDataSetDataFields(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks,
        [NotNull] string messageId, object? publisherId, Guid dataSetClassId, ushort dataSetWriterId, string? dataSetWriterName, 
        long sequenceNumber, DateTime timestamp, uint statusCode,
        DataSetMetaDataType? dataSetMetaData, [NotNull, ItemNotNull] IReadOnlyList<string> fieldNames, bool fieldNamesAreGuaranteedComplete,
        JsonDataSetMessageType jsonDataSetMessageType)
    {
        // Prepare a namespace table for the decoder
        var serviceMessageContext = (ServiceMessageContext)jsonDecoder3.Context;
        // The decoder context gets a fresh namespace table for every dataset. This keeps namespace
        // indices from one dataset from leaking into the next. The context is cast to
        // ServiceMessageContext, so a decoder with another context type throws here.
        serviceMessageContext.SetNamespaceUris(new NamespaceTable());

        // Load the namespace table; important if reading with metadata
        if (dataSetMetaData is not null)
        {
            // ReSharper disable once PossibleMultipleEnumeration
            serviceMessageContext.NamespaceUris.Update(dataSetMetaData.GetNamespaceArray());
        }

        // Decide branch
        JsonDataSetFieldContentType jsonDataSetFieldContentType;
        JsonEncodingType jsonEncodingType;

        if (MessageParsingParameters.AutoRecognizeMessageFormat)
        {
            // Recognize the format
            var recognizeResult = RecognizeDataFieldsFormat(tickReceived, dateTimeOffsetReceived, 
                origin, jsonDecoder3, messageId, publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, 
                sequenceNumber, fieldNames, jsonDataSetMessageType);
            if (!recognizeResult.Succeeded)
            {
                return ValueResult.FromFailed<(Dictionary<int, DataValue?>, Dictionary<string, DataValue?>, NamespaceTable)>(recognizeResult);
            }
            (jsonDataSetFieldContentType, jsonEncodingType) = recognizeResult.Value;
        }
        else
        {
            // Determine the format
            var jsonDataSetMessageContentMask = jsonCallbacks.GetDataSetMessageContentMask(
                publisherId, dataSetClassId);
            var jsonDataSetFieldContentMask = jsonCallbacks.GetDataSetFieldContentMask(
                publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName);
            var jsonMessageSpecificationLevel = MessageParsingParameters.SpecificationLevel;
            jsonEncodingType = JsonPubSubUtilities.DetermineDataSetFieldEncodingType(jsonDataSetMessageContentMask,
                jsonDataSetFieldContentMask, jsonMessageSpecificationLevel);
            jsonDataSetFieldContentType = JsonPubSubUtilities.DetermineDataSetFieldContentType(
                jsonDataSetMessageContentMask, jsonDataSetFieldContentMask, jsonMessageSpecificationLevel, jsonEncodingType);
        }

        // Iterate through the fields in the metadata order (since metadata was available)
        var isDeltaFrame = jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame;
        var dataValueFieldsPartial = new Dictionary<int, DataValue?>(fieldNames.Count);
        var dataValueFields = new Dictionary<string, DataValue?>(fieldNames.Count);
        int index = 0;
        foreach (var fieldName in fieldNames)
        {
            // Look up the metadata for the field, e.g. for a Variant
            var fieldMetaData = dataSetMetaData?.Fields?.FirstOrDefault(data => data?.Name == fieldName); 
                
            // Parse the pure JSON decoded value for its datatype
            var parseFieldResult = ParseDataSetField(jsonDecoder3, fieldName, timestamp, statusCode,
                dataSetMetaData, fieldMetaData, isDeltaFrame, jsonDataSetFieldContentType, jsonEncodingType);
            if (!parseFieldResult.Succeeded)
            {
                return ValueResult.FromFailed<(Dictionary<int, DataValue?>, Dictionary<string, DataValue?>, NamespaceTable)>(parseFieldResult);
            }
            var dataValue = parseFieldResult.Value;
            if (dataValue is not null)
            {
                dataValueFields[fieldName] = dataValue;
                // The index-keyed dictionary is filled only when the field list is known to be
                // complete. Otherwise an index would not identify a field position reliably.
                // Skipped delta fields still advance the index, so positions stay aligned with
                // fieldNames.
                if (fieldNamesAreGuaranteedComplete)
                {
                    dataValueFieldsPartial[index] = dataValue;
                }
            }

            index++;
        } // foreach DataSetField

        // Get the namespace array
        var parsedNamespaceTable = (jsonEncodingType.IsOptimized() || dataSetMetaData is null)
            ? jsonDecoder3.Context.NamespaceUris
            : null;
        
        // Done
        return ValueResult.Success((dataValueFieldsPartial, dataValueFields, parsedNamespaceTable));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="writerGroupName"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="dataSetMessageIndex"></param>
    /// <returns></returns>
    [CanBeNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonDataSetMessage dataSetMessage, DataSetFieldsData? dataSetFieldsData)>? ParseDataSetMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback,
        [NotNull] string messageId, object? publisherId, string? writerGroupName, Guid dataSetClassId,
        int dataSetMessageIndex)
    {
        var jsonDataSetMessageContentMask =
            MessageParsingParameters.AutoRecognizeMessageFormat
                ? JsonDataSetMessageContentMask.DataSetWriterId | JsonDataSetMessageContentMask.MetaDataVersion |
                  JsonDataSetMessageContentMask.SequenceNumber | JsonDataSetMessageContentMask.Timestamp |
                  JsonDataSetMessageContentMask.Status | JsonDataSetMessageContentMask.MessageType |
                  JsonDataSetMessageContentMask.DataSetWriterName | JsonDataSetMessageContentMask.PublisherId |
                  JsonDataSetMessageContentMask.WriterGroupName | JsonDataSetMessageContentMask.MinorVersion
                : jsonMessageParserCallbacks.GetDataSetMessageContentMask(publisherId, dataSetClassId);
        

        // Get values that don't depend on further logic
        string? dataSetWriterName = null;
        ushort dataSetWriterId = 0;
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterId))
        {
            // DataSetWriterId may arrive as a JSON string or as a number. A string is first tried
            // as a UInt16. For example, "42" gives writer ID 42.
            if (jsonDecoder3.ReadField(nameof(JsonDataSetMessage.DataSetWriterId), out object o) && o is string)
            {
                // Expecting this to be writer ID as a string, in accord with [*-5.1.7.4-p9]
                var value = jsonDecoder3.ReadString(nameof(JsonDataSetMessage.DataSetWriterId));

                // Convert the string to a UInt16 number
                if (ConvertUtilities.TryToUInt16(value, CultureInfo.InvariantCulture, out dataSetWriterId) != null)
                {
                    // The string is not a UInt16 number
                    if (RelaxedDataSetWriterId)
                    {
                        // Here we break the requirement in [*-5.1.7.4-p9] that it would have to be a number in a string; we put it into the name field...
                        dataSetWriterName = value;
                    }
                    else
                    {
                        // Strict conformance - this is not OK 
                        var result = ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData?)>(
                            MessageParser.AddMessageDetails(new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetWriterIdStringInvalid,
                                $"In the OPC UA PubSub JSON message parser, the {nameof(JsonDataSetMessage.DataSetWriterId)} field " +
                                $"is a string, and it has an invalid value \"{value}\"" +
                                " that cannot be converted to a UInt16."),
                            tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId)); 
                        jsonMessageParserCallbacks.OnDataSetFailure(publisherId, dataSetClassId, result);
                    }
                }
            }
            else
            {
                dataSetWriterId = jsonDecoder3.ReadUInt16(nameof(JsonDataSetMessage.DataSetWriterId));
            }
        }

        // This runs after the writer ID step, so an explicit DataSetWriterName takes precedence
        // over a name taken from a non-numeric DataSetWriterId.
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.DataSetWriterName) &&
            jsonDecoder3.HasField(nameof(JsonDataSetMessage.DataSetWriterName)))
        {
            dataSetWriterName = jsonDecoder3.ReadString(nameof(JsonDataSetMessage.DataSetWriterName));
        }

        // A PublisherId in the dataset message replaces the one passed in from the network message
        // header, for this dataset only.
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.PublisherId) &&
            jsonDecoder3.HasField(nameof(JsonDataSetMessage.PublisherId)))
        {
            // Read publisher ID as a string
            var publisherIdString = jsonDecoder3.ReadString(nameof(JsonDataSetMessage.PublisherId));
            // Ingest publisher ID objects if any
            publisherId = jsonMessageParserCallbacks.IngestPublisherId(publisherIdString);
        }

        // Note that overriding of the writer group name is intentional, since it may be retrieved from the data set message
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.WriterGroupName) &&
            jsonDecoder3.HasField(nameof(JsonDataSetMessage.WriterGroupName)))
        {
            writerGroupName = jsonDecoder3.ReadString(nameof(JsonDataSetMessage.WriterGroupName));
        }

        // Note that sequence numbers at data set levels are only negotiated via the information model [*-7.2.4.4.8], do not require transmission
        long sequenceNumber = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.SequenceNumber) &&
                              jsonDecoder3.HasField("SequenceNumber")
            ? jsonDecoder3.ReadUInt32("SequenceNumber")
            : -1;

        // Without the MetaDataVersion flag the version defaults to 0.0. It is null only when the
        // flag is set and the read produced nothing. Auto-recognition tolerates that, and later
        // the version counts as 0.0.
        ConfigurationVersionDataType? metaDataVersion = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MetaDataVersion)
            ? jsonDecoder3.ReadEncodeable<ConfigurationVersionDataType>("MetaDataVersion")
            : new ConfigurationVersionDataType();
        if (metaDataVersion is null && !MessageParsingParameters.AutoRecognizeMessageFormat)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataMetaDataVersionMissing,
                "In the OPC UA PubSub JSON message parser, the " +
                "MetaDataVersion" + " structure is missing.");
            return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName));
        }

        // With this, minor version may be present even if major version is not
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MinorVersion) &&
            !jsonDecoder3.HasField("MetaDataVersion"))
        {
            // MetaDataVersion can still be null here in auto-recognition mode, so a structure is
            // created to hold the minor version.
            metaDataVersion ??= new();
            metaDataVersion.MinorVersion = jsonDecoder3.ReadUInt32("MinorVersion");
        }

        var timestamp = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Timestamp)
            ? jsonDecoder3.ReadDateTime(nameof(JsonDataSetMessage.Timestamp))
            : DateTime.MinValue;

        // A missing Status member means Good.
        StatusCode statusCode = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.Status) &&
                                jsonDecoder3.HasField("Status")
            ? jsonDecoder3.ReadStatusCode("Status")
            : StatusCodes.Good;

        // Default message type - don't change even if reading below fails
        var jsonDataSetMessageType =
            jsonMessageParserCallbacks.GetDefaultDataSetMessageType(publisherId, dataSetMessageIndex, dataSetWriterId, dataSetWriterName);
        bool jsonDataSetMessageTypeIsFromDefault = true;

        // Message type
        if (jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.MessageType))
        {
            var messageType = jsonDecoder3.ReadString("MessageType");
            // An absent or null MessageType keeps the default and leaves the "from default" flag
            // set, which allows the KeyFrame-to-DeltaFrame downgrade later.
            if (messageType is not null)
            {
                if (!JsonDataSetMessageTypeUtilities.TryParseJson(messageType, out jsonDataSetMessageType))
                {
                    var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataMetaDataVersionMissing,
                        "In the OPC UA PubSub JSON message parser, the " +
                        $"{"MessageType"} (for the dataset) has an invalid value, \"{messageType}\".");
                    return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData?)>(
                        AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName));
                }
                jsonDataSetMessageTypeIsFromDefault = false;
            }
        }

        // Test the data set message if it is acceptable
        var (dataSetMessageRejectionReasons, dataSetMessageRejectionDetails) = AcceptDataSet(jsonMessageParserCallbacks,
            publisherId, dataSetMessageIndex, writerGroupName, dataSetClassId, dataSetWriterId,
            dataSetWriterName, jsonDataSetMessageType,
            metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0,
            statusCode.Code);
        // Rejection returns null rather than a failed result. Callers treat null as "skipped on
        // purpose", and the rejection has already been reported through OnDataSetRejected.
        if (dataSetMessageRejectionReasons != JsonDataSetMessageRejectionReasons.None)
        {
            jsonMessageParserCallbacks.OnDataSetRejected(publisherId, dataSetClassId, dataSetMessageRejectionReasons, dataSetMessageRejectionDetails);
            return null;
        }

        // Test for "keep-alive"
        if (!jsonDecoder3.HasField("Payload"))
        {
            return ParseDataSetKeepAliveMessage(origin, jsonDecoder3, networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, writerGroupName, dataSetMessageIndex, sequenceNumber, timestamp, statusCode.Code,
                metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0);
        }

        // Parse the payload
        var payloadField = jsonDecoder3.GetField("Payload");
        if (payloadField == null)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetMessagePayloadMissing,
                "In the OPC UA PubSub JSON message parser, the " +
                $"{"Payload"} field is missing from the DataSetMessage.");
            return ValueResult.Failure<(JsonDataSetMessage, DataSetFieldsData?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName, jsonDataSetMessageType));
        }
        // The payload becomes the decoder's current object, so field reads in
        // ParseDataSetDataMessage are relative to it. The Pop restores the dataset message object.
        jsonDecoder3.Stack.Push(payloadField);
        var parseResult = ParseDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
            networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
            messageId, publisherId, dataSetClassId, dataSetWriterId, dataSetWriterName, writerGroupName,
            dataSetMessageIndex, sequenceNumber, timestamp, statusCode.Code,
            metaDataVersion?.MajorVersion ?? 0, metaDataVersion?.MinorVersion ?? 0, 
            jsonDataSetMessageType, jsonDataSetMessageTypeIsFromDefault);
        jsonDecoder3.Stack.Pop();
        return parseResult;
    }

    /// <summary>
    /// Parses either a dataset message (with a header), or a dataset data message (payload only).
    /// </summary>
    [CanBeNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>? ParseDataSetOrDataSetDataMessage(
        long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback,
        [NotNull] string messageId, object? publisherId, string? writerGroupName, Guid dataSetClassId,
        int dataSetMessageIndex)
    {
        // Decide whether there is a dataset message header
        bool hasDataSetMessageHeader;
        // In auto-recognition, the presence of either DataSetWriterId or Payload means a dataset
        // message header. An object with neither is treated as a bare payload.
        if (MessageParsingParameters.AutoRecognizeMessageFormat)
        {
            hasDataSetMessageHeader = HasDataSetMessageHeader(jsonDecoder3);
        }
        else
        {
            var networkMessageContentMask = jsonMessageParserCallbacks.GetNetworkMessageContentMask();
            hasDataSetMessageHeader = networkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader);
        }

        if (hasDataSetMessageHeader)
        {
            return ParseDataSetMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                messageId, publisherId, writerGroupName, dataSetClassId, dataSetMessageIndex);
        }

        // Default message type, since there is no header
        var jsonDataSetMessageType =
            jsonMessageParserCallbacks.GetDefaultDataSetMessageType(publisherId, dataSetMessageIndex, 0, null);

        // Test the data set message if it is acceptable
        var (dataSetMessageRejectionReasons, dataSetMessageRejectionDetails) = AcceptDataSet(jsonMessageParserCallbacks,
            publisherId, dataSetMessageIndex, writerGroupName, dataSetClassId, 0,
            null, jsonDataSetMessageType, 0, 0, 0);
        if (dataSetMessageRejectionReasons != JsonDataSetMessageRejectionReasons.None)
        {
            jsonMessageParserCallbacks.OnDataSetRejected(publisherId, dataSetClassId, dataSetMessageRejectionReasons, dataSetMessageRejectionDetails);
            return null;
        }

        // Parse the payload
        return ParseDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
            networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
            messageId, publisherId, dataSetClassId, 0, null, writerGroupName,
            dataSetMessageIndex, -1, DateTime.MinValue, 0,
            0, 0, jsonDataSetMessageType, true);
    }
    
    /// <summary>
    /// Parses JSON as an array of DataSet or DataSetData messages.
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="networkMessageParserCallbacks"></param>
    /// <param name="jsonMessageParserCallbacks"></param>
    /// <param name="dataSetMetaDataCallback"></param>
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="writerGroupName"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="list"></param>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)> ParseDataSetOrDataSetDataMessageArray(
        long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback,
        [NotNull] string messageId, object? publisherId, string? writerGroupName, Guid dataSetClassId,
        [NotNull, ItemCanBeNull] List<object?> list)
    {
        // Get and prepare some values
        var count = list.Count;
        var resultList = new List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>();

        // An empty Messages array yields an empty list, which still produces a data message with
        // no datasets.
        if (count == 0)
        {
            return resultList;
        }

        // Parse each item
        var stack = jsonDecoder3.Stack;
        int dataSetMessageIndex = 0;
        foreach (var o in list)
        {
            // Each list element is made the decoder's current object for the duration of its
            // parse.
            stack.Push(o);
            ParseAndAddDataSetOrDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, jsonDecoder3,
                networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                messageId, publisherId, writerGroupName, dataSetClassId, resultList, dataSetMessageIndex);
            stack.Pop();
            dataSetMessageIndex++;
        }

        return resultList;
    }

    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>>
        ParseDataSetOrDataSetDataMessageArray(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] JsonTextReader jsonTextReader,
        [NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
        [NotNull] IJsonMessageParserCallbacks jsonMessageParserCallbacks,
        [CanBeNull] IDataSetMetaDataCallback? dataSetMetaDataCallback, [NotNull] string messageId, object? publisherId, string? writerGroupName, Guid dataSetClassId)
    {
        // Prepare a result object
        var resultList = new List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>();
        
        // Comments and other trivial values are skipped until '[' but not after that
        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
        while ((jsonTextReader.TokenType == JsonToken.None || jsonTextReader.TokenType == JsonToken.Comment) && jsonTextReader.Read())
        {
        }

        // Check if array
        if (jsonTextReader.TokenType != JsonToken.StartArray)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetOrDataSetDataMessageStartArrayExpected, "When parsing dataset or dataset data message array, " +
                "the OPC UA PubSub JSON message parser expected '[' (start of array), " +
                $"but encountered a token of type '{jsonTextReader.TokenType}' instead.");
            return ValueResult.Failure<List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId));
        }

        // Skip comments and trivial values after '['
        // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
        while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
        {
        }

        // Get empty arrays out of the way early
        if (jsonTextReader.TokenType == JsonToken.EndArray)
        {
            return ValueResult.Success(resultList);
        }

        // Proper array, process its elements

        // Prepare
        var jsonDecoder3 = new JsonDecoder3(typeof(object), jsonTextReader, ServiceMessageContext);
        var fieldNameCapturingJsonDecoder = new FieldNameCapturingJsonDecoder(jsonDecoder3);
        // Decoder state is reset between array elements but not before the first one, which is
        // read with the freshly constructed decoder.
        bool shouldReset = false;
        int dataSetMessageIndex = 0;

        // Iterate through elements
        do
        {
            // Clear state in the underlying JSON algorithm
            if (shouldReset)
            {
                jsonDecoder3.Reset();
            }

            // Parse it
            try
            {
                ParseAndAddDataSetOrDataSetDataMessage(tickReceived, dateTimeOffsetReceived, origin, fieldNameCapturingJsonDecoder,
                    networkMessageParserCallbacks, jsonMessageParserCallbacks, dataSetMetaDataCallback,
                    messageId, publisherId, writerGroupName, dataSetClassId, resultList, dataSetMessageIndex);
            }
            catch (Exception exception) when (JsonDecoderUtilities.IsExpectedException(exception))
            {
                MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin,
                    fieldNameCapturingJsonDecoder.LastFieldName, fieldNameCapturingJsonDecoder.FieldPath,
                    fieldNameCapturingJsonDecoder.LastFieldPosition);
                throw;
            }

            // Skip to next element
            // ReSharper disable once EmptyEmbeddedStatement  // because this is a noisy C# “anti-pattern”; bug: additional empty embedded statement block for some reason not detected
            while (jsonTextReader.Read() && jsonTextReader.TokenType == JsonToken.Comment)
            {
            }
            // The index advances for every element, including rejected or failed ones, so it
            // always equals the element's position in the JSON array.
            shouldReset = true;
            dataSetMessageIndex++;
        } while (jsonTextReader.TokenType == JsonToken.StartObject);
    
        // Check for end of array
        if (jsonTextReader.TokenType != JsonToken.EndArray)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataSetOrDataSetDataMessageEndArrayExpected, $"When parsing dataset or dataset data message array, " +
                "the OPC UA PubSub JSON message parser expected ']' (end of array), " +
                $"but encountered a token of type '{jsonTextReader.TokenType}' instead.");
            return ValueResult.Failure<List<(JsonDataSetMessage dataSetMessage, DataSetFieldsData dataSetFieldsData)>>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId));
        }

        // Done
        return ValueResult.Success(resultList);
    }

    /// <summary>
    /// Analyses the format of a JSON DataSet (given by its fields).
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param> 
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="dataSetWriterId"></param>
    /// <param name="dataSetWriterName"></param>
    /// <param name="sequenceNumber"></param>
    /// <param name="fieldNames"></param>
    /// <param name="jsonDataSetMessageType"></param>
    [NotNull]
    private ValueResult<(JsonDataSetFieldContentType JsonDataSetFieldContentType, JsonEncodingType JsonEncodingType)>
        RecognizeDataFieldsFormat(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] string messageId, object? publisherId, Guid dataSetClassId, ushort dataSetWriterId, string? dataSetWriterName,
        long sequenceNumber, [NotNull, ItemNotNull] IReadOnlyList<string> fieldNames,
        JsonDataSetMessageType jsonDataSetMessageType)
    {
        // Recognition scores every hypothesis against the same fields and keeps the best one. A
        // field judged Minus disqualifies the hypothesis with a count of -1. A field judged Plus
        // adds one. Any other sign leaves the count unchanged. The sentinel values of -1 can only
        // survive when every hypothesis is disqualified, and that case is reported as failure
        // further down.
        var bestHypothesis = (JsonDataSetFieldContentType)(-1);
        var bestEncoding = (JsonEncodingType)(-1);
        int bestCount = -1;
        foreach (var (hypFieldContentType, hypEncodingType) in GenerateHypotheses())
        {
            // The recognized built-in types
            var hypRecognizedBuiltInTypeList = hypEncodingType == JsonEncodingType.NonReversible
                ? MessageParsingParameters.RecognizedNonReversibleBuiltInTypeList 
                : MessageParsingParameters.RecognizedReversibleOrOptimizedBuiltInTypeList;

            // Relaxed mode
            var hypRelaxed = hypEncodingType == JsonEncodingType.NonReversible
                ? RelaxedNonReversible 
                : RelaxedReversibleOrOptimized;

            var count = 0;
            foreach (var fieldName in fieldNames)
            {
                var field = jsonDecoder3.GetField(fieldName);
                // In a delta frame an absent field is neither a vote for nor against the
                // hypothesis. So when any field is missing, the count cannot reach
                // fieldNames.Count and every hypothesis is evaluated.
                if (jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame && field is null)
                {
                    // It's OK to be missing
                    continue;
                }
                
                var ourDataValueSign = JsonDecoderUtilities.IsDataSetField(field,
                    hypFieldContentType, hypEncodingType,
                    hypRecognizedBuiltInTypeList, hypRelaxed);
                if (ourDataValueSign == Sign.Minus)
                {
                    count = -1;
                    break;
                }
                else if (ourDataValueSign == Sign.Plus)
                {
                    count++;
                }
            }

            // The comparison is strictly greater, so on a tie the hypothesis listed earlier in
            // GenerateHypotheses wins. For example, with 3 fields, if VariantFlatTopLevel scores 2
            // and DataValue/Compact also scores 2, VariantFlatTopLevel is kept.
            if (count > bestCount)
            {
                bestHypothesis = hypFieldContentType;
                bestEncoding = hypEncodingType;
                bestCount = count;
                // A hypothesis that matches every field ends the search at once. For example, with
                // 4 fields and a count of 4, no later hypothesis is tried. With an empty field
                // list, the first hypothesis scores 0, which equals Count, so it is chosen
                // immediately.
                if (count == fieldNames.Count)
                {
                    break;
                }
            }
        }

        // A negative best count means every hypothesis was disqualified by at least one field.
        if (bestCount < 0)
        {
            var exception = new UAEngineException(UAPubSubEngineErrorCodes.JsonDataFieldFormatRecognitionFailed,
                "Cannot recognize data fields format in OPC UA PubSub JSON message parser.");
            return ValueResult.Failure<(JsonDataSetFieldContentType, JsonEncodingType)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName, jsonDataSetMessageType));
        }

        return ValueResult.Success((bestHypothesis, bestEncoding));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="jsonCallbacks"></param>
    /// <param name="messageId"></param>
    /// <param name="messageType"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>
        ParseEndpointsMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks, [NotNull] string messageId, [CanBeNull] string? messageType,
        bool retain, bool compressed)
    {
        // Read publisherId as a string
        var publisherIdString = jsonDecoder3.ReadString(nameof(JsonServerEndpointsMessage.PublisherId));
        if (publisherIdString is null)
        {
            var exception = new CustomException("The mandatory PublisherID is missing from the JSON ServerEndpoints discovery message in " + 
                "OPC UA PubSub JSON message parser.").SetErrorId("BriviNex.{165D9808}");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }
                    
        // Timestamp
        var timestamp = jsonDecoder3.ReadDateTime(nameof(JsonServerEndpointsMessage.Timestamp));

        // ServerEndpoints
        EndpointDescriptionCollection? serverEndpoints = null;
        if (jsonCallbacks.ShouldParseDiscoveryMessageBodies)
        {
            // The endpoints array is cast to a collection. It stays null when discovery bodies are
            // not parsed.
            serverEndpoints = (EndpointDescriptionCollection)(EndpointDescription[])
                jsonDecoder3.ReadEncodeableArray(nameof(JsonServerEndpointsMessage.Endpoints), typeof(EndpointDescription), null);
        }

        // Ingest publisher ID object(s) if any
        var publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);
                    
        // Create the message instance
        var jsonServerEndpointsMessage = new JsonServerEndpointsMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, messageId, messageType, timestamp.ToUniversalTime(), serverEndpoints, retain, compressed);

        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonServerEndpointsMessage, null));
    }
    
    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="jsonCallbacks"></param>
    /// <param name="messageId"></param>
    /// <param name="messageType"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <param name="relaxed"></param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>
        ParseMetaDataMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks, [NotNull] string messageId, [CanBeNull] string? messageType,
        bool retain, bool compressed, bool relaxed)
    {
        // Read PublisherId as a string
        var publisherIdString = jsonDecoder3.ReadString(nameof(JsonMetaDataMessage.PublisherId));
        // The only caller passes relaxed = true, so a missing PublisherId does not fail a metadata
        // message.
        if (!relaxed && publisherIdString == null)
        {
            var exception = new CustomException("The mandatory PublisherID is missing from the JSON DataSetMetaData discovery message in " + 
                                                "OPC UA PubSub JSON message parser.").SetErrorId("BriviNex.{D8E0F058}");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }
                    
        // DataSetWriterId
        var dataSetWriterId = jsonDecoder3.ReadUInt16(nameof(JsonMetaDataMessage.DataSetWriterId));

        // MetaData
        DataSetMetaDataType? metaData = null;
        if (jsonCallbacks.ShouldParseDataSetMetaData)
        {
            // Metadata is read through the relaxed type.
            metaData = jsonDecoder3.ReadEncodeable<RelaxedDataSetMetaDataType>(nameof(JsonMetaDataMessage.MetaData));
        }

        // DataSetWriterName
        var dataSetWriterName = jsonDecoder3.ReadString(nameof(JsonMetaDataMessage.DataSetWriterName));
                    
        // Timestamp
        var timestamp = jsonDecoder3.ReadDateTime(nameof(JsonMetaDataMessage.Timestamp));
                    
        // WriterGroupName
        var writerGroupName = jsonDecoder3.ReadString(nameof(JsonMetaDataMessage.WriterGroupName));
                    
        // Ingest publisher ID object(s) if any
        var publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);
                    
        // Create the message instance
        var jsonMetaDataMessage = new JsonMetaDataMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, writerGroupName, messageId, messageType, timestamp.ToUniversalTime(),
            dataSetWriterId, dataSetWriterName, metaData, retain, compressed);

        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonMetaDataMessage, null));
    }
    
    /// <summary>
    /// 
    /// </summary>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="jsonDecoder3"></param>
    /// <param name="jsonCallbacks"></param>
    /// <param name="messageId"></param>
    /// <param name="messageType"></param>
    /// <param name="retain"></param>
    /// <param name="compressed"></param>
    /// <returns></returns>
    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, 
        object? RejectionDetails)> ParseStatusMessage(long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks, [NotNull] string messageId, [CanBeNull] string? messageType,
        bool retain, bool compressed)
    {
        // Read publisherId as a string
        var publisherIdString = jsonDecoder3.ReadString(nameof(JsonStatusMessage.PublisherId));
        if (publisherIdString == null)
        {
            var exception = new CustomException("The mandatory PublisherID is missing from the JSON Status discovery message in " + 
                "OPC UA PubSub JSON message parser.").SetErrorId("BriviNex.{75575449}");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }
                    
        // Timestamp
        var timestamp = jsonDecoder3.ReadDateTime(nameof(JsonStatusMessage.Timestamp));
                    
        // When bodies are skipped, the status fields keep their defaults: not cyclic, Disabled,
        // and DateTime.MinValue.
        bool isCyclic = false;
        PubSubState status = PubSubState.Disabled;
        DateTime nextReportTime = DateTime.MinValue;
        if (jsonCallbacks.ShouldParseDiscoveryMessageBodies)
        {
            // IsCyclic
            isCyclic = jsonDecoder3.ReadBoolean(nameof(JsonStatusMessage.IsCyclic));
                        
            // Status
            status = (PubSubState)jsonDecoder3.ReadEnumerated(nameof(JsonStatusMessage.Status), typeof(PubSubState));

            // NextReportTime
            nextReportTime = jsonDecoder3.ReadDateTime(nameof(JsonStatusMessage.NextReportTime));
        }
                    
        // Ingest publisher ID object(s) if any
        var publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);

        // Create the message instance
        var jsonStatusMessage = new JsonStatusMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, messageId, messageType, timestamp.ToUniversalTime(), isCyclic, status, nextReportTime,
            retain, compressed);
        
        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonStatusMessage, null));
    }

    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>
        ParseConnectionMessage(long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks, [NotNull] string messageId, [CanBeNull] string? messageType,
        bool retain, bool compressed)
    {
        // Read publisherId as a string
        var publisherIdString = jsonDecoder3.ReadString(nameof(JsonPubSubConnectionMessage.PublisherId));
        if (publisherIdString == null)
        {
            var exception = new CustomException("The mandatory PublisherID is missing from the JSON PubSubConnection discovery message in " + 
                "OPC UA PubSub JSON message parser.").SetErrorId("BriviNex.{0B6ECDAA}");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }

        // Timestamp
        var timestamp = jsonDecoder3.ReadDateTime(nameof(JsonPubSubConnectionMessage.Timestamp));

        // PubSubConnection
        PubSubConnectionDataType? connection = null;
        if (jsonCallbacks.ShouldParseDiscoveryMessageBodies)
        {
            connection = jsonDecoder3.ReadEncodeable<PubSubConnectionDataType>(nameof(JsonPubSubConnectionMessage.Connection));
        }

        // Ingest publisher ID object(s) if any
        var publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);

        // Create the message instance
        var jsonPubSubConnectionMessage = new JsonPubSubConnectionMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, messageId, messageType, timestamp.ToUniversalTime(), connection,
            retain, compressed);

        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonPubSubConnectionMessage, null));
    }

    [NotNull]
    [Throws(typeof(FormatException)), Throws(typeof(IOException)), Throws(typeof(JsonException)), Throws(typeof(OverflowException)), Throws(typeof(ServiceResultException))]
    private ValueResult<(JsonMessageRejectionReasons JsonMessageRejectionReason, JsonUAMessage? JsonUAMessage, object? RejectionDetails)>
        ParseApplicationMessage(long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] IJsonDecoder3 jsonDecoder3,
        [NotNull] IJsonMessageParserCallbacks jsonCallbacks, [NotNull] string messageId, 
        [CanBeNull] string? messageType, bool retain, bool compressed)
    {
        // Read publisherId as a string
        var publisherIdString = jsonDecoder3.ReadString(nameof(JsonApplicationDescriptionMessage.PublisherId));
        if (publisherIdString == null)
        {
            var exception = new CustomException("The mandatory PublisherID is missing from the JSON ApplicationDescription discovery message in " + 
                "OPC UA PubSub JSON message parser.").SetErrorId("BriviNex.{2C5482E0}");
            return ValueResult.Failure<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
                AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin));
        }

        // Timestamp
        var timestamp = jsonDecoder3.ReadDateTime(nameof(JsonApplicationDescriptionMessage.Timestamp));

        // Description
        ApplicationDescription? description = null;
        StringCollection? serverCapabilities = null;
        if (jsonCallbacks.ShouldParseDiscoveryMessageBodies)
        {
            description = jsonDecoder3.ReadEncodeable<ApplicationDescription>(nameof(JsonApplicationDescriptionMessage.Description));

            // ServerCapabilities
            serverCapabilities = jsonDecoder3.ReadStringArray(nameof(JsonApplicationDescriptionMessage.ServerCapabilities));
        }

        // Ingest publisher ID object(s) if any
        var publisherId = jsonCallbacks.IngestPublisherId(publisherIdString);

        // Create the message instance
        var jsonApplicationDescriptionMessage = new JsonApplicationDescriptionMessage(tickReceived, dateTimeOffsetReceived, origin,
            publisherId, messageId, messageType, timestamp.ToUniversalTime(), description, serverCapabilities,
            retain, compressed);

        // All fine
        return ValueResult.Success<(JsonMessageRejectionReasons, JsonUAMessage?, object?)>(
            (JsonMessageRejectionReasons.None, jsonApplicationDescriptionMessage, null));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="exception"> </param>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"></param>
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="dataSetWriterId"> </param>
    /// <param name="sequenceNumber"> </param>
    /// <param name="dataSetWriterName"> </param>
    [NotNull]
    protected static Exception AddMessageDetails([NotNull] Exception exception,
        long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] string messageId, [CanBeNull] object? publisherId, Guid dataSetClassId, 
        ushort dataSetWriterId, long sequenceNumber, [CanBeNull] string? dataSetWriterName)
    {
        // Sanity
        Always.RequiresNotNull(exception);
        Always.RequiresNotNull(origin);
        Always.RequiresNotNull(messageId);
        
        // Ordinary details
        var exception2 = MessageParser.AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, 
            messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber);
        
        // JSON-specific details
        exception2.AddDetail($@"Dataset writer name ""{dataSetWriterName}"".");

        return exception2;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="exception"> </param>
    /// <param name="tickReceived"></param>
    /// <param name="dateTimeOffsetReceived"></param>
    /// <param name="origin"> </param>
    /// <param name="messageId"></param>
    /// <param name="publisherId"></param>
    /// <param name="dataSetClassId"></param>
    /// <param name="dataSetWriterId"></param>
    /// <param name="sequenceNumber"></param>
    /// <param name="dataSetWriterName"></param>
    /// <param name="jsonDataSetMessageType"></param>
    [NotNull]
    protected static Exception AddMessageDetails([NotNull] Exception exception,
        long tickReceived, DateTimeOffset dateTimeOffsetReceived,
        [NotNull] object origin,
        [NotNull] string messageId, [CanBeNull] object? publisherId, Guid dataSetClassId, 
        ushort dataSetWriterId, long sequenceNumber, [CanBeNull] string? dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType)
    {
        // Sanity
        Always.RequiresNotNull(exception);
        Always.RequiresNotNull(origin);
        Always.RequiresNotNull(messageId);
        
        // Ordinary details
        var exception2 = AddMessageDetails(exception, tickReceived, dateTimeOffsetReceived, origin, 
            messageId, publisherId, dataSetClassId, dataSetWriterId, sequenceNumber, dataSetWriterName);
        
        // JSON-specific details
        exception2.AddDetail($"JSON dataset message type {jsonDataSetMessageType}.");

        return exception2;
    }
  
    /// <summary>
    /// 
    /// </summary>
    /// <param name="callbacks"></param>
    /// <param name="publisherIdString"> </param>
    /// <param name="dataSetClassId"></param>
    private static (JsonMessageRejectionReasons jsonMessageRejectionReasons, object? details)
        AcceptNetwork([NotNull] INetworkMessageParserCallbacks callbacks,
            [CanBeNull] string? publisherIdString, Guid dataSetClassId)
    {
        // Test for publisher id
        if (!callbacks.AcceptPublisherId(publisherIdString, true))
        {
            // A failing publisher check returns the string as details. A failing class ID check
            // returns the tuple of publisher ID string and class ID.
            return (JsonMessageRejectionReasons.PublisherId, publisherIdString);
        }

        // Test for dataset class id if it is acceptable
        if (!callbacks.AcceptDataSetClassId(publisherIdString, dataSetClassId))
        {
            return (JsonMessageRejectionReasons.DataSetClassId, (publisherIdString, dataSetClassId));
        }

        // Success
        return (JsonMessageRejectionReasons.None, null);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="jsonDecoder3"></param>
    /// <returns></returns>
    private static bool HasUAMessageHeader([NotNull] IJsonDecoder3 jsonDecoder3)
    {
        // Both members are required for a network message header.
        return jsonDecoder3.HasField(nameof(JsonUAMessage.MessageId)) &&
               jsonDecoder3.HasField(nameof(JsonUAMessage.MessageType));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="jsonDecoder3"></param>
    /// <returns></returns>
    private static bool HasDataSetMessageHeader([NotNull] IJsonDecoder3 jsonDecoder3)
    {
        // Either member is enough to count as a dataset message header.
        return jsonDecoder3.HasField(nameof(JsonDataSetMessage.DataSetWriterId)) || // DataSetWriterId
               jsonDecoder3.HasField("Payload"); // Payload
    }

    /// <summary>
    /// Indicates if the relaxed DataSetWriterId test is to be used.
    /// </summary>
    /// <remarks>
    /// This legacy mode implies that DataSetWriterId is a string, and does not comply with the specification,
    /// that clearly specifies either an U.Int16 number or a name that follows string syntax. As an extension to the specification,
    /// this parser (and probably many others) has been designed to accept both. Large limitation though is that both cannot be used
    /// in an application unless it is relaxed.
    /// </remarks>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool RelaxedDataSetWriterId => true;

    /// <summary>
    /// Indicates if the relaxed non-reversible encoding behavior is to be used.
    /// </summary>
    /// <remarks>
    /// This is a legacy compatibility mode in which if a dataset is found that is compliant
    /// with respect to RawData non-reversible encoding but not with respect to ExtensionObject value member part,
    /// the message is parsed either way. As opposed to complete validation failure.
    /// </remarks>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool RelaxedNonReversible => true;
    
    /// <summary>
    /// Indicates if the relaxed reversible or optimized encoding behavior is to be used.
    /// </summary>
    /// <remarks>
    /// This is a legacy compatibility mode applied to decoding a "RawData" member as if it had statically an Array type,
    /// even if it is only a RawData member and not an Array variant. This helps with messages coming, incorrecty, in such raw format in optimized mode.
    /// </remarks>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool RelaxedReversibleOrOptimized => true;
}
