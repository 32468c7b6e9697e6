using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
	/// <summary>
	/// Enumeration of possible format error codes in an OPC-UA qualified name string.
	/// </summary>
	[ComVisible(true)]
	[Description("Enumeration of possible format error codes in an OPC-UA qualified name string.")]
	[Guid("3D73F01E-4348-462F-8CA9-5EEB29CF385D")]
	[Designable]
	[CLSCompliant(true)]

	public enum UAQualifiedNameFormatErrorCode
	{
		/// <summary>
		/// No format error in an OPC-UA qualified name.
		/// </summary>
		[Description("No format error in an OPC-UA qualified name.")]
		None = 0,

		/// <summary>
		/// The OPC-UA qualified name has an identifier that is not of string type.
		/// </summary>
		[Description("The OPC-UA qualified name has an identifier that is not of string type.")]
		NotAStringId = 1,

		/// <summary>
		/// The OPC-UA qualified name does not contain the namespace URI.
		/// </summary>
		[Description("The OPC-UA qualified name does not contain the namespace URI.")]
		NoNamespaceUri = 2,
	}
}
