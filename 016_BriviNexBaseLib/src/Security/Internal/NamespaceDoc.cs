// structural documentation
namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// Placeholder type that carries documentation for the namespace; it has no members.
/// </summary>
internal class NamespaceDoc
{
}
