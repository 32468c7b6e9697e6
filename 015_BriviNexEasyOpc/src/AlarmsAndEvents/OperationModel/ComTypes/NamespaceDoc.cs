#region Namespace

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    /// <exclude/>
    internal class NamespaceDoc
    {
    }
}

#endregion
