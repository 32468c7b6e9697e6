namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Namespace documentation class.
    /// </summary>
    /// <exclude/>
    internal class NamespaceDoc
    {
    }
}
