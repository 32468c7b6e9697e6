/*
 * Writes the data part of a JSON dataset message. The field values of a DataSetFieldsData object
 * are gathered into a dictionary keyed by name, optionally checked against dataset metadata, and
 * then encoded one field at a time through JsonEncoder2. How each field is written depends on a
 * content type derived from the content masks and the specification level. The metadata is fetched
 * at most once, through a Lazy wrapper, and only when a raw-mode content type, the index-to-name
 * mapping or the metadata check reads it. The two static helpers do that check: the object-level
 * one compares the sets of field names, then hands each present field to the field-level one. A
 * failed check, or an exception the encoder utilities classify as expected, is returned as a
 * failed OperationResult; any other exception propagates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua2;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Text;

using BriviNex.EasyOpc.UA.PubSub.Json;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// An UA JSON data set message data formatter.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
[CLSCompliant(false)]
[ComVisible(false)]
public class JsonDataSetMessageDataFormatter : JsonUAMessageFormatter
{
    // ------------------------------------------------------------------------
    [CanBeNull]
    static Exception TryCheckFieldAgainstMetaData(
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] FieldMetaData fieldMetaData,
        [NotNull] DataValue dataValue)
    {
        // Compares only the built-in type and the value rank of the wrapped value; returns null
        // when the data value holds no value or both match the field's declaration, otherwise an
        // exception describing the first mismatch.
        Variant variant = dataValue.WrappedValue;
        TypeInfo typeInfo = variant.TypeInfo;
        if (typeInfo == null)
            return null;

        // The metadata stores the built-in type as a number; casting it to the enum lets it be
        // compared with the variant's type and shown both by name and by number in the error text.
        var metaDataBuiltInType = (BuiltInType) fieldMetaData.BuiltInType;

        if (typeInfo.BuiltInType != metaDataBuiltInType)
        {
            return new CustomException(
                @$"Field '{fieldMetaData.Name}' is declared with built-in type '{metaDataBuiltInType}' ({
                    (int) metaDataBuiltInType}), but the data value passed in has built-in type '{
                        typeInfo.BuiltInType}' ({(int) typeInfo.BuiltInType})'.")
                .SetErrorId("BriviNex.{D0E3616B}");
        }

        int metaDataValueRank = fieldMetaData.ValueRank;

        // This is the OPC UA stack's compatibility test, not plain equality, so a general declared
        // rank such as Any can accept more than one actual rank.
        if (!ValueRanks.IsValid(typeInfo.ValueRank, metaDataValueRank))
        {
            return new CustomException(
                @$"Field '{fieldMetaData.Name}' is declared with value rank {metaDataValueRank}, but the data value passed in has value rank {typeInfo.ValueRank}.")
                    .SetErrorId("BriviNex.{C47E004B}");
        }

        return null;
    }

    // ------------------------------------------------------------------------
    [CanBeNull]
    static Exception TryCheckObjectFieldsAgainstMetaData(
        [NotNull] DataSetMetaDataType dataSetMetaData,
        [NotNull] [ElementsNotNull] IDictionary<string, DataValue> objectFieldDictionary,
        bool allowMissingFields)
    {
        // Both sides are reduced to name sets so that missing and extra fields come out of set
        // differences; duplicate names collapse into one entry.
        var names = new HashSet<string>(dataSetMetaData.Fields.Select(data => data.Name));
        var keys = new HashSet<string>(objectFieldDictionary.Select(pair => pair.Key));

        // The caller passes true only for delta frames, where fields absent from the data are not
        // an error.
        if (!allowMissingFields)
        {
            // Metadata minus data: with metadata {A, B, C} and data {A, C}, this leaves {B}, and
            // the error lists B (at most five names are shown).
            var strings1 = new HashSet<string>(names);
            strings1.ExceptWith(keys);
            if (strings1.Count != 0)
            {
                return new CustomException(
                        @$"In JSON dataset message data formatter, field(s) exist in the metadata '{dataSetMetaData.Name}' that are missing from the data: {strings1.ToArray().ToString(null, BaseLib.Internal.ArrayFormattingParameters.LimitedTo5)}.")
                    .SetErrorId("BriviNex.{536AF1D6}");
            }
        }

        // Extra fields are rejected whatever allowMissingFields says: with metadata {A, B} and
        // data {A, D}, this leaves {D}.
        var strings2 = new HashSet<string>(keys);
        strings2.ExceptWith(names);
        if (strings2.Count != 0)
        {
            return new CustomException(
                    @$"In JSON dataset message data formatter, field(s) exist in the data that are missing from the metadata '{dataSetMetaData.Name}': {strings2.ToArray().ToString(null, BaseLib.Internal.ArrayFormattingParameters.LimitedTo5)}.")
                .SetErrorId("BriviNex.{4526731F}");
        }

        // This is reached only once the names agree. It walks the metadata in its own order, stops
        // at the first field whose value fails, and wraps the field-level exception as the inner
        // exception.
        foreach (FieldMetaData fieldMetaData in dataSetMetaData.Fields)
        {
            string fieldName = fieldMetaData.Name;

            // A metadata field can be absent from the dictionary only when missing fields were
            // allowed; such fields are simply not checked.
            if (objectFieldDictionary.TryGetValue(fieldName, out DataValue dataValue))
            {
                Exception exception = TryCheckFieldAgainstMetaData(dataSetMetaData, fieldMetaData, dataValue);
                if (exception != null)
                {
                    return new CustomException(
                            $"In JSON dataset message data formatter, value of field '{fieldMetaData.Name}' does not conform to is declaration in metadata '{dataSetMetaData.Name}'.",
                            exception)
                        .SetErrorId("BriviNex.{2492707D}");
                }
            }
        }

        return null;
    }

    // ------------------------------------------------------------------------
    /// <summary>
    /// Formats a <see cref="DataSetFieldsData"/> object as a JSON message to a specified stream.
    /// </summary>
    /// <param name="jsonNetworkMessageContentMask">Bitmask that controls the content found in
    ///   the JSON network message encoding.</param>
    /// <param name="jsonDataSetMessageContentMask">Bitmask that controls the content found in
    ///   the JSON dataset message encoding.</param>
    /// <param name="dataSetFieldContentMask">Bitmask that controls the content found in
    ///   the dataset field encoding.</param>
    /// <param name="dataSetFieldsData">The object instance to format as a JSON message.
    ///   It represents the contents of a <see cref="DataSet"/> object and is mostly equal to it, only easier
    ///   formatted and parsed.</param>
    /// <param name="obtainDataSetMetaDataFunction">The function that obtains the dataset metada, that will be
    ///   used for formatting.</param>
    /// <param name="jsonDataSetMessageType">Specifies messages of a certain type.</param>
    /// <param name="stream">The stream to output the JSON message to.</param>
    /// <remarks>
    /// The <paramref name="jsonNetworkMessageContentMask"/>, <paramref name="jsonDataSetMessageContentMask"/>,
    /// and <paramref name="dataSetFieldContentMask"/> parameters control what pieces of data are formatted.
    /// </remarks>
    /// <returns>
    /// <see cref="OperationResult" /> object to indicate success or failure.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////
    [NotNull]
    public OperationResult Format(
        JsonNetworkMessageContentMask jsonNetworkMessageContentMask,
        JsonDataSetMessageContentMask jsonDataSetMessageContentMask,
        DataSetFieldContentMask dataSetFieldContentMask,
        [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction,
        [NotNull] DataSetFieldsData dataSetFieldsData,
        JsonDataSetMessageType jsonDataSetMessageType,
        [NotNull] Stream stream)
    {
        // The arguments are validated before the try block, so these failures throw rather than
        // becoming an OperationResult.
        Always.RequiresNotNull(obtainDataSetMetaDataFunction, nameof(obtainDataSetMetaDataFunction));
        Always.RequiresNotNull(dataSetFieldsData, nameof(dataSetFieldsData));
        Always.RequiresNotNull(stream, nameof(stream));

        try
        {
            // The specification level comes from the formatter's parameters and drives the
            // encoding type, the content type and whether reversible encoding is used.
            JsonMessageSpecificationLevel specificationLevel = MessageFormattingParameters.SpecificationLevel;

            // The encoding type is computed first because the content type below depends on it.
            JsonEncodingType dataSetFieldEncodingType = JsonPubSubUtilities.DetermineDataSetFieldEncodingType(
                jsonDataSetMessageContentMask, dataSetFieldContentMask, specificationLevel);

            JsonDataSetFieldContentType jsonDataSetFieldContentType =
                JsonPubSubUtilities.DetermineDataSetFieldContentType(
                    jsonDataSetMessageContentMask, dataSetFieldContentMask, specificationLevel, dataSetFieldEncodingType);

            // A failed result from the caller's function yields null metadata, not an error, so
            // every later reader must tolerate null. The index mapping reads it as well: with
            // three metadata fields, index 1 maps to the second field's name, and a field whose
            // name is null maps to the empty string. Index 5 falls back to
            // IndexedNameUtilities.FormatNameFromIndex(5).
            Lazy<DataSetMetaDataType> dataSetMetaDataLazy = new Lazy<DataSetMetaDataType>(() =>
            {
                DataSetMetaDataType dataSetMetaData = null;
                ValueResult<DataSetMetaDataType> obtainDataSetMetaDataResult =
                    obtainDataSetMetaDataFunction();
                if (obtainDataSetMetaDataResult.Succeeded)
                    dataSetMetaData = obtainDataSetMetaDataResult.Value;

                return dataSetMetaData;
            });

            // For the raw-mode content types the metadata is obtained here, ahead of the other
            // readers; the value itself is discarded.
            switch (jsonDataSetFieldContentType)
            {
                case JsonDataSetFieldContentType.RawData:
                case JsonDataSetFieldContentType.VariantFlatTopLevelRawMode:
                case JsonDataSetFieldContentType.VariantRawMode:
                case JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode:
                case JsonDataSetFieldContentType.DataValueRawMode:
                    _ = dataSetMetaDataLazy.Value;
                    break;
            }

            // Extract the values as a dictionary; use field names as keys where available,
            // otherwise indexes encoded as string
            IDictionary<string, DataValue> objectFieldDictionary =
                dataSetFieldsData.DataValuesByName ??
                ((dataSetFieldsData.DataValuesByIndex?.Count ?? 0) == 0
                    ? new Dictionary<string, DataValue>()
                    : dataSetFieldsData.DataValuesByIndex.ToDictionary(
                        pair => dataSetMetaDataLazy.Value?.Fields?.Count > pair.Key
                            ? dataSetMetaDataLazy.Value.Fields[pair.Key]?.Name ?? ""
                            : IndexedNameUtilities.FormatNameFromIndex(pair.Key),
                        pair => pair.Value));

            // Keep-alive messages are never checked, and other messages are checked only when
            // CheckDataAgainstMetaData is set. An empty dictionary is still compared against the
            // metadata.
            if ((jsonDataSetMessageType != JsonDataSetMessageType.KeepAlive)
                && (MessageFormattingParameters.CheckDataAgainstMetaData))
            {
                DataSetMetaDataType dataSetMetaData = dataSetMetaDataLazy.Value;
                // When no metadata can be obtained, the check is skipped and formatting goes on.
                if (dataSetMetaData != null)
                {
                    // Only delta frames may omit fields declared in the metadata.
                    Exception exception = TryCheckObjectFieldsAgainstMetaData(
                        dataSetMetaData, objectFieldDictionary,
                        jsonDataSetMessageType == JsonDataSetMessageType.DeltaFrame);
                    if (exception != null)
                    {
                        // This returns before the writer is created, so nothing has been written
                        // to the stream.
                        return OperationResult.FromException(exception);
                    }
                }
            }

            // leaveOpen keeps the caller's stream usable after the writer is disposed; disposing
            // still flushes any buffered encoder output.
            using (var streamWriter = new StreamWriter(stream, JsonEncoding, 1024, leaveOpen: true))
            {
                // A fresh context is created for each call. The data's own namespace table
                // replaces the default one when present, so namespace indexes in values are
                // resolved against the table that came with the data.
                ServiceMessageContext serviceMessageContext = ServiceMessageContextUtilities.CreateDefaultBetter();
                if (dataSetFieldsData.NamespaceTable != null)
                    serviceMessageContext.NamespaceUris = dataSetFieldsData.NamespaceTable;

                // The indentation strings depend on the prettification that the network content
                // mask selects: level 0 is used to close the object and level 1 for each field.
                string prefix = GetNetworkMessageIndentation(
                    JsonNetworkMessagePrettificationLevel.DataSetMessageData, 0, jsonNetworkMessageContentMask);
                // Reversible encoding is chosen when the numeric specification level is at least
                // 4.
                bool useReversibleEncoding = (int) specificationLevel >= 4;
                var jsonEncoder2 = JsonEncoder2Utilities.Create(
                    serviceMessageContext, dataSetFieldEncodingType, useReversibleEncoding, streamWriter);

                var fieldPrefix = GetNetworkMessageIndentation(
                    JsonNetworkMessagePrettificationLevel.DataSetMessageData, 1, jsonNetworkMessageContentMask);

                // Fields are written in the dictionary's enumeration order, not in metadata order.
                foreach (KeyValuePair<string, DataValue> tuple in objectFieldDictionary)
                {
                    string name = tuple.Key;
                    DataValue dataValue = tuple.Value;

                    // The name is escaped before it is used as a JSON member name.
                    string fieldName = jsonEncoder2.Escape(name);

                    switch (jsonDataSetFieldContentType)
                    {
                        case JsonDataSetFieldContentType.Variant:
                        case JsonDataSetFieldContentType.RawData:
                        case JsonDataSetFieldContentType.VariantFlatTopLevel:
                        case JsonDataSetFieldContentType.VariantFlatTopLevelRawMode:
                        case JsonDataSetFieldContentType.VariantRawMode:
                            Variant variant = dataValue.WrappedValue;

                            // Under Verbose encoding, a scalar status code equal to Good produces
                            // no member at all for that field.
                            if ((dataSetFieldEncodingType == JsonEncodingType.Verbose)
                                && (variant.TypeInfo != null)
                                && (variant.TypeInfo.BuiltInType == BuiltInType.StatusCode)
                                && (variant.TypeInfo.ValueRank == ValueRanks.Scalar)
                                && ((StatusCode) variant.Value == StatusCodes.Good))
                            {
                                break;
                            }

                            // RawData goes through a separate encoder method. The other variant
                            // types pass their flat-top-level and raw-mode flags, which come from
                            // content-type extension methods.
                            if (jsonDataSetFieldContentType == JsonDataSetFieldContentType.RawData)
                            {
                                jsonEncoder2.WriteRawData(fieldName, variant, fieldPrefix);
                                break;
                            }

                            jsonEncoder2.WriteVariant(
                                fieldName, variant,
                                jsonDataSetFieldContentType.FlatTopLevel(),
                                jsonDataSetFieldContentType.RawMode(),
                                fieldPrefix);
                            break;

                        case JsonDataSetFieldContentType.DataValue:
                        case JsonDataSetFieldContentType.DataValueFlatTopLevel:
                        case JsonDataSetFieldContentType.DataValueFlatTopLevelRawMode:
                        case JsonDataSetFieldContentType.DataValueRawMode:
                            // For events the content mask is forced to None, which clears every
                            // status and timestamp part below. A bad or uncertain status instead
                            // replaces the value itself, so the failure still shows. This
                            // assignment changes the DataValue held in the caller's data, not a
                            // copy.
                            if (jsonDataSetMessageType == JsonDataSetMessageType.Event)
                            {
                                dataSetFieldContentMask = DataSetFieldContentMask.None;
                                StatusCode statusCode = dataValue.StatusCode;
                                if (StatusCode.IsUncertain(statusCode)
                                    || StatusCode.IsBad(statusCode))
                                {
                                    dataValue.Value = statusCode;
                                }
                            }

                            // HasFlag with the combined flags is true only when all five bits are
                            // set; in that case the original is written unchanged. Otherwise a
                            // clone is adjusted, so the clears below leave the caller's DataValue
                            // untouched. With a mask of StatusCode|SourceTimestamp, the clone
                            // keeps those two parts and has its server timestamp and both
                            // picosecond fields reset.
                            DataValue adjustedDataValue =
                                !dataSetFieldContentMask.HasFlag(
                                    DataSetFieldContentMask.StatusCode | DataSetFieldContentMask.SourceTimestamp
                                    | DataSetFieldContentMask.ServerTimestamp | DataSetFieldContentMask.SourcePicoSeconds
                                    | DataSetFieldContentMask.ServerPicoSeconds)
                                    ? dataValue.TypedMemberwiseClone()
                                    : dataValue;

                            // Each part missing from the mask is reset to its default (Good,
                            // DateTime.MinValue or 0) on the adjusted copy.
                            if ((dataSetFieldContentMask & DataSetFieldContentMask.StatusCode) == 0)
                            {
                                adjustedDataValue.StatusCode = StatusCodes.Good;
                            }

                            if ((dataSetFieldContentMask & DataSetFieldContentMask.SourceTimestamp) == 0)
                            {
                                adjustedDataValue.SourceTimestamp = DateTime.MinValue;
                            }

                            if ((dataSetFieldContentMask & DataSetFieldContentMask.ServerTimestamp) == 0)
                            {
                                adjustedDataValue.ServerTimestamp = DateTime.MinValue;
                            }

                            if ((dataSetFieldContentMask & DataSetFieldContentMask.SourcePicoSeconds) == 0)
                            {
                                adjustedDataValue.SourcePicoseconds = 0;
                            }

                            if ((dataSetFieldContentMask & DataSetFieldContentMask.ServerPicoSeconds) == 0)
                            {
                                adjustedDataValue.ServerPicoseconds = 0;
                            }

                            // The same flat-top-level and raw-mode flags apply here as for
                            // variants, but the whole adjusted DataValue is passed.
                            jsonEncoder2.WriteDataValue(
                                fieldName, adjustedDataValue, jsonDataSetFieldContentType.FlatTopLevel(),
                                jsonDataSetFieldContentType.RawMode(), fieldPrefix);
                            break;
                    }
                }

                // The encoder is closed only after every field has been written, using the level-0
                // indentation.
                jsonEncoder2.Close(prefix);

                return OperationResult.Success;
            }
        }
        catch (Exception exception)
        {
            // Remarks: We treat some exceptions as "domain" exceptions, by returning an OperationResult object
            //   with an appropriate status code set.
            if (BriviNex.EasyOpc.UA.Sdk.Utilities.JsonEncoder2Utilities.IsExpectedException(exception))
            {
                // ImproveMessage is applied only to service result exceptions, before they are
                // wrapped into the result.
                if (exception is ServiceResultException serviceResultException)
                    serviceResultException.ImproveMessage();
                return ValueResult.Failure(exception);
            }

            // Unexpected exceptions are rethrown with their original stack.
            throw;
        }
    }
}

} // namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
