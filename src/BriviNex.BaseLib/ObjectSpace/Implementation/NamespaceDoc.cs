using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ObjectSpace.Implementation
{

/// <exclude />
[InternalOnlyNamespace(true, true)]
internal class NamespaceDoc
{
}

} // namespace BriviNex.BaseLib.ObjectSpace.Implementation
