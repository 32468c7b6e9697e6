using System.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <content>
/// Implementation of the <see cref="IKeyedCollection{TKey,TItem}"/> interface.
/// </content>

public abstract partial class ObservableKeyedCollection<TKey, TItem>
{
    #region IKeyedCollection<TKey,TItem> Members

    /// <summary>
    /// Removes the value with the specified key from the <see cref="KeyedCollection{TKey,TItem}"/>.
    /// </summary>
    /// <param name="key">The key of the value to remove.</param>
    bool IKeyedCollection<TKey, TItem>.Remove(TKey key)
    {
        // Forwards to the inherited removal by key, so the RemoveItem override still raises the
        // Remove event.
        return Remove(key);
    }

    #endregion
}
