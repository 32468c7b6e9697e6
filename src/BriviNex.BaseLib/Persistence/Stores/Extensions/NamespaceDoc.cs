namespace BriviNex.BaseLib.Persistence.Stores.Extensions
{
    /// <summary>
    /// Empty type that carries only the namespace's documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
