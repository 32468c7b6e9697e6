using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.Generic
{

/// <summary>
/// Represents a collection of read-only items, keyed by internally-generated keys.
/// </summary>
[PublicAPI, ExceptionContractAnnotation, CLSCompliant(true), ComVisible(false)]
public interface IReadOnlyKeyedCollection<in TKey, TItem> : IReadOnlyList<TItem>
{
    #region // Members of IReadOnlyKeyedCollection interface

    /// <summary>
    /// Gets a value that indicates whether the key exists in the current collection.
    /// </summary>
    /// <param name="key">The key to locate.</param>
    /// <returns>true if the current collection contains an element with the key; otherwise, false.</returns>
    [Throws(typeof(ArgumentNullException))]
    bool Contains([NotNull] TKey key);

    /// <summary>
    /// Gets the item associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the item to get.</param>
    /// <param name="item">When this method returns, contains the object associated with the specified key, if the key is found; otherwise, null.</param>
    /// <returns>true if the object that implements the <c>IReadOnlyKeyedCollection</c> interface contains an element that has the specified key; otherwise, false.</returns>
    [Throws(typeof(ArgumentNullException))]
    bool TryGetValue([NotNull] TKey key, [CanBeNull] out TItem item);

    #endregion

}

}
