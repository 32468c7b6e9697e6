namespace BriviNex.BaseLib.ComponentModel;

/// <exclude />
class NamespaceDoc
{
}
