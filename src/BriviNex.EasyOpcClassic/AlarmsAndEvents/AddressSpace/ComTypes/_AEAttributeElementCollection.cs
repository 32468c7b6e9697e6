/*
 * Declares the COM collection interface over attribute elements, keyed by integer attribute ID. It
 * offers lookup, membership tests, removal by key, clearing, enumeration, cloning and conversion
 * to a vector. Items go in through Add as plain objects; reads come back typed through the indexer
 * or untyped through the out parameter of TryGetValue. Being IUnknown-based, its member order sets
 * the vtable slots and must stay stable.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{

/// <summary>
/// A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.
/// </summary>
/// <exclude/>
[CLSCompliant(false)]
[Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
[ComVisible(true)]
[Guid("096C7DC7-9D16-4D13-A5F3-AC4461926812")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(System.ICloneable))]
[KeyedCollection(typeof(int), typeof(AEAttributeElement))]
[Collection(typeof(AEAttributeElement))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
public interface _AEAttributeElementCollection
{
    /// <summary>
    /// Redeclaring these object members gives them vtable slots ahead of the collection members.
    /// </summary>
    [CanBeNull]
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

    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// The indexer takes the integer key, not a position. The getter is annotated never to return
    /// null, so callers unsure whether a key exists should check with Contains or TryGetValue
    /// first.
    /// </summary>
    [NotNull]
    AEAttributeElement this[int key] {
        [Description("Gets the element with the specified key.")] get;
    }

    /// <summary>
    /// Count has no setter; through this interface it changes only via Add, Clear and Remove.
    /// </summary>
    int Count {
        [Description("Gets the number of elements actually contained in the collection.")] get;
    }

    [NotNull]
    [Description("Returns an enumerator that iterates through a collection.")]
    System.Collections.IEnumerator GetEnumerator();

    /// <summary>
    /// Add accepts object rather than AEAttributeElement, matching the interface's AllowWiderInputs
    /// setting.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains(int key);

    /// <summary>
    /// The bool result reports the outcome of removal by attribute ID.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove(int key);

    /// <summary>
    /// Returns the contents as an _ElasticVector annotated to hold no null elements. This gives COM
    /// clients a list form in place of keyed access.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Description("Creates a list from a keyed collection.")]
    _ElasticVector ToList();

    /// <summary>Gets the element with the specified key, if present.</summary>
    [Description("Gets the element with the specified key, if present.")]
    bool TryGetValue(int key, out object item);
} // _AEAttributeElementCollection

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
