namespace BriviNex.BaseLib.Composition.Extensions;

/// <exclude />
class NamespaceDoc
{
}
