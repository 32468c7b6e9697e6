/*
 * Marker type for a keep-alive message that carries no data.
 */
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpKeepAliveMessage
    {
    }
}
