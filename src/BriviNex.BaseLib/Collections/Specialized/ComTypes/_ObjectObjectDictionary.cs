/*
 * Declares the COM-visible contract of a dictionary whose keys and values are both object. It
 * exposes the Object members, a count, enumeration, an indexer by key, add, clear, key lookup,
 * removal, TryGetValue and ContainsValue. The interface inherits nothing and is IUnknown-based, so
 * its vtable follows declaration order. Member order and the Guid must stay fixed for compiled COM
 * clients.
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
[Dictionary(typeof(object), typeof(object))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A dictionary of arbitrary objects, keyed by an object.")]
[InterfaceKind(ComInterfaceKind.Dictionary)]
[Guid("88F6098D-4048-42E7-9673-2F9E54720459")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _ObjectObjectDictionary // : DictionaryBase
{
    #region // Members of Object

    /// <summary>
    /// The Object members declared here are satisfied by what every class inherits from Object.
    /// Declaring them gives COM clients slots for them.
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
    /// Keys are annotated as non-null throughout this interface, as is the value the indexer
    /// returns.
    /// </summary>
    [NotNull]
    object this[[NotNull] object key] { [Description("Gets or sets the element with the specified key.")] get; set; }

    /// <summary>
    /// Both key and item are annotated as non-null, while ContainsValue accepts a null value.
    /// </summary>
    [Description("Adds an element with the provided key and value to the dictionary.")]
    void Add([NotNull] object key, [NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([NotNull] object key);

    /// <summary>
    /// Returns bool to report whether the key was found, unlike the void IDictionary.Remove.
    /// </summary>
    [Description("Removes the element with the specified key from the collection.")]
    bool Remove([NotNull] object key);

    #endregion


    #region // Members of PredefinedInterfaces.back_IDictionaryEx interface

    /// <summary>
    /// A COM client receives value through an out pointer. The annotation allows it to be null,
    /// which is the case when the key is absent.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

    #endregion


    #region // Members of the interface

    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] object value);

    #endregion

}

}
