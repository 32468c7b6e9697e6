namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Contains extension methods for various types.
/// </summary>
internal class NamespaceDoc
{
}
