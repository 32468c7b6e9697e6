/*
 * Declares the COM-visible, IUnknown-based interface for a collection of enumeration members,
 * keyed by string as the KeyedCollection attribute declares. Clients look members up by key
 * through the indexer or TryGetValue. They change the contents with Add, Remove, RemoveAt and
 * Clear, and search with Contains and IndexOf, which take an object parameter. ToList yields the
 * contents as an _ElasticVector, and Clone returns a copy. Declaration order fixes the vtable
 * layout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
	/// <summary>
	/// KeyedCollection declares string keys and EnumerationMember elements. InterfaceKind classes
	/// the interface as a keyed collection and sets AllowWiderInputs.
	/// </summary>
	[ComVisible(true)]
	[Description("A collection of enumeration members.")]
	[Guid("B46BDEAB-CFA2-40E1-9CA8-190748F50027")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(IFormattable))]
	[KeyedCollection(typeof(string), typeof(EnumerationMember))]
	[CLSCompliant(false)]
	[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
	public interface _EnumerationMemberCollection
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
		/// DisplayString here carries no DispId(0), unlike in _EnumerationMember and _GenericData,
		/// so it is not marked as the default member.
		/// </summary>
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull]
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

		// _Collection
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		EnumerationMember this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; } // PROPERTYGET
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; } // PROPERTYGET
		/// <summary>
		/// The enumerator is the non-generic IEnumerator, so each element arrives typed as object.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();
		/// <summary>
		/// Add receives only the item, typed object, with no separate key argument.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);
		[Description("Removes all elements from the collection.")]
		void Clear();
		/// <summary>
		/// Contains and IndexOf take the item, while Remove below takes the string key. IndexOf
		/// gives a zero-based position of the kind RemoveAt accepts.
		/// </summary>
		[Description("Determines whether the collection contains an element with the specified key.")]
		bool Contains([NotNull] object item);
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);
		/// <summary>
		/// The key is marked CanBeNull, and the method returns a bool result.
		/// </summary>
		[Description("Removes the element with the specified key from the keyed collection.")]
		bool Remove([CanBeNull] string key);
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		// _KeyedCollection
		[Description("Creates a list from a keyed collection.")]
		[ElementsNotNull]
		[NotNull]
		_ElasticVector ToList();
		/// <summary>
		/// The item comes back through an out parameter typed object and marked CanBeNull,
		/// alongside a bool result. Callers should test the bool before using the item.
		/// </summary>
		[Description("Tries to get an item from the collection using the specified key.")]
		bool TryGetValue([CanBeNull] string key, [CanBeNull]/*Out*/out object item);

		// ICloneable
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();
	}
}
