namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Contains extension methods for common types.
/// </summary>
internal class NamespaceDoc
{
}

}
