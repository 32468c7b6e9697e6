using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework TokenInfoCollection class to unmanaged code through
//     COM interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in TokenInfoCollection.
//

#endregion

/// <summary>
/// A collection of token infos (TokenInfo), keyed by their token profiles.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of token infos (TokenInfo), keyed by their token profiles.")]
[Guid("878CF36E-DB33-4AB4-BF3C-F414E4E6B9DF")]
[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[KeyedCollection(typeof(string), typeof(TokenInfo))]
public interface _TokenInfoCollection
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>

	[CanBeNull]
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
	/// Gets the element with the specified key.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	_TokenInfo this[[CanBeNull] string key]
	{
		// Keys are token profile strings. The returned element is never null. When the key may be
		// absent, use TryGetValue, which reports the result as a boolean instead of returning an
		// element.
		[Description("Gets the element with the specified key.")]
		get;
	}

	/// <summary>
	/// Gets the number of elements actually contained in the collection.
	/// </summary>

	int Count
	{
		// Positions run from zero, as IndexOf reports them, up to Count - 1. With 3 elements,
		// RemoveAt accepts 0, 1 and 2. Add, Contains and IndexOf take object because the interface
		// allows wider inputs, so the signature alone does not stop a caller from passing
		// something other than a TokenInfo. ToList and Clone return new objects that are never
		// null, and the list's elements are never null either.
		[Description("Gets the number of elements actually contained in the collection.")]
		get;
	}

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>

	[NotNull]
	[Description("Returns an enumerator that iterates through a collection.")]
	IEnumerator GetEnumerator();

	/// <summary>
	/// Adds an object to the end of the collection.
	/// </summary>

	[Description("Adds an object to the end of the collection.")]
	void Add([NotNull] object item);

	/// <summary>
	/// Removes all elements from the collection.
	/// </summary>

	[Description("Removes all elements from the collection.")]
	void Clear();

	/// <summary>
	/// Determines whether the collection contains an element with the specified key.
	/// </summary>

	[Description("Determines whether the collection contains an element with the specified key.")]
	bool Contains([NotNull] object item);

	/// <summary>
	/// Searches for the specified object and returns the zero-based index of the first
	/// occurrence within the entire collection.
	/// </summary>

	[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
	int IndexOf([NotNull] object item);

	/// <summary>
	/// Removes the element with the specified key from the keyed collection.
	/// </summary>

	[Description("Removes the element with the specified key from the keyed collection.")]
	bool Remove([CanBeNull] string key);

	/// <summary>
	/// Removes the element at the specified index of the collection.
	/// </summary>

	[Description("Removes the element at the specified index of the collection.")]
	void RemoveAt(int index);

	/// <summary>
	/// Creates a list from a keyed collection.
	/// </summary>

	[NotNull, ElementsNotNull]
	[Description("Creates a list from a keyed collection.")]
	_ElasticVector ToList();

	/// <summary>
	/// Tries to get an item from the collection using the specified key.
	/// </summary>

	[Description("Tries to get an item from the collection using the specified key.")]
	bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>

	[NotNull]
	[Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

}
