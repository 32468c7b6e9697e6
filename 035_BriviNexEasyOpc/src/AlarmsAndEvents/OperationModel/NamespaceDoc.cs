namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <exclude />
    class NamespaceDoc { }
}
