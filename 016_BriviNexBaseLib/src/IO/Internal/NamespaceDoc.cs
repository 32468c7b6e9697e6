namespace BriviNex.BaseLib.IO.Internal;

/// <summary>
/// NamespaceDoc.
/// </summary>
/// <exclude/>
internal class NamespaceDoc
{
}
