/*
 * Declares the COM-visible list interface for PKI CRL objects. It offers a zero-based indexer
 * typed as IPkiCrl, a count, non-generic enumeration, and add, insert, search and remove
 * operations. The Collection attribute names IPkiCrl as the element type. AllowWiderInputs matches
 * the item parameters, which are typed object rather than IPkiCrl.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

/// <summary>
/// Represents a collection of PKI CRL objects.
/// </summary>
[ComVisible(true)]
[Guid("A1F74C36-DDF7-41B8-B7B0-E76EED953F49")]
[CLSCompliant(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Collection(typeof(IPkiCrl))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Description("Represents a collection of PKI CRL objects.")]
public interface _PkiCrlCollection
{
#pragma warning disable 1591

    /// <summary>
    /// The Object members are re-declared so that they appear in this IUnknown-based COM interface.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    /// <summary>
    /// Zero-based. The InvalidValue attribute pairs the assignment of null with ArgumentException.
    /// </summary>
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentException))]
    IPkiCrl this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    /// <summary>
    /// Non-generic, so each element arrives typed as object.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    /// <summary>
    /// The item is typed object even though the indexer returns IPkiCrl.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull] object item);

    /// <summary>
    /// Only the first match counts. With duplicates, IndexOf returns the lowest index, and Remove
    /// drops only that one element and reports whether anything was removed.
    /// </summary>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    /// <summary>
    /// The index is zero-based. Elements at or after it shift up by one.
    /// </summary>
    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull] object item);

    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

#pragma warning restore 1591
}
