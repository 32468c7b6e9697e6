/*
 * Decorator over an ITypedMemoryCache that counts the hits and misses of TryGetValue and forwards
 * entry creation, removal and enumeration to the inner cache. Every member except
 * EntriesEnumerable runs inside a dispose guard, which the Throws annotations show raises
 * ObjectDisposedException after disposal. The wrapper owns the inner cache and disposes it along
 * with itself.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

[Designable(false)]
internal class MonitoringTypedMemoryCache<TKey, TItem> : DisposableObject, ITypedMemoryCache<TKey, TItem>
{
    [NotNull]
    private readonly ITypedMemoryCache<TKey, TItem> _innerTypedMemoryCache;

    public MonitoringTypedMemoryCache([NotNull] ITypedMemoryCache<TKey, TItem> innerTypedMemoryCache)
    {
        _innerTypedMemoryCache = innerTypedMemoryCache;
    }

    /// <summary>
    /// Only TryGetValue changes these counts, which includes calls made through the Get and
    /// GetOrCreate extensions; enumerating entries counts nothing.
    /// </summary>
    public int HitCount { get; private set; }
    public int MissCount { get; private set; }

    public IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable
    {
        get { return _innerTypedMemoryCache.EntriesEnumerable; }
    }

    [Throws(typeof(ObjectDisposedException))]
    public bool TryGetValue(TKey key, out TItem value)
    {
        bool result;
        // An out parameter cannot be used inside a lambda, so tempValue carries the value out of
        // the guarded lambda and is copied to value afterwards.
        var tempValue = default(TItem);
        result = DisposeGuard(() =>
        {
            result = _innerTypedMemoryCache.TryGetValue(key, out tempValue);
            if (result)
            {
                HitCount = HitCount + 1;
            }
            else
            {
                MissCount = MissCount + 1;
            }
            return result;
        });
        value = tempValue;
        return result;
    }

    [Throws(typeof(ObjectDisposedException))]
    public ITypedCacheEntry<TKey, TItem> CreateEntry(TKey key)
    {
        return DisposeGuardNotNull(() => _innerTypedMemoryCache.CreateEntry(key));
    }

    [Throws(typeof(ObjectDisposedException))]
    public void Remove(TKey key)
    {
        DisposeGuard(() => _innerTypedMemoryCache.Remove(key));
    }

    protected override void FreeManagedObjects()
    {
        _innerTypedMemoryCache.Dispose();
    }
}

}
