/*
 * Serves as the base class for the JSON PubSub formatters. It holds the replaceable formatting
 * parameters, a shared UTF-8 encoding without a byte order mark, the common header writer, and the
 * indentation helpers. An indentation is either null, meaning stay on one line, or IndentChars
 * repeated by a nesting depth. For metadata messages the depth comes from the prettification level
 * alone; for network messages it also depends on which wrapping layers the content mask enables.
 * Derived formatters pass these strings to the encoder and to NewLineAsNeeded, so the configured
 * prettification level decides where line breaks appear.
 */
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using Opc.Ua;
using Opc.Ua2;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class JsonUAMessageFormatter : MessageFormatter
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        protected static Encoding JsonEncoding => InitializeJsonEncoding.Value;

        /// <summary>
        /// UTF8Encoding(false) has no preamble, so none of the StreamWriters that derived
        /// formatters open on the caller's stream, some of them mid-message, inserts a byte order
        /// mark.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly BaseLib.Internal.Initialize<Encoding> InitializeJsonEncoding =
            new BaseLib.Internal.Initialize<Encoding>(() => new UTF8Encoding(false));

        /// <summary>
        /// Null becomes an empty string and strings pass through as they are; any other value is
        /// formatted with the invariant culture, so the output does not depend on the current
        /// thread's culture.
        /// </summary>
        [NotNull]
        protected static string FormatPublisherId([CanBeNull] object? publisherId)
        {
            if (publisherId == null)
                return "";
            if (publisherId is string publisherIdStr)
                return publisherIdStr;
            return publisherId.FormatToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Writes the header fields in a fixed order: MessageId, MessageType, then PublisherId and
        /// WriterGroupName if enabled. MessageId and MessageType are mandatory, and a null in
        /// either yields a failure result. If MessageType is the null one, MessageId has already
        /// been written to the encoder.
        /// </summary>
        [NotNull]
        protected static OperationResult FormatUAMessageHeader([NotNull] JsonUAMessage jsonUAMessage, [NotNull] JsonEncoder2 jsonEncoder, [CanBeNull] string innerIndentation, bool publisherIdEnabled,
            bool writerGroupNameEnabled)
        {
            Always.RequiresNotNull(jsonUAMessage, nameof(jsonUAMessage));
            Always.RequiresNotNull(jsonEncoder, nameof(jsonEncoder));

            string? messageId = jsonUAMessage.MessageId;
            if (messageId == null)
                return OperationResult.Failure(new UAEngineException(
                    UAPubSubEngineErrorCodes.JsonMessageIdNull,
                    "The MessageId value is mandatory and therefore cannot be null in the OPC UA PubSub JSON message formatter."));
            jsonEncoder.WriteString("MessageId", messageId, innerIndentation);

            string? messageType = jsonUAMessage.MessageType;
            if (messageType == null)
                return OperationResult.Failure(new UAEngineException(
                    UAPubSubEngineErrorCodes.JsonMessageTypeNull,
                    "The MessageType value is mandatory and therefore cannot be null in the OPC UA PubSub JSON message formatter."));
            jsonEncoder.WriteString("MessageType", messageType, innerIndentation);

            if (publisherIdEnabled)
            {
                jsonEncoder.WriteString("PublisherId", FormatPublisherId(jsonUAMessage.PublisherId), innerIndentation);
            }
            if (writerGroupNameEnabled)
            {
                // A null WriterGroupName is written as an empty string rather than being left out.
                jsonEncoder.WriteString("WriterGroupName", jsonUAMessage.WriterGroupName??"", innerIndentation);
            }

            return OperationResult.Success;
        }

        /// <summary>
        /// A null indentation writes nothing. An empty string still produces a line break, just
        /// without any leading indent.
        /// </summary>
        protected static void NewLineAsNeeded([NotNull] TextWriter textWriter, [CanBeNull] string? indentation)
        {
            Always.RequiresNotNull(textWriter, nameof(textWriter));

            if (indentation != null)
            {
                textWriter.WriteLine();
                textWriter.Write(indentation);
            }
        }

        /// <summary>
        /// Maps a metadata prettification level to a base nesting depth: None is -1,
        /// MetaDataMessage is 0, MetaData is 1, and Full or any other value is 2.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private static int GetIndentLevel(JsonMetaDataMessagePrettificationLevel jsonMetaDataMessagePrettificationLevel)
        {
            switch (jsonMetaDataMessagePrettificationLevel)
            {
                case JsonMetaDataMessagePrettificationLevel.None:
                    return -1;
                case JsonMetaDataMessagePrettificationLevel.MetaDataMessage:
                    return 0;
                case JsonMetaDataMessagePrettificationLevel.MetaData:
                    return 1;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Each wrapping layer enabled by the mask adds one level: the network message header
        /// object, the array used when SingleDataSetMessage is off, and the data set message
        /// header. For example, with NetworkMessageHeader and DataSetMessageHeader set and
        /// SingleDataSetMessage clear, NetworkMessage gives 0, NetworkMessageData 1, DataSetMessage
        /// 2, DataSetMessageData 3, and deeper levels 4. With no flags set, the values are 0, 0, 1,
        /// 1 and 2.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private static int GetIndentLevel(JsonNetworkMessagePrettificationLevel jsonNetworkMessagePrettificationLevel, JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
        {
            int offset = 0;
            int networkMessageHeaderOffset = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader) ? offset + 1 : offset;
            int dataSetMessageOffset =
                !jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage)
                    ? networkMessageHeaderOffset + 1
                    : networkMessageHeaderOffset;
            int dataSetMessageHeaderOffset = jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader)
                ? dataSetMessageOffset + 1
                : dataSetMessageOffset;
            switch (jsonNetworkMessagePrettificationLevel)
            {
                case JsonNetworkMessagePrettificationLevel.None:
                    return -1;
                case JsonNetworkMessagePrettificationLevel.NetworkMessage:
                    return offset;
                case JsonNetworkMessagePrettificationLevel.NetworkMessageData:
                    return networkMessageHeaderOffset;
                case JsonNetworkMessagePrettificationLevel.DataSetMessage:
                    return dataSetMessageOffset;
                case JsonNetworkMessagePrettificationLevel.DataSetMessageData:
                    return dataSetMessageHeaderOffset;
                default:
                    return dataSetMessageHeaderOffset + 1;
            }
        }

        /// <summary>
        /// The setter rejects null, which keeps the backing field non-null for every formatting
        /// call.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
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

        /// <summary>
        /// Returns null when the configured level ranks below the required one, treating higher
        /// enum values as more prettification. Otherwise the depth is the base level plus offset.
        /// For example, with the required level MetaDataMessage and offset 1, the depth is 0 + 1 =
        /// 1, giving one IndentChars.
        /// </summary>
        [CanBeNull]
        protected string? GetMetaDataMessageIndentation(JsonMetaDataMessagePrettificationLevel requiredMetaDataMessagePrettificationLevel, int offset)
        {
            Always.Requires(offset >= 0, nameof(offset));

            if (MessageFormattingParameters.MetaDataMessagePrettificationLevel < requiredMetaDataMessagePrettificationLevel)
                return null;

            int indentLevel = GetIndentLevel(requiredMetaDataMessagePrettificationLevel) + offset;
            return MessageFormattingParameters.IndentChars.Repeat(indentLevel);
        }

        /// <summary>
        /// Works like the metadata variant, but the depth also depends on the content mask. For
        /// example, NetworkMessageData with offset 1 and NetworkMessageHeader set gives 1 + 1 = 2
        /// repetitions of IndentChars.
        /// </summary>
        [CanBeNull]
        protected string? GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel requiredNetworkMessagePrettificationLevel, int offset, JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
        {
            Always.Requires(offset >= 0, nameof(offset));

            if (MessageFormattingParameters.NetworkMessagePrettificationLevel < requiredNetworkMessagePrettificationLevel)
                return null;

            int indentLevel = GetIndentLevel(requiredNetworkMessagePrettificationLevel, jsonNetworkMessageContentMask) + offset;
            return MessageFormattingParameters.IndentChars.Repeat(indentLevel);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
