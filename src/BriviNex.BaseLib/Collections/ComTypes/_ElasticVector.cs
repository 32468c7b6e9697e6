/*
 * Declares the COM-visible contract of an elastic vector of objects. Its members mirror
 * ICollection, IEnumerable, IList and ICloneable, and it adds members for bounds, whole-array
 * assignment and resizing. Only signatures are declared here; all behaviour lives in the
 * implementing class. Because the interface is IUnknown-based, COM clients bind to its vtable
 * slots in declaration order. Reordering or inserting members, or changing the Guid, therefore
 * breaks clients built against the earlier layout.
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
/// The interface inherits no other interface, so a COM client reaches no IList or ICloneable member
/// through inheritance. Each member a client may call is declared explicitly below, and the
/// trailing IList note is only a comment.
/// </summary>
[Collection(typeof(object))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A one-dimensional array that expands its bounds elastically.")]
[MembersFrom(typeof(ICloneable))]
[MembersFrom(typeof(_List))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Guid("03BF9D1E-8CE4-49EE-86D5-47146B2BE0FD")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _ElasticVector // IList
{
    // ICollection members

    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    bool IsSynchronized { [Description("Gets a value indicating whether access to the ICollection is synchronized (thread safe).")] get; }

    [NotNull]
    object SyncRoot { [Description("Gets an object that can be used to synchronize access to the ICollection.")] get; }

    /// <summary>
    /// The destination is typed object rather than Array, so this is a different signature from
    /// ICollection.CopyTo. A class that also implements ICollection must supply both.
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
    /// Returns an int, as IList.Add does; the specialized collection interfaces declare a void Add
    /// instead.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    int Add([CanBeNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether an element is in the collection.")]
    bool Contains([CanBeNull] object item);

    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([CanBeNull] object item);

    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [CanBeNull] object item);

    /// <summary>
    /// Returns bool, while IList.Remove returns void. A class that also implements IList cannot
    /// satisfy both with one public method, so one of them must be implemented explicitly.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([CanBeNull] object value);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    // Members of ICloneable interface

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// Object.GetType is public, so every implementing class satisfies this member with what it
    /// inherits from Object. Declaring it gives GetType a slot in the COM vtable.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    // Members of the interface

    int Length { [Description("Gets a 32-bit integer that represents the number of elements in the elastic vector.")] get; }

    int LowerBound { [Description("Gets the index of the first element in the elastic vector.")] get; }

    int UpperBound { [Description("Gets the index of the last element in the elastic vector.")] get; }

    [Description("Adds the elements of the specified sequence to the end of the elastic vector.")]
    void AddRange([NotNull] object sequence);

    /// <summary>
    /// Takes a plain object, while ToArray below hands back a typed object[] annotated as never
    /// null but possibly holding null elements.
    /// </summary>
    [Description("Assigns the underlying array object of the elastic vector.")]
    void Assign([NotNull] object objectArray);

    [Description("Gets the element at the specified index.")]
    [CanBeNull]
    object GetAt(int index);

    /// <summary>
    /// Takes both bounds in one call, whereas Resize takes only an element count.
    /// </summary>
    [Description("Changes the lower and upper bounds of the elastic vector.")]
    void Redimension(int newLowerBound, int newUpperBound);

    /// <summary>
    /// newSize is annotated with a range of 0 to int.MaxValue, and ArgumentOutOfRangeException is
    /// the one exception declared for this method.
    /// </summary>
    [Description("Changes the number of elements of an elastic vector to the specified new size.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    void Resize(
        [ValueLimits(0, int.MaxValue)]
        int newSize);

    /// <summary>
    /// GetAt and SetAt pair with the indexer and take the same int index and nullable value.
    /// </summary>
    [Description("Sets the element at the specified index.")]
    void SetAt(int index, [CanBeNull] object value);

    [Description("Obtains the underlying array object of the elastic vector.")]
    [NotNull]
    [ItemCanBeNull]
    object[] ToArray();

}

}
