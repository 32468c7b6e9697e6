/*
 * Writes the payload of a UADP data key frame, in which fields are sent by index from zero upward.
 * For the raw-data representation no count is written. Instead, the metadata fetched through the
 * supplied function must define at least as many fields as are being sent. Every other
 * representation writes a 16-bit count, after first checking it against UInt16.MaxValue. Each
 * field is then encoded by the base class FormatField. Exception handling and encoder detaching
 * follow the same pattern as the delta frame formatter.
 */
using System;
using System.Collections.Generic;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDataKeyFrameMessageDataFormatter : UadpDataSetMessageDataFormatter
{
    [NotNull]
    [Throws(typeof(IOException))]
    [Throws(typeof(ServiceResultException))]
    public new OperationResult Format(DataSetFieldContentMask dataSetFieldContentMask,
        [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction,
        [NotNull] DataSetFieldsData dataSetFieldsData, [NotNull] Stream stream,
        [NotNull] IUadpDataSetMessageFormatterCallbacks uadpDataSetMessageFormatterCallbacks)
    {
        // DataSetMetaData
        DataSetMetaDataType dataSetMetaData = null;
        if (dataSetFieldContentMask.IsRepresentedAsUadpRawData())
        {
            ValueResult<DataSetMetaDataType> dataSetMetaDataResult = obtainDataSetMetaDataFunction.Invoke();
            if (!dataSetMetaDataResult.Succeeded)
            {
                // A metadata failure is returned before the encoder is created, so nothing reaches
                // the stream.
                return ValueResult.FromFailed<DataSetFieldsData>(dataSetMetaDataResult);
            }

            dataSetMetaData = dataSetMetaDataResult.Value;
        }

        // Encode the Data Key Frame Message using standard framing data type.
        BinaryEncoder encoder = new BinaryEncoder(stream, ServiceMessageContext);
        try
        {
            // Dataset fields
            Dictionary<int, DataValue> dataValuesByIndex = dataSetFieldsData.DataValuesByIndex;

            // Count
            int count = dataValuesByIndex.Count;
            if (dataSetFieldContentMask.IsRepresentedAsUadpRawData())
            {
                // Not conveyed. Instead, validate that there are sufficient fields.
                int metaDataFieldsCount = dataSetMetaData.Fields.Count;
                // Example: metadata with 3 fields and 4 values fails. Metadata with 4 fields and 3
                // values passes, and the extra metadata field is simply not written.
                if (metaDataFieldsCount < count)
                {
                    return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(
                        UAEngineStatusCode.PubSubInvalidConfiguration,
                        $"Count of Fields in DataSetMetaData ({metaDataFieldsCount}) is lower than the count of dataset fields ({count}) in UADP data key frame message formatter."));
                }
            }
            else
            {
                // Validate count of dataset fields for WriteUInt16()
                if (count > UInt16.MaxValue)
                {
                    return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(
                        UAEngineStatusCode.PubSubTooManyDataSetFields,
                        $"Count of dataset fields ({count}) exceeds the maximum in UADP data key frame message formatter."));
                }

                encoder.WriteUInt16(string.Empty, (ushort) count);
            }

            // Entries
            for (ushort index = 0; index < count; index++)
            {
                // Looks up keys 0 to count-1, so the dictionary must hold exactly those keys. With
                // a gap such as keys 0, 1 and 3, the indexer throws for the missing key 2.
                DataValue dataValue = dataValuesByIndex[index];
                OperationResult operationResult =
                    FormatField(dataSetMetaData, dataSetFieldContentMask, index, dataValue, encoder,
                        uadpDataSetMessageFormatterCallbacks);
                if (!operationResult.Succeeded)
                {
                    return operationResult;
                }
            }

            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            // If it is an expected exception, convert it into a failed result.
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
                if (exception is ServiceResultException serviceResultException)
                {
                    serviceResultException.ImproveMessage();
                }

                return ValueResult.Failure(exception);
            }

            // Otherwise, rethrow it.
            throw;
        }
        finally
        {
            // Detach the provided stream from the encoder (to be safe).
            encoder.Detach();
        }
    }
}
