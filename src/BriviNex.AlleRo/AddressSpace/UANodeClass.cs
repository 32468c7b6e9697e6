using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// <b>UANodeClass</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UANodeClass</b> represents one node class, or a combination of node classes.</para>
	/// </remarks>
	[CLSCompliant(true)]
	[ComVisible(true)]
	[Description(@"Represents one node class, or a combination of node classes (classes of nodes in OPC Address Space).")]
	[Designable]
	[DisplayName2(@"OPC-UA Node Class")]
	[Guid("B4A555F1-E869-4C25-BAB4-4096FF6560CA")]
	[Flags]
	public enum UANodeClass
	{
		/// <summary>
		/// No node class (unspecified).
		/// </summary>
		[Description(@"No node class (unspecified).")]
		[DisplayName2(@"None")]
		None = 0,

		/// <summary>
		/// The Object node class.
		/// </summary>
		[Description(@"The Object node class.")]
		[DisplayName2(@"Object")]
		Object = 1,

		/// <summary>
		/// The Variable node class.
		/// </summary>
		[Description(@"The Variable node class.")]
		[DisplayName2(@"Variable")]
		Variable = 2,

		/// <summary>
		/// The Method node class.
		/// </summary>
		[Description(@"The Method node class.")]
		[DisplayName2(@"Method")]
		Method = 4,

		/// <summary>
		/// The ObjectType node class.
		/// </summary>
		[Description(@"The ObjectType node class.")]
		[DisplayName2(@"Object Type")]
		ObjectType = 8,

		/// <summary>
		/// The VariableType node class.
		/// </summary>
		[Description(@"The VariableType node class.")]
		[DisplayName2(@"Variable Type")]
		VariableType = 16,

		/// <summary>
		/// The ReferenceType node class.
		/// </summary>
		[Description(@"The ReferenceType node class.")]
		[DisplayName2(@"Reference Type")]
		ReferenceType = 32,

		/// <summary>
		/// The DataType node class.
		/// </summary>
		[Description(@"The DataType node class.")]
		[DisplayName2(@"Data Type")]
		DataType = 64,

		/// <summary>
		/// The View node class.
		/// </summary>
		[Description(@"The View node class.")]
		[DisplayName2(@"View")]
		View = 128,


		/// <summary>
		/// All node classes combined.
		/// </summary>
		[Description(@"All node classes combined.")]
		[DisplayName2(@"All")]
		All = 0xFF,
	}
}
