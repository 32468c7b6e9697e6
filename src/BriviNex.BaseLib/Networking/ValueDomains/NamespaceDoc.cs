using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Networking.ValueDomains;

// Namespaces that are not in a class library are not shown in Object Browser

/// <summary>
/// Provides value domains specific to certain networking related labels.
/// </summary>
[CompilerGenerated, ComVisible(false)]
internal class NamespaceDoc
{
}
