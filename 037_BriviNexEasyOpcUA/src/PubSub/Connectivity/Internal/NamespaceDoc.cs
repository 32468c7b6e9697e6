namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

/// <exclude />
/// <summary>A class to carry namespace documentation.</summary>
internal class NamespaceDoc
{
}
