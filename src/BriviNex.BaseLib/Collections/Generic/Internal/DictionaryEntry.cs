namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// A key and a value of a dictionary, in a form that the XML serializer can write and read.
/// </summary>
/// <typeparam name="TKey">The type of the key.</typeparam>
/// <typeparam name="TValue">The type of the value.</typeparam>
[Serializable]
[ComVisible(false)]
public class DictionaryEntry<TKey, TValue>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DictionaryEntry{TKey,TValue}"/> class, with default key and
	/// value (for deserialization).
	/// </summary>
	public DictionaryEntry()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DictionaryEntry{TKey,TValue}"/> class.
	/// </summary>
	/// <param name="key">The key.</param>
	/// <param name="value">The value.</param>
	public DictionaryEntry([CanBeNull] TKey key, [CanBeNull] TValue value)
	{
		Key = key;
		Value = value;
	}

	/// <summary>
	/// Converts a key/value pair to a dictionary entry.
	/// </summary>
	public static explicit operator DictionaryEntry<TKey, TValue>(KeyValuePair<TKey, TValue> pair) => new(pair.Key, pair.Value);

	/// <summary>
	/// Gets or sets the key.
	/// </summary>
	[CanBeNull]
	public TKey Key { get; set; }

	/// <summary>
	/// Gets or sets the value.
	/// </summary>
	[CanBeNull]
	public TValue Value { get; set; }
}
