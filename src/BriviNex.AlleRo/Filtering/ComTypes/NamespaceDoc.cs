// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// This empty class exists only to carry namespace-level documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
