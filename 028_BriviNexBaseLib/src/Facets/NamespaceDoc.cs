namespace BriviNex.BaseLib.Facets
{
    /// <summary>
    /// A class introduces all program elements in the namespace.
    /// </summary>
    /// <remarks>
    /// Classes in this namespace are heavily used by services to provide pluggable clients extension mechanisms.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
