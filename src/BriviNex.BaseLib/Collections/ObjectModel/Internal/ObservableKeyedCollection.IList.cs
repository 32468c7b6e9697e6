using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <content>
/// Implementation of the <see cref="IReadOnlyKeyedCollection{TKey,TItem}"/> interface.
/// </content>

public abstract partial class ObservableKeyedCollection<TKey, TItem>
{
    #region IReadOnlyKeyedCollection<TKey,TItem> Members

    /// <summary>
    /// Determines whether this instance contains an item with the specified key.
    /// </summary>
    /// <param name="key">The key to locate in this instance.</param>
    bool IReadOnlyKeyedCollection<TKey, TItem>.Contains(TKey key)
    {
        // Forwards to the inherited lookup by key; the explicit implementation only maps the
        // interface member onto it.
        return Contains(key);
    }

    /// <summary>
    /// Gets the item associated with the specified key.
    /// </summary>
    /// <param name="key">The key of the item to get.</param>
    /// <param name="item">
    /// When this method returns, contains the item associated with the specified key.
    /// If the specified key is not found, it contains <see langword="default" />
    /// for the type of the values in this collection.
    /// This parameter is passed uninitialized.
    /// </param>
    bool IReadOnlyKeyedCollection<TKey, TItem>.TryGetValue(TKey key, out TItem? item)
    {
        // On a missing key the out value is left at the default for the item type and false is
        // returned.
        return TryGetValue(key, out item);
    }

    #endregion
}
