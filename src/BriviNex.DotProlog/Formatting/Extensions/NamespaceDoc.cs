using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Formatting.Extensions
{
    /// <summary>
    /// Contains extension methods related to term formatting.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
