using System.Runtime.CompilerServices;

namespace BriviNex.EasySparkplug.ValueDomains
{
    /// <exclude/>
    // ReSharper disable once InconsistentNaming
    internal class NamespaceDoc
    {
    }
}
