/*
 * Returns success with an empty DataSetData for a keep-alive message, without reading the stream.
 */
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpKeepAliveMessageDataParser : MessageParser
{
    [NotNull]
    public ValueResult<DataSetData> Parse(Stream stream)
    {
        return ValueResult.Success(new DataSetData(null));
    }
}
