using BriviNex.BaseLib.Graphs;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Graphs
{
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Namespace documentation (not to be used directly).
    /// </summary>
    ///////////////////////////////////////////////////////////////////////////
    internal class NamespaceDoc
    {
    }
}
