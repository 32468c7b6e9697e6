// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Documentation-only class; see <see cref="ns:BriviNex.BaseLib.Utilities"/> namespace documentation.
    /// </summary>
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
