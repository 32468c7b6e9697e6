using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Parsing
{
/// <summary>
/// Contains a set of parsing-related utility classes that are reusable for multiple purposes.
/// </summary>
[CompilerGenerated]
internal class NamespaceDoc
{
}
} // namespace BriviNex.BaseLib.Parsing
