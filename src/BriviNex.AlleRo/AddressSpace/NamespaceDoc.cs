namespace BriviNex.EasyOpc.UA.AddressSpace;

/// <content>
/// Namespace BriviNex.EasyOpc.UA.AddressSpace.
/// </content>
/// <exclude/>
[System.Runtime.CompilerServices.CompilerGenerated]
internal class NamespaceDoc
{
}
