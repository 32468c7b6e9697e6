/*
 * Encodes the fields of an event data set into a stream. It writes a UInt16 field count first,
 * then writes each field in index order from 0 to count minus 1 through the inherited
 * FormatVariantField. Encoder exceptions judged expected become a failure result, and any other
 * exception is rethrown.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpEventMessageDataFormatter : UadpDataSetMessageDataFormatter
{
    [NotNull]
    public OperationResult Format([NotNull] DataSetFieldsData dataSetFieldsData, [NotNull] Stream stream)
    {
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext, false);

        try
        {
            var dataValueByIndices = dataSetFieldsData.DataValuesByIndex;
            int fieldCount = dataValueByIndices.Count;
            // The count is written as UInt16, so more than 65535 fields cannot be represented.
            if (fieldCount > UInt16.MaxValue)
                return ValueResult.Failure<DataSetFieldsData>(new UAEngineException(UAPubSubEngineErrorCodes.UadpEventFieldCountMaximumExceeded, $"Count of dataset fields ({fieldCount}) exceeds the maximum in UADP event message formatter."));

            // The count is written first so a reader knows how many variant fields follow.
            binaryEncoder.WriteUInt16(string.Empty, (ushort)fieldCount);

            // A ushort index is enough because fieldCount was just limited to 65535.
            for (ushort index = 0; index < fieldCount; index++)
            {
                // The first failing field stops formatting, but the count and the fields before it
                // are already in the stream.
                var operationResult = FormatVariantField(dataValueByIndices[index], binaryEncoder);
                if (!operationResult.Succeeded)
                    return operationResult;
            }

            return OperationResult.Success;
        }
        catch (Exception exception)
        {
            if (BinaryEncoderUtilities.IsExpectedException(exception))
            {
                if (exception is ServiceResultException serviceResultException)
                    serviceResultException.ImproveMessage();
                return ValueResult.Failure(exception);
            }

            throw;
        }
        finally
        {
            // This runs on every exit path, including early failure returns and rethrown
            // exceptions.
            binaryEncoder.Detach();
        }
    }
}
