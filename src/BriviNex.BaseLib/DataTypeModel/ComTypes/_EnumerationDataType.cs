/*
 * Declares the COM-visible, IUnknown-based interface through which COM clients work with an
 * enumeration data type. It has three blocks: object-level members, members mirrored from
 * _DataType, then the enumeration-specific members. Clients reach the member set through
 * EnumerationMembers, look members up by value in three numeric widths with the Find methods, and
 * change the set with Add and Remove. The interface is IUnknown-based, so clients call through a
 * vtable whose slots follow declaration order. Reordering or inserting members therefore shifts
 * slots for any client bound to this Guid.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// The Guid fixes the interface identity seen by COM. InterfaceIsIUnknown exposes it without
	/// IDispatch, so every call goes through vtable slots in the order the members are declared
	/// below.
	/// </summary>
	[ComVisible(true)]
	[Description("A data type consisting of a set of named values.")]
	[Guid("6746081D-6F7A-49C2-90A0-737D43C070A6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_DataType))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Object)]
	public interface _EnumerationDataType
	{
		// _Object
		[Description("Returns a string that represents the current object.")]
		[NotNull]
		string ToString();
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		[CanBeNull]
		System.Type GetType();
		/// <summary>
		/// ImplementedThrough routes DisplayString to object.ToString. DispId(0) is the dispatch ID
		/// COM reserves for an object's default member.
		/// </summary>
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description("The display string for the current object.")] get; } // PROPERTYGET

		// _DataType
		[Description("Formats the value of the current instance using the specified format.")]
		[NotNull]
		[VBScriptCompatible(false)]
		string ToString([CanBeNull] string format, [CanBeNull] System.IFormatProvider formatProvider);
		/// <summary>
		/// This single-argument overload carries no VBScriptCompatible(false) mark, unlike the
		/// two-argument overload just above it.
		/// </summary>
		[Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
		[NotNull]
		string ToString([CanBeNull] string format);
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();
		[NotNull]
		string Description { [Description("Human-readable description of the member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		[NotNull]
		string DisplayName { [Description("Specifies the display name for a member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		[NotNull]
		string Name { [Description("The short descriptive name of the member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		[NotNull]
		string FullName { [Description("The full name of the data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		bool IsComplete { [Description("Determines whether the data type is complete, i.e. all constituent data types are filled in.")] get; } // PROPERTYGET
		bool IsRecursive { [Description("Determines whether the data type is recursive, i.e. contains any cycle.")] get; } // PROPERTYGET
		bool IsTerminable { [Description("Determines whether the data type is terminable, i.e. can produce a finite generic data.")] get; } // PROPERTYGET
		DataTypeKind Kind { [Description("The kind of data type.")] get; } // PROPERTYGET
		/// <summary>
		/// Each As* conversion below is marked CanBeNull, so callers must test the result before
		/// using it. Kind is the property that reports which kind the data type is.
		/// </summary>
		[Description("The current data type expressed as enumeration data type.")]
		[CanBeNull]
		EnumerationDataType AsEnumerationDataType();
		[Description("The current data type expressed as opaque data type.")]
		[CanBeNull]
		OpaqueDataType AsOpaqueDataType();
		[Description("The current data type expressed as primitive data type.")]
		[CanBeNull]
		PrimitiveDataType AsPrimitiveDataType();
		[Description("The current data type expressed as sequence data type.")]
		[CanBeNull]
		SequenceDataType AsSequenceDataType();
		[Description("The current data type expressed as structured data type.")]
		[CanBeNull]
		StructuredDataType AsStructuredDataType();
		[Description("The current data type expressed as union data type.")]
		[CanBeNull]
		UnionDataType AsUnionDataType();

		// _EnumerationDataType
		[NotNull, ItemNotNull]
		EnumerationMemberCollection EnumerationMembers { [Description("Describes possible enumeration values.")] get; } // PROPERTYGET
		/// <summary>
		/// The annotated range admits -1 as its only negative value. A setter call with -2, for
		/// example, lies outside the range, and the setter is declared to throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(-1, int.MaxValue)]
		int SizeInBits { [Description("How many bits the enumeration value can occupy. Equals to -1 when unknown.")] get; [Throws(typeof(System.ArgumentOutOfRangeException))] set; } // PROPERTYGET, PROPERTYPUT
		/// <summary>
		/// Add takes object rather than EnumerationMember, so the parameter type alone does not
		/// restrict what a COM client passes. The argument is marked NotNull.
		/// </summary>
		[Description("Adds an enumeration members to the data type.")]
		void Add([NotNull] object enumerationMember);
		/// <summary>
		/// The decimal argument is annotated to lie within long's range, and the method is declared
		/// to throw ArgumentOutOfRangeException. For example, 9223372036854775808 is one past
		/// long.MaxValue and falls outside that range.
		/// </summary>
		[Description("Finds an enumeration member by its decimal value.")]
		[VBScriptCompatible(false)]
		[Throws(typeof(System.ArgumentOutOfRangeException))]
		[CanBeNull]
		EnumerationMember FindByDecimalValue([ValueLimits(long.MinValue, long.MaxValue)] decimal value);
		/// <summary>
		/// This is the only value lookup here without the VBScriptCompatible(false) mark that
		/// FindByValue and FindByDecimalValue carry. Its result is marked CanBeNull like theirs.
		/// </summary>
		[Description("Finds an enumeration member by its value, given as 32-bit signed integer.")]
		[CanBeNull]
		EnumerationMember FindByInt32Value(int value);
		[Description("Finds an enumeration member by its value.")]
		[VBScriptCompatible(false)]
		[CanBeNull]
		EnumerationMember FindByValue(long value);
		/// <summary>
		/// Remove takes a member name, marked CanBeNull, and returns nothing. The collection's own
		/// Remove, by contrast, returns bool.
		/// </summary>
		[Description("Removes an enumeration member from the data type.")]
		void Remove([CanBeNull] string memberName);
	}

}
