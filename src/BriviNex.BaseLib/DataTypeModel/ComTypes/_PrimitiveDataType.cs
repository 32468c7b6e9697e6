using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// A basic or built-in type of the data type system.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A basic or built-in type of the data type system.")]
[Guid("EA15C7F8-E4C2-4690-9BF7-95DC6E845E66")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_DataType))]
public interface _PrimitiveDataType
#pragma warning disable 108, 114
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the Type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), "ToString")]
	string DisplayString
	{
		// DispId 0 makes this the default member for scripts; it delegates to object.ToString and
		// may return null.
		[Description("The display string for the current object.")] get;
	}

	/// <summary>
	/// Formats the value of the current instance using the specified format.
	/// </summary>
	[Description("Formats the value of the current instance using the specified format.")]
	[NotNull]
	[VBScriptCompatible(false)]
	string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

	/// <summary>
	/// Converts the value of the current object to its equivalent string representation using the specified format.
	/// </summary>
	[Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
	[NotNull]
	string ToString([CanBeNull] string format);

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// Human-readable description of the member or data type.
	/// </summary>
	[NotNull]
	string Description
	{
		[Description("Human-readable description of the member or data type.")] get;
		// Null is accepted on assignment, while the getter never returns null.
		[CanBeNull] set;
	}

	/// <summary>
	/// Specifies the display name for a member or data type.
	/// </summary>
	[NotNull]
	string DisplayName
	{
		[Description("Specifies the display name for a member or data type.")] get;
		// The setter takes null; reads still give a non-null display name.
		[CanBeNull] set;
	}

	/// <summary>
	/// The short descriptive name of the member or data type.
	/// </summary>
	[NotNull]
	string Name
	{
		[Description("The short descriptive name of the member or data type.")] get;
		// Assigning null is permitted, but Name is always read as non-null.
		[CanBeNull] set;
	}

	/// <summary>
	/// The full name of the data type.
	/// </summary>
	[NotNull]
	string FullName
	{
		[Description("The full name of the data type.")] get;
		// The setter accepts null even though FullName is never read back as null.
		[CanBeNull] set;
	}

	/// <summary>
	/// Determines whether the data type is complete, i.e. all constituent data types are filled in.
	/// </summary>
	bool IsComplete
	{
		// A primitive type has no constituent types, so this reflects only whether its own
		// definition is filled in.
		[Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")] get;
	}

	/// <summary>
	/// Determines whether the data type is recursive, i.e. contains any cycle.
	/// </summary>
	bool IsRecursive
	{
		[Description("Determines whether the data type is recursive, i.e. contains any cycle.")] get;
	}

	/// <summary>
	/// Determines whether the data type is terminable, i.e. can produce a finite generic data.
	/// </summary>
	bool IsTerminable
	{
		[Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")] get;
	}

	/// <summary>
	/// The kind of data type.
	/// </summary>
	DataTypeKind Kind
	{
		// For this interface the kind is expected to be the primitive kind, so AsPrimitiveDataType
		// is the cast that succeeds.
		[Description("The kind of data type.")] get;
	}

	/// <summary>
	/// The current data type expressed as enumeration data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as enumeration data type.")]
	EnumerationDataType AsEnumerationDataType();

	/// <summary>
	/// The current data type expressed as opaque data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as opaque data type.")]
	OpaqueDataType AsOpaqueDataType();

	/// <summary>
	/// The current data type expressed as primitive data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as primitive data type.")]
	PrimitiveDataType AsPrimitiveDataType();

	/// <summary>
	/// The current data type expressed as sequence data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as sequence data type.")]
	SequenceDataType AsSequenceDataType();

	/// <summary>
	/// The current data type expressed as structured data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as structured data type.")]
	StructuredDataType AsStructuredDataType();

	/// <summary>
	/// The current data type expressed as union data type.
	/// </summary>
	[CanBeNull]
	[Description("The current data type expressed as union data type.")]
	UnionDataType AsUnionDataType();

	/// <summary>
	/// The .NET type of values represented by this data type.
	/// </summary>
	[NotNull]
	Type ValueType
	{
		// Never null; primitive data of this type is checked against this .NET type.
		[Description("The .NET type of values represented by this data type.")] get;
		// No exception is declared for this setter, so existing data already typed by this type
		// may stop validating after a change.
		set;
	}
}
