/*
 * ICacheEntry decorator that forwards every property to an inner entry and, on Dispose, reports
 * that inner entry to the ObservableMemoryCache that created it. Settings made through the wrapper
 * change the inner entry directly. The wrapper keeps no state beyond its two references.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using JetBrains.Annotations;

using Microsoft.Extensions.Caching.Memory;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{
internal class ObservableCacheEntry: ICacheEntry
{
    [NotNull]
    private readonly ICacheEntry _innerCacheEntry;

    [NotNull]
    private readonly ObservableMemoryCache _observableMemoryCache;

    public ObservableCacheEntry([NotNull] ObservableMemoryCache observableMemoryCache,
        [NotNull] ICacheEntry innerCacheEntry)
    {
        _innerCacheEntry = innerCacheEntry;
        _observableMemoryCache = observableMemoryCache;
    }

    /// <summary>
    /// The inner entry is disposed first, so under ICacheEntry semantics it has been committed
    /// before CacheEntryDisposed runs. Reversing the order would notify before the value is stored.
    /// </summary>
    public void Dispose()
    {
        _innerCacheEntry.Dispose();
        _observableMemoryCache.CacheEntryDisposed(_innerCacheEntry);
    }

    [NotNull]
    public object Key => _innerCacheEntry.Key;

    [CanBeNull]
    public object Value
    {
        get => _innerCacheEntry.Value;
        set => _innerCacheEntry.Value = value;
    }

    public DateTimeOffset? AbsoluteExpiration
    {
        get => _innerCacheEntry.AbsoluteExpiration;
        set => _innerCacheEntry.AbsoluteExpiration = value;
    }

    public TimeSpan? AbsoluteExpirationRelativeToNow
    {
        get => _innerCacheEntry.AbsoluteExpirationRelativeToNow;
        set => _innerCacheEntry.AbsoluteExpirationRelativeToNow = value;
    }

    public TimeSpan? SlidingExpiration
    {
        get => _innerCacheEntry.SlidingExpiration;
        set => _innerCacheEntry.SlidingExpiration = value;
    }

    /// <summary>
    /// Returns the inner entry's own list, so tokens added through the wrapper take effect on the
    /// inner entry.
    /// </summary>
    [NotNull, ItemNotNull]
    public IList<Microsoft.Extensions.Primitives.IChangeToken> ExpirationTokens => _innerCacheEntry.ExpirationTokens;

    /// <summary>
    /// As with ExpirationTokens, callbacks registered here are added to the inner entry's list.
    /// </summary>
    [NotNull, ItemNotNull]
    public IList<PostEvictionCallbackRegistration> PostEvictionCallbacks => _innerCacheEntry.PostEvictionCallbacks;

    public CacheItemPriority Priority
    {
        get => _innerCacheEntry.Priority;
        set => _innerCacheEntry.Priority = value;
    }

    public long? Size
    {
        get => _innerCacheEntry.Size;
        set => _innerCacheEntry.Size = value;
    }
}

}
