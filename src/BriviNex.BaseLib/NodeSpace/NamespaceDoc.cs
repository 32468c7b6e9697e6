namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// A namespace documentation class.
/// </summary>
class NamespaceDoc
{
}
