namespace BriviNex.BaseLib.Facets
{

/// <summary>
/// Contains types for providing object facets.
/// </summary>
internal class NamespaceDoc
{
}

}
