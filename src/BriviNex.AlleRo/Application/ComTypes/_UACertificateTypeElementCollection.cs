using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

#pragma warning disable CA2232
#pragma warning disable CA1708
#pragma warning disable CA1720
#pragma warning disable CA1716


namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACertificateTypeElementCollection"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("BAA54122-5071-4DF4-8CA5-1CF17857C24B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("A collection of OPC-UA certificate type elements.")]
[KeyedCollection(typeof(UANodeId), typeof(UACertificateTypeElement)), InterfaceKind(ComInterfaceKind.DefaultValue, AllowWiderInputs = true)]
public interface _UACertificateTypeElementCollection
{
    /// <summary>
    /// Gives the textual form of this object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Tells whether another object equals this one.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Gives the hash code of this object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gives the runtime type of this instance.
    /// </summary>
    [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The text used to display this object.
    /// </summary>
    [CanBeNull, ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Gets the element with the specified key.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UACertificateTypeElement this[[NotNull] object key] { [Description("Gets the element with the specified key.")] get; }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    /// <summary>
    /// Adds an object to the end of the collection.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    [Description("Removes all elements from the collection.")]
    void Clear();

    /// <summary>
    /// Determines whether the collection contains an element with the specified key.
    /// </summary>
    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains([NotNull] object item);

    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
    /// </summary>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    /// <summary>
    /// Removes the element with the specified key from the keyed collection.
    /// </summary>
    [Description("Removes the element with the specified key from the keyed collection.")]
    bool Remove([NotNull] object key);

    /// <summary>
    /// Removes the element at the specified index of the collection.
    /// </summary>
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    /// <summary>
    /// Creates a list from a keyed collection.
    /// </summary>
    [Description("Creates a list from a keyed collection.")]
    [NotNull, ElementsNotNull]
    _ElasticVector ToList();

    /// <summary>
    /// Tries to get an item from the collection using the specified key.
    /// </summary>
    [Description("Tries to get an item from the collection using the specified key.")]
    bool TryGetValue([NotNull] object key, [CanBeNull] out object? item);

    /// <summary>
    /// Makes a copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance."), NotNull]
    object Clone();
}
