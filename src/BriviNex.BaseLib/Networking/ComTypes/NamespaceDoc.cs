using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Networking.ComTypes;

// Namespaces that are not in a class library are not shown in Object Browser

/// <summary>
/// Provides interface definitions for Component Object Model (COM) interoperability.
/// </summary>
[CompilerGenerated, ComVisible(false)]
internal class NamespaceDoc
{
}
