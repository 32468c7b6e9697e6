/*
 * Writes the body of a UADP key-frame data set message to a stream, encoding every field of the
 * message in positional order through the inherited FormatField. When the content mask selects raw
 * data, metadata is obtained first and must describe at least as many fields as the message holds,
 * and no field count is written. Otherwise a 16-bit field count comes before the values, and more
 * than 65535 fields is rejected. Encoder exceptions reported as expected become a failed result,
 * and others are rethrown.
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
    internal class UadpDataKeyFrameMessageFormatter : UadpDataSetMessageFormatter
    {
        [NotNull]
        public OperationResult Format(DataSetFieldContentMask dataSetFieldContentMask, [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, [NotNull] UadpDataKeyFrameMessage uadpDataKeyFrameMessage, [NotNull] Stream stream)
        {
            DataSetMetaDataType? dataSetMetaData = null;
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
                var fieldCount = uadpDataKeyFrameMessage.DataSetFields.Length;
                if (dataSetFieldContentMask.IsRepresentedAsRawData())
                {
                    // The null-forgiving operator holds because the same mask check above either
                    // assigned the metadata or returned early.
                    var fieldMetaDataCount = dataSetMetaData!.Fields.Count;
                    // Extra metadata fields are allowed, but fewer are not; e.g. 3 metadata fields
                    // for 4 values fails before anything is encoded.
                    if (fieldMetaDataCount < fieldCount)
                        return ValueResult.Failure<UadpDataKeyFrameMessage>(
                            new CustomException(
                                $"Count of Fields in DataSetMetaData ({fieldMetaDataCount}) is lower than the count of dataset fields ({fieldCount}) in UADP data key frame message formatter."),
                            -1);
                }
                else
                {
                    // Guards the cast below, where 65536 fields would otherwise be written as a
                    // count of 0.
                    if (fieldCount > ushort.MaxValue)
                        return ValueResult.Failure<UadpDataKeyFrameMessage>(
                            new CustomException(
                                $"Count of dataset fields ({fieldCount}) exceeds the maximum in UADP data key frame message formatter."),
                            -1);
                    encoder.WriteUInt16(String.Empty, (ushort)fieldCount);
                }

                // The loop position in DataSetFields is what FormatField receives as the field
                // index.
                for (var fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
                {
                    var dataValue = uadpDataKeyFrameMessage.DataSetFields[fieldIndex];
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
