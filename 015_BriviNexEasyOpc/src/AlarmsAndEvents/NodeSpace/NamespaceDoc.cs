#region Namespace

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    /// <exclude/>
    internal class NamespaceDoc
    {
    }
}

#endregion
