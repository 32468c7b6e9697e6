/*
 * Holds the field encoding shared by the key and delta frame formatters. FormatField first lets
 * the callbacks convert each DataValue, telling them whether the raw-data representation is in
 * use. It then picks one encoding from the content mask, checking in this order: Variant, raw
 * data, DataValue. Raw data needs the field's metadata, looked up by index in the DataSetMetaData,
 * while the other two encodings write values without it. A mask that selects none of the three
 * yields a failed result. An index outside the metadata or a null metadata entry throws
 * ServiceResultException.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal abstract class UadpDataSetMessageDataFormatter : MessageFormatter
{
    /// <summary>
    /// This public overload takes the FieldMetaData directly. The private overload at the end looks
    /// up that metadata by index and then calls this one.
    /// </summary>
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    public static void WriteRawDataField([NotNull] BinaryEncoder binaryEncoder, [NotNull] FieldMetaData fieldMetaData,
        [CanBeNull] object value)
    {
        binaryEncoder.WriteDataField(fieldMetaData,
            () => -1, // Always omitted
            value);
    }

    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static OperationResult FormatField([CanBeNull] DataSetMetaDataType dataSetMetaData,
        DataSetFieldContentMask dataSetFieldContentMask, int index, [NotNull] DataValue dataValue,
        [NotNull] BinaryEncoder binaryEncoder, [NotNull] IUadpDataSetMessageFormatterCallbacks
            uadpDataSetMessageFormatterCallbacks)
    {
        // Convert
        bool optimizeForUadpRawField = dataSetFieldContentMask.IsRepresentedAsUadpRawData();
        // The conversion may replace the DataValue. A failed conversion is returned before
        // anything is written for this field.
        ValueResult<DataValue> result = uadpDataSetMessageFormatterCallbacks.ConvertDataValueForFormatting(dataValue,
            dataSetMetaData, optimizeForUadpRawField);
        if (!result.Succeeded)
        {
            return result;
        }

        dataValue = result.Value;

        // Encode field
        if (dataSetFieldContentMask.IsRepresentedAsUadpVariant())
        {
            return FormatVariantField(dataValue, binaryEncoder);
        }

        if (dataSetFieldContentMask.IsRepresentedAsUadpRawData())
        {
            // dataSetMetaData is non-null on this path because both frame formatters fetch it
            // whenever the mask selects raw data.
            return FormatRawDataField(dataSetMetaData, index, dataValue, binaryEncoder);
        }

        if (dataSetFieldContentMask.IsRepresentedAsUadpDataValue())
        {
            return FormatDataValueField(dataSetFieldContentMask, dataValue, binaryEncoder);
        }

        // No representation was requested in the mask.
        return OperationResult.Failure(
            new UAEngineException(UAEngineStatusCode.PubSubUnknownFieldRepresentation,
                $"Unknown field representation for dataset field content mask (0x{dataSetFieldContentMask:X2}) in UADP DataSetMessage formatter."));
    }

    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static OperationResult FormatVariantField([NotNull] DataValue dataValue,
        [NotNull] BinaryEncoder binaryEncoder)
    {
        Variant encodedValue = dataValue.WrappedValue;

        // Per P14.2.4.3 Variant
        StatusCode statusCode = dataValue.StatusCode;
        // Example: a Bad status replaces the value with a Variant holding only the StatusCode. An
        // Uncertain status sends a whole DataValue with its timestamps cleared. A Good status
        // sends the plain wrapped value.
        if (StatusCode.IsBad(statusCode))
        {
            encodedValue = new Variant(statusCode);
        }
        else if (StatusCode.IsUncertain(statusCode))
        {
            // The timestamps are cleared on a new DataValue built from the input, so the caller's
            // object keeps its own timestamps.
            encodedValue = new Variant(
                new DataValue(dataValue)
                {
                    SourceTimestamp = DateTime.MinValue,
                    SourcePicoseconds = 0,
                    ServerTimestamp = DateTime.MinValue,
                    ServerPicoseconds = 0
                }
            );
        }

        binaryEncoder.WriteVariant(string.Empty, encodedValue);
        return OperationResult.Success;
    }

    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    private static OperationResult FormatDataValueField(
        DataSetFieldContentMask dataSetFieldContentMask, [NotNull] DataValue dataValue,
        [NotNull] BinaryEncoder binaryEncoder)
    {
        binaryEncoder.WriteDataValue(string.Empty, dataValue, dataSetFieldContentMask);
        return OperationResult.Success;
    }

    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    private static OperationResult FormatRawDataField([NotNull] DataSetMetaDataType dataSetMetaData, int index,
        [NotNull] DataValue dataValue, [NotNull] BinaryEncoder binaryEncoder)
    {
        // Only dataValue.Value is written, so status and timestamps are dropped in the raw
        // representation.
        WriteRawDataField(binaryEncoder, dataSetMetaData, index, dataValue.Value);
        return OperationResult.Success;
    }

    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    private static void WriteRawDataField([NotNull] BinaryEncoder binaryEncoder,
        [NotNull] DataSetMetaDataType dataSetMetaData, int index, [CanBeNull] object value)
    {
        FieldMetaDataCollection fieldMetaDataCollection = dataSetMetaData.Fields;
        // Example: with 3 metadata fields, index 3 throws here instead of reaching the collection
        // indexer.
        if (index >= fieldMetaDataCollection.Count)
        {
            throw new ServiceResultException(
                $"Field index {index} is out of bounds for {nameof(DataSetMetaDataType)} '{dataSetMetaData.Name}' with {fieldMetaDataCollection.Count} fields in OPC UA binary encoder.")
                .SetErrorId("BriviNex.{1F4CA25D}");
        }

        FieldMetaData fieldMetaData = fieldMetaDataCollection[index];
        // A null entry is reported with its own error ID instead of failing later inside the
        // encoder.
        if (fieldMetaData == null)
        {
            throw new ServiceResultException(
                    $"Field {index} in {nameof(DataSetMetaDataType)} '{dataSetMetaData.Name}' is null in OPC UA binary encoder.")
                .SetErrorId("BriviNex.{99652399}");
        }

        // Write
        WriteRawDataField(binaryEncoder, fieldMetaData, value);
    }
}
