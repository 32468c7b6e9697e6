/*
 * Declares the COM-visible, IUnknown-based interface for one member of an enumeration data type.
 * It has object and formatting members, the naming members mirrored from _TypeMemberInfo, and then
 * the member's value exposed three ways. DecimalValue, Int32Value and Value present that value as
 * decimal, int and long. Each has its own annotated range and a setter declared to throw
 * ArgumentOutOfRangeException. Declaration order fixes the vtable layout that COM clients bind to.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// MembersFrom names IFormattable and _TypeMemberInfo, whose members are repeated in the blocks
	/// labelled with those names below.
	/// </summary>
	[ComVisible(true)]
	[Description("A member of an enumeration data type.")]
	[Guid("7442855C-7824-4FDC-8315-FFE2EF08404E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(IFormattable))]
	[MembersFrom(typeof(_TypeMemberInfo))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Object)]
	public interface _EnumerationMember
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
		/// DispId(0) is the dispatch ID COM reserves for the default member, here the display
		/// string taken from object.ToString.
		/// </summary>
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull]
		[DispId(0)]
		string DisplayString { [Description("The display string for the current object.")] get; } // PROPERTYGET

		// IFormattable
		[Description("Formats the value of the current instance using the specified format.")]
		[NotNull]
		[VBScriptCompatible(false)]
		string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

		// _IOptionallyFormattable
		[Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
		[NotNull]
		string ToString([CanBeNull] string format);
		/// <summary>
		/// Clone returns a plain object, marked NotNull, so a caller must cast the copy to use its
		/// members.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// _TypeMemberInfo
		[NotNull]
		string Description { [Description("Human-readable description of the member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		[NotNull]
		string DisplayName { [Description("Specifies the display name for a member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT
		[NotNull]
		string Name { [Description("The short descriptive name of the member or data type.")] get; [CanBeNull] set; } // PROPERTYGET, PROPERTYPUT

		// _EnumerationMember
		[VBScriptCompatible(false)]
		[ValueLimits(0L, uint.MaxValue)]
		decimal DecimalValue { [Description("The value of the enumeration member. A decimal.")] get; [Throws(typeof(System.ArgumentOutOfRangeException))] set; } // PROPERTYGET, PROPERTYPUT
		/// <summary>
		/// The annotated range is 0 through int.MaxValue (2147483647). A value such as -1 lies
		/// outside it, and the setter is declared to throw ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(0, int.MaxValue)]
		int Int32Value { [Description("The value of the enumeration member. A 32-bit signed integer.")] get; [Throws(typeof(System.ArgumentOutOfRangeException))] set; } // PROPERTYGET, PROPERTYPUT
		/// <summary>
		/// Value is typed long but annotated to the same 0 through 2147483647 range as Int32Value.
		/// DecimalValue above is annotated up to uint.MaxValue (4294967295).
		/// VBScriptCompatible(false) marks both Value and DecimalValue.
		/// </summary>
		[VBScriptCompatible(false)]
		[ValueLimits(0L, int.MaxValue)]
		long Value { [Description("The value of the enumeration member.")] get; [Throws(typeof(System.ArgumentOutOfRangeException))] set; } // PROPERTYGET, PROPERTYPUT
	}
}
