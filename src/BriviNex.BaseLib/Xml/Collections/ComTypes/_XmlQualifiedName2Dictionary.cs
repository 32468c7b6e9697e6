/*
 * Exposes a dictionary that maps XML qualified names to XML qualified names, made available to COM
 * through an IUnknown-based interface with a fixed GUID. Keys and items pass through COM typed as
 * object, while the indexer returns XmlQualifiedName2. Beyond the re-declared System.Object
 * members, it covers lookup by key or value, counting, non-generic enumeration, adding, removal
 * and clearing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Xml.Collections.ComTypes;

/// <summary>
/// This is a dictionary where both the key and the value are XML qualified names.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[System.Runtime.InteropServices.Guid("5F097501-C089-4A4A-8C3A-5BFC491D00A7")]
[Description("This is a dictionary where both the key and the value are XML qualified names.")]
[Dictionary(typeof(object), typeof(object))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Dictionary)]
public interface _XmlQualifiedName2Dictionary
{
    #region Methods

    /// <summary>
    /// Re-declared so that COM callers can reach the System.Object members through this interface.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// A key must not be null. The getter is annotated to return a non-null name, but the setter
    /// value may be null.
    /// </summary>
    [NotNull]
    XmlQualifiedName2 this[[NotNull] object key] { [Description("Gets or sets the element with the specified key.")] get; [param: CanBeNull] set; }

    [SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = "In collections, calling Count repeatedly on a large collection can have a significant performance overhead.")]
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    /// <summary>
    /// The enumerator is the non-generic IEnumerator, so COM clients receive items typed as object.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    /// <summary>
    /// Both key and item are typed as object and annotated not-null, so callers are not held to
    /// XmlQualifiedName2 at compile time.
    /// </summary>
    [Description("Adds an element with the provided key and value to the dictionary.")]
    void Add([NotNull] object key, [NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([NotNull] object key);

    /// <summary>
    /// Returns a bool telling whether the key was present and removed.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([NotNull] object key);

    /// <summary>
    /// The out value is typed as object rather than XmlQualifiedName2, so callers must cast it.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

    /// <summary>
    /// Unlike the key-based members, this accepts a null argument.
    /// </summary>
    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] object value);

    #endregion
}
