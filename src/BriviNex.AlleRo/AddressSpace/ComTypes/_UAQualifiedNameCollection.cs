using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <summary>
/// A collection of qualified names.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[Collection(typeof(UAQualifiedName))]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A collection of qualified names.")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("41932E02-2889-404A-B769-6557B74B6B87")]
[InterfaceKind(ComInterfaceKind.ListInterface, AllowWiderInputs = true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UAQualifiedNameCollection
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();


    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);


    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();


    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();


    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UAQualifiedName this[int index]
    {
        // Reading never yields null, and assigning null throws ArgumentNullException. The indexer
        // is typed as UAQualifiedName, while Add, Insert, Contains, IndexOf and Remove take object
        // because the list interface allows wider inputs. Code relying on element type should
        // therefore go through the indexer, since the object-typed members rely on the
        // implementation to convert or reject other types. Index is zero-based and must stay below
        // Count for get and set, and Insert may also use Count itself to append. Contains, IndexOf
        // and Remove act only on the first matching element, so duplicates stay in the list after
        // a single Remove.
        [Description("Gets or sets the element at the specified index.")]
        get; set;
    }


    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }


    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    [Description("Returns an enumerator that iterates through a collection.")]
    [JetBrains.Annotations.NotNull]
    IEnumerator GetEnumerator();


    /// <summary>
    /// Adds an object to the end of the collection.
    /// </summary>
    [Description("Adds an object to the end of the collection.")]
    void Add([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    [Description("Removes all elements from the collection.")]
    void Clear();


    /// <summary>
    /// Determines whether an element is in the collection.
    /// </summary>
    [Description("Determines whether an element is in the collection.")]
    bool Contains([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire
    /// collection.
    /// </summary>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Inserts an element into the collection at the specified index.
    /// </summary>
    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Removes the first occurrence of a specific object from the collection.
    /// </summary>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([JetBrains.Annotations.NotNull] object item);


    /// <summary>
    /// Removes the element at the specified index of the collection.
    /// </summary>
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);
}
