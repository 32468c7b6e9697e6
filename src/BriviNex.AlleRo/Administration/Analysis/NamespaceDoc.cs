namespace BriviNex.EasyOpc.UA.Administration.Analysis
{
    /// <content>
    /// Namespace BriviNex.EasyOpc.UA.Administration.Analysis.
    /// </content>
    /// <exclude/>
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
