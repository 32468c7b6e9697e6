/*
 * Exposes to COM clients a string-keyed collection of writer group data, supporting lookup by key,
 * counting, enumeration, adding, removal by key or index, conversion to a list, and cloning. Add,
 * Contains and IndexOf take object rather than UAWriterGroupData. The key-based members take a
 * string key that may be null. Late-bound callers can iterate the collection through the
 * non-generic GetEnumerator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;


#region Support for COM Interop
#pragma warning disable 1591

#pragma warning disable IDE1006 // Naming Styles

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of OPC-UA writer groups.")]
[Guid("A1B16ABF-A926-4FFC-94F9-0DD757199E8A")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithEnumerator, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[KeyedCollection(typeof(string), typeof(UAWriterGroupData))]
public interface _UAWriterGroupDataCollection
{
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
    [CanBeNull]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// A null key raises ArgumentNullException, and a found element is never null. TryGetValue
    /// below reports a lookup through its bool result and out parameter instead.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UAWriterGroupData this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; }
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    System.Collections.IEnumerator GetEnumerator();
    /// <summary>
    /// Add takes object, so the element type is not fixed by the signature; Contains and IndexOf
    /// likewise accept any non-null object.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);
    [Description("Removes all elements from the collection.")]
    void Clear();
    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains([NotNull] object item);
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);
    /// <summary>
    /// Removal by key returns whether an element was removed, while RemoveAt works by zero-based
    /// position, as IndexOf reports it.
    /// </summary>
    [Description("Removes the element with the specified key from the keyed collection.")]
    bool Remove([CanBeNull] string key);
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    /// <summary>
    /// Returns the elements as a non-null _ElasticVector that contains no null entries.
    /// </summary>
    [Description("Creates a list from a keyed collection.")]
    [ElementsNotNull]
    [NotNull]
    _ElasticVector ToList();

    /// <summary>
    /// The key may be null here, unlike the indexer, which rejects a null key.
    /// </summary>
    [Description("Tries to get an item from the collection using the specified key.")]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion
