/*
 * Writes the fields of one data set message as JSON members to a caller's stream through an OPC UA
 * JsonEncoder. Fields come from name-keyed values when present. Otherwise they come from
 * index-keyed values, named from data set metadata fetched on demand or from a generated indexed
 * name. The field content mask, message type and specification level decide between DataValue and
 * Variant output, reversible or not, and which DataValue parts are kept. The caller's stream stays
 * open afterwards. Expected encoder exceptions become a failed result; all others propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.UAPubSubJson.Sdk.Extensions;
using BriviNex.UAPubSubJson.Sdk.Utilities;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    ///   Data formatter for JSON data message data sets.
    /// </summary>
    public
    class JsonDataSetMessageDataFormatter: JsonUAMessageFormatter
    {
        /// <summary>
        ///   Formats the specified data message data.
        /// </summary>
        /// <param name="jsonNetworkMessageContentMask">
        ///   The network message content mask.
        /// </param>
        /// <param name="jsonDataSetMessageContentMask">
        ///   The data set message content mask.
        /// </param>
        /// <param name="dataSetFieldContentMask">
        ///   The data set field content mask.
        /// </param>
        /// <param name="obtainDataSetMetaDataFunction">
        ///   The obtain data set metadata function.
        /// </param>
        /// <param name="dataSetFieldsData">
        ///   The data set fields data.
        /// </param>
        /// <param name="jsonDataSetMessageType">
        ///   The data set message type.
        /// </param>
        /// <param name="stream">
        ///   The stream to which the formatted data message data is to be written.
        /// </param>
        /// <returns>
        ///   An <see cref="OperationResult"/> object that describes the result of the method call.
        /// </returns>
        [NotNull]
        public
        OperationResult Format(
            JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
            JsonDataSetMessageContentMask jsonDataSetMessageContentMask,
            DataSetFieldContentMask dataSetFieldContentMask,
            [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction,
            [NotNull] DataSetFieldsData dataSetFieldsData,
            JsonDataSetMessageType jsonDataSetMessageType,
            [NotNull] Stream stream)
        {
            // Only the three reference arguments are checked; the masks and the message type are
            // value types.
            Always.RequiresNotNull(obtainDataSetMetaDataFunction, nameof(obtainDataSetMetaDataFunction));
            Always.RequiresNotNull(dataSetFieldsData, nameof(dataSetFieldsData));
            Always.RequiresNotNull(stream, nameof(stream));

            try
            {
                // This is decided once for the whole message: every field is written either as a
                // full DataValue or as its bare Variant.
                bool encodeAsDataValue = dataSetFieldContentMask.EncodeAsDataValue();
                bool useReversibleEncoding;
                // Below V20, reversibility comes from the field mask. From V20 on, it comes from
                // the ReversibleFieldEncoding flag of the data set message mask. The same field
                // mask can therefore give different output at different levels.
                if (MessageFormattingParameters.SpecificationLevel < SpecificationLevel.V20)
                {
                    useReversibleEncoding = dataSetFieldContentMask.UseReversibleEncoding();
                }
                else
                {
                    useReversibleEncoding = jsonDataSetMessageContentMask.HasFlag(JsonDataSetMessageContentMask.ReversibleFieldEncoding);
                }
            
                // Name-keyed values take precedence: when DataValuesByName is non-null, the
                // index-keyed values are ignored entirely.
                IEnumerable<KeyValuePair<string, DataValue>> fieldPairs =
                    dataSetFieldsData.DataValuesByName;
                if (fieldPairs == null)
                {
                    var dataValuesByIndex = dataSetFieldsData.DataValuesByIndex;
                    // A null or empty index map both give zero fields, and the metadata function
                    // is then never called.
                    if ((dataValuesByIndex?.Count ?? 0) == 0)
                    {
                        fieldPairs = Enumerable.Empty<KeyValuePair<string, DataValue>>();
                    }
                    else
                    {
                        DataSetMetaDataType dataSetMetaData = default;
                        // Metadata is requested at most once per call. A failed result leaves
                        // dataSetMetaData null, so every field gets a generated name.
                        var metaDataResult = obtainDataSetMetaDataFunction();
                        if (metaDataResult.Succeeded)
                        {
                            dataSetMetaData = metaDataResult.Value;
                        }
                        
                        // Select is deferred, so the names are computed only while the loop below
                        // enumerates fieldPairs.
                        fieldPairs = dataValuesByIndex.Select(delegate(KeyValuePair<int, DataValue> pair)
                        {
                            var fieldIndex = pair.Key;
                            // With three metadata fields, index 2 uses Fields[2].Name, or "" when
                            // that entry or its name is null. Index 5 falls back to
                            // FormatNameFromIndex. A null Fields list makes the lifted comparison
                            // false, which also gives the generated name.
                            string fieldName =
                                dataSetMetaData != null && fieldIndex < dataSetMetaData.Fields?.Count
                                    ? dataSetMetaData.Fields[fieldIndex]?.Name ?? ""
                                    : IndexedNameUtilities.FormatNameFromIndex(fieldIndex);
                            return new KeyValuePair<string, DataValue>(fieldName, pair.Value);
                        });
                    }
                }
                
                // leaveOpen lets disposal of the writer at method exit flush it without closing
                // the caller's stream. This also holds when an exception leaves the block.
                using var streamWriter = new StreamWriter(stream, JsonEncoding, 1024 /*bufferSize*/, leaveOpen: true);
                var serviceMessageContext = new ServiceMessageContext();
                // Without a namespace table, the context keeps its default namespace URIs.
                if (dataSetFieldsData.NamespaceTable != null)
                {
                    serviceMessageContext.NamespaceUris = dataSetFieldsData.NamespaceTable;
                }
                
                // Depth 0 is used for closing the enclosing object and depth 1 for each member.
                // Both depend on the network message content mask.
                var outerIndentation = GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.DataSetMessageData, 0, jsonNetworkMessageContentMask);
                // Create also sets ForceNamespaceUri whenever the encoding is non-reversible.
                var jsonEncoder = JsonEncoderUtilities.Create(serviceMessageContext, useReversibleEncoding, streamWriter);
                var innerIndentation = GetNetworkMessageIndentation(JsonNetworkMessagePrettificationLevel.DataSetMessageData, 1, jsonNetworkMessageContentMask);
                foreach (var (name, value) in fieldPairs)
                {
                    // Escaping makes names containing quotes or control characters safe to use as
                    // JSON member names.
                    string escapedFieldName = jsonEncoder.Escape(name);
                    if (encodeAsDataValue)
                    {
                        DataValue dataValue;
                        // For Event messages, the field mask parameter itself is cleared, so this
                        // and every later field keeps only its value. An uncertain or bad status
                        // is moved into Value itself, on the DataValue from fieldPairs, so it is
                        // not lost.
                        if (jsonDataSetMessageType == JsonDataSetMessageType.Event)
                        {
                            dataSetFieldContentMask = DataSetFieldContentMask.None;
                            var status = value.StatusCode;
                            if (StatusCode.IsUncertain(status) || StatusCode.IsBad(status))
                            {
                                value.Value = status;
                            }
                        }

                        // Trim value based on masks
                        dataValue = dataSetFieldContentMask.HasFlag(
                            DataSetFieldContentMask.StatusCode |
                            DataSetFieldContentMask.SourceTimestamp |
                            DataSetFieldContentMask.ServerTimestamp |
                            DataSetFieldContentMask.SourcePicoSeconds |
                            DataSetFieldContentMask.ServerPicoSeconds) ? value : value.TypedClone();
                        // HasFlag with the combined flags is true only when all five are set; then
                        // nothing below changes anything, and the original is written. Otherwise a
                        // clone is trimmed, leaving the source value untouched. For example, with
                        // only SourceTimestamp set, the status becomes Good, ServerTimestamp
                        // becomes MinValue and both picosecond counts become 0.
                        if (!dataSetFieldContentMask.HasFlag(DataSetFieldContentMask.StatusCode))
                        {
                            dataValue.StatusCode = StatusCodes.Good;
                        }
                        if (!dataSetFieldContentMask.HasFlag(DataSetFieldContentMask.SourceTimestamp))
                        {
                            dataValue.SourceTimestamp = DateTime.MinValue;
                        }
                        if (!dataSetFieldContentMask.HasFlag(DataSetFieldContentMask.ServerTimestamp))
                        {
                            dataValue.ServerTimestamp = DateTime.MinValue;
                        }
                        if (!dataSetFieldContentMask.HasFlag(DataSetFieldContentMask.SourcePicoSeconds))
                        {
                            dataValue.SourcePicoseconds = 0;
                        }
                        if (!dataSetFieldContentMask.HasFlag(DataSetFieldContentMask.ServerPicoSeconds))
                        {
                            dataValue.ServerPicoseconds = 0;
                        }

                        jsonEncoder.WriteDataValue(escapedFieldName, dataValue, innerIndentation);
                    }
                    else
                    {
                        // In this mode, status and timestamps are not written at all; only the
                        // wrapped value is.
                        Variant variant = value.WrappedValue;
                        // A field is omitted only when it holds a scalar StatusCode equal to Good.
                        // A null type, another type, an array, or a non-good status is written.
                        if (
                            variant.TypeInfo == null ||
                            variant.TypeInfo.BuiltInType != BuiltInType.StatusCode ||
                            variant.TypeInfo.ValueRank != ValueRanks.Scalar ||
                            (StatusCode) variant.Value != StatusCodes.Good
                            )
                        {
                            jsonEncoder.WriteVariant(escapedFieldName, variant, innerIndentation);
                        }
                    }
                }

                // Closing writes the final delimiter and must follow all member writes.
                jsonEncoder.Close(outerIndentation);
                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                // Only IOException and ServiceResultException become a failure result. Any other
                // exception is rethrown with its stack intact.
                if (JsonEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception); // return exceptions that we expect
                throw;
            }
        }
    } // class JsonDataSetMessageDataFormatter
} // namespace BriviNex.UAPubSubJson.Sdk.PubSub
