using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// Provides the root of the address space of the server.
/// </summary>
[ComImport]
[Guid("EB565E1D-DF67-4F53-B8D2-DEF9117533D6")]
public interface IOWComponent : IOWAddressSpace
{
	/// <summary>
	/// Returns the root of the server address space.
	/// </summary>
	OWBranch Root { [DispId(11)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}
}
