/*
 * Encodes a UADP event message body as a 16-bit field count followed by each field written as a
 * Variant through the shared FormatVariantField. Bad and Uncertain statuses are therefore replaced
 * the same way as in other dataset messages. Expected exceptions become failure results.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;

#region class UadpEventMessageFormatter

/// <summary>
/// Formatter for a UADP event message.
/// </summary>
internal class UadpEventMessageFormatter : UadpDataSetMessageFormatter
{
    [NotNull]
    public OperationResult Format([NotNull] UadpEventMessage uadpEventMessage, [NotNull] Stream stream)
    {
        var binaryEncoder = new BinaryEncoder(stream, ServiceMessageContext);
        try
        {
            // Event field count.
            var dataSetFieldCount = uadpEventMessage.DataSetFields.Length;
            // A count above 65535 does not fit the 16-bit count field, so it fails before anything
            // is written.
            if (dataSetFieldCount > ushort.MaxValue)
            {
                return ValueResult.Failure<UadpDataKeyFrameMessage>(new CustomException(
                    $"Count of dataset fields ({dataSetFieldCount}) exceeds the maximum in UADP event message formatter."));
            }
            binaryEncoder.WriteUInt16(string.Empty, (ushort)dataSetFieldCount);

            // Event fields.
            for (var dataSetFieldIndex = 0; dataSetFieldIndex < dataSetFieldCount; dataSetFieldIndex++)
            {
                var dataSetField = uadpEventMessage.DataSetFields[dataSetFieldIndex];
                var result = FormatVariantField(dataSetField, binaryEncoder);
                // The first field that fails stops the loop, and the fields before it stay in the
                // stream.
                if (!result.Succeeded)
                {
                    return result;
                }
            }

            return OperationResult.Success;
        }
        catch (Exception exception) when (exception.IsExpectedException())
        {
            return ValueResult.Failure(exception);
        }
    }
}

#endregion
