namespace BriviNex.BaseLib.Persistence.Stores
{
    /// <summary>
    /// Empty type that carries only the namespace's documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
