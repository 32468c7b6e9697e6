/*
 * Decodes the body of a UADP key frame message into an array of field values, in stream order.
 * When encodingFlags is 1, the metadata must be obtained successfully, and it supplies the field
 * count, so the stream holds no count prefix. In any other mode a 16-bit count is read from the
 * stream instead. Each value is decoded by the inherited ParseField, with its position as the
 * field index, and the first failed field aborts the whole message. Decoder exceptions recognized
 * by BinaryDecoderUtilities become failed results, and all others are rethrown.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.GalnoFen.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.GalnoFen.UA.Sdk.PubSub.MessageMappings.Uadp
{
    /// <summary>
    /// A parser of UADP data key frame messages.
    /// </summary>
    internal class UadpDataKeyFrameMessageParser : UadpDataSetMessageParser
    {
        /// <summary>
        /// Parses the UADP_Data_KeyFrame message available from <paramref name="stream"/>.
        /// </summary>
        [NotNull]
        public ValueResult<UadpDataKeyFrameMessage> Parse(
            byte encodingFlags,
            [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction,
            DateTime timestamp,
            ushort picoseconds,
            ushort status,
            [NotNull] Stream stream)
        {
            ValueResult<DataSetMetaDataType> dataSetMetaDataResult = obtainDataSetMetaDataFunction();
            // Outside mode 1 the result is not checked, so this value can be null; it is only
            // dereferenced below when encodingFlags is 1, after the success check.
            DataSetMetaDataType dataSetMetaData = dataSetMetaDataResult.Value;
            // No need to check the result in the as-is mode.
            if (encodingFlags == 1 &&
                !dataSetMetaDataResult.Succeeded)
            {
                return ValueResult.FromFailed<UadpDataKeyFrameMessage>(dataSetMetaDataResult);
            }

            BinaryDecoder decoder = new BinaryDecoder(stream, this.ServiceMessageContext);

            try
            {
                ushort dataSetKeyFrameCount;
                // Example: in mode 1 with metadata listing 4 fields, exactly 4 values are read and
                // no count is read from the stream.
                if (encodingFlags == 1)
                {
                    int fieldsCount = dataSetMetaData.Fields.Count;
                    // Quite a similar condition to checking the limitation of
                    // DataSetBufferConfiguration.MaxFieldsCount parameter
                    if (fieldsCount > UInt16.MaxValue)
                    {
                        return ValueResult.Failure<UadpDataKeyFrameMessage>(
                            exception: new CustomException($"Count of Fields in DataSetMetaData ({fieldsCount}) exceeds the maximum in UADP data key frame message parser."));
                    }
                    dataSetKeyFrameCount = (ushort)fieldsCount;
                }
                else
                {
                    // In the other modes the count is taken from the stream, so it can differ from
                    // the number of metadata fields.
                    dataSetKeyFrameCount = decoder.ReadUInt16(null);
                }

                DataValue[] dataSetKeyFrameFields = new DataValue[dataSetKeyFrameCount];
                // Each fieldIndex is also passed to ParseField, so value number i is decoded
                // against position i.
                for (int fieldIndex = 0; fieldIndex < dataSetKeyFrameCount; fieldIndex++)
                {
                    ValueResult<DataValue> fieldValueResult = ParseField(
                        dataSetMetaData, encodingFlags, timestamp, picoseconds, status, fieldIndex, decoder);
                    if (!fieldValueResult.Succeeded)
                    {
                        return ValueResult.FromFailed<UadpDataKeyFrameMessage>(fieldValueResult);
                    }

                    dataSetKeyFrameFields[fieldIndex] = fieldValueResult.Value;
                }

                return ValueResult.Success(new UadpDataKeyFrameMessage(dataSetMetaData, dataSetKeyFrameFields));
            }
            catch (Exception exception)
            {
                // Only these exceptions count as malformed input; any other exception propagates
                // to the caller unchanged.
                if (BinaryDecoderUtilities.IsExpectedException(exception))
                {
                    if (exception is EndOfStreamException)
                    {
                        exception.AddDetail("This may indicate a malformed UADP data key frame message.");
                    }
                    return ValueResult.Failure<UadpDataKeyFrameMessage>(exception);
                }
                throw;
            }
        }
    }
}
