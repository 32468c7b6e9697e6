using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Extensions
{
    /// <summary>
    /// Contains extension methods.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
