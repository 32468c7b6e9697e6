using System.Collections;
using System.Collections.Specialized;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// A hash set that raises <see cref="CollectionChanged"/> when items are added or removed.
/// </summary>
/// <typeparam name="T">The type of the set elements.</typeparam>
/// <threadsafety static="true" instance="false"/>
[ComVisible(false)]
public class ObservableHashSet<T> : ISet<T>, IReadOnlyCollection<T>, INotifyCollectionChanged
{
	/// <summary>
	/// Creates an empty set that uses the default equality comparer.
	/// </summary>
	public ObservableHashSet()
		: this(EqualityComparer<T>.Default)
	{
	}

	/// <summary>
	/// Creates an empty set that uses the given equality comparer.
	/// </summary>
	public ObservableHashSet([NotNull] IEqualityComparer<T> comparer)
	{
		Always.RequiresNotNull(comparer, nameof(comparer));

		_hashSet = new HashSet<T>(comparer);
	}

	/// <summary>
	/// Occurs when an item is added or removed, or the set is cleared.
	/// </summary>
	public event NotifyCollectionChangedEventHandler CollectionChanged;

	/// <summary>
	/// The number of elements in the set.
	/// </summary>
	public int Count => _hashSet.Count;

	/// <summary>
	/// Always false.
	/// </summary>
	public bool IsReadOnly => false;

	/// <summary>
	/// Adds an element to the set; <see cref="CollectionChanged"/> is raised when it was not there yet.
	/// </summary>
	/// <returns><c>true</c> if the element was added; <c>false</c> if it was already present.</returns>
	public bool Add(T item)
	{
		if (!_hashSet.Add(item))
			return false;
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
		return true;
	}

	void ICollection<T>.Add(T item) => Add(item);

	/// <summary>
	/// Removes an element from the set; <see cref="CollectionChanged"/> is raised when it was there.
	/// </summary>
	/// <returns><c>true</c> if the element was removed; <c>false</c> if it was not present.</returns>
	public bool Remove(T item)
	{
		if (!_hashSet.Remove(item))
			return false;
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
		return true;
	}

	/// <summary>
	/// Removes all elements; <see cref="CollectionChanged"/> is raised with the Reset action if there were any.
	/// </summary>
	public void Clear()
	{
		if (_hashSet.Count == 0)
			return;
		_hashSet.Clear();
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
	}

	/// <summary>
	/// Determines whether the set contains an element.
	/// </summary>
	public bool Contains(T item) => _hashSet.Contains(item);

	/// <summary>
	/// Copies the elements to an array.
	/// </summary>
	public void CopyTo(T[] array, int arrayIndex) => _hashSet.CopyTo(array, arrayIndex);

	/// <summary>
	/// Adds all elements of the other collection; an event is raised for each element added.
	/// </summary>
	public void UnionWith([NotNull] IEnumerable<T> other)
	{
		Always.RequiresNotNull(other, nameof(other));
		foreach (T item in other)
			Add(item);
	}

	/// <summary>
	/// Keeps only the elements that are also in the other collection; an event is raised for each element removed.
	/// </summary>
	public void IntersectWith([NotNull] IEnumerable<T> other)
	{
		Always.RequiresNotNull(other, nameof(other));
		var otherSet = new HashSet<T>(other, _hashSet.Comparer);
		foreach (T item in _hashSet.Where(item => !otherSet.Contains(item)).ToList())
			Remove(item);
	}

	/// <summary>
	/// Removes all elements of the other collection; an event is raised for each element removed.
	/// </summary>
	public void ExceptWith([NotNull] IEnumerable<T> other)
	{
		Always.RequiresNotNull(other, nameof(other));
		foreach (T item in other.ToList())
			Remove(item);
	}

	/// <summary>
	/// Keeps the elements that are in either this set or the other collection, but not in both; an event is raised
	/// for each element added or removed.
	/// </summary>
	public void SymmetricExceptWith([NotNull] IEnumerable<T> other)
	{
		Always.RequiresNotNull(other, nameof(other));
		foreach (T item in new HashSet<T>(other, _hashSet.Comparer))
		{
			if (!Remove(item))
				Add(item);
		}
	}

	/// <inheritdoc/>
	public bool IsSubsetOf(IEnumerable<T> other) => _hashSet.IsSubsetOf(other);

	/// <inheritdoc/>
	public bool IsSupersetOf(IEnumerable<T> other) => _hashSet.IsSupersetOf(other);

	/// <inheritdoc/>
	public bool IsProperSupersetOf(IEnumerable<T> other) => _hashSet.IsProperSupersetOf(other);

	/// <inheritdoc/>
	public bool IsProperSubsetOf(IEnumerable<T> other) => _hashSet.IsProperSubsetOf(other);

	/// <inheritdoc/>
	public bool Overlaps(IEnumerable<T> other) => _hashSet.Overlaps(other);

	/// <inheritdoc/>
	public bool SetEquals(IEnumerable<T> other) => _hashSet.SetEquals(other);

	/// <summary>
	/// Returns an enumerator that iterates through the set.
	/// </summary>
	public IEnumerator<T> GetEnumerator() => _hashSet.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>
	/// Raises the <see cref="CollectionChanged"/> event.
	/// </summary>
	protected virtual void OnCollectionChanged([NotNull] NotifyCollectionChangedEventArgs e)
	{
		CollectionChanged?.Invoke(this, e);
	}

	[NotNull]
	private readonly HashSet<T> _hashSet;
}
