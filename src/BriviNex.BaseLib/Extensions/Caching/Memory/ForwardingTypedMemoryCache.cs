using System.Xml.Schema;
using System.Xml.Serialization;

namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// A typed memory cache that forwards all operations to an inner typed memory cache, and can be (de)serialized to
/// and from XML: the serialized form holds the entries of the inner cache.
/// </summary>
/// <remarks>
/// The <see cref="XmlSerializer"/> constructs the object to deserialize by its parameterless constructor; that one
/// takes the inner cache (into which the entries are loaded) from <see cref="ThreadStaticInnerTypedMemoryCache"/>.
/// </remarks>
/// <typeparam name="TKey">The type of the keys.</typeparam>
/// <typeparam name="TItem">The type of the values.</typeparam>
[ComVisible(false)]
public class ForwardingTypedMemoryCache<TKey, TItem> : ITypedMemoryCache<TKey, TItem>, IXmlSerializable
{
	/// <summary>
	/// The inner cache for objects created by the parameterless constructor on the current thread.
	/// </summary>
	[CanBeNull]
	[ThreadStatic]
	public static ITypedMemoryCache<TKey, TItem>? ThreadStaticInnerTypedMemoryCache;

	/// <summary>
	/// Initializes a new instance forwarding to <see cref="ThreadStaticInnerTypedMemoryCache"/>.
	/// </summary>
	/// <exception cref="InvalidOperationException"><see cref="ThreadStaticInnerTypedMemoryCache"/> is not set.</exception>
	public ForwardingTypedMemoryCache()
		: this(ThreadStaticInnerTypedMemoryCache ??
		       throw new InvalidOperationException("The inner typed memory cache for deserialization has not been set."))
	{
	}

	/// <summary>
	/// Initializes a new instance forwarding to the given typed memory cache.
	/// </summary>
	public ForwardingTypedMemoryCache([NotNull] ITypedMemoryCache<TKey, TItem> innerTypedMemoryCache)
	{
		Always.RequiresNotNull(innerTypedMemoryCache, nameof(innerTypedMemoryCache));

		_innerTypedMemoryCache = innerTypedMemoryCache;
	}

	#region ITypedMemoryCache

	/// <inheritdoc />
	public IEnumerable<KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>>> EntriesEnumerable =>
		_innerTypedMemoryCache.EntriesEnumerable;

	/// <inheritdoc />
	public ITypedCacheEntry<TKey, TItem> CreateEntry(TKey key) => _innerTypedMemoryCache.CreateEntry(key);

	/// <inheritdoc />
	public void Remove(TKey key) => _innerTypedMemoryCache.Remove(key);

	/// <inheritdoc />
	public bool TryGetValue(TKey key, out TItem value) => _innerTypedMemoryCache.TryGetValue(key, out value);

	/// <inheritdoc />
	public void Dispose() => _innerTypedMemoryCache.Dispose();

	#endregion

	#region IXmlSerializable

	/// <inheritdoc />
	public XmlSchema? GetSchema() => null;

	/// <summary>
	/// Reads the entries (each in the form read by <see cref="TypedCacheEntry{TKey,TItem}"/>) and creates them in the
	/// inner cache.
	/// </summary>
	public void ReadXml(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		reader.MoveToContent();
		bool isEmptyElement = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (isEmptyElement)
			return;

		while (reader.MoveToContent() == XmlNodeType.Element)
		{
			using var readEntry = new TypedCacheEntry<TKey, TItem>();
			readEntry.ReadXml(reader);

			// The new entry is committed to the inner cache when disposed.
			using ITypedCacheEntry<TKey, TItem> entry = _innerTypedMemoryCache.CreateEntry(readEntry.Key);
			entry.AbsoluteExpiration = readEntry.AbsoluteExpiration;
			entry.AbsoluteExpirationRelativeToNow = readEntry.AbsoluteExpirationRelativeToNow;
			entry.Priority = readEntry.Priority;
			entry.Size = readEntry.Size;
			entry.SlidingExpiration = readEntry.SlidingExpiration;
			entry.Value = readEntry.Value;
		}
		reader.ReadEndElement();
	}

	/// <summary>
	/// Writes the entries of the inner cache, each as an "Entry" element in the form read by
	/// <see cref="TypedCacheEntry{TKey,TItem}"/>.
	/// </summary>
	public void WriteXml(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		foreach (KeyValuePair<TKey, ITypedCacheEntry<TKey, TItem>> pair in EntriesEnumerable)
		{
			ITypedCacheEntry<TKey, TItem> entry = pair.Value;
			writer.WriteStartElement("Entry");
			writer.Serialize("Key", pair.Key);
			if (entry.Value is not null)
				writer.Serialize("Value", entry.Value);
			if (entry.AbsoluteExpiration.HasValue)
				writer.WriteElementStringAsDateTimeOffset("AbsoluteExpiration", entry.AbsoluteExpiration.Value);
			if (entry.AbsoluteExpirationRelativeToNow.HasValue)
				writer.WriteElementStringAsTimeSpan("AbsoluteExpirationRelativeToNow", entry.AbsoluteExpirationRelativeToNow.Value);
			if (entry.Priority != CacheItemPriority.Normal)
				writer.WriteElementStringAsEnum("Priority", entry.Priority);
			if (entry.Size.HasValue)
				writer.WriteElementStringAsLong("Size", entry.Size.Value);
			if (entry.SlidingExpiration.HasValue)
				writer.WriteElementStringAsTimeSpan("SlidingExpiration", entry.SlidingExpiration.Value);
			writer.WriteEndElement();
		}
	}

	#endregion

	[NotNull]
	private readonly ITypedMemoryCache<TKey, TItem> _innerTypedMemoryCache;
}
