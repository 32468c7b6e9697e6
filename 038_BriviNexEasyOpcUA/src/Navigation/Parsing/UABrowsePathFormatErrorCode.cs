using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Enumeration of possible format error codes in an OPC-UA browse path string.
	/// </summary>
	[Description("Enumeration of possible format error codes in an OPC-UA browse path string.")]
	[ComVisible(true)]
	[Guid("025A95BA-D788-4894-96BA-E15D2F4C0D91")]
	[CLSCompliant(true)]
	public enum UABrowsePathFormatErrorCode
	{
		/// <summary>
		/// No format error in an OPC-UA browse path.
		/// </summary>
		[Description("No format error in an OPC-UA browse path.")]
		None = 0,

		/// <summary>
		/// The OPC-UA browse path is not relative.
		/// </summary>
		[Description("The OPC-UA browse path is not relative.")]
		NotRelative,

		/// <summary>
		/// No base path given for a relative OPC-UA browse path.
		/// </summary>
		[Description("No base path given for a relative OPC-UA browse path.")]
		RelativeWithNoBase,

		/// <summary>
		/// The target namespace index in the browse path is unknown.
		/// </summary>
		[Description("The target namespace index in the browse path is unknown.")]
		UnknownTargetNamespaceIndex = 8,

		/// <summary>
		/// The reference namespace index in the browse path is unknown.
		/// </summary>
		[Description("The reference namespace index in the browse path is unknown.")]
		UnknownReferenceNamespaceIndex,

		/// <summary>
		/// The reference type name in the browse path is unknown.
		/// </summary>
		[Description("The reference type name in the browse path is unknown.")]
		UnknownReferenceTypeName,

		/// <summary>
		/// The browse name is not qualified, and there is no default namespace.
		/// </summary>
		[Description("The browse name is not qualified, and there is no default namespace.")]
		NoDefaultNamespace,

		/// <summary>
		/// The relative path is empty (contains no elements).
		/// </summary>
		[Description("The relative path is empty (contains no elements).")]
		EmptyRelativePath,

		/// <summary>
		/// The character prefixing the reference type is invalid.
		/// </summary>
		[Description("The character prefixing the reference type is invalid.")]
		InvalidReferenceTypeCharacter,

		/// <summary>
		/// A reference or a modifier was expected.
		/// </summary>
		[Description("A reference or a modifier was expected.")]
		ReferenceOrModifierExpected,

		/// <summary>
		/// A standard or extended reference was expected.
		/// </summary>
		[Description("A standard or extended reference was expected.")]
		StandardOrExtendedReferenceExpected,

		/// <summary>
		/// A standard or extended target was expected.
		/// </summary>
		[Description("A standard or extended target was expected.")]
		StandardOrExtendedTargetExpected,

		/// <summary>
		/// A character ending the reference type was expected.
		/// </summary>
		[Description("A character ending the reference type was expected.")]
		ReferenceTypeEndCharacterExpected,

		/// <summary>
		/// A character ending an argument was expected.
		/// </summary>
		[Description("A character ending an argument was expected.")]
		ArgumentEndCharacterExpected,

		/// <summary>
		/// A browse name was expected.
		/// </summary>
		[Description("A browse name was expected.")]
		BrowseNameExpected,

		/// <summary>
		/// The namespace index in the browse name is invalid.
		/// </summary>
		[Description("The namespace index in the browse name is invalid.")]
		InvalidNamespaceIndex,

		/// <summary>
		/// A namespace delimiter was expected.
		/// </summary>
		[Description("A namespace delimiter was expected.")]
		NamespaceDelimiterExpected,

		/// <summary>
		/// A name was expected.
		/// </summary>
		[Description("A name was expected.")]
		NameExpected,

		/// <summary>
		/// An incomplete character escape was encountered.
		/// </summary>
		[Description("An incomplete character escape was encountered.")]
		IncompleteCharacterEscape,

		/// <summary>
		/// The format of namespace index is invalid.
		/// </summary>
		[Description("The format of namespace index is invalid.")]
		NamespaceIndexFormat,

		/// <summary>
		/// Namespace index overflow.
		/// </summary>
		[Description("Namespace index overflow.")]
		NamespaceIndexOverflow,

		/// <summary>
		/// Unexpected character in browse path/name.
		/// </summary>
		[Description("Unexpected character in browse path/name.")]
		NameUnexpectedCharacter,

		/// <summary>
		/// Missing '&gt;' for reference type name in browse path.
		/// </summary>
		[Description("Missing '>' for reference type name in browse path.")]
		ReferenceTypeNameFraming,

		/// <summary>
		/// Reference type name is null in browse path.
		/// </summary>
		[Description("Reference type name is null in browse path.")]
		NoReferenceTypeName,
	}
}
