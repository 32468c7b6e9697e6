using System.Collections;

namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// A typed memory cache that adapts an (untyped) <see cref="MemoryCache"/>; the keys and values stored through it
/// are of the given types.
/// </summary>
/// <typeparam name="TKey">The type of the keys.</typeparam>
/// <typeparam name="TItem">The type of the values.</typeparam>
/// <threadsafety static="true" instance="true"/>
[ComVisible(false)]
public class AdaptedTypedMemoryCache<TKey, TItem> : AdaptedTypedMemoryCache, ITypedMemoryCache<TKey, TItem>
{
	/// <summary>
	/// Initializes a new instance adapting the given memory cache. The memory cache is disposed with this object.
	/// </summary>
	public AdaptedTypedMemoryCache([NotNull] MemoryCache memoryCache)
	{
		Always.RequiresNotNull(memoryCache, nameof(memoryCache));

		_memoryCache = memoryCache;
	}

	/// <summary>
	/// A snapshot of the entries of the cache whose keys are of type <typeparamref name="TKey"/>.
	/// </summary>
	/// <remarks>
	/// <see cref="MemoryCache"/> does not expose its entries; they are read from its private fields, whose names
	/// differ between versions of the library (all known names are tried).
	/// </remarks>
	public IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable =>
		DisposeGuardNotNull(() => EntryDictionaries()
			.SelectMany(dictionary => dictionary.Keys.Cast<object>().Select(key => new DictionaryEntry(key, dictionary[key])))
			.Where(dictionaryEntry => dictionaryEntry.Key is TKey && dictionaryEntry.Value is ICacheEntry)
			.Select(dictionaryEntry => new KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>((TKey)dictionaryEntry.Key,
				new AdaptedTypedCacheEntry<TKey, TItem>((ICacheEntry)dictionaryEntry.Value)))
			.ToList());

	/// <summary>
	/// Creates an entry in the cache; the entry is committed when it is disposed.
	/// </summary>
	[Throws(typeof(ObjectDisposedException))]
	public ITypedCacheEntry<TKey, TItem> CreateEntry(TKey key)
	{
		Always.RequiresNotNull(key, nameof(key));

		return DisposeGuardNotNull<ITypedCacheEntry<TKey, TItem>>(() =>
			new AdaptedTypedCacheEntry<TKey, TItem>(_memoryCache.CreateEntry(key)));
	}

	/// <summary>
	/// Removes the entry with the given key.
	/// </summary>
	[Throws(typeof(ObjectDisposedException))]
	public void Remove(TKey key)
	{
		Always.RequiresNotNull(key, nameof(key));

		DisposeGuard(() => _memoryCache.Remove(key));
	}

	/// <summary>
	/// Gets the value with the given key, if present (and of type <typeparamref name="TItem"/>).
	/// </summary>
	[Throws(typeof(ObjectDisposedException))]
	public bool TryGetValue(TKey key, out TItem value)
	{
		Always.RequiresNotNull(key, nameof(key));

		object? innerValue = null;
		bool found = DisposeGuard(() => _memoryCache.TryGetValue(key, out innerValue));
		// A null value is stored as such; any other value must be of the item type.
		if (found && (innerValue is TItem || innerValue is null))
		{
			value = innerValue is TItem item ? item : default!;
			return true;
		}
		value = default!;
		return false;
	}

	/// <summary>
	/// Disposes the adapted memory cache.
	/// </summary>
	protected override void FreeManagedObjects()
	{
		_memoryCache.Dispose();
	}

	/// <summary>
	/// The dictionaries in which the memory cache holds its entries.
	/// </summary>
	[NotNull, ItemNotNull]
	private IEnumerable<IDictionary> EntryDictionaries()
	{
		object? coherentState = MemoryCacheCoherentStateFieldInfo?.GetValue(_memoryCache);
		IEnumerable<object?> dictionaries = coherentState is null
			? new[]
			{
				MemoryCacheEntriesFieldInfo?.GetValue(_memoryCache),
				MemoryCacheStringKeyEntriesFieldInfo?.GetValue(_memoryCache),
				MemoryCacheNonStringKeyEntriesFieldInfo?.GetValue(_memoryCache),
			}
			: new[]
			{
				CoherentStateEntriesFieldInfo?.GetValue(coherentState),
				CoherentStateStringEntriesFieldInfo?.GetValue(coherentState),
				CoherentStateNonStringEntriesFieldInfo?.GetValue(coherentState),
			};
		return dictionaries.OfType<IDictionary>();
	}

	[NotNull]
	private readonly MemoryCache _memoryCache;
}
