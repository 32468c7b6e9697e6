using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Persistence
{
/// <summary>
/// Contains classes for storing and retrieving named object instances.
/// </summary>
[CompilerGenerated]
internal class NamespaceDoc
{
}
} // namespace BriviNex.BaseLib.Persistence
