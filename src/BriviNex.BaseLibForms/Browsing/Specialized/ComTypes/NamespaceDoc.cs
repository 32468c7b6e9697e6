namespace BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes
{
    /// <summary>
    /// Documenting the namespace.
    /// </summary>
    /// <remarks>
    /// Classes in this namespace are of use to developers which implement their own browsers.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
