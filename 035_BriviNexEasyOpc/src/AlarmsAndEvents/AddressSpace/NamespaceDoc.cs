namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Provides browsing of OPC Alarms&amp;Events server address space.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    class NamespaceDoc
    {
    }
}
