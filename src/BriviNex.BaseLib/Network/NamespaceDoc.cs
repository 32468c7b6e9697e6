using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Classes that contain information about network elements.
    /// </summary>
    /// <exclude />
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
