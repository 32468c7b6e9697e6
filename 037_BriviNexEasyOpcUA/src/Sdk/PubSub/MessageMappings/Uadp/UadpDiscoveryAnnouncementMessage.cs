/*
 * Empty abstract base from which three announcement message classes derive.
 */
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal abstract class UadpDiscoveryAnnouncementMessage
    {
    }
}
