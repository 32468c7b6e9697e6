namespace BriviNex.BaseLib.Threading.Utilities;

/// <summary>
/// Contains threading utility classes.
/// </summary>
internal class NamespaceDoc
{
}
