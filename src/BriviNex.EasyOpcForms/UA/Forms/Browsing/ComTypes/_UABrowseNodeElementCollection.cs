namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

/// <summary>
/// A collection of UABrowseNodeElements.
/// </summary>
[CLSCompliant(false)]
[Collection(typeof(UABrowseNodeElement))]
[ComVisible(true)]
[Description("A collection of UABrowseNodeElements.")]
[GeneratedTestCategory("OpcUA")]
[Guid("277A8A43-309F-4480-8EDC-E5E720DBEEF5")]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
public interface _UABrowseNodeElementCollection
{
    #region Common members

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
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

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UABrowseNodeElement this[int index]
    {
        // Null is rejected with ArgumentNullException, so every slot always holds an element and
        // callers need not null-check items they read.
        [Description("Gets or sets the element at the specified index.")]
        get;
        // The setter replaces an existing slot and does not grow the collection, so the index must
        // already be below Count.
        set;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // Count is the valid upper bound for the indexer and for RemoveAt, and an empty collection
        // reports zero.
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    #endregion

    #region Methods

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

    #endregion
}
