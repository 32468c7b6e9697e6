/*
 * Declares the COM-visible contract of a collection of Int32 values. It exposes the Object
 * members, a count, enumeration and IList-style access through an IUnknown vtable whose order and
 * Guid must stay fixed for compiled clients. Unlike the exception collections, it has no Move
 * member.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// No base interface is declared; the CollectionBase note is only a comment.
/// </summary>
[Collection(typeof(int))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of Int32 elements.")]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Guid("4A15275C-6094-4370-8697-722848691F59")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _Int32Collection // : CollectionBase
{
    #region // Members of Object

    /// <summary>
    /// The Object members declared in this region are satisfied by the methods every class inherits
    /// from Object. Declaring them only gives them COM vtable slots.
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


    #region // Members of PredefinedInterfaces.back_IList interface

    /// <summary>
    /// The indexer reads and writes int directly, while Add, Contains, IndexOf, Insert and Remove
    /// take object. Values passed to those methods are boxed, and COM interop marshals them as
    /// variants.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    int this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

    /// <summary>
    /// Returns void, so callers learn the new element's position only through Count or IndexOf.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    [Description("Removes all elements from the collection.")]
    void Clear();

    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull] object item);

    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull] object item);

    /// <summary>
    /// Returns bool, whereas IList.Remove returns void.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    #endregion

}

}
