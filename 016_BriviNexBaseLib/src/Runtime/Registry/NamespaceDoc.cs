using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.Registry
{
    /// <summary>
    /// The <i>BriviNex.BaseLib.Runtime.Registry</i> namespace contains classes related to manipulating with Windows registry.
    /// </summary>
    /// <remarks>
    /// Those classes are not .NET native because they exist even on the .NET Compact Framework,
    /// where this registry support is missing.
    /// </remarks>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
