using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing
{
	/// <summary>
	/// Enumeration of possible format error codes in an OPC-UA node ID string.
	/// </summary>
	[ComVisible(true)]
	[Description("Enumeration of possible format error codes in an OPC-UA node ID string.")]
	[Guid("8DA75E11-10FC-4673-A402-5E80CBC91B54")]
	[Designable]
	[CLSCompliant(true)]

	public enum UANodeIdFormatErrorCode
	{
		/// <summary>
		/// No format error in an OPC-UA node ID.
		/// </summary>
		[Description("No format error in an OPC-UA node ID.")]
		None = 0,

		/// <summary>
		/// Invalid server index.
		/// </summary>
		[Description("Invalid server index.")]
		InvalidServerIndex = 1,

		/// <summary>
		/// Invalid namespace uri.
		/// </summary>
		[Description("Invalid namespace uri.")]
		InvalidNamespaceUri = 2,

		/// <summary>
		/// Escaped character in namespace uri too short.
		/// </summary>
		[Description("Escaped character in namespace uri too short.")]
		EscapedCharacterTooShort = 3,

		/// <summary>
		/// Escaped character in namespace uri contains an invalid hexadecimal digit.
		/// </summary>
		[Description("Escaped character in namespace uri contains an invalid hexadecimal digit.")]
		EscapedCharacterHexadecimalDigit = 4,

		/// <summary>
		/// Invalid namespace index.
		/// </summary>
		[Description("Invalid namespace index.")]
		InvalidNamespaceIndex = 5,

		/// <summary>
		/// The format of server index is invalid.
		/// </summary>
		[Description("The format of server index is invalid.")]
		ServerIndexFormat = 6,

		/// <summary>
		/// Server index overflow.
		/// </summary>
		[Description("Server index overflow.")]
		ServerIndexOverflow = 7,

		/// <summary>
		/// The format of namespace index is invalid.
		/// </summary>
		[Description("The format of namespace index is invalid.")]
		NamespaceIndexFormat = 8,

		/// <summary>
		/// Namespace index overflow.
		/// </summary>
		[Description("Namespace index overflow.")]
		NamespaceIndexOverflow = 9,

		/// <summary>
		/// The format of numeric identifier is invalid.
		/// </summary>
		[Description("The format of numeric identifier is invalid.")]
		NumericIdentifierFormat = 10,

		/// <summary>
		/// Numeric identifier overflow.
		/// </summary>
		[Description("Numeric identifier overflow.")]
		NumericIdentifierOverflow = 11,

		/// <summary>
		/// The format of Guid identifier is invalid.
		/// </summary>
		[Description("The format of Guid identifier is invalid.")]
		GuidIdentifierFormat = 12,

		/// <summary>
		/// Guid identifier overflow.
		/// </summary>
		[Description("Guid identifier overflow.")]
		GuidIdentifierOverflow = 13,

		/// <summary>
		/// The format of opaque identifier is invalid.
		/// </summary>
		[Description("The format of opaque identifier is invalid.")]
		OpaqueIdentifierFormat = 14,

		/// <summary>
		/// The OPC-UA expanded node Id contains neither the namespace URI nor the namespace index.
		/// </summary>
		[Description("The OPC-UA expanded node Id contains neither the namespace URI nor the namespace index.")]
		NoNamespace = 15,

		/// <summary>
		/// The OPC-UA expanded node Id does not contain the identifier.
		/// </summary>
		[Description("The OPC-UA expanded node Id does not contain the identifier.")]
		NoIdentifier = 16,
	}
}
