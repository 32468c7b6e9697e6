namespace BriviNex.BaseLib.Forms.Net
{
    /// <summary>
    /// An empty type that carries documentation for the BriviNex.BaseLib.Forms.Net namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
