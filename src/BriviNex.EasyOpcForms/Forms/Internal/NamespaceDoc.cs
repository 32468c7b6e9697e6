namespace BriviNex.EasyOpc.Forms.Internal
{
    /// <summary>
    /// Holds the documentation for this namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
