using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Internal
{
/// <summary>
/// Represents a write-only collection of keys and values.
/// </summary>
[ComVisible(false)]
[ElementsCanBeNull]
public interface IWriteOnlyDictionary<in TKey, in TValue>
{
    #region // Members of IDictionary<TKey, TValue> interface

    /// <summary>
    /// Sets the value associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the value to set.</param>
    /// <value>The value of type <typeparamref name="TValue"/> associated with the specified key.  If the specified key is not found, a set operation creates a new element with the specified key.</value>
    [CanBeNull]
    TValue this[[NotNull] TKey key] { set; }

    /// <summary>
    /// Adds an element with the provided key and value to the <c>IWriteOnlyDictionary</c> object.
    /// </summary>
    /// <param name="key">The object to use as the key of the element to add, which must not be null.</param>
    /// <param name="value">The object to use as the value of the element to add, which can be null.</param>
    void Add([NotNull] TKey key, [CanBeNull] TValue value);

    /// <summary>
    /// Removes the element with the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>True if the element is successfully removed. False if key was not found.</returns>
    bool Remove([NotNull] TKey key);

    #endregion

}

}
