// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Widgets.Licensing
{
    /// <summary>
    /// Documentation-only class; see <see cref="ns:BriviNex.BaseLib.Widgets.Licensing"/> namespace documentation.
    /// </summary>
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
