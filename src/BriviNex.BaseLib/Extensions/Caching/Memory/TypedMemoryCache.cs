using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

/// <summary>
/// Typed cache implemented using <see cref="IMemoryCache"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class TypedMemoryCache<TKey, TItem> : ITypedMemoryCache<TKey, TItem>
{
    [NotNull]
    private readonly IMemoryCache _innerMemoryCache;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerMemoryCache"><see cref="IMemoryCache"/> to encapsulate.</param>
    public TypedMemoryCache([NotNull] IMemoryCache innerMemoryCache)
    {
        Always.RequiresNotNull(innerMemoryCache, nameof(innerMemoryCache));

        _innerMemoryCache = innerMemoryCache;
    }

    /// <summary>
    /// Disposes the inner memory cache, which this typed view owns.
    /// </summary>
    public void Dispose()
    {
        _innerMemoryCache.Dispose();
    }

    /// <summary>
    /// Enumerates entries in the cache.
    /// </summary>
    public IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable =>
        from o in InnerEntriesEnumerable.Cast<object>()
        let key = KeyValuePairUtilities.GetKey<TKey>(o)
        let value = KeyValuePairUtilities.GetValue<ICacheEntry>(o)
        select new KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>(key, new AdaptedTypedCacheEntry<TKey, TItem>(value));

    /// <summary>
    /// See <see cref="ITypedMemoryCache{TKey,TItem}.CreateEntry"/>.
    /// </summary>
    public ITypedCacheEntry<TKey, TItem> CreateEntry(TKey key)
    {
        Always.RequiresNotNull(key, nameof(key));

        // The entry is committed to the inner cache only when the returned entry is disposed, as
        // with IMemoryCache.
        ICacheEntry cacheEntry = _innerMemoryCache.CreateEntry(key);
        return new AdaptedTypedCacheEntry<TKey, TItem>(cacheEntry);
    }

    /// <summary>
    /// Removes the object associated with the key from the cache.
    /// </summary>
    /// <param name="key">
    /// Unique identifier for the entry to remove.
    /// </param>
    public void Remove(TKey key)
    {
        Always.RequiresNotNull(key, nameof(key));

        _innerMemoryCache.Remove(key);
    }

    /// <summary>
    /// Gets the value associated with this key if it exists.
    /// </summary>
    /// <param name="key">The key of the entry to look for.</param>
    /// <param name="value">The value of the entry. Will be null if the key is not found.</param>
    /// <returns><c>true</c> if the key was found.</returns>
    public bool TryGetValue(TKey key, out TItem value)
    {
        Always.RequiresNotNull(key, nameof(key));

        // A missing key gives default(TItem) and false, so callers cannot tell a miss from a
        // stored default value without the return value.
        if (!_innerMemoryCache.TryGetValue(key, out object o))
        {
            value = default(TItem);
            return false;
        }

        // ReSharper disable once AssignNullToNotNullAttribute
        // ReSharper disable once PossibleInvalidCastException
        value = (TItem)o;
        return true;
    }

    /// <summary>
    /// Enumerable of key-value pairs within the cache.
    /// </summary>
    [NotNull]
    private IEnumerable InnerEntriesEnumerable => (IEnumerable) EntriesFieldInfo.GetValue(_innerMemoryCache);

    /// <summary>
    /// A static field of FieldInfo class containing info about the "_entries" field of the internal MemoryCache class.
    /// </summary>
    [NotNull]
    private static readonly FieldInfo EntriesFieldInfo =
        typeof(MemoryCache).GetField("_entries", BindingFlags.NonPublic | BindingFlags.Instance);
}

}
