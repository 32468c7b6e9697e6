using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{
    /// <summary>
    /// Represents a strongly typed memory cache.
    /// </summary>
    [ComVisible(false)]
    public interface ITypedMemoryCache<TKey, TItem> : IDisposable
    {
        /// <summary>
        /// Enumerates the contained entries.
        /// </summary>
        [NotNull]
        IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable { get; }

        /// <summary>
        /// Create or overwrite an entry in the cache.
        /// </summary>
        /// <param name="key">
        /// An object identifying the entry.
        /// </param>
        /// <returns>
        /// The newly created <see cref="ITypedCacheEntry" /> instance.
        /// Call Dispose on this object to add it to the cache.
        ///
        /// You must not call any further methods on a cache entry after calling Dispose.
        /// </returns>
        [Throws(typeof(ObjectDisposedException))]
        [NotNull]
        ITypedCacheEntry<TKey,TItem> CreateEntry([NotNull] TKey key);

        /// <summary>
        /// Removes the object associated with the given key.
        /// </summary>
        /// <param name="key">
        /// An object identifying the requested entry.
        /// </param>
        [Throws(typeof(ObjectDisposedException))]
        void Remove([NotNull] TKey key);

        /// <summary>
        /// Gets the value associated with this key if it exists.
        /// </summary>
        /// <param name="key">
        /// An object identifying the requested entry.
        /// </param>
        /// <param name="value">
        /// The located value or null.
        /// </param>
        /// <returns>
        /// True if the key was found.
        /// </returns>
        [Throws(typeof(ObjectDisposedException))]
        bool TryGetValue([NotNull] TKey key, [CanBeNull] out TItem value);
    }
}
