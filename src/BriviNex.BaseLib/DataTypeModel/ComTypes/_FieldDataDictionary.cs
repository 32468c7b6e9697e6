/*
 * Declares the COM-visible, IUnknown-based dictionary interface that maps keys to generic data.
 * The Dictionary attribute declares int keys and object values, while every key parameter below is
 * typed object. Reads and writes go through the indexer, which yields GenericData, or through Add,
 * Remove, ContainsKey and TryGetValue. ContainsValue searches values instead. Declaration order
 * fixes the vtable layout.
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
	/// InterfaceKind classes this as a dictionary, with key and value types taken from the
	/// Dictionary attribute.
	/// </summary>
	[ComVisible(true)]
	[Description("This is a dictionary where the key is a field name, and the value is a generic data of that field.")]
	[Guid("231B964F-84F5-4CD7-92A2-BCD83B7599E2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Dictionary(typeof(int), typeof(object))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.Dictionary)]
	public interface _FieldDataDictionary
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

		// _FieldDataDictionary
		[NotNull]
		GenericData this[[NotNull] object key] { [Description("Gets or sets the element with the specified key.")] get; set; } // PROPERTYGET, PROPERTYPUT

		// _Collection 
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; } // PROPERTYGET
		/// <summary>
		/// The enumerator is the non-generic IEnumerator, so each entry arrives typed as object.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();

		// _IDictionary
		[Description("Adds an element with the provided key and value to the dictionary.")]
		void Add([NotNull] object key, [NotNull] object item);
		[Description("Removes all elements from the collection.")]
		void Clear();
		/// <summary>
		/// The key is marked NotNull here, as it is for Add, Remove and TryGetValue.
		/// </summary>
		[Description("Determines whether the dictionary contains an element with the specified key.")]
		bool ContainsKey([NotNull] object key);
		/// <summary>
		/// The method returns a bool result. Its key is marked NotNull, unlike the CanBeNull string
		/// key in the enumeration-member collection.
		/// </summary>
		[Description("Removes the element with the specified key from the collection.")]
		bool Remove([NotNull] object key);
		/// <summary>
		/// The value comes back through an out parameter typed object and marked CanBeNull, so
		/// callers test the bool result first.
		/// </summary>
		[Description("Gets the value associated with the specified key.")]
		bool TryGetValue([NotNull] object key, [CanBeNull]/*Out*/out object value);
		/// <summary>
		/// This is the only lookup that takes a value rather than a key, and its argument is marked
		/// CanBeNull.
		/// </summary>
		[Description("Determines whether the dictionary contains a specific value.")]
		bool ContainsValue([CanBeNull] object value);
	}
}
