using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.Generic
{

/// <summary>
/// Represents a list of items, keyed by internally-generated keys.
/// </summary>
[PublicAPI, ExceptionContractAnnotation, ComVisible(false)]
public interface IKeyedCollection<in TKey, TItem> : IList<TItem>, IReadOnlyKeyedCollection<TKey, TItem>
{
    #region // Members of IKeyedCollection interface

    /// <summary>
    /// Removes the element with the specified key from the current <c>IKeyedCollection</c> object.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>true if the element is successfully found and removed; otherwise, false.  This method returns false if key is not found in the collection.</returns>
    [Throws(typeof(ArgumentNullException))]
    bool Remove([NotNull] TKey key);

    #endregion

}

}
