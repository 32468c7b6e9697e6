namespace BriviNex.BaseLib.Collections.Specialized.Internal
{
/// <summary>
/// Contains internal helper types for the specialized collections.
/// </summary>
internal class NamespaceDoc
{
}
}
