using System.Collections;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// A read-only list of exactly one element.
/// </summary>
/// <typeparam name="T">The type of the element.</typeparam>
[ComVisible(false)]
public sealed class One<T> : IReadOnlyList<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="One{T}"/> class.
	/// </summary>
	/// <param name="element">The only element.</param>
	public One([CanBeNull] T element)
	{
		_element = element;
	}

	/// <inheritdoc />
	public int Count => 1;

	/// <inheritdoc />
	public T this[int index] =>
		(index == 0) ? _element : throw new ArgumentOutOfRangeException(nameof(index), index, "The only valid index is 0.");

	/// <inheritdoc />
	public IEnumerator<T> GetEnumerator()
	{
		yield return _element;
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	[CanBeNull]
	private readonly T _element;
}
