using ComponentModel = System.ComponentModel;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Specifies how permissions are inherited for an OPC UA server node.
/// </summary>
[ComponentModel.Description("Specifies how permissions are inherited for an OPC UA server node.")]
[BaseLib.Annotations.Designable(true)]
[BaseLib.ComponentModel.Internal.DisplayName2("OPC UA Permissions Inheritance Type")]
public enum UAPermissionsInheritanceType
{
	/// <summary>
	/// No permission inheritance. The node uses only its own permission assignment.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("None")]
	[ComponentModel.Description("No permission inheritance. The node uses only its own permission assignment.")]
	None = 0x0,

	/// <summary>
	/// Permissions are inherited from the namespace.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Namespace")]
	[ComponentModel.Description("Permissions are inherited from the namespace.")]
	Namespace = 0x1,

	/// <summary>
	/// Permissions are inherited from the parent node. This is the default inheritance type.
	/// </summary>
	[BaseLib.ComponentModel.Internal.DisplayName2("Parent Node")]
	[ComponentModel.Description("Permissions are inherited from the parent node. This is the default inheritance type.")]
	ParentNode = 0x2
}
