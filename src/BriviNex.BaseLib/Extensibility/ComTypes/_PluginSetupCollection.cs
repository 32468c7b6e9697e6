using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Extensibility.ComTypes;

/// <summary>
/// A collection of plug-in setup parameters.
/// </summary>
[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("B6CB347D-16FA-4DED-BC53-804999231473")]
[ComVisible(true)]
[CLSCompliant(false)]
[Description("A collection of plug-in setup parameters.")]
[KeyedCollection(typeof(string), typeof(PluginSetup))]
public interface _PluginSetupCollection
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	new string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object? obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	/// <summary>
	/// Gets the Type of the current instance.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	new Type? GetType();

	/// <summary>
	/// Gets the element with the specified key.
	/// </summary>
	[Testing.InvalidValue((string) null, typeof(ArgumentNullException))]
	[NotNull]
	PluginSetup this[[CanBeNull] string? key] { [Description("Gets the element with the specified key.")] get; }

	/// <summary>
	/// Gets the number of elements actually contained in the collection.
	/// </summary>
	[ImplementedThrough(typeof(ICollection), nameof(ICollection.Count))]
	int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

	/// <summary>
	/// Returns an enumerator that iterates through a collection.
	/// </summary>
	[Description("Returns an enumerator that iterates through a collection.")]
	[ImplementedThrough(typeof(ICollection), nameof(ICollection.GetEnumerator))]
	[NotNull]
	IEnumerator GetEnumerator();

	/// <summary>
	/// Adds an object to the end of the collection.
	/// </summary>
	[Description("Adds an object to the end of the collection.")]
	[ImplementedThrough(typeof(IList), nameof(IList.Add))]
	void Add([NotNull] object item);

	/// <summary>
	/// Removes all elements from the collection.
	/// </summary>
	[Description("Removes all elements from the collection.")]
	[ImplementedThrough(typeof(IList), nameof(IList.Clear))]
	void Clear();

	/// <summary>
	/// Determines whether the collection contains an element with the specified key.
	/// </summary>
	[Description("Determines whether the collection contains an element with the specified key.")]
	[ImplementedThrough(typeof(IList), nameof(IList.Contains))]
	bool Contains([NotNull] object item);

	/// <summary>
	/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
	/// </summary>
	[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
	[ImplementedThrough(typeof(IList), nameof(IList.IndexOf))]
	int IndexOf([NotNull] object item);

	/// <summary>
	/// Removes the element with the specified key from the keyed collection.
	/// </summary>
	[Description("Removes the element with the specified key from the keyed collection.")]
	[ImplementedThrough(typeof(IList), nameof(IList.Remove))]
	bool Remove([CanBeNull] string? key);

	/// <summary>
	/// Removes the element at the specified index of the collection.
	/// </summary>
	[Description("Removes the element at the specified index of the collection.")]
	[ImplementedThrough(typeof(IList), nameof(IList.RemoveAt))]
	void RemoveAt(int index);

	/// <summary>
	/// Creates a list from a keyed collection.
	/// </summary>
	[Description("Creates a list from a keyed collection.")]
	[ElementsNotNull]
	[NotNull]
	_ElasticVector ToList();

	/// <summary>
	/// Tries to get an item from the collection using the specified key.
	/// </summary>
	[Description("Tries to get an item from the collection using the specified key.")]
	bool TryGetValue([CanBeNull] string? key, [CanBeNull] out object? item);

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	/// <summary>
	/// Finds a plug-in setup with given name.
	/// </summary>
	[CanBeNull]
	[Description("Finds a plug-in setup with given name.")]
	PluginSetup? FindName([CanBeNull] string? name);
}
