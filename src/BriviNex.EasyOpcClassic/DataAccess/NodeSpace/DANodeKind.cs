using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
/// <summary>
/// Provides classification of OPC Data Access (OPC-DA) nodes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Provides classification of OPC Data Access (OPC-DA) nodes.")]
[Designable]
[DisplayName2("OPC-DA Node Kind")]
[Editor("BriviNex.EasyOpc.DataAccess.Forms.Design.DANodeKindEditor, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
	"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[Guid("F4951D22-BC66-46DF-BD83-A46FCEE41555")]
public enum DANodeKind
{
	/// <summary>
	/// The node kind is not set.
	/// </summary>
	[Description("The node kind is not set.")]
	None = 0,
	/// <summary>
	/// The node is a leaf.
	/// </summary>
	[Description("The node is a leaf.")]
	Leaf = 1,
	/// <summary>
	/// The node is a branch.
	/// </summary>
	[Description("The node is a branch.")]
	Branch = 2,
	/// <summary>
	/// The node is a root.
	/// </summary>
	[Description("The node is a root.")]
	Root = 3
}
}
