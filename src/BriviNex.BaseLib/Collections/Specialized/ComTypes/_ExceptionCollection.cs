/*
 * Declares the COM-visible contract of a collection of exceptions. It exposes the Object members,
 * a count, enumeration, IList-style access whose indexer is typed to Exception, and a Move
 * operation. The interface inherits nothing. Every member sits in an IUnknown vtable in
 * declaration order, so the order and the Guid must stay fixed for compiled COM clients.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// No base interface is declared; the CollectionBase note after the name is only a comment and has
/// no effect on the type.
/// </summary>
[Collection(typeof(Exception))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of exceptions.")]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Guid("0D999297-1513-4251-87A6-9349DDBCC427")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _ExceptionCollection // : CollectionBase
{
    #region // Members of Object

    /// <summary>
    /// ToString, Equals, GetHashCode and GetType are satisfied by any class through the members it
    /// inherits from Object. They are declared here so that COM clients get vtable slots for them.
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
    /// The indexer is typed to Exception and annotated as never returning null. It also lists null
    /// as an invalid value tied to ArgumentNullException.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    Exception this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

    /// <summary>
    /// Add takes object rather than Exception and returns no index, unlike IList.Add.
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
    /// Returns bool, unlike the void Remove of IList.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    #endregion


    #region // Members of the interface

    /// <summary>
    /// Move is the only member here without an IList counterpart. Both arguments are positions
    /// within this same collection.
    /// </summary>
    [Description("Moves the item at the specified index to a new location in the collection.")]
    void Move(int oldIndex, int newIndex);

    #endregion

}

}
