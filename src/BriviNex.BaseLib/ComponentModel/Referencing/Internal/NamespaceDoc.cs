namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
/// <exclude/>
/// <summary>
/// NamespaceDoc.
/// </summary>
internal class NamespaceDoc
{
}
}
