/*
 * Declares the COM-visible contract of a dictionary of object values keyed by string. It exposes
 * the Object members, a count, enumeration, an indexer by key, add, clear, key lookup, removal,
 * TryGetValue and ContainsValue. The interface inherits nothing, and its IUnknown vtable follows
 * declaration order, so the member order and the Guid must stay fixed for compiled COM clients.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// No base interface is declared; the DictionaryBase note is only a comment.
/// </summary>
[Dictionary(typeof(string), typeof(object))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A dictionary of arbitrary objects, keyed by a string.")]
[InterfaceKind(ComInterfaceKind.Dictionary)]
[Guid("BD4B59CF-3F6C-4A6D-A225-A5B00D7F8FD1")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringObjectDictionary // : DictionaryBase
{
    #region // Members of Object

    /// <summary>
    /// The Object members declared in this region are met by what every implementing class inherits
    /// from Object. Declaring them only exposes them to COM.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    #endregion


    #region // Members of PredefinedInterfaces.back_ICollection interface

    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    #endregion


    #region // Members of PredefinedInterfaces.back_IEnumerable interface

    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    #endregion


    #region // Members of PredefinedInterfaces.back_IDictionary interface

    /// <summary>
    /// Every key parameter here is annotated as possibly null, whereas the object-keyed dictionary
    /// interface marks its keys non-null.
    /// </summary>
    [NotNull]
    object this[[CanBeNull] string key] { [Description("Gets or sets the element with the specified key.")] get; set; }

    /// <summary>
    /// The key may be null by annotation, but the item is annotated as non-null.
    /// </summary>
    [Description("Adds an element with the provided key and value to the dictionary.")]
    void Add([CanBeNull] string key, [NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([CanBeNull] string key);

    /// <summary>
    /// Returns bool to report whether a matching key was found.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([CanBeNull] string key);

    #endregion


    #region // Members of PredefinedInterfaces.back_IDictionaryEx interface

    /// <summary>
    /// The value arrives through an out pointer and is annotated as possibly null, which is the
    /// case when no entry matches the key.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out object value);

    #endregion


    #region // Members of the interface

    /// <summary>
    /// Accepts a null value to search for, even though Add and the indexer annotate stored values
    /// as non-null.
    /// </summary>
    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] object value);

    #endregion

}

}
