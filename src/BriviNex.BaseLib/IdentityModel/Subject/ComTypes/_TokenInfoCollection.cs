using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.Subject.ComTypes
{

#region Documentation

/// <exclude/>
#endregion
[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
[KeyedCollection(typeof(string), typeof(TokenInfo))]
[CLSCompliant(false)]
[ComVisible(true)]
[Guid("878CF36E-DB33-4AB4-BF3C-F414E4E6B9DF")]
[Description("A collection of token infos (TokenInfo), keyed by their token profiles.")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _TokenInfoCollection
{

//
// IPropertyObjectMembers
//

    // Methods

    #region Documentation
    /// <summary>
    /// Gets the <see cref="T:System.String"/> representing this instance.
    /// </summary>
    /// <returns>
    /// The <see cref="T:System.String"/> representation of this instance.
    /// </returns>
    #endregion
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    #region Documentation
    /// <summary>
    /// Tests whether the current instance equals another object.
    /// </summary>
    /// <param name="obj">The object to be tested for equality.</param>
    /// <returns>
    /// True if this instance equals <paramref name="obj"/>; otherwise,
    /// False.
    /// </returns>
    #endregion
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    #region Documentation
    /// <summary>
    /// Gets the hash code for the current instance.
    /// </summary>
    /// <returns>
    /// Hash code for the current instance.
    /// </returns>
    #endregion
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    #region Documentation
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>
    /// The exact runtime Type of the current instance.
    /// </returns>
    #endregion
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

//
// IKeyedCollection<string, _TokenInfo>
//

    // Properties

    #region Documentation
    /// <summary>
    /// Gets the element with the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <value>
    /// The element with the specified key.
    /// </value>
    #endregion
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    _TokenInfo this[[CanBeNull] string key]
    {
        // The result is never null: a key with no element raises instead of returning null, so use
        // TryGetValue when a key may be absent.
        [Description("Gets the element with the specified key.")]
        get;
    }

    #region Documentation
    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    /// <value>
    /// The number of elements.
    /// </value>
    #endregion
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

    // Methods

    #region Documentation
    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An enumerator that can be used to iterate through the collection.</returns>
    #endregion
    [Description("Returns an enumerator that iterates through a collection.")]
    [NotNull]
    IEnumerator GetEnumerator();

    #region Documentation
    /// <summary>
    /// Adds an object to the end of the collection.
    /// </summary>
    /// <param name="item">The object to be added to the end of the collection.</param>
    #endregion
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull] object item);

    #region Documentation
    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    #endregion
    [Description("Removes all elements from the collection.")]
    void Clear();

    #region Documentation
    /// <summary>
    /// Determines whether the collection contains an element with the specified key.
    /// </summary>
    /// <param name="item">The object to locate in the <see cref="T:System.Collections.ArrayList"/>.
    /// The value can be null.</param>
    /// <returns>
    /// <c>true</c> if the collection contains an element with the specified key; otherwise, <c>false</c>.
    /// </returns>
    #endregion
    [Description("Determines whether the collection contains an element with the specified key.")]
    bool Contains([NotNull] object item);

    #region Documentation
    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
    /// </summary>
    /// <param name="item">The object to locate in the <see cref="T:System.Collections.ArrayList"/>.
    /// The value can be null.</param>
    /// <returns>
    /// The zero-based index of the first occurrence of <paramref name="item"/> within the entire <see cref="T:System.Collections.ArrayList"/>, if found; otherwise, -1.
    /// </returns>
    #endregion
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull] object item);

    #region Documentation
    /// <summary>
    /// Removes the element with the specified key from the keyed collection.
    /// </summary>
    /// <param name="key">The key of the element to remove.</param>
    /// <returns>
    /// true if the element is successfully removed, otherwise false.
    /// </returns>
    #endregion
    [Description("Removes the element with the specified key from the keyed collection.")]
    bool Remove([CanBeNull] string key);

    #region Documentation
    /// <summary>
    /// Removes the element at the specified index of the collection.
    /// </summary>
    /// <param name="index">The zero-based index of the element to remove.</param>
    #endregion
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);

    #region Documentation
    /// <summary>
    /// Creates a list from a keyed collection.
    /// </summary>
    /// <returns>The list.</returns>
    #endregion
    [Description("Creates a list from a keyed collection.")]
    [ElementsNotNull]
    [NotNull]
    _ElasticVector ToList();

    #region Documentation
    /// <summary>
    /// Retrieves a <see cref="_TokenInfo"/> associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the element to return.</param>
    /// <param name="item">When this method returns, contains the <see cref="_TokenInfo"/> of the key, if the key is
    /// found; otherwise, null.  This parameter is passed uninitialized.</param>
    /// <returns>
    /// true if the collection contains an element with the specified key; otherwise, false.
    /// </returns>
    #endregion
    [Description("Tries to get an item from the collection using the specified key.")]
    bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

    #region Documentation
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A clone of this instance.
    /// </returns>
    #endregion
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

} // _TokenInfoCollection
} // BriviNex.BaseLib.IdentityModel.Subject.ComTypes
