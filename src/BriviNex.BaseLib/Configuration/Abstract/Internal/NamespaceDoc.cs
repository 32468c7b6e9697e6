namespace BriviNex.BaseLib.Configuration.Abstract.Internal
{
    /// <summary>
    /// Internal implementation details.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
