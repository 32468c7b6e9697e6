using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;

namespace BriviNex.BaseLib.Extensions.Caching.Memory
{
    /// <summary>
    /// Represents a strongly typed cache entry.
    /// </summary>
    [ComVisible(false)]
    public interface ITypedCacheEntry<TKey, TItem> : IDisposable
    {
        /// <summary>
        /// Gets or sets the absolute expiration date for the cache entry.
        /// </summary>
        DateTimeOffset? AbsoluteExpiration { get; set; }

        /// <summary>
        /// Gets or sets an absolute expiration time for the cache entry, relative to now.
        /// </summary>
        TimeSpan? AbsoluteExpirationRelativeToNow { get; set; }

        /// <summary>
        /// Gets the <see cref="IChangeToken"/> instances which cause the cache entry to expire.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        IList<IChangeToken> ExpirationTokens { get; }

        /// <summary>
        /// Gets the key of the cache entry.
        /// </summary>
        [NotNull]
        TKey Key { get; }

        /// <summary>
        /// Gets the callbacks will be fired after the cache entry is evicted from the cache.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        IList<PostEvictionCallbackRegistration> PostEvictionCallbacks { get; }

        /// <summary>
        /// Gets or sets the priority for keeping the cache entry in the cache during a
        /// memory pressure triggered cleanup.
        /// </summary>
        CacheItemPriority Priority { get; set; }

        /// <summary>
        /// Gets or sets the size of the cache entry value.
        /// </summary>
        long? Size { get; set; }

        /// <summary>
        /// Gets or sets how long a cache entry can be inactive (e.g. not accessed) before it will be removed.
        /// This will not extend the entry lifetime beyond the absolute expiration (if set).
        /// </summary>
        TimeSpan? SlidingExpiration { get; set; }

        /// <summary>
        /// Gets or sets the value of the cache entry.
        /// </summary>
        [CanBeNull]
        TItem Value { get; set; }
    }
}
