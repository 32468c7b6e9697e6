namespace BriviNex.BaseLib.Composition.Utilities;

/// <exclude />
class NamespaceDoc
{
}
