namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// Namespace documentation.
    /// </summary>
    /// <exclude/>
    class NamespaceDoc
    {
    // None.
    }
}
