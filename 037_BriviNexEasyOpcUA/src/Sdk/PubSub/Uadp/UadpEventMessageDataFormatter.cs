/*
 * Writes the body of an event DataSetMessage: a 16-bit field count, then each field's value
 * encoded through the inherited FormatVariantField, in index order. The loop stops at the first
 * field that fails, so earlier fields remain in the stream. Expected encoder exceptions become
 * failed results, and the encoder is always detached.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

#pragma warning disable 618  // Disable no-longer-used warnings, so that the obsolete code can compile
#pragma warning disable 414
#pragma warning disable 169

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    internal class UadpEventMessageDataFormatter : UadpDataSetMessageDataFormatter
    {
        [NotNull]
        public OperationResult Format([NotNull] DataSetFieldsData dataSetFieldsData, [NotNull] Stream stream)
        {
            var encoder = new BinaryEncoder(stream, ServiceMessageContext, false);
            try
            {
                var dataValuesByIndex = dataSetFieldsData.DataValuesByIndex;
                var fieldCount = dataValuesByIndex.Count;
                // The count is written as a UInt16, so more than 65535 fields fails before
                // anything reaches the stream.
                if (fieldCount > UInt16.MaxValue)
                {
                    return ValueResult.Failure<DataSetFieldsData>(
                        new UAEngineException(24124, $"Count of dataset fields ({fieldCount}) exceeds the maximum in UADP event message formatter."));
                }

                encoder.WriteUInt16(null, (ushort)fieldCount);
                // The ushort index cannot overflow, because the check above caps the count at
                // 65535.
                for (ushort fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
                {
                    // Each field is looked up by its position, from 0 up to the count minus one.
                    var operationResult = FormatVariantField(dataValuesByIndex[fieldIndex], encoder);
                    if (!operationResult.Succeeded)
                        return operationResult;
                }

                return OperationResult.Success;
            }
            catch (Exception exception)
            {
                if (BinaryEncoderUtilities.IsExpectedException(exception))
                {
                    (exception as ServiceResultException)?.ImproveMessage();  // Seems to be useful
                    return ValueResult.Failure(exception);
                }

                throw;
            }
            finally
            {
                encoder.Detach();
            }
        }
    }
}
