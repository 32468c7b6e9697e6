namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// EasyAEClient OPC client library for OPC Alarms and Events.
    /// </summary>
    internal class NamespaceDoc {}
}
