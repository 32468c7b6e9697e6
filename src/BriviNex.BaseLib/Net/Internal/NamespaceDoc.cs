using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Net.Internal
{
    /// <summary>
    /// BriviNex-specific networking internal infrastructure classes.
    /// </summary>
    /// <exclude />
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
