/*
 * Writes the payload of a UADP data delta frame. It writes a 16-bit count, then for each
 * dictionary entry its 16-bit index followed by the field as encoded by the base class
 * FormatField. Metadata is fetched through the supplied function only when the mask selects the
 * raw-data representation, because only that path needs the field definitions. Expected encoder
 * exceptions become failed results, and other exceptions propagate. In every case the encoder is
 * detached from the caller's stream at the end.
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

internal class UadpDataDeltaFrameMessageDataFormatter : UadpDataSetMessageDataFormatter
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
        // For every other representation dataSetMetaData stays null, which FormatField accepts.
        if (dataSetFieldContentMask.IsRepresentedAsUadpRawData())
        {
            ValueResult<DataSetMetaDataType> dataSetMetaDataResult = obtainDataSetMetaDataFunction.Invoke();
            if (!dataSetMetaDataResult.Succeeded)
            {
                // A metadata failure is returned before the encoder is created, so nothing is
                // written to the stream.
                return ValueResult.FromFailed<DataSetFieldsData>(dataSetMetaDataResult);
            }

            dataSetMetaData = dataSetMetaDataResult.Value;
        }

        // Encode the Data Delta Frame Message using standard framing data type.
        BinaryEncoder encoder = new BinaryEncoder(stream, ServiceMessageContext);
        try
        {
            // Dataset fields
            Dictionary<int, DataValue> dataValuesByIndex = dataSetFieldsData.DataValuesByIndex;

            // Count
            int count = dataValuesByIndex.Count;
            encoder.WriteUInt16(string.Empty, (ushort) count);

            // Entries
            foreach (KeyValuePair<int, DataValue> kvp in dataValuesByIndex)
            {
                // Entries are written in dictionary enumeration order, and each carries its own
                // index, so the indexes need not be contiguous or sorted.
                int index = kvp.Key;
                DataValue dataValue = kvp.Value;

                // FieldIndex
                encoder.WriteUInt16(string.Empty, (ushort) index);
                OperationResult operationResult =
                    FormatField(dataSetMetaData, dataSetFieldContentMask, index, dataValue, encoder,
                        uadpDataSetMessageFormatterCallbacks);
                // The first field that fails ends formatting, and its result is returned
                // unchanged.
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
                    // The message is adjusted before wrapping, so the failed result carries the
                    // improved text.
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
