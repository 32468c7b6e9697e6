namespace BriviNex.BaseLib.Reflection;

/// <exclude />
internal class NamespaceDoc
{
}
