/*
 * Writes the body of a UADP delta-frame data set message to a stream: a 16-bit field count, then
 * for each dictionary entry its 16-bit field index followed by the field value, written by the
 * inherited FormatField. Metadata is requested through the supplied function only when the content
 * mask selects raw data, and a failure there returns before anything is written. Encoder
 * exceptions that BinaryEncoderUtilities reports as expected become a failed result, and any other
 * exception is rethrown.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDataDeltaFrameMessageFormatter : UadpDataSetMessageFormatter
    {
        [NotNull]
        public OperationResult Format(DataSetFieldContentMask dataSetFieldContentMask, [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, [NotNull] UadpDataDeltaFrameMessage uadpDataDeltaFrameMessage, [NotNull] Stream stream)
        {
            DataSetMetaDataType? dataSetMetaData = null;
            // For other content masks the metadata stays null and the caller's function is never
            // invoked.
            if (dataSetFieldContentMask.IsRepresentedAsRawData())
            {
                var result = obtainDataSetMetaDataFunction();
                if (!result.Succeeded)
                    return ValueResult.FromFailed<UadpDataKeyFrameMessage>(result);
                dataSetMetaData = result.Value;
            }

            var encoder = new BinaryEncoder(stream, ServiceMessageContext);
            try
            {
                var fieldCount = uadpDataDeltaFrameMessage.FieldDataValueDictionary.Count;
                encoder.WriteUInt16(String.Empty, (ushort)fieldCount);

                foreach (var pair in uadpDataDeltaFrameMessage.FieldDataValueDictionary)
                {
                    var fieldIndex = pair.Key;
                    var dataValue = pair.Value;
                    // Each value is preceded by its index, so a delta frame can carry any subset
                    // of fields; e.g. entries {3, 7} write count 2, index 3, value, index 7,
                    // value.
                    encoder.WriteUInt16(String.Empty, fieldIndex);
                    var result = FormatField(dataSetMetaData, dataSetFieldContentMask, fieldIndex, dataValue, encoder);
                    // The first failing field stops the loop, and its result is returned as is.
                    if (!result.Succeeded)
                        return result;
                }

                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                    return ValueResult.Failure(exception, -1);
                throw;
            }
        }
    }
}
