// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Widgets.ComTypes
{
    /// <summary>
    /// Documentation-only class; see <see cref="ns:BriviNex.BaseLib.Widgets.ComTypes"/> namespace documentation.
    /// </summary>
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
