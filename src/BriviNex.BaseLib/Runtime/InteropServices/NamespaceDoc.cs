namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// Contains (generic) classes and types related to interoperation (such as COM) with managed and unmanaged code.
/// </summary>
internal class NamespaceDoc
{
}
