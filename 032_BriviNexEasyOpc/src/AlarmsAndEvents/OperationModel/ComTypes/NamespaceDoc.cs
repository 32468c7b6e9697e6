namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    /////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A namespace providing COM-visible alternatives for some types of the parent namespace.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////
    internal class NamespaceDoc
    {
    }
}
