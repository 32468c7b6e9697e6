// An interop type of the OPC Wizard server's type library (OpcWizardServerLib);
// IOWLeaf and IOWBranch derive from it. It adds no members of its own that the code calls.
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// A node of the address space of the server.
/// </summary>
[ComImport]
[Guid("7FC6DEB2-E5AA-4BC0-AAA0-1753D2F54192")]
public interface IOWNode
{
}
}
