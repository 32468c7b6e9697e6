using System;
using System.Collections.Generic;
using Microsoft.Extensions.Caching.Memory;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

////// An implementation of   using an internal typed memory cache, with additional features.
///
[DesignableAttribute(false)]
internal class ObservableTypedMemoryCache<TKey, TItem> : DisposableObject, ITypedMemoryCache<TKey, TItem>
{
    /// 
    /// The inner memory cache, passed to constructor.
    ///
    [NotNull]
    private readonly ITypedMemoryCache<TKey, TItem> _innerTypedMemoryCache;

    /// 
    /// Callback method on every entry creation or update.
    ///
    [CanBeNull]
    private readonly DataEventHandler<ITypedCacheEntry<TKey, TItem>> _entryCreatedOrUpdatedCallback;

    /// 
    /// Callback method on every entry eviction.
    ///
    [CanBeNull]
    private readonly DataEventHandler<(TKey Key, TItem Value, EvictionReason Reason)> _entryEvictedCallback;

    /// 
    /// Constructor.
    ///
    /// The inner memory cache to use.
    public ObservableTypedMemoryCache([NotNull] ITypedMemoryCache<TKey, TItem> innerTypedMemoryCache)
        : this(Check.PassThroughNonNull(innerTypedMemoryCache, nameof(innerTypedMemoryCache)), null, null)
    {
    }

    /// 
    /// Constructor.
    ///
    /// The inner memory cache to use.
    /// A delegate to invoke on entry modification (creation, change or eviction).
    public ObservableTypedMemoryCache([NotNull] ITypedMemoryCache<TKey, TItem> innerTypedMemoryCache,
        [NotNull] Action<TKey> keyModifiedAction)
        : this(Check.PassThroughNonNull(innerTypedMemoryCache, nameof(innerTypedMemoryCache)),
            (_, args) => Check.PassThroughNonNull(keyModifiedAction, nameof(keyModifiedAction))(args.Data.Key),
            (_, args) => Check.PassThroughNonNull(keyModifiedAction, nameof(keyModifiedAction))(args.Data.Key))
    {
    }

    /// 
    /// Constructor.
    ///
    /// The inner memory cache to use.
    /// A delegate to invoke on entry creation or update.
    /// A delegate to invoke on entry removal (eviction).
    public ObservableTypedMemoryCache([NotNull] ITypedMemoryCache<TKey, TItem> innerTypedMemoryCache,
        [CanBeNull] DataEventHandler<ITypedCacheEntry<TKey, TItem>> entryCreatedOrUpdatedCallback,
        [CanBeNull] DataEventHandler<(TKey Key, TItem Value, EvictionReason Reason)> entryEvictedCallback)
    {
        // Both callbacks may be null; OnEntryCreatedOrUpdated and OnEntryEvicted skip a null
        // callback, so this overload is the only way to observe without subscribing to the events.
        _entryCreatedOrUpdatedCallback = entryCreatedOrUpdatedCallback;
        _entryEvictedCallback = entryEvictedCallback;
        _innerTypedMemoryCache = innerTypedMemoryCache;
    }

    /// <summary>
    /// Enumerates the inner cache directly, so entries come back as the inner entry type and are
    /// not wrapped in an observing entry.
    /// </summary>
    public IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable =>
        _innerTypedMemoryCache.EntriesEnumerable;

    /// 
    ///
    /// This [instance] has been disposed.
    [Throws(typeof(ObjectDisposedException))]
    public bool TryGetValue(TKey key, out TItem value)
    {
        // An out parameter cannot be captured by a lambda, so the value goes through a local; when
        // the guard throws, value is never assigned by the caller's view.
        TItem tempValue = default(TItem);
        bool result = DisposeGuard(() => _innerTypedMemoryCache.TryGetValue(key, out tempValue));
        value = tempValue;
        return result;
    }

    /// 
    ///
    /// This [instance] has been disposed.
    [Throws(typeof(ObjectDisposedException))]
    public ITypedCacheEntry<TKey, TItem> CreateEntry(TKey key)
    {
        // The eviction callback is registered on the inner entry before it is wrapped, so
        // evictions are reported even if the wrapper is never disposed.
        return DisposeGuardNotNull(() =>
        {
            var innerTypedCacheEntry = _innerTypedMemoryCache.CreateEntry(key);
            // The key, value and reason from the inner cache are repacked into a tuple; the state
            // argument is ignored.
            innerTypedCacheEntry.RegisterPostEvictionCallback((o, value, reason, state) =>
                OnEntryEvicted(new DataEventArgs<(TKey, TItem, EvictionReason)>((o, value, reason))));
            // The wrapper calls back into this cache when disposed, which is what raises
            // EntryCreatedOrUpdated through CacheEntryDisposed.
            return new ObservableTypedCacheEntry<TKey, TItem>(this, innerTypedCacheEntry);
        });
    }

    /// 
    ///
    /// This [instance] has been disposed.
    [Throws(typeof(ObjectDisposedException))]
    public void Remove(TKey key)
    {
        // Removal raises no event here; any notification comes from the inner cache's
        // post-eviction callback.
        DisposeGuard(() => _innerTypedMemoryCache.Remove(key));
    }

    /// <summary>
    /// Called by the entry wrapper on disposal; creation and update are indistinguishable at this
    /// point, hence one event for both.
    /// </summary>
    internal void CacheEntryDisposed([NotNull] ITypedCacheEntry<TKey, TItem> innerTypedCacheEntry)
    {
        OnEntryCreatedOrUpdated(new DataEventArgs<ITypedCacheEntry<TKey, TItem>>(innerTypedCacheEntry));
    }

    /// 
    /// Event raised when a key/value pair in the cache has been created or changed (through creation of  object).
    ///
    [field: NonSerialized]
    public event DataEventHandler<ITypedCacheEntry<TKey, TItem>> /*!*/ EntryCreatedOrUpdated;

    /// 
    /// Event raised when a key/value pair in the cache has been evicted.
    ///
    [field: NonSerialized]
    public event DataEventHandler<(TKey Key, TItem Value, EvictionReason Reason)> EntryEvicted;

    /// 
    /// The method is called whenever the  is disposed.
    ///
    protected override void FreeManagedObjects()
    {
        // The inner cache passed to the constructor is owned by this instance and disposed with
        // it.
        _innerTypedMemoryCache.Dispose();
    }

    protected virtual void OnEntryCreatedOrUpdated([NotNull] DataEventArgs<ITypedCacheEntry<TKey, TItem>> e)
    {
        // Event subscribers run before the constructor callback; an exception in a subscriber
        // prevents the callback from running.
        EntryCreatedOrUpdated?.Invoke(this, e);
        _entryCreatedOrUpdatedCallback?.Invoke(this, e);
    }

    protected virtual void OnEntryEvicted([NotNull] DataEventArgs<(TKey, TItem, EvictionReason)> e)
    {
        // Same order as for creation: subscribers first, then the constructor callback.
        EntryEvicted?.Invoke(this, e);
        _entryEvictedCallback?.Invoke(this, e);
    }
}

}
