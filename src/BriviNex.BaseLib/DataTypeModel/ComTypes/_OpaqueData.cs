/*
 * Declares the COM-visible, IUnknown-based interface for data of an opaque data type. It has the
 * object, formatting and _GenericData members, then a bit-level value exposed as a BitArray
 * through Value and as an array of byte items through ByteArray. Its DataType is typed
 * OpaqueDataType, and the generic-data block here lists no DataType of its own. SizeInBits is
 * read-only, and SetByteArrayValue takes bytes and a bit length together.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// MembersFrom names _GenericData, whose members are repeated in the block labelled with that
	/// name below.
	/// </summary>
	[ComVisible(true)]
	[Description("A data of opaque data type.")]
	[Guid("F168F0AD-4947-491D-8602-3FF9BF934FFE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_GenericData))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Object)]
	public interface _OpaqueData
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
		/// Clone returns a plain object, marked NotNull, so the copy must be cast to reach the
		/// opaque members.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// _GenericData
		DataTypeKind DataTypeKind { [Description("The kind of this data.")] get; } // PROPERTYGET
		bool IsValid { [Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")] get; } // PROPERTYGET
		/// <summary>
		/// Each As* view is marked CanBeNull, so callers must test the result before calling
		/// through it.
		/// </summary>
		[Description("The current generic data expressed as data of enumeration data type.")]
		[CanBeNull]
		EnumerationData AsEnumerationData();
		[Description("The current generic data expressed as data of opaque data type.")]
		[CanBeNull]
		OpaqueData AsOpaqueData();
		[Description("The current generic data expressed as data of primitive data type.")]
		[CanBeNull]
		PrimitiveData AsPrimitiveData();
		[Description("The current generic data expressed as data of sequence data type.")]
		[CanBeNull]
		SequenceData AsSequenceData();
		[Description("The current generic data expressed as data of structured data type.")]
		[CanBeNull]
		StructuredData AsStructuredData();
		[Description("The current generic data expressed as data of union data type.")]
		[CanBeNull]
		UnionData AsUnionData();
		/// <summary>
		/// The failure is returned as an Exception object marked CanBeNull rather than thrown,
		/// while Validate below throws it.
		/// </summary>
		[Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
		[CanBeNull]
		Exception TryValidate();
		[Description("Validates the current data. The associated data type, if present, is used for validation.")]
		[Throws(typeof(Exception))]
		void Validate();

		// _OpaqueData
		[NotNull, ItemNotNull]
		object[] ByteArray { [Description("The current opaque value, expressed as an array of bytes.")] get; } // PROPERTYGET
		/// <summary>
		/// This DataType is typed OpaqueDataType rather than the general DataType. ByteArray above
		/// returns object[], so COM sees it as an array of VARIANT items, each marked ItemNotNull.
		/// </summary>
		[CanBeNull]
		OpaqueDataType DataType { [Description("The associated opaque data type.")] get; set; } // PROPERTYGET, PROPERTYPUT

		[NotNull]
#pragma warning disable 108
		BitArray Value { [Description("The current opaque value (a bit array).")] get; set; } // PROPERTYGET, PROPERTYPUT
#pragma warning restore 108
		/// <summary>
		/// SizeInBits has no setter, and SetByteArrayValue is the member here that takes a bit
		/// length.
		/// </summary>
		int SizeInBits { [Description("The size of the current data, in bits.")] get; } // PROPERTYGET
		/// <summary>
		/// byteArray is typed object rather than a byte array. sizeInBits is annotated to 0 through
		/// int.MaxValue, so a value such as -1 falls outside that range, and the method is declared
		/// to throw ArgumentOutOfRangeException.
		/// </summary>
		[Description("Sets the current value from a given array of bytes and size in bits.")]
		[Throws(typeof(ArgumentOutOfRangeException))]
		void SetByteArrayValue([NotNull] object byteArray, [ValueLimits(0, int.MaxValue)] int sizeInBits);
	}
}
