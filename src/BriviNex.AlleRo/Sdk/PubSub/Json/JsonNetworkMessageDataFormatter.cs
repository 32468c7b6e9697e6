/*
 * Writes the data part of a JSON network message by calling the emitter delegate that comes with
 * each data set message. When the mask selects a single data set message, only the first element's
 * emitter runs, and its output is the entire data part. Otherwise the outputs are enclosed in a
 * JSON array, with commas and optional line breaks written through a StreamWriter placed over the
 * same stream. Because emitters write to the raw stream, the writer is flushed before each emitter
 * call so that separators and element bytes keep their order. The third tuple member is not read
 * here.
 */
using System;
using System.IO;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using Opc.Ua;
using Opc.Ua2;

using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// This class is not stateless; it must not be shared between threads, and not used as if it was.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class JsonNetworkMessageDataFormatter : JsonUAMessageFormatter
    {
        /// <summary>
        /// Inserts data sets into JSON.
        /// </summary>
        [NotNull]
        public OperationResult Format(JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
            [NotNull] (JsonDataSetMessage jsonDataSetMessage, Func<JsonDataSetMessage, Stream, OperationResult>? DataSetMessageDataEmitter, bool SingleDataSetMessageNoArray)[] jsonDataSetMessageElementArray,
            [NotNull] Stream stream)
        {
            Always.RequiresAllNotNull(jsonDataSetMessageElementArray, nameof(jsonDataSetMessageElementArray));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                // In single-message mode, no brackets or separators are written and any further
                // array elements are ignored.
                if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
                {
                    // There must be only one
                    var (jsonDataSetMessage, dataSetMessageDataEmitter, _) = jsonDataSetMessageElementArray[0];
                    // The emitter's result is returned unchanged, whether it succeeded or failed.
                    return dataSetMessageDataEmitter!(jsonDataSetMessage!, stream);
                }

                using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, true))
                {
                    // This indentation is for the closing bracket, one level shallower than the
                    // elements.
                    string? outerIndentation = GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.NetworkMessageData, 0, jsonNetworkMessageContentMask);
                    streamWriter.Write("[");
                    // Despite its name, the flag becomes true after the first element is written,
                    // so every later element is preceded by a comma. For example, three elements
                    // give "[e1,e2,e3]" when no prettification is configured.
                    bool first = false;
                    // When the configured level is below NetworkMessageData this is null, and
                    // NewLineAsNeeded writes nothing, keeping the array on one line.
                    string? indentation = GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.NetworkMessageData, 1, jsonNetworkMessageContentMask);
                    foreach (var (jsonDataSetMessage, dataSetMessageDataEmitter, _) in jsonDataSetMessageElementArray)
                    {
                        if (first)
                        {
                            streamWriter.Write(",");
                        }
                        // Each element starts on its own indented line when prettification is on.
                        NewLineAsNeeded(streamWriter, indentation);
                        // NOTE: We need the following flush because we are writing directly to the stream (not to the stream writer).
                        streamWriter.Flush();

                        // The emitter writes to the underlying stream, after the bracket, comma
                        // and indentation that were just flushed.
                        OperationResult operationResult = dataSetMessageDataEmitter!(jsonDataSetMessage!, stream);
                        // Processing stops at the first failing element, and that element's result
                        // is returned.
                        if (!operationResult.Succeeded)
                        {
                            return operationResult;
                        }

                        first = true;
                    }
                    // An empty element array yields "[]", with a line break before the bracket
                    // only when prettified.
                    NewLineAsNeeded(streamWriter, outerIndentation);
                    streamWriter.Write("]");
                    // Operation result
                    return OperationResult.Success;
                }
            }
            catch (Exception exception)
            {
                // Only exceptions the encoder utilities classify as expected are turned into a
                // failed result; the rest are rethrown.
                if (JsonEncoder2Utilities.IsExpectedException(exception))
                {
                    // Only executed for ServiceResultException, nothing is executed otherwise.
                    (exception as ServiceResultException)?.ImproveMessage();
                    return ValueResult.Failure(exception);
                }

                throw;
            }
        }
    }
}
