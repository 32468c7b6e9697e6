// A branch of the OPC Wizard server's address space, in its type library (OpcWizardServerLib); used by OWBranchBackEnd.
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// Provides access to a branch of the address space: its name, and adding and removing its child nodes.
/// </summary>
[ComImport]
[Guid("54FE3B34-EB46-4E84-AEE7-4D5E13044AE2")]
public interface IOWBranch : IOWNode
{
	string Name { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }

	/// <summary>
	/// Adds a child branch of the given name, and returns it.
	/// </summary>
	[DispId(1001)]
	[return: MarshalAs(UnmanagedType.Interface)]
	OWBranch AddBranch([In] [MarshalAs(UnmanagedType.BStr)] string name);

	/// <summary>
	/// Adds a child leaf (an OPC item) of the given name, and returns it.
	/// </summary>
	[DispId(1002)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IOWLeaf AddLeaf([In] [MarshalAs(UnmanagedType.BStr)] string name);

	/// <summary>
	/// Removes all child nodes.
	/// </summary>
	[DispId(1003)]
	void RemoveAllNodes();

	/// <summary>
	/// Removes the child branch of the given name.
	/// </summary>
	[DispId(1004)]
	void RemoveBranch([In] [MarshalAs(UnmanagedType.BStr)] string name);

	/// <summary>
	/// Removes the child leaf of the given name.
	/// </summary>
	[DispId(1005)]
	void RemoveLeaf([In] [MarshalAs(UnmanagedType.BStr)] string name);
}

/// <summary>
/// The branch class of the server, with IOWBranch as its default interface.
/// </summary>
[ComImport]
[Guid("54FE3B34-EB46-4E84-AEE7-4D5E13044AE2")]
public interface OWBranch : IOWBranch
{
}
}
