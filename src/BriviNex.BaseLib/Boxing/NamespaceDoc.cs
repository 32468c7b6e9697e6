namespace BriviNex.BaseLib.Boxing;

/// <summary>
/// Boxing. Virtualization of file system and registry access, and of COM component registration.
/// </summary>
class NamespaceDoc
{
}
