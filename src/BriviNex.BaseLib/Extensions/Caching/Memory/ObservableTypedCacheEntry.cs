/*
 * Typed counterpart of ObservableCacheEntry. It forwards each ITypedCacheEntry member to an inner
 * entry and, on Dispose, hands that inner entry to ObservableTypedMemoryCache.CacheEntryDisposed.
 * Configuration written through the wrapper lands on the inner entry. Disposing the wrapper is
 * therefore both the commit and the notification.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using JetBrains.Annotations;

using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

internal class ObservableTypedCacheEntry<TKey, TItem> : ITypedCacheEntry<TKey, TItem>
{
    [NotNull]
    private readonly ITypedCacheEntry<TKey, TItem> _innerTypedCacheEntry;

    [NotNull]
    private readonly ObservableTypedMemoryCache<TKey, TItem> _observableTypedMemoryCache;

    public ObservableTypedCacheEntry([NotNull] ObservableTypedMemoryCache<TKey, TItem> observableTypedMemoryCache,
        [NotNull] ITypedCacheEntry<TKey, TItem> innerTypedCacheEntry)
    {
        _innerTypedCacheEntry = innerTypedCacheEntry;
        _observableTypedMemoryCache = observableTypedMemoryCache;
    }

    /// <summary>
    /// Disposing the inner entry before the notification lets the owning cache see the entry after
    /// it has been committed; disposing the wrapper twice calls both steps twice.
    /// </summary>
    public void Dispose()
    {
        _innerTypedCacheEntry.Dispose();
        _observableTypedMemoryCache.CacheEntryDisposed(_innerTypedCacheEntry);
    }

    /// <summary>
    /// Read-only; the key is fixed by the inner entry, which the cache created for that key.
    /// </summary>
    public TKey Key => _innerTypedCacheEntry.Key;

    public TItem Value
    {
        get => _innerTypedCacheEntry.Value;
        set => _innerTypedCacheEntry.Value = value;
    }

    public DateTimeOffset? AbsoluteExpiration
    {
        get => _innerTypedCacheEntry.AbsoluteExpiration;
        set => _innerTypedCacheEntry.AbsoluteExpiration = value;
    }

    public TimeSpan? AbsoluteExpirationRelativeToNow
    {
        get => _innerTypedCacheEntry.AbsoluteExpirationRelativeToNow;
        set => _innerTypedCacheEntry.AbsoluteExpirationRelativeToNow = value;
    }

    public TimeSpan? SlidingExpiration
    {
        get => _innerTypedCacheEntry.SlidingExpiration;
        set => _innerTypedCacheEntry.SlidingExpiration = value;
    }

    /// <summary>
    /// The inner entry's own list is returned rather than a copy, so additions through the wrapper
    /// reach the inner entry.
    /// </summary>
    public IList<IChangeToken> ExpirationTokens => _innerTypedCacheEntry.ExpirationTokens;

    public IList<PostEvictionCallbackRegistration> PostEvictionCallbacks => _innerTypedCacheEntry.PostEvictionCallbacks;

    public CacheItemPriority Priority
    {
        get => _innerTypedCacheEntry.Priority;
        set => _innerTypedCacheEntry.Priority = value;
    }

    public long? Size
    {
        get => _innerTypedCacheEntry.Size;
        set => _innerTypedCacheEntry.Size = value;
    }
}

}
