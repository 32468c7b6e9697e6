namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// Provides additional functionality for objects that implement <see cref="ITypedCacheEntry{TKey,TItem}"/>, like
/// <see cref="CacheEntryExtensions"/> does for <see cref="ICacheEntry"/>.
/// </summary>
[ComVisible(false)]
public static class ITypedCacheEntryExtension
{
	/// <summary>
	/// Expires the cache entry if the given change token signals a change.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> AddExpirationToken<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		[NotNull] IChangeToken expirationToken)
	{
		Always.RequiresNotNull(entry, nameof(entry));
		Always.RequiresNotNull(expirationToken, nameof(expirationToken));

		entry.ExpirationTokens.Add(expirationToken);
		return entry;
	}

	/// <summary>
	/// Registers a callback that is called after the cache entry is evicted from the cache.
	/// </summary>
	/// <param name="entry">The cache entry.</param>
	/// <param name="callback">The callback, which receives the key, value, eviction reason and state, typed.</param>
	/// <param name="state">The state passed to the callback.</param>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> RegisterPostEvictionCallback<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		[NotNull] PostEvictionDelegate<TKey, TItem> callback, [CanBeNull] object? state = null)
	{
		Always.RequiresNotNull(entry, nameof(entry));
		Always.RequiresNotNull(callback, nameof(callback));

		entry.PostEvictionCallbacks.Add(new PostEvictionCallbackRegistration
		{
			// The value is null in the inner callback when none was set; it then reads as default(TItem).
			EvictionCallback = (key, value, reason, callbackState) =>
				callback((TKey)key, value is TItem item ? item : default!, reason, callbackState),
			State = state,
		});
		return entry;
	}

	/// <summary>
	/// Applies the values of a <see cref="MemoryCacheEntryOptions"/> object to the cache entry.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> SetOptions<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		[NotNull] MemoryCacheEntryOptions options)
	{
		Always.RequiresNotNull(entry, nameof(entry));
		Always.RequiresNotNull(options, nameof(options));

		entry.AbsoluteExpiration = options.AbsoluteExpiration;
		entry.AbsoluteExpirationRelativeToNow = options.AbsoluteExpirationRelativeToNow;
		entry.SlidingExpiration = options.SlidingExpiration;
		entry.Priority = options.Priority;
		entry.Size = options.Size;
		foreach (IChangeToken expirationToken in options.ExpirationTokens)
			entry.ExpirationTokens.Add(expirationToken);
		foreach (PostEvictionCallbackRegistration registration in options.PostEvictionCallbacks)
			entry.PostEvictionCallbacks.Add(registration);
		return entry;
	}

	/// <summary>
	/// Sets an absolute expiration time, relative to now.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> SetAbsoluteExpiration<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		TimeSpan relative)
	{
		Always.RequiresNotNull(entry, nameof(entry));

		entry.AbsoluteExpirationRelativeToNow = relative;
		return entry;
	}

	/// <summary>
	/// Sets the size of the cache entry value.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> SetSize<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry, long size)
	{
		Always.RequiresNotNull(entry, nameof(entry));
		Always.Requires<ArgumentOutOfRangeException>(size >= 0, nameof(size));

		entry.Size = size;
		return entry;
	}

	/// <summary>
	/// Sets how long the cache entry can be inactive (not accessed) before it is removed.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> SetSlidingExpiration<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		TimeSpan offset)
	{
		Always.RequiresNotNull(entry, nameof(entry));

		entry.SlidingExpiration = offset;
		return entry;
	}

	/// <summary>
	/// Sets the value of the cache entry.
	/// </summary>
	[NotNull]
	public static ITypedCacheEntry<TKey, TItem> SetValue<TKey, TItem>([NotNull] this ITypedCacheEntry<TKey, TItem> entry,
		[CanBeNull] TItem value)
	{
		Always.RequiresNotNull(entry, nameof(entry));

		entry.Value = value;
		return entry;
	}
}
