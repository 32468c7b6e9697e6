namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Namespace documentation class.
    /// </summary>
    /// <exclude/>
    internal class NamespaceDoc
    {
    }
}
