/*
 * Decodes the body of a UADP delta frame message. It first gets the data set metadata through the
 * callback, then reads a 16-bit entry count from the stream. Each entry is a 16-bit field index
 * followed by a value that the inherited ParseField decodes. Values are collected in a dictionary
 * keyed by field index. A metadata failure stops parsing only when encodingFlags is 1; in any
 * other mode the metadata, possibly null, is passed on unchecked. Decoder exceptions that
 * BinaryDecoderUtilities recognizes become failed results, and all others are rethrown.
 */
using System;
using System.Collections.Generic;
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
    /// A parser of UADP data delta frame messages.
    /// </summary>
    internal class UadpDataDeltaFrameMessageParser : UadpDataSetMessageParser
    {
        /// <summary>
        /// Parses the UADP_Data_DeltaFrame message available from <paramref name="stream"/>.
        /// </summary>
        [NotNull]
        public ValueResult<UadpDataDeltaFrameMessage> Parse(
            [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction,
            byte encodingFlags,
            DateTime timestamp,
            ushort picoseconds,
            ushort status,
            [NotNull] Stream stream)
        {
            // The callback runs before any byte is read, so a metadata failure in mode 1 returns
            // without consuming the stream.
            ValueResult<DataSetMetaDataType> dataSetMetaDataResult = obtainDataSetMetaDataFunction();
            DataSetMetaDataType? dataSetMetaData = dataSetMetaDataResult.Value;
            // No need to check the result in the as-is mode.
            if (encodingFlags == 1 &&
                !dataSetMetaDataResult.Succeeded)
            {
                return ValueResult.FromFailed<UadpDataDeltaFrameMessage>(dataSetMetaDataResult);
            }

            BinaryDecoder decoder = new BinaryDecoder(stream, this.ServiceMessageContext);

            try
            {
                // A count of 0 reads nothing more and yields a successful message with an empty
                // dictionary.
                ushort dataSetDeltaFrameCount = decoder.ReadUInt16(null);
                Dictionary<ushort, DataValue> dataSetDeltaFrameFields = new Dictionary<ushort, DataValue>(dataSetDeltaFrameCount);
                for (int dataIndex = 0; dataIndex < dataSetDeltaFrameCount; dataIndex++)
                {
                    // The index comes before its value in the stream, so it must be read before
                    // ParseField consumes the value bytes.
                    ushort fieldIndex = decoder.ReadUInt16(null);
                    ValueResult<DataValue> fieldValueResult = ParseField(
                        dataSetMetaData, encodingFlags, timestamp, picoseconds, status, fieldIndex, decoder);
                    // A skipped entry is not recorded, so a later entry with the same index is not
                    // seen as a duplicate.
                    if (fieldValueResult is null)
                        continue; // Parsing this field was skipped due to the data set metadata limitation.
                    if (!fieldValueResult.Succeeded)
                    {
                        return ValueResult.FromFailed<UadpDataDeltaFrameMessage>(fieldValueResult);
                    }
                    // Example: entries with indices 3, 5, 3 fail at the third entry instead of
                    // overwriting the first value for index 3.
                    if (dataSetDeltaFrameFields.ContainsKey(fieldIndex))
                    {
                        return ValueResult.Failure<UadpDataDeltaFrameMessage>(
                            exception: new CustomException($"The message uses field index {fieldIndex} more than once in UADP data delta frame message parser."));
                    }

                    dataSetDeltaFrameFields[fieldIndex] = fieldValueResult.Value;
                }

                return ValueResult.Success(new UadpDataDeltaFrameMessage(dataSetMetaData, dataSetDeltaFrameFields));
            }
            catch (Exception exception)
            {
                // Only these exceptions count as malformed input; any other exception propagates
                // to the caller unchanged.
                if (BinaryDecoderUtilities.IsExpectedException(exception))
                {
                    if (exception is EndOfStreamException)
                    {
                        exception.AddDetail("This may indicate a malformed UADP data delta frame message.");
                    }
                    return ValueResult.Failure<UadpDataDeltaFrameMessage>(exception);
                }
                throw;
            }
        }
    }
}
