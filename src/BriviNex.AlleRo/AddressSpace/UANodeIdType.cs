using System.ComponentModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace;

/// <summary>
/// An enumeration that selects the type of the node Id.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.Guid("BC71CD53-B301-410A-921A-A570144AEB89")]
[DisplayName2("OPC-UA Node ID Type")]
[Description("Selects the type of the node Id.")]
[Designable]
public enum UANodeIdType
{
	/// <summary>
	/// No type.
	/// </summary>
	[Description("No type.")]
	None,

	/// <summary>
	/// Numeric value.
	/// </summary>
	[Description("Numeric value.")]
	Numeric,

	/// <summary>
	/// String value.
	/// </summary>
	[Description("String value.")]
	String,

	/// <summary>
	/// Globally Unique Identifier.
	/// </summary>
	[Description("Globally Unique Identifier.")]
	Guid,

	/// <summary>
	/// Namespace specific format.
	/// </summary>
	[Description("Namespace specific format.")]
	Opaque,
}
