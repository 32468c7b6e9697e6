using System;
using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.UA.Engine
{
/// <summary>
/// Specifies what security should be applied to messages exchanges during a Session.
/// </summary>
[Flags]
[System.CLSCompliant(true)]
[System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Specifies what security should be applied to messages exchanges during a Session.")]
[System.Runtime.InteropServices.Guid("9E047321-4643-4BA1-8CD8-5CD6F3F3B464")]
[BriviNex.BaseLib.Annotations.Designable]
public enum UAMessageSecurityModes : int
{
	/// <summary>
	/// No security mode is specified. DO NOT USE - ENDPOINT SELECTION WILL ALWAYS FAIL. Did you mean SecurityNone?
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ComponentModel.Description("No security mode is specified. DO NOT USE - ENDPOINT SELECTION WILL ALWAYS FAIL. Did you mean SecurityNone?")]
	[System.Obsolete("This choice disables all message security modes, therefore it is not possible to select any endpoint with it. To allow endpoints with no message security, use SecurityNone instead.")]
	None = 0,

	/// <summary>
	/// No security is applied.
	/// </summary>
	[System.ComponentModel.Description("No security is applied.")]
	SecurityNone = 1,

	/// <summary>
	/// All messages are signed but not encrypted.
	/// </summary>
	[System.ComponentModel.Description("All messages are signed but not encrypted.")]
	SecuritySign = 2,

	/// <summary>
	/// All messages are signed and encrypted.
	/// </summary>
	[System.ComponentModel.Description("All messages are signed and encrypted.")]
	SecuritySignAndEncrypt = 4,

	/// <summary>
	/// Any mode that is secure.
	/// </summary>
	[System.ComponentModel.Description("Any mode that is secure.")]
	Secure = 6,

	/// <summary>
	/// All possible security modes, including no security.
	/// </summary>
	[System.ComponentModel.Description("All possible security modes, including no security.")]
	All = 7
}
} // generated namespace
