/*
 * Declares the COM-visible, IUnknown-based interface for an observable collection of strings,
 * through which COM clients can read, edit, search and reorder items by index. The mutating and
 * searching methods take object rather than string, which matches the AllowWiderInputs setting on
 * the interface kind. The indexer getter and the enumerator hand back the stored items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// This interface derives from IUnknown only, so COM clients bind to its members by vtable slot in
/// declaration order. Inserting, removing or reordering members, or changing the Guid, breaks
/// clients built against the current layout.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("An observable collection of strings.")]
[Guid("8CC7BBF7-678D-4F84-A574-A4DD53018A86")]
[Collection(typeof(string))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringObservableCollection
{
    /// <summary>
    /// The System.Object members are redeclared here so that COM callers of this interface can
    /// reach them through slots of their own.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [Description("Gets the Type of the current instance.")]
    [CanBeNull, ThrowsNothing]
    Type GetType();

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// The getter is declared never to return null, but the value given to the setter may be null.
    /// </summary>
    [NotNull]
    [Description("Gets or sets the element at the specified index.")]
    string this[int index] { get; [param: CanBeNull] set; }

    [Description("Gets the number of elements actually contained in the collection.")]
    int Count { get; }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
        Justification = "Mirrors the System.Collections.IEnumerable interface.")]
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull] object item);

    [Description(
        "Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull] object item);

    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    [Description("Moves the item at the specified index to a new location in the collection.")]
    void Move(int oldIndex, int newIndex);
}

}
