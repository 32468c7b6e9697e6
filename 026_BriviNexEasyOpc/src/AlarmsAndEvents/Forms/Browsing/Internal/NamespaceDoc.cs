using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// The <see cref="BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal"/> namespace provides classes
    /// supporting browsing OPC-A&amp;E servers in Windows Forms applications.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
