/*
 * Declares the COM-visible, IUnknown-based interface for an abstract generic data value. It has
 * object, formatting and cloning members, then the data-specific block. A value may carry an
 * associated DataType, and DataTypeKind reports its kind. The As* methods give typed views for
 * each data kind. Validation comes in three forms: IsValid as a flag, TryValidate returning any
 * failure as an Exception object, and Validate throwing it. All three use the associated data type
 * when one is present.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// MembersFrom names IFormattable and _Info, and the formatting members appear under the
	/// IFormattable and _IOptionallyFormattable labels below.
	/// </summary>
	[ComVisible(true)]
	[Description("An abstract generic data.")]
	[Guid("07983241-E75C-4DB4-A12B-5B439DB4D689")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(IFormattable))]
	[MembersFrom(typeof(_Info))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Object)]
	public interface _GenericData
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
		/// Clone returns a plain object, marked NotNull, so the copy must be cast to reach the data
		/// members.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// _GenericData
		[CanBeNull]
		DataType DataType { [Description("The associated data type of the generic data.")] get; [Throws(typeof(ArgumentException))] set; } // PROPERTYGET, PROPERTYPUT
		/// <summary>
		/// DataTypeKind is read-only. The DataType above may be null, and its setter is declared to
		/// throw ArgumentException, so an assignment can be refused.
		/// </summary>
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
		/// The failure is returned as an Exception object marked CanBeNull rather than thrown, so a
		/// caller checks the result for null instead of catching.
		/// </summary>
		[Description("Attempts to validate the current data. The associated data type, if present, is used for validation.")]
		[CanBeNull]
		Exception TryValidate();
		/// <summary>
		/// Validate is declared to throw, which suits callers that want a failure to stop them.
		/// </summary>
		[Description("Validates the current data. The associated data type, if present, is used for validation.")]
		[Throws(typeof(Exception))]
		void Validate();
	}
}
