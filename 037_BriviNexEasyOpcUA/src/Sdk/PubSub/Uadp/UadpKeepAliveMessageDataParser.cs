/*
 * Handles UADP keep-alive messages, which carry no data set fields: Parse ignores the stream and
 * returns a successful DataSetData built with null.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// UADP keep-alive message parser.
/// </summary>
internal class UadpKeepAliveMessageDataParser : MessageParser
{
    [NotNull]
    public ValueResult<DataSetData> Parse
     (
        [NotNull] Stream stream
        )
    {
        return ValueResult.Success(new DataSetData(null));
    }
}
