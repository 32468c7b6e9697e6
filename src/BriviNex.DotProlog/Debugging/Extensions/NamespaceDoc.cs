using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Debugging.Extensions
{
    /// <summary>
    /// Extensions.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
