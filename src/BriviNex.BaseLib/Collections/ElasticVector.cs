using System.Collections;

using BriviNex.BaseLib.Collections.ComTypes;

namespace BriviNex.BaseLib.Collections;

/// <summary>
/// A one-dimensional array that expands its bounds elastically.
/// </summary>
/// <remarks>
/// The elements are indexed from <see cref="LowerBound"/> (0 unless changed by <see cref="Redimension"/>) to
/// <see cref="UpperBound"/>. This is the form in which collections are handed to COM clients.
/// </remarks>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ElasticVector))]
[Description("A one-dimensional array that expands its bounds elastically.")]
public class ElasticVector : _ElasticVector, IList, ICloneable
{
	/// <summary>
	/// Initializes a new, empty instance of the <see cref="ElasticVector"/> class.
	/// </summary>
	public ElasticVector()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ElasticVector"/> class with the elements of an array.
	/// </summary>
	/// <param name="objectArray">The elements.</param>
	public ElasticVector([NotNull] [ItemCanBeNull] object[] objectArray)
	{
		_list.AddRange(objectArray ?? throw new ArgumentNullException(nameof(objectArray)));
	}

	#region Properties

	/// <summary>
	/// Gets the number of elements.
	/// </summary>
	public int Count => _list.Count;

	/// <summary>
	/// Gets the number of elements.
	/// </summary>
	public int Length => _list.Count;

	/// <summary>
	/// Gets the index of the first element.
	/// </summary>
	public int LowerBound => _lowerBound;

	/// <summary>
	/// Gets the index of the last element (one less than <see cref="LowerBound"/> when empty).
	/// </summary>
	public int UpperBound => _lowerBound + _list.Count - 1;

	/// <inheritdoc />
	public bool IsSynchronized => false;

	/// <inheritdoc />
	public object SyncRoot => ((ICollection)_list).SyncRoot;

	/// <inheritdoc />
	public bool IsFixedSize => false;

	/// <inheritdoc />
	public bool IsReadOnly => false;

	/// <summary>
	/// Gets or sets the element at the specified index (counted from <see cref="LowerBound"/>).
	/// </summary>
	[CanBeNull]
	public object this[int index]
	{
		get => _list[ToListIndex(index)];
		set => _list[ToListIndex(index)] = value;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Adds an element to the end.
	/// </summary>
	/// <returns>The index of the new element.</returns>
	public int Add([CanBeNull] object item)
	{
		_list.Add(item);
		return UpperBound;
	}

	/// <summary>
	/// Adds the elements of the specified sequence to the end.
	/// </summary>
	/// <param name="sequence">An enumerable object.</param>
	public void AddRange([NotNull] object sequence)
	{
		if (sequence is not IEnumerable enumerable)
			throw new ArgumentException("The sequence must be enumerable.", nameof(sequence));
		_list.AddRange(enumerable.Cast<object>().ToList());
	}

	/// <summary>
	/// Replaces the elements by those of the specified array.
	/// </summary>
	/// <param name="objectArray">An array.</param>
	public void Assign([NotNull] object objectArray)
	{
		if (objectArray is not Array array)
			throw new ArgumentException("The object must be an array.", nameof(objectArray));
		List<object> elements = array.Cast<object>().ToList();
		_list.Clear();
		_list.AddRange(elements);
	}

	/// <inheritdoc />
	public void Clear() => _list.Clear();

	/// <summary>
	/// Creates a new elastic vector with the same bounds and elements (the elements are not copied).
	/// </summary>
	[NotNull]
	public object Clone()
	{
		var clone = new ElasticVector(_list.ToArray());
		clone._lowerBound = _lowerBound;
		return clone;
	}

	/// <inheritdoc />
	public bool Contains([CanBeNull] object item) => _list.Contains(item);

	/// <summary>
	/// Copies the elements to an array, starting at a particular index of the array.
	/// </summary>
	public void CopyTo([NotNull] object destinationArray, int index)
	{
		if (destinationArray is not Array array)
			throw new ArgumentException("The destination must be an array.", nameof(destinationArray));
		((ICollection)_list).CopyTo(array, index);
	}

	/// <summary>
	/// Gets the element at the specified index (counted from <see cref="LowerBound"/>).
	/// </summary>
	[CanBeNull]
	public object GetAt(int index) => this[index];

	/// <inheritdoc />
	public IEnumerator GetEnumerator() => _list.GetEnumerator();

	/// <summary>
	/// Gives the index (counted from <see cref="LowerBound"/>) of the first occurrence of the item, or
	/// <see cref="LowerBound"/> - 1 if not found.
	/// </summary>
	public int IndexOf([CanBeNull] object item)
	{
		int listIndex = _list.IndexOf(item);
		return (listIndex < 0) ? _lowerBound - 1 : listIndex + _lowerBound;
	}

	/// <summary>
	/// Inserts an element at the specified index (counted from <see cref="LowerBound"/>).
	/// </summary>
	public void Insert(int index, [CanBeNull] object item) => _list.Insert(index - _lowerBound, item);

	/// <summary>
	/// Changes the lower and upper bounds. Elements are kept from the start; missing ones are <c>null</c>.
	/// </summary>
	/// <param name="newLowerBound">The new index of the first element.</param>
	/// <param name="newUpperBound">The new index of the last element.</param>
	public void Redimension(int newLowerBound, int newUpperBound)
	{
		if (newUpperBound < newLowerBound - 1)
			throw new ArgumentOutOfRangeException(nameof(newUpperBound), newUpperBound, "The upper bound must not be less than the lower bound minus one.");
		Resize(newUpperBound - newLowerBound + 1);
		_lowerBound = newLowerBound;
	}

	/// <summary>
	/// Removes the first occurrence of an element.
	/// </summary>
	/// <returns><c>true</c> if the element has been removed.</returns>
	public bool Remove([CanBeNull] object value) => _list.Remove(value);

	/// <summary>
	/// Removes the element at the specified index (counted from <see cref="LowerBound"/>).
	/// </summary>
	public void RemoveAt(int index) => _list.RemoveAt(ToListIndex(index));

	/// <summary>
	/// Changes the number of elements: removes those at the end, or adds <c>null</c> elements.
	/// </summary>
	/// <param name="newSize">The new number of elements.</param>
	public void Resize(int newSize)
	{
		if (newSize < 0)
			throw new ArgumentOutOfRangeException(nameof(newSize), newSize, "The size must not be negative.");
		if (newSize < _list.Count)
			_list.RemoveRange(newSize, _list.Count - newSize);
		else
			_list.AddRange(Enumerable.Repeat<object>(null, newSize - _list.Count));
	}

	/// <summary>
	/// Sets the element at the specified index (counted from <see cref="LowerBound"/>).
	/// </summary>
	public void SetAt(int index, [CanBeNull] object value) => this[index] = value;

	/// <summary>
	/// Gives the elements in a new array.
	/// </summary>
	[NotNull]
	[ItemCanBeNull]
	public object[] ToArray() => _list.ToArray();

	#endregion

	#region Explicit interface implementations

	void ICollection.CopyTo(Array array, int index) => ((ICollection)_list).CopyTo(array, index);

	void IList.Remove(object value) => _list.Remove(value);

	int IList.IndexOf(object value) => IndexOf(value);

	Type _ElasticVector.GetType() => GetType();

	#endregion

	#region Private

	private int ToListIndex(int index)
	{
		int listIndex = index - _lowerBound;
		if ((listIndex < 0) || (listIndex >= _list.Count))
			throw new ArgumentOutOfRangeException(nameof(index), index, "The index is outside the bounds of the elastic vector.");
		return listIndex;
	}

	[NotNull]
	[ItemCanBeNull]
	private readonly List<object> _list = new();

	private int _lowerBound;

	#endregion
}
