namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// An empty type that carries documentation for the BriviNex.BaseLib.Forms.Testing namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
