using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Networking.Extensions;

// Namespaces that are not in a class library are not shown in Object Browser

/// <summary>
/// Provides extension of classes in the parent namespace.
/// </summary>
[CompilerGenerated, ComVisible(false)]
internal class NamespaceDoc
{
}
