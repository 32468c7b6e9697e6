using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Contains types representing elements of OPC Alarms and Events address space: area elements, condition elements,
    /// event subscriptions and event categories.    
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
