using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// Provides access to an OPC item value.
/// </summary>
[ComImport]
[Guid("6DAEE845-8CC5-4DF8-8FFB-E112304A82B6")]
public interface IOWLeaf : IOWNode
{
	string Name { [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	/// <summary>
	/// The canonical data type of the OPC item
	/// </summary>
	ushort CanonicalDataType
	{
		// The getter and setter share one dispatch ID, because IDispatch tells property get from
		// put by invoke flags, not by ID.
		[DispId(1001)]
		get;
		[DispId(1001)]
		[param: In]
		set;
	}

	/// <summary>
	/// The access rights of the OPC item
	/// </summary>
	uint AccessRights
	{
		[DispId(1002)]
		get;
		[DispId(1002)]
		[param: In]
		set;
	}
}

}
