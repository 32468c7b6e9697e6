/*
 * Declares the COM-visible, IUnknown-based interface for a string-to-string dictionary. Unlike the
 * string collection and set interfaces, its interface kind does not set AllowWiderInputs. Every
 * key and value parameter is typed string and marked as nullable.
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
/// The Guid and the declaration order of members define the COM vtable contract, so keep both
/// stable for existing clients.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A dictionary of strings, keyed by a string.")]
[Guid("8472A1B0-BD1B-4387-BFD8-0346630ED403")]
[Dictionary(typeof(string), typeof(string))]
[InterfaceKind(ComInterfaceKind.Dictionary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringStringDictionary
{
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

    /// <summary>
    /// Keys and values are both annotated as nullable, so the declaration allows a null key.
    /// </summary>
    [Description("Gets or sets the element with the specified key.")]
    [CanBeNull]
    string this[[CanBeNull] string key] { get; set; }

    [Description("Gets the number of elements actually contained in the collection.")]
    int Count { get; }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
        Justification = "Mirrors the System.Collections.IEnumerable interface.")]
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    [Description("Adds an element with the provided key and value to the dictionary.")]
    void Add([CanBeNull] string key, [CanBeNull] string item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([CanBeNull] string key);

    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([CanBeNull] string key);

    /// <summary>
    /// Returns whether the key was found and hands the value back through the out parameter, which
    /// may be null either way. Callers should therefore test the bool rather than the value.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out string value);

    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] string value);
}

}
