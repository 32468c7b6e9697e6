// This is a generated file! Please edit the source only.

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

// ReSharper disable InconsistentNaming


namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{

/// <summary>
/// A parser for OPC-UA qualified names.
/// </summary>
/// <remarks>
/// This object can be used to parse qualified names from string expressions.
/// It parses strings given in the formats matching the <see cref="UAQualifiedName.ExpandedText"/> property.
/// The <see cref="UAQualifiedName.ToExpandedString"/> method facilitates easy formatting of qualified names
/// respecting the standard as well.
/// </remarks>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("A parser for OPC-UA qualified names.")]
[Guid("17B3E4AF-76E9-440D-8B76-117E574F0574")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.PseudoInterface)]
[MembersFrom(typeof(_UANamespaceQualifiedParser))]
public interface _UAQualifiedNameParser
{
	#region Methods

	/// <summary>Returns a string that represents the current object.   </summary> 
	[Description("Returns a string that represents the current object.")]
	[NotNull]
	new string ToString();

	/// <summary>Determines whether the specified object is equal to the current object.   </summary> 
	[Description("Determines whether the specified object is equal to the current object.")]
	[ComAlias("Boolean")]
	bool Equals([CanBeNull] object obj);

	/// <summary>Returns a hash code for the current object.   </summary> 
	[Description("Returns a hash code for the current object.")]
	[ComAlias("Int32")]
	int GetHashCode();

	/// <summary>Gets the Type of the current instance.   </summary> 
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	[CanBeNull]
	new Type GetType();

	/// <summary>Creates a new object that is a copy of the current instance.   </summary> 
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	[ComAlias("Object")]
	object Clone();

	/// <summary>Parses a string containing a qualified name, and returns a corresponding qualified name object.   </summary> 
	[Description("Parses a string containing a qualified name, and returns a corresponding qualified name object.")]
	[NotNull]
	[ComAlias("Object")]
	[Throws(typeof(UAQualifiedNameFormatException))]
	UAQualifiedName Parse([CanBeNull] string expandedText);

	/// <summary>Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.   </summary> 
	[Description("Converts the string representation of a qualified name to equivalent qualified name object. A return value indicates whether the conversion succeeded.")]
	[CanBeNull]
	BriviNex.BaseLib.ComTypes._StringParsingError TryParse([CanBeNull] string s, [CanBeNull][Out] out object qualifiedName);

	#endregion

	#region Properties

	/// <summary>The display string for the current object.   </summary> 
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), "ToString")]
	new string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>The default namespace URI string to be used if no namespace is specified in the input string.   </summary> 
	[ValueDomain(typeof(BriviNex.EasyOpc.UA.ValueDomains.UANamespaceUriStringValueDomain))]
	[CanBeNull]
	string DefaultNamespaceUriString { [Description("The default namespace URI string to be used if no namespace is specified in the input string.")] get; set; }

	/// <summary>Determines whether names of standard OPC-UA entities will be parsed.   </summary> 
	[DefaultValue(true)]
	[ThrowsNothing]
	bool UseStandardNames { [Description("Determines whether names of standard OPC-UA entities will be parsed.")] get; set; }

	#endregion

}  // interface _UAQualifiedNameParser

}  // namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
