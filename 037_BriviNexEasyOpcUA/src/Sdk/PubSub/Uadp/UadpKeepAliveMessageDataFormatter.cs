/*
 * Formats a keep-alive DataSetMessage body, which is empty: nothing is written to the stream, and
 * the result is always success.
 */
using System.IO;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.OperationModel;

#pragma warning disable 618  // Disable no-longer-used warnings, so that the obsolete code can compile
#pragma warning disable 414
#pragma warning disable 169

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    internal class UadpKeepAliveMessageDataFormatter : UadpDataSetMessageDataFormatter
    {
        [NotNull]
        public OperationResult Format(ushort configuredSize, [NotNull] Stream stream)
        {
            return OperationResult.Success;
        }
    }
}
