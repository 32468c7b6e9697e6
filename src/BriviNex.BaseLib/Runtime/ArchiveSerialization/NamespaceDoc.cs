namespace BriviNex.BaseLib.Runtime.ArchiveSerialization;

/// <exclude />
internal class NamespaceDoc
{
}
