using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Debugging
{
    /// <summary>
    /// Debugging.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
