using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Networking.Implementation;

// Namespaces that are not in a class library are not shown in Object Browser

/// <summary>
/// Provides implementation classes used by the parent namespace.
/// </summary>
[CompilerGenerated, ComVisible(false)]
internal class NamespaceDoc
{
}
