using System;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// Implementation of a memory cache to which observable events are added.
/// </summary>
[Designable(false)]
internal class ObservableMemoryCache : DisposableObject, IMemoryCache
{
    #region Private fields

    [CanBeNull]
    private readonly DataEventHandler<ICacheEntry>? _entryCreatedOrUpdatedCallback;

    [CanBeNull]
    private readonly DataEventHandler<(object Key, object? Value, EvictionReason Reason)>? _entryEvictedCallback;

    [NotNull]
    private readonly IMemoryCache _innerMemoryCache;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// Constructor (without callbacks).
    /// </summary>
    /// <param name="innerMemoryCache">The inner memory cache.</param>
    public ObservableMemoryCache([NotNull] IMemoryCache innerMemoryCache)
        : this(Check.PassThroughNonNull(innerMemoryCache, nameof(innerMemoryCache)), null, null)
    {
    }

    /// <summary>
    /// Constructor with just a key modified action.
    /// </summary>
    /// <param name="innerMemoryCache">The inner memory cache.</param>
    /// <param name="keyModifiedAction">Action to be called when a key is modified.</param>
    public ObservableMemoryCache([NotNull] IMemoryCache innerMemoryCache, [NotNull] Action<object> keyModifiedAction)
        : this(Check.PassThroughNonNull(innerMemoryCache, nameof(innerMemoryCache)),
            (_, args) => Check.PassThroughNonNull(keyModifiedAction, nameof(keyModifiedAction))(args.Data.Key),
            (_, args) => Check.PassThroughNonNull(keyModifiedAction, nameof(keyModifiedAction))(args.Data.Key))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerMemoryCache">The inner memory cache.</param>
    /// <param name="entryCreatedOrUpdatedCallback">Callback to be called when an entry is added or updated.</param>
    /// <param name="entryEvictedCallback">Callback to be called when an entry is evicted.</param>
    public ObservableMemoryCache(
        [NotNull] IMemoryCache innerMemoryCache,
        [CanBeNull] DataEventHandler<ICacheEntry>? entryCreatedOrUpdatedCallback,
        [CanBeNull] DataEventHandler<(object Key, object? Value, EvictionReason Reason)>? entryEvictedCallback)
    {
        _entryCreatedOrUpdatedCallback = entryCreatedOrUpdatedCallback;
        _entryEvictedCallback = entryEvictedCallback;
        _innerMemoryCache = innerMemoryCache;
    }

    #endregion

    /// <summary>IMemoryCache</summary>
    /// <inheritdoc cref="IMemoryCache.TryGetValue(object,out object?)"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public bool TryGetValue([NotNull] object key, [CanBeNull] out object? value)
    {
        object? tempValue = null;
        // The out value is captured into a local first because an out parameter cannot be assigned
        // inside the lambda passed to DisposeGuard.
        var result = DisposeGuard(() => _innerMemoryCache.TryGetValue(key, out tempValue));
        value = tempValue;
        return result;
    }

    /// <summary>IMemoryCache</summary>
    /// <inheritdoc cref="IMemoryCache.CreateEntry(object)"/>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public ICacheEntry CreateEntry([NotNull] object key)
    {
        return DisposeGuardNotNull(() =>
        {
            var cacheEntry = _innerMemoryCache.CreateEntry(key);
            // Every entry made through this wrapper gets an eviction callback, so removal, expiry,
            // replacement and capacity eviction all raise EntryEvicted and the evicted callback
            // with the entry's key, value and reason.
            cacheEntry.RegisterPostEvictionCallback((o, value, reason, state) =>
                OnEntryEvicted(new DataEventArgs<(object Key, object? Value, EvictionReason Reason)>((o, value, reason))));
            // The inner entry is handed back wrapped; the created-or-updated notification is
            // raised through CacheEntryDisposed when that wrapper is disposed, because in
            // IMemoryCache an entry is only committed to the cache on Dispose.
            return new ObservableCacheEntry(this, cacheEntry);
        });
    }

    /// <summary>IMemoryCache</summary>
    /// <inheritdoc cref="IMemoryCache.Remove(object)"/>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Remove([NotNull] object key)
    {
        // Removing an existing key also fires the eviction notification, with reason Removed,
        // through the callback registered in CreateEntry.
        DisposeGuard(() => _innerMemoryCache.Remove(key));
    }

    /// <summary>
    /// Occurs when a cache entry is created or updated.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<ICacheEntry>? EntryCreatedOrUpdated;

    /// <summary>
    /// Occurs when a cache entry is evicted.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<(object Key, object? Value, EvictionReason Reason)>? EntryEvicted;

    /// <summary>
    /// Frees instance managed objects.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        // Disposing the wrapper disposes the cache it was given, so that cache must not be shared
        // with code that outlives this wrapper.
        _innerMemoryCache.Dispose();
    }

    /// <summary>
    /// Called when the <see cref="EntryCreatedOrUpdated" /> event occurs.
    /// </summary>
    /// <param name="e">The <see cref="DataEventArgs{ICacheEntry}" /> instance containing the event data.</param>
    protected virtual void OnEntryCreatedOrUpdated([NotNull] DataEventArgs<ICacheEntry> e)
    {
        // Subscribers to the event run before the constructor callback; if an event handler
        // throws, the callback is not called.
        EntryCreatedOrUpdated?.Invoke(this, e);
        _entryCreatedOrUpdatedCallback?.Invoke(this, e);
    }


    /// <summary>
    /// Called when the <see cref="EntryEvicted" /> event occurs.
    /// </summary>
    /// <param name="e">The <see cref="DataEventArgs{T}" /> instance containing the event data.</param>
    protected virtual void OnEntryEvicted([NotNull] DataEventArgs<(object Key, object? Value, EvictionReason Reason)> e)
    {
        // Same order as for creation: event subscribers first, then the constructor callback.
        EntryEvicted?.Invoke(this, e);
        _entryEvictedCallback?.Invoke(this, e);
    }

    /// <summary>
    /// Cache entry has been disposed.
    /// </summary>
    /// <param name="innerCacheEntry">Disposed inner cache entry.</param>
    internal void CacheEntryDisposed([NotNull] ICacheEntry innerCacheEntry)
    {
        // The inner entry is passed on, not the wrapper, so handlers see the committed key and
        // value.
        OnEntryCreatedOrUpdated(new DataEventArgs<ICacheEntry>(innerCacheEntry));
    }
}
