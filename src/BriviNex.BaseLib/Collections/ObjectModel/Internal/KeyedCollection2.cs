using System.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Implementation;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// A keyed collection (<see cref="KeyedCollection{TKey,TItem}"/>) with a few additions: construction from a
/// sequence of items, and lookup by key that does not throw.
/// </summary>
/// <typeparam name="TKey">The type of keys in the collection.</typeparam>
/// <typeparam name="TItem">The type of items in the collection.</typeparam>
[Serializable]
[ComVisible(false)]
[TypeConverter(typeof(KeyedCollection2TypeConverter))]
public abstract class KeyedCollection2<TKey, TItem> : KeyedCollection<TKey, TItem>
{
	/// <summary>
	/// Initializes a new instance that uses the default equality comparer for the keys.
	/// </summary>
	protected KeyedCollection2()
	{
	}

	/// <summary>
	/// Initializes a new instance that uses the specified equality comparer for the keys.
	/// </summary>
	protected KeyedCollection2([CanBeNull] IEqualityComparer<TKey> comparer)
		: base(comparer)
	{
	}

	/// <summary>
	/// Initializes a new instance that uses the specified equality comparer, and creates a lookup dictionary when the
	/// specified threshold is exceeded.
	/// </summary>
	protected KeyedCollection2([CanBeNull] IEqualityComparer<TKey> comparer, int dictionaryCreationThreshold)
		: base(comparer, dictionaryCreationThreshold)
	{
	}

	/// <summary>
	/// Initializes a new instance that contains the specified items (in their order).
	/// </summary>
	/// <param name="items">The items to add.</param>
	protected KeyedCollection2([NotNull] IEnumerable<TItem> items)
	{
		if (items is null)
			throw new ArgumentNullException(nameof(items));
		// Add goes through InsertItem, so the keys are taken by the derived class as usual.
		foreach (TItem item in items)
			Add(item);
	}

	/// <summary>
	/// Gets the item with the specified key, if present.
	/// </summary>
	/// <param name="key">The key of the item to get.</param>
	/// <param name="item">The item with the key, or the default value when there is none.</param>
	/// <returns><b>true</b> if the collection contains an item with the key; <b>false</b> otherwise.</returns>
	public bool TryGetValue([NotNull] TKey key, [CanBeNull] out TItem item)
	{
		if (key is null)
			throw new ArgumentNullException(nameof(key));
		if (Dictionary is not null)
			return Dictionary.TryGetValue(key, out item);
		// Below the dictionary creation threshold there is no dictionary, and the items are searched in order.
		IEqualityComparer<TKey> comparer = Comparer;
		foreach (TItem candidate in Items)
		{
			if (comparer.Equals(GetKeyForItem(candidate), key))
			{
				item = candidate;
				return true;
			}
		}
		item = default;
		return false;
	}
}
