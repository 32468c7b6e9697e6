using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Documentation-only class representing the 'Shims' namespace.
    /// </summary>
    /// <remarks>
    /// Shims potentially provide a better model for the function of the underlying libraries.
    /// </remarks>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
