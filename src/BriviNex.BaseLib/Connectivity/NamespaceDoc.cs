namespace BriviNex.BaseLib.Connectivity
{

/// <summary>
/// Contains types that describe connectivities.
/// </summary>
internal class NamespaceDoc
{
}

} // namespace BriviNex.BaseLib.Connectivity
