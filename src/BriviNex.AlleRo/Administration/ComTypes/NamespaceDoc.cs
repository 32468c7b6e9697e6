namespace BriviNex.EasyOpc.UA.Administration.ComTypes;

/// <content>
/// Namespace BriviNex.EasyOpc.UA.Administration.ComTypes.
/// </content>
/// <exclude/>
[System.Runtime.CompilerServices.CompilerGenerated]
internal class NamespaceDoc
{
}
