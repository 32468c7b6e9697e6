using System.Collections;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// A thread-safe set of objects held by weak references; an object that has been collected drops out of it.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public sealed class WeakReferenceSet<T> : IEnumerable<T>
	where T : class
{
	/// <summary>
	/// Adds an object to the set (nothing happens when it is there already).
	/// </summary>
	/// <param name="item">The object to add.</param>
	public void Add([NotNull] T item)
	{
		Always.RequiresNotNull(item, nameof(item));
		lock (_referenceList)
		{
			Purge();
			if (IndexOf(item) < 0)
				_referenceList.Add(new WeakReference<T>(item));
		}
	}

	/// <summary>
	/// Removes an object from the set.
	/// </summary>
	/// <param name="item">The object to remove.</param>
	/// <returns>Whether the object was in the set.</returns>
	public bool Remove([NotNull] T item)
	{
		Always.RequiresNotNull(item, nameof(item));
		lock (_referenceList)
		{
			int index = IndexOf(item);
			if (index >= 0)
				_referenceList.RemoveAt(index);
			Purge();
			return index >= 0;
		}
	}

	/// <summary>
	/// Enumerates a snapshot of the objects still alive.
	/// </summary>
	public IEnumerator<T> GetEnumerator()
	{
		List<T> aliveList;
		lock (_referenceList)
		{
			aliveList = new List<T>(_referenceList.Count);
			foreach (WeakReference<T> reference in _referenceList)
				if (reference.TryGetTarget(out T target))
					aliveList.Add(target);
		}
		return aliveList.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	private int IndexOf([NotNull] T item)
	{
		return _referenceList.FindIndex(reference => reference.TryGetTarget(out T target) && ReferenceEquals(target, item));
	}

	private void Purge()
	{
		_referenceList.RemoveAll(reference => !reference.TryGetTarget(out _));
	}

	[NotNull]
	private readonly List<WeakReference<T>> _referenceList = new List<WeakReference<T>>();
}
