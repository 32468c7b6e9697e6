using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Configuration.Abstract.ComTypes
{

/// <summary>
/// A collection of configuration parts, keyed by their full type names.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of configuration parts, keyed by their full type names.")]
[Guid("85798EAB-F57B-43B4-8DCA-198DB4F40B74")]
[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[KeyedCollection(typeof(string), typeof(object))]
public interface _ConfigurationPartCollection
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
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
    /// <value>
    /// The element with the specified key.
    /// </value>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    object this[[CanBeNull] string key]
    {
        // Null key is declared invalid and raises ArgumentNullException; the result is never null,
        // so a missing key cannot be signalled by null here and TryGetValue or Find should be used
        // instead.
        [Description("Gets the element with the specified key.")]
        get;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // Counts the parts actually held, not any capacity.
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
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
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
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
    [Description("Creates a list from a keyed collection.")]
    [NotNull, ElementsNotNull]
    _ElasticVector ToList();

    /// <summary>
    /// Tries to get an item from the collection using the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the collection.
    /// </param>
    /// <param name="item">
    /// When this method returns, the item associated with the specified key, if the key is found,
    /// or <see langword="null" /> if the operation could not be performed.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if an item is assigned to <paramref name="item"/>;
    /// otherwise <see langword="false" />.
    /// </returns>
    [Description("Tries to get an item from the collection using the specified key.")]
    [Throws(typeof(ArgumentNullException))]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Finds a configuration part given its full type name.
    /// </summary>
    /// <param name="typeName">
    /// The full type name of the configuration part to find.
    /// </param>
    /// <returns>
    /// Configuration part found or <see langword="null" /> if the type is not found.
    /// </returns>
    [Description("Finds a configuration part given its full type name.")]
    [CanBeNull]
    object Find([CanBeNull] string typeName);

    /// <summary>
    /// Finds a configuration part given its unqualified name.
    /// </summary>
    /// <param name="name">
    /// Unqualified name of the configuration part.
    /// </param>
    /// <param name="ignoreCase">
    /// if set to <see langword="true" />, case is ignored when searching.
    /// </param>
    /// <returns>
    /// Configuration part found or <see langword="null" /> if the type is not found.
    /// </returns>
    [Description("Finds a configuration part given its unqualified name.")]
    [CanBeNull]
    object FindByName([CanBeNull] string name, bool ignoreCase);
}

}
