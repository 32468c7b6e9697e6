/*
 * Formats keep-alive message data as empty: Format writes nothing to the stream and always returns
 * success.
 */
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpKeepAliveMessageDataFormatter : UadpDataSetMessageDataFormatter
{
    [NotNull]
    public OperationResult Format(ushort configuredSize, [NotNull] Stream stream)
    {
        return OperationResult.Success;
    }
}
