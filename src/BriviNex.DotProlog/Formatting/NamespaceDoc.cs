using System.Runtime.CompilerServices;

namespace BriviNex.DotProlog.Formatting
{
    /// <summary>
    /// Contains types related to term formatting.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
