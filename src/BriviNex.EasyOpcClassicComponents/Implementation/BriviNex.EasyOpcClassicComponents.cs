using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.Implementation
{
    /// <summary>
    /// Namespace documentation
    /// </summary>
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    }
}
