using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Transfer.Internal
{
    /// <summary>
    /// Contains classes internally needed for transfer ("value transfer") -
    /// for example parsing, and protocol-bridging specification.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
