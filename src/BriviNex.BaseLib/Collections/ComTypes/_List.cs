/*
 * Redeclares the non-generic IList, ICollection and IEnumerable members on a COM-visible,
 * IUnknown-based interface that itself inherits IList. Members with the same signature as an IList
 * member hide it, and a single public member in the implementing class satisfies both. COM interop
 * lays out an interface's vtable from its own declared members, which is why the inherited ones
 * are repeated here in a fixed order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Collections.ComTypes
{

/// <summary>
/// Because the interface inherits IList, a managed caller holding _List can also use it wherever
/// IList is expected.
/// </summary>
[Collection(typeof(object))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents a non-generic collection of objects that can be individually accessed by index.")]
[MembersFrom(typeof(IList))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Guid("3E222005-BC46-4E3B-9940-83A7F7A4310A")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _List : IList
{
    // ICollection members

    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    bool IsSynchronized { [Description("Gets a value indicating whether access to the ICollection is synchronized (thread safe).")] get; }

    [NotNull]
    object SyncRoot { [Description("Gets an object that can be used to synchronize access to the ICollection.")] get; }

    /// <summary>
    /// The destination is typed object, not Array, so this does not hide ICollection.CopyTo. An
    /// implementing class needs a separate CopyTo(Array, int) as well.
    /// </summary>
    [Description("Copies the elements of the ICollection to an Array, starting at a particular Array index.")]
    void CopyTo([NotNull] object destinationArray, int index);

    // IEnumerable members

    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    // IList members

    [CanBeNull]
    object this[int index] { [Description("Gets or sets the element at the specified index.")] get; [param: CanBeNull] set; }

    bool IsFixedSize { [Description("Gets a value indicating whether the IList has a fixed size.")] get; }

    bool IsReadOnly { [Description("Gets a value indicating whether the IList is read-only.")] get; }

    /// <summary>
    /// Add, Contains, IndexOf and Insert match IList's signatures exactly, so they hide the
    /// inherited members rather than overloading them.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    int Add([CanBeNull] object value);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether an element is in the collection.")]
    bool Contains([CanBeNull] object value);

    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([CanBeNull] object value);

    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [CanBeNull] object value);

    /// <summary>
    /// Same parameter as IList.Remove but with a bool return. C# cannot hold two public methods
    /// that differ only in return type, so the implementing class must implement IList.Remove
    /// explicitly.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([CanBeNull] object value);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

}

}
