namespace BriviNex.EasyOpc.Implementations.Service.AlarmsAndEvents
{
    /// <summary>
    /// This namespace contains the implementation parts that can be used from DLL service
    /// as well as from WCF.
    /// </summary>
    class NamespaceDoc
    {
    }
}
