/*
 * Declares the COM-visible, IUnknown-based interface for an ordered, index-based collection of
 * generic data. Elements are read and replaced through the int indexer and added with Add or
 * Insert. They are removed by item with Remove or by position with RemoveAt, and Contains and
 * IndexOf search by item. The indexer is annotated to raise ArgumentNullException for a null
 * value. Declaration order fixes the vtable layout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// The Collection attribute names GenericData as the element type, while the methods below take
	/// object parameters.
	/// </summary>
	[ComVisible(true)]
	[Description("A collection of generic data.")]
	[Guid("AF1573C3-B4BD-4ABD-A5DF-F1B32A24B513")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Collection(typeof(GenericData))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
	public interface _GenericDataCollection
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

		// _GenericDataCollection
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		GenericData this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; } // PROPERTYGET, PROPERTYPUT

		// _Collection
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; } // PROPERTYGET
		/// <summary>
		/// The enumerator is the non-generic IEnumerator, so each element arrives typed as object.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();

		// _IList
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);
		[Description("Removes all elements from the collection.")]
		void Clear();
		[Description("Determines whether an element is in the collection.")]
		bool Contains([NotNull] object item);
		/// <summary>
		/// IndexOf returns a zero-based position, the same form Insert and RemoveAt take as their
		/// index.
		/// </summary>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);
		/// <summary>
		/// Insert takes a zero-based index and an item marked NotNull.
		/// </summary>
		[Description("Inserts an element into the collection at the specified index.")]
		void Insert(int index, [NotNull] object item);
		/// <summary>
		/// Remove takes the item and returns bool, while RemoveAt below removes by position.
		/// </summary>
		[Description("Removes the first occurrence of a specific object from the collection.")]
		bool Remove([NotNull] object item);
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);
	}
}
