// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.ValueDomains
{
    /// <summary>
    /// Documentation-only class; see <see cref="ns:BriviNex.BaseLib.ValueDomains"/> namespace documentation.
    /// </summary>
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
