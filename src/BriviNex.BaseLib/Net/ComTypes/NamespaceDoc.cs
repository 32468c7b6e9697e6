using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Net.ComTypes
{
    /// <summary>
    /// Types and definitions for COM interoperability with class in BriviNex.BaseLib.Net namespace.
    /// </summary>
    /// <exclude />
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
