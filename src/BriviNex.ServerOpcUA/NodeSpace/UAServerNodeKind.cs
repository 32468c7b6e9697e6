using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// Provides classification of OPC Unified Architecture nodes.
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Provides classification of OPC Unified Architecture nodes.")]
[BaseLib.Annotations.Designable]
[DisplayName2("OPC-UA Server Node Kind")]
[System.ComponentModel.Editor(
	"BriviNex.EasyOpc.UA.Forms.Design.UANodeKindEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
	"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[System.Runtime.InteropServices.Guid("4C753624-C41E-448F-A5E7-81262AB6DF30")]
public enum UAServerNodeKind
{
	/// <summary>
	/// The node kind is not set.
	/// </summary>
	[System.ComponentModel.Description("The node kind is not set.")]
	None = 0x0,

	/// <summary>
	/// The node is a data variable.
	/// </summary>
	[System.ComponentModel.Description("The node is a data variable.")]
	DataVariable = 0x1,

	/// <summary>
	/// The node is a folder.
	/// </summary>
	[System.ComponentModel.Description("The node is a folder.")]
	Folder = 0x2,

	/// <summary>
	/// The node is a root.
	/// </summary>
	[System.ComponentModel.Description("The node is a root.")]
	Root = 0x3
}
