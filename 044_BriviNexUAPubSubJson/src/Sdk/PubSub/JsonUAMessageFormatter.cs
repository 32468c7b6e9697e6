using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.UAPubSubJson.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>An abstract base class for formatters of the UA PubSub JSON messages.</summary>
    public abstract class JsonUAMessageFormatter : MessageFormatter
    {
        /// <summary>Get the JSON encoding.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        protected static Encoding JsonEncoding => InitializeJsonEncoding.Value;

        /// <summary>Format the PublisherId member.</summary>
        /// <param name="publisherId">The raw publisherId (that may be null).</param>
        [NotNull]
        protected static string FormatPublisherId([CanBeNull] object? publisherId)
        {
            // A null publisher id becomes an empty string, so the field is still written.
            if (publisherId == null)
                return string.Empty;

            if (publisherId is string publisherIdText)
                return publisherIdText;

            // Non-string ids are formatted with the invariant culture, so output does not depend
            // on the host's culture.
            return publisherId.FormatToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Format a UA message header.</summary>
        /// <param name="jsonUAMessage">The source <see cref="JsonUAMessage"/>.</param>
        /// <param name="jsonEncoder">The JsonEncoder to write to.</param>
        /// <param name="innerIndentation">Indentation of the message.</param>
        /// <param name="publisherIdEnabled">True if the publisherId is enabled.</param>
        [NotNull]
        protected static OperationResult FormatUAMessageHeader(
            [NotNull] JsonUAMessage jsonUAMessage,
            [NotNull] JsonEncoder jsonEncoder,
            [CanBeNull] string? innerIndentation,
            bool publisherIdEnabled)
        {
            Always.RequiresNotNull(jsonUAMessage, nameof(jsonUAMessage));
            Always.RequiresNotNull(jsonEncoder, nameof(jsonEncoder));

            string? messageId = jsonUAMessage.MessageId;
            // The check comes before any write, so a null MessageId leaves nothing in the encoder.
            if (messageId is null)
                return OperationResult.Failure(new UAEngineException(24201,
                    "The MessageId value is mandatory and therefore cannot be null in the OPC UA PubSub JSON message formatter."));

            jsonEncoder.WriteString("MessageId", messageId, innerIndentation);

            string? messageType = jsonUAMessage.MessageType;
            // MessageId has already been written at this point, so a null MessageType returns a
            // failure after partial output.
            if (messageType is null)
                return OperationResult.Failure(new UAEngineException(24202,
                    "The MessageType value is mandatory and therefore cannot be null in the OPC UA PubSub JSON message formatter."));

            jsonEncoder.WriteString("MessageType", messageType, innerIndentation);

            if (publisherIdEnabled)
                jsonEncoder.WriteString("PublisherId", FormatPublisherId(jsonUAMessage.PublisherId),
                    innerIndentation);

            return OperationResult.Success;
        }

        /// <summary>New Line a as needed.</summary>
        /// <param name="textWriter">Represents a writer that can write a sequential series of characters. This class is abstract.</param>
        /// <param name="indentation">The indentation.</param>
        protected static void NewLineAsNeeded([NotNull] TextWriter textWriter, [CanBeNull] string? indentation)
        {
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            // A null indentation means prettification is off at this level, so nothing is written,
            // not even a newline.
            if (indentation == null) return;
            textWriter.WriteLine();
            textWriter.Write(indentation);
        }

        /// <summary>Gets indent level.</summary>
        /// <param name="jsonMetaDataMessagePrettificationLevel">Json metadata message prettification level.</param>
        [Pure]
        private static int GetIndentLevel(
            JsonMetaDataMessagePrettificationLevel jsonMetaDataMessagePrettificationLevel)
        {
            // -1 for None is never used for output, since the level comparison in the caller
            // returns null first.
            return jsonMetaDataMessagePrettificationLevel switch
            {
                JsonMetaDataMessagePrettificationLevel.None => -1,
                JsonMetaDataMessagePrettificationLevel.MetaDataMessage => 0,
                JsonMetaDataMessagePrettificationLevel.MetaData => 1,
                _ => 2
            };
        }

        /// <summary>Get indent level.</summary>
        /// <param name="jsonNetworkMessagePrettificationLevel">JsonNetworkMessagePrettificationLevel.</param>
        /// <param name="jsonNetworkMessageContentMask">JsonNetworkMessageContentMask.</param>
        [Pure]
        private static int GetIndentLevel(
            JsonNetworkMessagePrettificationLevel jsonNetworkMessagePrettificationLevel,
            JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
        {
            // Each level nests one deeper only when its enclosing wrapper is written. With all
            // three masks set and single mode off: network message 0, data 1, dataset message 2,
            // dataset data 3.
            int networkMessageLevel = 0;
            int networkMessageDataLevel = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader)
                ? networkMessageLevel + 1
                : networkMessageLevel;
            // In single mode there is no array, so the dataset message sits at the same depth as
            // the network message data.
            int dataSetMessageLevel = !jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage)
                ? networkMessageDataLevel + 1
                : networkMessageDataLevel;
            int dataSetMessageDataLevel = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader)
                ? dataSetMessageLevel + 1
                : dataSetMessageLevel;
            return jsonNetworkMessagePrettificationLevel switch
            {
                JsonNetworkMessagePrettificationLevel.None => -1,
                JsonNetworkMessagePrettificationLevel.NetworkMessage => networkMessageLevel,
                JsonNetworkMessagePrettificationLevel.NetworkMessageData => networkMessageDataLevel,
                JsonNetworkMessagePrettificationLevel.DataSetMessage => dataSetMessageLevel,
                JsonNetworkMessagePrettificationLevel.DataSetMessageData => dataSetMessageDataLevel,
                _ => dataSetMessageDataLevel + 1
            };
        }

        /// <summary>Message formatting parameters.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        /// <summary>Message formatting parameters.</summary>
        [InvalidValue((string?)null, typeof(ArgumentNullException))]
        [NotNull]
        public JsonMessageFormattingParameters MessageFormattingParameters
        {
            get => _messageFormattingParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _messageFormattingParameters = value;
            }
        }

        /// <summary>Get indentation for the content elements of the metadata message.</summary>
        /// <param name="requiredMetaDataMessagePrettificationLevel">Returns indentation only if the prettification level for meta data messages is at least this.</param>
        /// <param name="offset">Offset of the indentation.</param>
        /// <returns>Indentation string or null.</returns>
        [CanBeNull]
        protected string? GetMetaDataMessageIndentation(JsonMetaDataMessagePrettificationLevel requiredMetaDataMessagePrettificationLevel, int offset)
        {
            Always.Requires(offset >= 0);

            // The configured level must reach the required level, so lower settings give null and
            // compact output.
            if (MessageFormattingParameters.MetaDataMessagePrettificationLevel < requiredMetaDataMessagePrettificationLevel)
                return null;

            int indentLevel = GetIndentLevel(requiredMetaDataMessagePrettificationLevel) + offset;
            // For example, MetaData level 1 with offset 1 repeats IndentChars twice.
            return MessageFormattingParameters.IndentChars.Repeat(indentLevel);
        }

        /// <summary>Get indentation for the content elements of the network message.</summary>
        /// <param name="requiredNetworkMessagePrettificationLevel">Returns indentation only if the prettification level for network messages is at least this.</param>
        /// <param name="offset">Offset of the indentation.</param>
        /// <param name="jsonNetworkMessageContentMask">JsonNetworkMessageContentMask.</param>
        /// <returns>Indentation string or null.</returns>
        [CanBeNull]
        protected string? GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel requiredNetworkMessagePrettificationLevel, int offset, JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
        {
            Always.Requires(offset >= 0);

            if (MessageFormattingParameters.NetworkMessagePrettificationLevel < requiredNetworkMessagePrettificationLevel)
                return null;

            int indentLevel = GetIndentLevel(requiredNetworkMessagePrettificationLevel, jsonNetworkMessageContentMask) + offset;
            return MessageFormattingParameters.IndentChars.Repeat(indentLevel);

        }

        /// <summary>Initializes JsonEncoding.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull]
        private static readonly Initialize<Encoding> InitializeJsonEncoding = new Initialize<Encoding>( () =>
            new UTF8Encoding(false)
            );

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
