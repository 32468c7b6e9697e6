using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// Holds namespace-level documentation only; it has no members.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
