/*
 * Writes the Messages part of a network message, either one DataSet message on its own or a JSON
 * array of them. Each element comes with the function that formats it, and that function writes
 * straight into the same stream. The array brackets, commas and line breaks go through a
 * StreamWriter, so the writer is flushed before each element to keep the bytes in order. The first
 * element failure stops the loop and is returned.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.UAPubSubJson.Sdk.Extensions;
using BriviNex.UAPubSubJson.Sdk.Utilities;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Formatter of networkMessages/Data object.
    /// </summary>
    public class JsonNetworkMessageDataFormatter : JsonUAMessageFormatter
    {
        /// <summary>
        /// Write formatted JSON version networkMessages/Data object into the specified stream: 
        /// </summary>
        /// <param name="jsonNetworkMessageContentMask">Json network message content mask.</param>
        /// <param name="jsonDataSetMessageElementArray">The to-be-formatted JSON DataSet message elements.</param>
        /// <param name="stream">The stream to write to.</param>
        [NotNull]
        public OperationResult Format(
            JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
            [NotNull] (JsonDataSetMessage jsonDataSetMessage,
                    Func<JsonDataSetMessage, Stream, OperationResult> formatFunction, bool multiple)[] jsonDataSetMessageElementArray,
            [NotNull] Stream stream)
        {
            Always.RequiresAllNotNull(jsonDataSetMessageElementArray, nameof(jsonDataSetMessageElementArray));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                // With SingleDataSetMessage set, only the first element is formatted, with no
                // brackets, and the rest are ignored, so the array needs at least one element
                // here.
                if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
                {
                    (JsonDataSetMessage jsonDataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult>
                            formatFunction, bool _) = jsonDataSetMessageElementArray[0];
                    return formatFunction(jsonDataSetMessage, stream);
                }
                else
                {
                    using (var writer = new StreamWriter(stream, JsonEncoding, 1024, true))
                    {
                        // The brackets sit at the NetworkMessageData level and the elements one
                        // deeper. With NetworkMessageHeader set, that level is 1, so the closing
                        // bracket gets one IndentChars and the elements get two.
                        string? containerIndentation = GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.NetworkMessageData, 0, jsonNetworkMessageContentMask);

                        writer.Write("[");
                        bool isAnyElementWritten = false;
                        string? innerIndentation = GetNetworkMessageIndentation(
                            JsonNetworkMessagePrettificationLevel.NetworkMessageData, 1, jsonNetworkMessageContentMask);
                        foreach ((JsonDataSetMessage jsonDataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult> formatFunction, bool _) in jsonDataSetMessageElementArray)
                        {
                            // A comma goes before every element except the first, so none trails
                            // the last one.
                            if (isAnyElementWritten)
                                writer.Write(",");
                            NewLineAsNeeded(writer, innerIndentation);
                            // The bracket, comma and indentation must reach the stream before the
                            // element function writes its own bytes directly.
                            writer.Flush();
                            OperationResult operationResult = formatFunction(jsonDataSetMessage, stream);
                            // On failure, the array is left unclosed and the element's result is
                            // returned as is.
                            if (!operationResult.Succeeded)
                                return operationResult;
                            isAnyElementWritten = true;
                        }
                        // An empty array still yields a valid "[]", with a line break before the
                        // bracket only when prettified. The final text is flushed when the writer
                        // is disposed.
                        NewLineAsNeeded(writer, containerIndentation);
                        writer.Write("]");

                        return OperationResult.Success;
                    }
                }
            }
            catch (Exception exception)
            {
                if (JsonEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception);

                throw;
            }
        }
    }
}
