using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Threading.Tasks.Extensions
{
    /// <summary>
    /// Central namespace of the Platform SDK.
    /// </summary>
    [CompilerGenerated]
    // ReSharper disable once UnusedMember.Local
    class NamespaceDoc
    {
    }
}
