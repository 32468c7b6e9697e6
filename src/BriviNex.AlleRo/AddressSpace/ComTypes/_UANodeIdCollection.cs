using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <exclude/>
[CLSCompliant(false)]
[Collection(typeof(UANodeId))]
[ComVisible(true)]
[Description("A collection of node IDs.")]
[Guid("6334ED0F-0CD9-4580-9716-41447B458F85")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Wrapper, AllowWiderInputs = true)]
public interface _UANodeIdCollection
{
    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the Type of the current instance.</summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new Type GetType();

    /// <summary>Gets or sets the element at the specified index.</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UANodeId this[int index]
    {
        // The getter is marked NotNull; an element stored in the collection is never null.
        [Description("Gets or sets the element at the specified index.")]
        get;
        // Storing null raises ArgumentNullException.
        set;
    }

    /// <summary>Gets the number of elements actually contained in the collection.</summary>
    int Count
    {
        // Count is the number of elements held, which is the upper bound for index-based access.
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    /// <summary>Returns an enumerator that iterates through a collection.</summary>
    [NotNull]
    [Description("Returns an enumerator that iterates through a collection.")]
    IEnumerator GetEnumerator();

    /// <summary>Adds an object to the end of the collection.</summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    /// <summary>Removes all elements from the collection.</summary>
    [Description("Removes all elements from the collection.")]
    void Clear();

    /// <summary>Determines whether an element is in the collection.</summary>
    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull] object item);

    /// <summary>Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.</summary>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    /// <summary>Inserts an element into the collection at the specified index.</summary>
    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull] object item);

    /// <summary>Removes the first occurrence of a specific object from the collection.</summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    /// <summary>Removes the element at the specified index of the collection.</summary>
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);
}
