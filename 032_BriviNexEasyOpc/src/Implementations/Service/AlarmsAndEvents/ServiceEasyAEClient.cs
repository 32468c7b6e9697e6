namespace BriviNex.EasyOpc.Implementations.Service.AlarmsAndEvents
{
    /// <summary>
    /// Implements access to OPC servers using the <see cref="EasyAEClient"/> class via WCF service interface.
    /// </summary>
    internal sealed class ServiceEasyAEClient
    {
    }
}
