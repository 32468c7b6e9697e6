using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// A collection of OpcBrowseNodeElements.
/// </summary>
[CLSCompliant(false)]
[Collection(typeof(OpcBrowseNodeElement))]
[Description("A collection of OpcBrowseNodeElements.")]
[Guid("24D5CF0C-88BF-446B-BA78-BBDC022D1EBE")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.List, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface _OpcBrowseNodeElementCollection
{
    #region Interface _Object

    // -- Methods --

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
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
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    #endregion

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    OpcBrowseNodeElement this[int index]
    {
        // The setter rejects null with ArgumentNullException, per the InvalidValue attribute on
        // the indexer, so every slot always holds an element.
        [Description("Gets or sets the element at the specified index.")]
        get;
        // Setting replaces the element at an existing index; it does not grow the collection, so
        // the index must be below Count.
        set;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // Count is read-only here; the size changes only through Add, Insert, Remove, RemoveAt and
        // Clear.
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
    /// Determines whether an element is in the collection.
    /// </summary>
    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull] object item);

    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
    /// </summary>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    /// <summary>
    /// Inserts an element into the collection at the specified index.
    /// </summary>
    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull] object item);

    /// <summary>
    /// Removes the first occurrence of a specific object from the collection.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    /// <summary>
    /// Removes the element at the specified index of the collection.
    /// </summary>
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);
}
}
