namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    // This class supplies the XML documentation for the namespace.

    /// <summary>
    /// Contains a high-level wrapper for calling OPC-AE servers (Alarms and Events).
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
