// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.VisualStudio
{
    /// <summary>
    /// Documentation-only class; see <see cref="ns:BriviNex.BaseLib.VisualStudio"/> namespace documentation.
    /// </summary>
    /// <exclude />
    internal class NamespaceDoc
    {
    }
}
