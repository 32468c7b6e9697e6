using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// This namespace contains internal implementation helper classes not intended for regular library users.
    /// </summary>
    [InternalOnlyNamespace(allowedInternal: true, allowedTests: true)]
    internal class NamespaceDoc
    {
    }
}
