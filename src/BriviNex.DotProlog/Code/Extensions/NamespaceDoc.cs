// ReSharper disable once CheckNamespace

namespace BriviNex.DotProlog.Code.Extensions
{
    /// <summary>
    /// Holds namespace-level documentation only; it has no members.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
