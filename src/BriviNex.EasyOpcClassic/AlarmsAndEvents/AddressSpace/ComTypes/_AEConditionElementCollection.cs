/*
 * Declares the COM collection interface over condition elements, keyed by condition name rather
 * than by number. It offers typed lookup, membership tests, removal by name, clearing,
 * enumeration, cloning and a vector copy. Items enter through Add as plain objects. The indexer,
 * Contains and Remove take a key annotated as possibly null. Being IUnknown-based, its member
 * order fixes the vtable slots.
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
/// A collection of condition elements (AEConditionElement), keyed by their names.
/// </summary>
/// <exclude/>
[CLSCompliant(false)]
[Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
[ComVisible(true)]
[Guid("83680EF6-F273-4243-8508-1C9C819ED180")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(System.ICloneable))]
[KeyedCollection(typeof(string), typeof(AEConditionElement))]
[Collection(typeof(AEConditionElement))]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
public interface _AEConditionElementCollection
{
    /// <summary>
    /// Redeclaring these object members exposes them to COM clients through this interface.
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
    /// The string key is annotated as possibly null, yet the result is annotated never null. Use
    /// Contains or TryGetValue when a name may be missing.
    /// </summary>
    [NotNull]
    AEConditionElement this[[CanBeNull] string key] {
        [Description("Gets the element with the specified key.")] get;
    }

    int Count {
        [Description("Gets the number of elements actually contained in the collection.")] get;
    }

    [NotNull]
    [Description("Returns an enumerator that iterates through a collection.")]
    System.Collections.IEnumerator GetEnumerator();

    /// <summary>
    /// Add takes object, as this interface allows wider inputs than AEConditionElement.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    /// <summary>
    /// Contains accepts a key annotated as possibly null, the same as the indexer and Remove.
    /// </summary>
    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains([CanBeNull] string key);

    /// <summary>
    /// The bool result reports the outcome of removal by condition name.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([CanBeNull] string key);

    /// <summary>
    /// The returned vector is annotated to hold no null elements.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [Description("Creates a list from a keyed collection.")]
    _ElasticVector ToList();

    /// <summary>Gets the element with the specified key, if present.</summary>
    [Description("Gets the element with the specified key, if present.")]
    bool TryGetValue(string key, out object item);
} // _AEConditionElementCollection

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
