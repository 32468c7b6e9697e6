/*
 * Declares the COM-visible contract of a collection of strings. It exposes the Object members, a
 * count, enumeration, IList-style access with a string indexer, and Clone. The interface inherits
 * nothing and is IUnknown-based, so the member order and the Guid must stay fixed for compiled COM
 * clients.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Collections.Specialized.ComTypes
{

/// <summary>
/// No base interface is declared; the StringCollection note after the name is only a comment and
/// adds no members.
/// </summary>
[Collection(typeof(string))]
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of string elements.")]
[InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
[Guid("3F6FBA4F-B133-4487-92D7-20EF41C984EE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringCollection // : StringCollection
{
    #region // Members of Object

    /// <summary>
    /// ToString, Equals, GetHashCode and GetType are satisfied by the members every class inherits
    /// from Object. They are listed so that COM clients get vtable slots for them.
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
    /// Reads are annotated as non-null, while the setter's value is annotated as possibly null.
    /// </summary>
    [NotNull]
    string this[int index] { [Description("Gets or sets the element at the specified index.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// Add, Contains, IndexOf, Insert and Remove take object rather than string and are annotated
    /// as non-null.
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

    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull] object item);

    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    #endregion


    #region // Members of ICloneable interface

    /// <summary>
    /// Clone is the only member here from ICloneable. It is annotated as never returning null.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion

}

}
