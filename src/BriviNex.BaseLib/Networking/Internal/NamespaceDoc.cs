using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Networking.Internal;

// Namespaces that are not in a class library are not shown in Object Browser

/// <summary>
/// Provides classes intended to be used internally.
/// This is a private (non-interoperable, non-localizable) namespace intended for use by the library's own products.
/// It can change at any time and any code using it should include a copy of its source code rather than reference it.
/// </summary>
[CompilerGenerated, ComVisible(false)]
internal class NamespaceDoc
{
}
