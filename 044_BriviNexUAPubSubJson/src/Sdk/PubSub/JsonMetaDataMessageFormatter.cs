/*
 * Writes a metadata message as one JSON object: the common header, the DataSetWriterId, the
 * DataSetMetaDataType encodeable and, from IEC2019Five on, the DataSetWriterName. Everything is
 * written through a JsonEncoder over a StreamWriter that leaves the caller's stream open.
 * Indentation follows the metadata prettification level rather than the network message settings.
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
    /// Formatter of <see cref="JsonMetaDataMessage"/> objects.
    /// </summary>
    public class JsonMetaDataMessageFormatter : JsonUAMessageFormatter
    {
        /// <summary>
        /// Write formatted JSON version of <see cref="JsonMetaDataMessage"/> object into the specified stream. 
        /// </summary>
        /// <param name="jsonMetaDataMessage">The JSON metadata message.</param>
        /// <param name="stream">The stream to write to.</param>
        [NotNull]
        public OperationResult Format(
            [NotNull] JsonMetaDataMessage jsonMetaDataMessage,
            [NotNull] Stream stream)
        {
            Always.RequiresNotNull(jsonMetaDataMessage, nameof(jsonMetaDataMessage));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                using (var writer = new StreamWriter(stream, JsonEncoding, 1024, true))
                {
                    JsonEncoder jsonEncoder = JsonEncoderUtilities.Create(ServiceMessageContext, true, writer,
                        false);
                    // The MetaDataMessage level is 0, so fields get IndentChars once and the
                    // closing below gets an empty string; if prettification is below
                    // MetaDataMessage, both are null.
                    string? innerIndentation = GetMetaDataMessageIndentation(
                        JsonMetaDataMessagePrettificationLevel.MetaDataMessage, 1);
                    // PublisherId is always requested here. A null MessageId or MessageType makes
                    // this method return the header step's failure instead of throwing.
                    OperationResult operationResult = FormatUAMessageHeader(jsonMetaDataMessage, jsonEncoder, innerIndentation, true);
                    if (!operationResult.Succeeded)
                        return operationResult;

                    // DataSetWriterId, as a chunk-defining field, cannot be omitted, although some samples claim it can.
                    jsonEncoder.WriteUInt16("DataSetWriterId", jsonMetaDataMessage.DataSetWriterId, innerIndentation);

                    // The metadata is written through the encoder as a DataSetMetaDataType
                    // encodeable, after the header and writer id.
                    jsonEncoder.WriteEncodeable("MetaData", jsonMetaDataMessage.MetaData, typeof(DataSetMetaDataType),
                        innerIndentation);

                    if (MessageFormattingParameters.SpecificationLevel >= JsonMessageFormattingSpecificationLevel.IEC2019Five)
                    {
                        jsonEncoder.WriteString("DataSetWriterName", jsonMetaDataMessage.DataSetWriterName,
                            innerIndentation);
                    }

                    // Disposing the writer after Close flushes the final text into the stream.
                    jsonEncoder.Close(GetMetaDataMessageIndentation(
                        JsonMetaDataMessagePrettificationLevel.MetaDataMessage, 0));

                    return OperationResult.Success;
                }
            }
            catch (Exception exception)
            {
                // Unexpected exceptions are rethrown unchanged; only the expected ones become a
                // failed result.
                if (JsonEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception);

                throw;
            }
        }
    }
}
