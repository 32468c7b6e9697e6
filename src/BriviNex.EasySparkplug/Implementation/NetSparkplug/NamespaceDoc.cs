// ReSharper disable once CheckNamespace
namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Empty class with no members; the attribute keeps code analysis from flagging that nothing
    /// creates an instance of it.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812: Class is never instantiated",
        Justification = "Just for namespace-level documentation.")]
    internal class NamespaceDoc
    {
    }
}
