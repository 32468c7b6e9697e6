namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    /// <summary>
    /// Contains extension methods for diagnostics-related types.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
