using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Net.Extensions
{
    /// <summary>
    /// Extension methods for networking classes.
    /// </summary>
    /// <exclude />
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
