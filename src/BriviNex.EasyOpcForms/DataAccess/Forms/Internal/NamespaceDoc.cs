namespace BriviNex.EasyOpc.DataAccess.Forms.Internal
{
    /// <summary>
    /// Holds the documentation for this namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
