/*
 * Encodes single dataset fields with an OPC UA BinaryEncoder for UADP dataset messages.
 * FormatField picks one of three encodings from the field content mask, testing variant, then raw
 * data, then data value, and returns a failure result when none matches. Subclasses can also call
 * the variant path on its own. The caller supplies the encoder and every method writes into it.
 * Subclasses use the per-instance ServiceMessageContext to build their own encoders.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

#region class UadpDataSetMessageFormatter

/// <summary>
/// Base for all dataset message formatters.
/// </summary>
/// <remarks>
/// This class provides formatting of payload (variant) fields, common to all dataset messages.
/// </remarks>
internal abstract class UadpDataSetMessageFormatter
{
    /// <summary>
    /// Service Message Context.
    /// </summary>
    [NotNull]
    protected ServiceMessageContext ServiceMessageContext { get; } = new();

    /// <summary>
    /// The first representation that matches the mask wins. Encoder exceptions are not caught here
    /// and reach the caller as exceptions, not as a failure result.
    /// </summary>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static OperationResult FormatField([CanBeNull] DataSetMetaDataType dataSetMetaData, DataSetFieldContentMask dataSetFieldContentMask,
        int index, [NotNull] DataValue dataValue, [NotNull] BinaryEncoder binaryEncoder)
    {
        if (dataSetFieldContentMask.IsRepresentedAsVariant())
        {
            return FormatVariantField(dataValue, binaryEncoder);
        }

        if (dataSetFieldContentMask.IsRepresentedAsRawData())
        {
            return FormatRawDataField(dataSetMetaData, index, dataValue, binaryEncoder);
        }

        if (dataSetFieldContentMask.IsRepresentedAsDataValue())
        {
            return FormatDataValueField(dataSetFieldContentMask, dataValue, binaryEncoder);
        }

        return OperationResult.Failure(new CustomException(
            $"Unknown field representation for dataset field content mask (0x{dataSetFieldContentMask:X2}) in UADP DataSetMessage formatter."));
    }

    /// <summary>
    /// Replaces the value according to its status. A Bad status is sent as a Variant holding only
    /// the status code, so the value is dropped. An Uncertain status is sent as a Variant wrapping
    /// a new DataValue built from the original, with source and server timestamps and picoseconds
    /// cleared, so the status travels with the value. Any other status sends the wrapped value as
    /// it is.
    /// </summary>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    protected static OperationResult FormatVariantField([NotNull] DataValue dataValue, [NotNull] BinaryEncoder binaryEncoder)
    {
        var variant = dataValue.WrappedValue;
        var statusCode = dataValue.StatusCode;
        if (StatusCode.IsBad(statusCode))
        {
            variant = new Variant(statusCode);
        }
        else if (StatusCode.IsUncertain(statusCode))
        {
            variant = new Variant(
                new DataValue(dataValue)
                {
                    SourceTimestamp = DateTime.MinValue,
                    SourcePicoseconds = default,
                    ServerTimestamp = DateTime.MinValue,
                    ServerPicoseconds = default,
                });
        }

        binaryEncoder.WriteVariant(string.Empty, variant);
        return OperationResult.Success;
    }

    /// <summary>
    /// Passes the whole DataValue together with the content mask to the encoder extension, so the
    /// mask travels with the value.
    /// </summary>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    private static OperationResult FormatDataValueField(DataSetFieldContentMask dataSetFieldContentMask, [NotNull] DataValue dataValue, [NotNull] BinaryEncoder binaryEncoder)
    {
        binaryEncoder.WriteDataValue(string.Empty, dataValue, dataSetFieldContentMask);
        return OperationResult.Success;
    }

    /// <summary>
    /// Writes only dataValue.Value, without status or timestamps. The metadata and the field index
    /// are handed to the encoder extension along with it.
    /// </summary>
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    private static OperationResult FormatRawDataField([NotNull] DataSetMetaDataType dataSetMetaData, int index, [NotNull] DataValue dataValue, [NotNull] BinaryEncoder binaryEncoder)
    {
        binaryEncoder.WriteDataField(dataSetMetaData, index, dataValue.Value);
        return OperationResult.Success;
    }
}

#endregion
