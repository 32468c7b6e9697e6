/*
 * Writes an OPC UA PubSub JSON metadata message to a caller's stream. The public Format chooses
 * the output path from the configured metadata prettification level. Below Full, the encoder
 * writes straight to the stream. At Full, the message is encoded into a memory buffer, re-parsed
 * with Newtonsoft's JToken, and written out fully indented. The private Format extends a copy of
 * the service message context with the metadata's namespaces, then writes the shared header, the
 * writer id, the metadata, and version-dependent fields. Expected encoder exceptions become failed
 * results, and other exceptions propagate.
 */
using BriviNex.EasyOpc.UA.PubSub.Json;
using System;
using System.IO;
using System.Xml;
using Newtonsoft.Json.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using Opc.Ua;
using Opc.Ua2;

using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class JsonMetaDataMessageFormatter : JsonUAMessageFormatter
    {
        [NotNull]
        public OperationResult Format([NotNull] JsonMetaDataMessage jsonMetaDataMessage, [NotNull] Stream stream)
        {
            Always.RequiresNotNull(jsonMetaDataMessage, nameof(jsonMetaDataMessage));
            Always.RequiresNotNull(stream, nameof(stream));

            // Below Full the encoder writes straight to the caller's stream, indenting
            // only as far as the configured level allows.
            if (MessageFormattingParameters.MetaDataMessagePrettificationLevel < JsonMetaDataMessagePrettificationLevel.Full)
            {
                // The last argument keeps the caller's stream open, so disposing the writer only
                // flushes its buffered text into the stream.
                using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, true))
                {
                     return Format(jsonMetaDataMessage, streamWriter);
                }
            }

            // At Full, the encoder's own indentation is not used; the whole message is re-indented
            // after encoding, which requires the complete text first.
            using (var memoryStream = new MemoryStream())
            {
                // Build the message in the memory stream.
                using (var streamWriter = new StreamWriter(memoryStream, JsonEncoding, 1024, true))
                {
                    OperationResult operationResult = Format(jsonMetaDataMessage, streamWriter);
                    // The failure is returned before anything reaches the caller's stream, so the
                    // partly built buffer is simply dropped.
                    if (!operationResult.Succeeded)
                    {
                        return operationResult;
                    }
                }
                // The inner writer was disposed (and so flushed) above; the buffer is rewound so
                // ReadToString sees the message from its first byte.
                memoryStream.Seek(0, SeekOrigin.Begin);
                // Parse and format the message nicely
                string formattedMessage =
                    JToken.Parse(memoryStream.ReadToString(JsonEncoding)).ToString(Newtonsoft.Json.Formatting.Indented);
                // Write the message with formatting to the output stream
                using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, true))
                {
                    streamWriter.Write(formattedMessage);
                }
                return OperationResult.Success;
            }
        }

        [NotNull]
        private OperationResult Format([NotNull] JsonMetaDataMessage jsonMetaDataMessage, [NotNull] StreamWriter streamWriter)
        {
            try
            {
                // Just taking the reference, without cloning
                DataSetMetaDataType metaData = jsonMetaDataMessage.MetaData;
                // Namespaces are appended to a clone rather than to ServiceMessageContext itself.
                ServiceMessageContext serviceMessageContext = ServiceMessageContext.Clone();
                // When MetaData is null, it is going to fail later anyway, so no need to special case here.
                StringCollection? namespaces = metaData?.Namespaces;
                if (namespaces != null)
                {
                    // The metadata's own namespace URIs are added to the encoder's table before
                    // any field is written.
                    serviceMessageContext.NamespaceUris.AppendRange(namespaces);
                }
                JsonEncoder2 jsonEncoder = JsonEncoder2Utilities.Create(serviceMessageContext,
                    JsonPubSubUtilities.DetermineMessageEncodingType(MessageFormattingParameters.SpecificationLevel),
                    MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04,
                    streamWriter, false);

                // This is null unless the configured level reaches MetaDataMessage; at that level
                // it is IndentChars repeated once (level 0 plus offset 1), putting each field one
                // step inside the object.
                string? innerIndentation = GetMetaDataMessageIndentation(JsonMetaDataMessagePrettificationLevel.MetaDataMessage, 1);

                // PublisherId is always written for metadata messages, while WriterGroupName is
                // written only from specification level 1.05.01 upward.
                OperationResult operationResult = FormatUAMessageHeader(jsonMetaDataMessage, jsonEncoder, innerIndentation, true,
                    MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_05_01);
                if (!operationResult.Succeeded)
                {
                    return operationResult;
                }
                jsonEncoder.WriteUInt16("DataSetWriterId", jsonMetaDataMessage.DataSetWriterId, innerIndentation);
                jsonEncoder.WriteEncodeable("MetaData", metaData, typeof(DataSetMetaDataType), innerIndentation);
                // DataSetWriterName and Timestamp are emitted only from specification level 1.04
                // upward; older levels produce just the header, writer id and metadata.
                if (MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04)
                {
                    jsonEncoder.WriteString("DataSetWriterName", jsonMetaDataMessage.DataSetWriterName, innerIndentation);
                }
                if (MessageFormattingParameters.SpecificationLevel >= JsonMessageSpecificationLevel.Version_1_04)
                {
                    jsonEncoder.WriteDateTime("Timestamp", jsonMetaDataMessage.Timestamp, innerIndentation);
                }
                // Closing uses offset 0, so the closing brace lines up with the start of the
                // message rather than with its fields.
                jsonEncoder.Close(GetMetaDataMessageIndentation(JsonMetaDataMessagePrettificationLevel.MetaDataMessage, 0));
                // Operation result
                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Only exceptions the encoder utilities classify as expected become a failed
                // OperationResult.
                if (JsonEncoder2Utilities.IsExpectedException(exception))
                {
                    // Only executed for ServiceResultException, nothing is executed otherwise.
                    (exception as ServiceResultException)?.ImproveMessage();
                    return ValueResult.Failure(exception);
                }

                // Any other exception is rethrown unchanged with its stack trace.
                throw;
            }
        }
    }
}
