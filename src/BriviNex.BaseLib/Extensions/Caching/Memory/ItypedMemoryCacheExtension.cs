/*
 * Extension methods for ITypedMemoryCache that mirror the usual MemoryCache helpers: reading
 * without an out parameter, writing values, get-or-create, bulk removal, wrapping in monitoring or
 * observing decorators, and XML load and save. Each write path asks the cache for an entry,
 * configures it, assigns the value and then disposes it, in the ICacheEntry pattern where disposal
 * places the configured entry in the cache. Loading and saving both go through
 * ForwardingTypedMemoryCache under the same XML root name, so a file written by TrySave can be
 * read by TryLoad. TryLoad passes the target cache through a thread-static field rather than
 * through the serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Mvp;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{

[ComVisible(false)]
// ReSharper disable once InconsistentNaming
public static class ITypedMemoryCacheExtension
{
    /// <summary>
    /// Returns whatever TryGetValue writes to its out parameter and ignores the bool, so a caller
    /// cannot tell a miss from a stored null or default value.
    /// </summary>
    [CanBeNull]
    public static TItem Get<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));

        typedMemoryCache.TryGetValue(key, out var value);
        return value;
    }

    /// <summary>
    /// The wrapper counts hits and misses of TryGetValue, and disposing it also disposes
    /// typedMemoryCache, so the caller should keep only the returned cache.
    /// </summary>
    [NotNull]
    public static ITypedMemoryCache<TKey, TItem> Monitor<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));

        return new MonitoringTypedMemoryCache<TKey, TItem>(typedMemoryCache);
    }

    /// <summary>
    /// Convenient extension method to wrap the cache with <see cref="ObservableTypedMemoryCache{TKey, TItem}"/>.
    /// </summary>
    /// <param name="typedMemoryCache"></param>
    /// <param name="keyModifiedAction"></param>
    /// <returns></returns>
    [NotNull]
    public static ITypedMemoryCache<TKey, TItem> Observe<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache,
        [NotNull] Action<TKey> keyModifiedAction)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(keyModifiedAction, nameof(keyModifiedAction));

        return new ObservableTypedMemoryCache<TKey, TItem>(typedMemoryCache, keyModifiedAction);
    }

    /// <summary>
    /// Where runs over all keys during ToList, before the first Remove, so the predicate sees the
    /// cache as it was when the call started; when no key matches, nothing is removed.
    /// </summary>
    public static void Remove<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache,
        [NotNull] Predicate<TKey> keyPredicate)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(keyPredicate, nameof(keyPredicate));

        // We need to use ToList(), since we cannot modify the collection (in this case the dictionary)
        // while enumerating. ToList() creates a snapshot copy, we then enumerate this copy.
        typedMemoryCache.EntriesEnumerable
            .Select(pair => pair.Key)
            .Where(key => keyPredicate(key))
            .ToList()
            .ForAll(typedMemoryCache.Remove);
    }

    /// <summary>
    /// Entries added after the snapshot is taken are not in the list and survive the call.
    /// </summary>
    public static void RemoveAll<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));

        // We need to use ToList(), since we cannot modify the collection (in this case the dictionary)
        // while enumerating. ToList() creates a snapshot copy, we then enumerate this copy.
        typedMemoryCache.EntriesEnumerable
            .Select(pair => pair.Key)
            .ToList()
            .ForAll(typedMemoryCache.Remove);
    }

    /// <summary>
    /// Returns the value passed in, not a value read back from the cache, so the call can be used
    /// inline in an expression.
    /// </summary>
    [CanBeNull]
    public static TItem Set<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [CanBeNull] TItem value)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));

        ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
        entry.Value = value;
        // Disposal commits the entry, so expiration and value must be set before it; every Set
        // overload keeps this order.
        entry.Dispose();

        return value;
    }

    /// <summary>
    /// The entry expires at this fixed moment, however long it has already waited.
    /// </summary>
    [CanBeNull]
    public static TItem Set<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [CanBeNull] TItem value,
        DateTimeOffset absoluteExpiration)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));

        ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
        entry.AbsoluteExpiration = absoluteExpiration;
        entry.Value = value;
        entry.Dispose();

        return value;
    }

    /// <summary>
    /// The span counts from when the entry is written; for example, five minutes means eviction
    /// five minutes after this call.
    /// </summary>
    [CanBeNull]
    public static TItem Set<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [CanBeNull] TItem value,
        TimeSpan absoluteExpirationRelativeToNow)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));

        ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
        entry.AbsoluteExpirationRelativeToNow = absoluteExpirationRelativeToNow;
        entry.Value = value;
        entry.Dispose();

        return value;
    }

    /// <summary>
    /// The entry is evicted once the token signals a change.
    /// </summary>
    [CanBeNull]
    public static TItem Set<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [CanBeNull] TItem value,
        [NotNull] IChangeToken expirationToken)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));
        // Unlike the options overload, a null token is rejected here.
        Always.RequiresNotNull(expirationToken, nameof(expirationToken));

        ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
        entry.AddExpirationToken(expirationToken);
        entry.Value = value;
        entry.Dispose();

        return value;
    }

    /// <summary>
    /// A null options argument is allowed and gives a plain entry with no expiration settings.
    /// </summary>
    [CanBeNull]
    public static TItem Set<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [CanBeNull] TItem value,
        [CanBeNull] MemoryCacheEntryOptions options)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));

        using ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
        // The using declaration disposes the entry when the method returns, after Value is set, so
        // the commit happens last, as in the other overloads.
        if (options != null)
        {
            entry.SetOptions(options);
        }
        entry.Value = value;
        return value;
    }

    /// <summary>
    /// On a miss the factory gets the new, not yet committed entry, so it can set expiration or
    /// size before its result is stored. A null result is stored too. Nothing locks between
    /// TryGetValue and CreateEntry, so concurrent callers that miss the same key may each run the
    /// factory.
    /// </summary>
    [CanBeNull]
    public static TItem GetOrCreate<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [NotNull] Func<ITypedCacheEntry<TKey, TItem>, TItem> factory)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(factory, nameof(factory));

        if (!typedMemoryCache.TryGetValue(key, out TItem result))
        {
            ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
            // If the factory throws, the entry is never disposed and no value is committed.
            result = factory(entry);
            entry.SetValue(result);
            entry.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Adds no check of its own to GetOrCreate; the non-null result depends on the factory never
    /// returning null.
    /// </summary>
    [NotNull]
    public static TItem GetOrCreateNotNull<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] TKey key, [NotNull] Func<ITypedCacheEntry<TKey, TItem>, TItem> factory)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(factory, nameof(factory));

        return typedMemoryCache.GetOrCreate(key, factory);
    }

    /// <summary>
    /// Works like GetOrCreate, but the entry stays open across the await and is committed only
    /// after the factory's task completes.
    /// </summary>
    [NotNull]
    public static async Task<TItem> GetOrCreateAsync<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache,
        [NotNull] TKey key, [NotNull] Func<ITypedCacheEntry<TKey, TItem>, Task<TItem>> factory)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(factory, nameof(factory));

        if (!typedMemoryCache.TryGetValue(key, out TItem result))
        {
            ITypedCacheEntry<TKey, TItem> entry = typedMemoryCache.CreateEntry(key);
            result = await factory(entry);
            entry.SetValue(result);
            entry.Dispose();
        }

        return result;
    }

    /// <summary>
    /// Loads the cache from a file specified by the given <see cref="IFileInfo"/> object.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="fileInfo"></param>
    /// <returns>An exception object in case the operation fails, or null.</returns>
    [CanBeNull]
    public static Exception TryLoad<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] IFileInfo fileInfo)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));

        // The root name must match the one in TrySave for saved files to load back.
        var serializer = XmlSerializerCache.Instance.GetSerializer(typeof(ForwardingTypedMemoryCache<TKey, TItem>),
            null, null, new XmlRootAttribute("TypedMemoryCache"), null);
        // Must be set before TryDeserialize. The deserialized object is discarded through out _,
        // so any effect on typedMemoryCache comes through this thread-static field, which binds
        // the target only for the current thread.
        ForwardingTypedMemoryCache<TKey, TItem>.ThreadStaticInnerTypedMemoryCache = typedMemoryCache;
        return serializer.TryDeserialize(fileInfo, out _);
    }

    /// <summary>
    /// Saves the cache into a file specified by the given <see cref="IWritableFileInfo"/> object.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TItem"></typeparam>
    /// <param name="writableFileInfo"></param>
    /// <returns>An exception object in case the operation fails, or null.</returns>
    [CanBeNull]
    public static Exception TrySave<TKey, TItem>([NotNull] this ITypedMemoryCache<TKey, TItem> typedMemoryCache, [NotNull] IWritableFileInfo writableFileInfo)
    {
        Always.RequiresNotNull(typedMemoryCache, nameof(typedMemoryCache));
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // The wrapper gives the serializer an object of the type it was built for, holding the
        // cache to write; the result is null on success or the exception that was caught.
        var forwardingTypedMemoryCache = new ForwardingTypedMemoryCache<TKey, TItem>(typedMemoryCache);
        var serializer = XmlSerializerCache.Instance.GetSerializer(typeof(ForwardingTypedMemoryCache<TKey, TItem>),
            null, null, new XmlRootAttribute("TypedMemoryCache"), null);
        return serializer.TrySerialize(writableFileInfo, forwardingTypedMemoryCache);
    }
}

}
