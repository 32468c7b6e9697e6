using System.Runtime.CompilerServices;

namespace BriviNex.EasySparkplug.Engine
{
    /// <summary>
    /// <n>Holds types that are specific to standard .NET Framework 4.0 Sparkplug executables. The members of this namespace
    /// when used from C#, should be always fully qualified with namespace.</n>
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
