using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Networking
{
/// <summary>
/// Contains a set of reusable networking-related utility classes for Microsoft Windows and Microsoft .NET.
/// </summary>
[CompilerGenerated]
internal class NamespaceDoc
{
}
} // namespace BriviNex.BaseLib.Networking
