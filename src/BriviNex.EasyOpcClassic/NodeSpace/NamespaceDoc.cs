namespace BriviNex.EasyOpc.NodeSpace;

/// <summary>
/// Documents the BriviNex.EasyOpc.NodeSpace namespace.
/// </summary>
internal class NamespaceDoc
{
}
