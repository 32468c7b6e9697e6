namespace BriviNex.EasyOpc.UA.LiveMapping.Extensions
{
/// <exclude/>
/// <summary>
/// An empty class that only serves to document this namespace.
/// </summary>
class NamespaceDoc
{
}
}
