using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{

/// <summary>
/// Interface <see cref="_UAStringDataSetFieldDataDictionary"/> represents the Automation (COM) interface that an
/// instance of the coclass <see cref="UAStringDataSetFieldDataDictionary"/> shows to the outside world. It is only used
/// when the class <see cref="UAStringDataSetFieldDataDictionary"/> is seen from Automation (or Automation-compatible)
/// clients, such as <i>VB6</i>, <i>VBA</i>, <i>JScript</i>, etc.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A dictionary of OPC UA dataset field data objects, keyed by the field name.")]
[DictionaryAttribute(typeof(System.Object), typeof(System.Object))]
[Guid("792FFFC4-2065-4D6B-B4DC-30ECDA74CC79")]
[InterfaceKind(ComInterfaceKind.Dictionary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UAStringDataSetFieldDataDictionary
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="System.Type"/> of the current instance.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    new Type GetType();

    /// <summary>
    /// Gets or sets the element with the specified key.
    /// </summary>
    [NotNull]
    UADataSetFieldData this[[NotNull] object key]
    {
        // The key is declared non-null, and the value is always a UADataSetFieldData, even though
        // Add takes plain objects.
        [Description("Gets or sets the element with the specified key.")]
        get;
        // Assigning through the indexer replaces any existing entry for the key. Add is the member
        // to use when a duplicate key should not be accepted silently.
        set;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // The count reflects current entries only and drops back to zero after Clear.
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    /// <summary>
    /// Adds an element with the provided key and value to the dictionary.
    /// </summary>
    [Description("Adds an element with the provided key and value to the dictionary.")]
    void Add([NotNull] object key, [NotNull] object item);

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    [Description("Removes all elements from the collection.")]
    void Clear();

    /// <summary>
    /// Determines whether the dictionary contains an element with the specified key.
    /// </summary>
    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([NotNull] object key);

    /// <summary>
    /// Removes the element with the specified key from the collection.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([NotNull] object key);

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

    /// <summary>
    /// Determines whether the dictionary contains a specific value.
    /// </summary>
    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] object value);
}

}
