namespace BriviNex.BaseLib.Extensibility.Internal
{
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
