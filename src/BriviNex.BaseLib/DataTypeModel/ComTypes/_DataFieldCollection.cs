/*
 * Declares the COM-visible contract for a keyed collection of data fields, looked up by string key
 * and by zero-based position. Items are read through the key indexer, TryGetValue, the non-generic
 * enumerator or ToList. They are changed through Add, Remove, RemoveAt and Clear. Unlike the other
 * data-model interfaces here, DisplayString has no DispId 0, GetType precedes GetHashCode, and
 * Clone comes last, so its vtable layout differs from theirs.
 */
#pragma warning disable 1591


using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{

/// <summary>
/// The KeyedCollection attribute records string keys and DataField items. Even so, Add, Contains
/// and IndexOf take object, and InterfaceKind is declared with AllowWiderInputs = true.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
[CLSCompliant(false)]
[Description("A collection of data fields.")]
[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(IFormattable))]
[KeyedCollection(typeof(string), typeof(DataField))]
[Guid("1C208821-40A2-4B5A-838B-C5B9BACC47A0")]
[ComVisible(true)]
public interface _DataFieldCollection
{
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    new string ToString();

    [CanBeNull]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string format);

    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new System.Type GetType();

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    /// <summary>
    /// The key is annotated as nullable, but InvalidValue declares that a null key results in
    /// ArgumentNullException. Any returned item is annotated never null. TryGetValue probes for a
    /// key through a bool result instead.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    DataField this[[CanBeNull] string key]
    {
        [Description("Gets the element with the specified key.")]
        get;
    }

    int Count
    {
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains([NotNull] object item);

    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    /// <summary>
    /// Removal by key returns a bool, unlike _CompositeDataType.Remove. RemoveAt takes a zero-based
    /// position such as one from IndexOf.
    /// </summary>
    [Description("Removes the element with the specified key from the keyed collection.")]
    bool Remove([CanBeNull] string key);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    [Description("Creates a list from a keyed collection.")]
    [ElementsNotNull]
    [NotNull]
    _ElasticVector ToList();

    /// <summary>
    /// The out value is typed object and annotated as possibly null, so callers check the returned
    /// bool and then convert the item to DataField themselves.
    /// </summary>
    [Description("Tries to get an item from the collection using the specified key.")]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    new object Clone();
}
}
