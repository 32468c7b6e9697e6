namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// Adds an item to a collection, and removes it again when disposed. Used in a <c>using</c> statement, it keeps the
/// item in the collection for the duration of the block (e.g. to protect against cycles in a recursion).
/// </summary>
/// <typeparam name="T">The type of the item.</typeparam>
[ComVisible(false)]
public sealed class Stacker<T> : IDisposable
{
	/// <summary>
	/// Adds the item to the collection.
	/// </summary>
	/// <param name="collection">The collection.</param>
	/// <param name="item">The item to add now, and remove on disposal.</param>
	public Stacker([NotNull] ICollection<T> collection, [CanBeNull] T item)
	{
		_collection = collection ?? throw new ArgumentNullException(nameof(collection));
		_item = item;
		_collection.Add(item);
	}

	/// <summary>
	/// Removes the item from the collection (only the first call does).
	/// </summary>
	public void Dispose()
	{
		if (_disposed)
			return;
		_disposed = true;
		_collection.Remove(_item);
	}

	[NotNull]
	private readonly ICollection<T> _collection;

	[CanBeNull]
	private readonly T _item;

	private bool _disposed;
}
