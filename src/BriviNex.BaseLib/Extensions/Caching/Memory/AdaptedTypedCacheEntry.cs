/*
 * Wraps a framework ICacheEntry so that it can be used as a typed entry whose key and value have
 * fixed types. Every member reads from or writes to the wrapped entry and keeps no state of its
 * own. Key and Value cast the stored objects on each read, so a value of another type fails only
 * when it is read, not when it is stored. Disposing this adapter disposes the wrapped entry, which
 * is the step that commits a MemoryCache entry to its cache.
 */
namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// Adapter class - use ICacheEntry as a typed cache entry.
/// </summary>
/// <typeparam name="TKey">The key type</typeparam>
/// <typeparam name="TItem">The type of item.</typeparam>
internal class AdaptedTypedCacheEntry<TKey, TItem> : ITypedCacheEntry<TKey, TItem> where TKey : notnull
{
    #region Private fields

    /// <summary>
    /// The wrapped entry. It is the only storage this adapter uses, and all expiration, priority,
    /// size and callback settings live on it.
    /// </summary>
    [NotNull]
    private readonly ICacheEntry _cacheEntry;

    #endregion

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="cacheEntry"></param>
    public AdaptedTypedCacheEntry([NotNull] ICacheEntry cacheEntry)
    {
        // The reference is stored as given, with no null check. A null entry therefore fails only
        // when a member is first used.
        this._cacheEntry = cacheEntry;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Disposal is forwarded so that the wrapped entry is committed exactly as if the caller
        // had disposed it directly.
        this._cacheEntry.Dispose();
    }

    /// <inheritdoc />
    public DateTimeOffset? AbsoluteExpiration
    {
        get
        {
            return this._cacheEntry.AbsoluteExpiration;
        }
        set
        {
            this._cacheEntry.AbsoluteExpiration = value;
        }
    }

    /// <inheritdoc />
    public TimeSpan? AbsoluteExpirationRelativeToNow
    {
        get
        {
            return this._cacheEntry.AbsoluteExpirationRelativeToNow;
        }
        set
        {
            this._cacheEntry.AbsoluteExpirationRelativeToNow = value;
        }
    }

    /// <inheritdoc />
    public IList<IChangeToken> ExpirationTokens
    {
        get
        {
            return this._cacheEntry.ExpirationTokens;
        }
    }

    /// <inheritdoc />
    public TKey Key
    {
        get
        {
            // The cast runs on every read. A key of another type throws InvalidCastException, and
            // a boxed value-type key is unboxed here.
            return (TKey) this._cacheEntry.Key;
        }
    }

    /// <inheritdoc />
    public IList<PostEvictionCallbackRegistration> PostEvictionCallbacks
    {
        get
        {
            return this._cacheEntry.PostEvictionCallbacks;
        }
    }

    /// <inheritdoc />
    public CacheItemPriority Priority
    {
        get
        {
            return this._cacheEntry.Priority;
        }
        set
        {
            this._cacheEntry.Priority = value;
        }
    }

    /// <inheritdoc />
    public long? Size
    {
        get
        {
            return this._cacheEntry.Size;
        }
        set
        {
            this._cacheEntry.Size = value;
        }
    }

    /// <inheritdoc />
    public TimeSpan? SlidingExpiration
    {
        get
        {
            return this._cacheEntry.SlidingExpiration;
        }
        set
        {
            this._cacheEntry.SlidingExpiration = value;
        }
    }

    /// <inheritdoc />
    public TItem Value
    {
        get
        {
            // For a reference type, a null stored value comes back as null. For a non-nullable
            // value type, unboxing null throws NullReferenceException.
            return (TItem) this._cacheEntry.Value!;
        }
        set
        {
            // A value-type item is boxed when it is stored.
            this._cacheEntry.Value = value;
        }
    }
}
