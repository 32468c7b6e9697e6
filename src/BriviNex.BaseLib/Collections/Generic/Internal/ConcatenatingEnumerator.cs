using System.Collections;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// An enumerator that goes through the elements of given enumerators, one enumerator after another.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public sealed class ConcatenatingEnumerator<T> : IEnumerator<T>
{
	/// <summary>
	/// Initializes a new instance over the given enumerators, in their order.
	/// </summary>
	/// <param name="enumerators">The enumerators whose elements are to be enumerated.</param>
	public ConcatenatingEnumerator([NotNull, ItemNotNull] IEnumerable<IEnumerator<T>> enumerators)
	{
		Always.RequiresNotNull(enumerators, nameof(enumerators));
		_enumerators = enumerators.ToList();
	}

	/// <inheritdoc />
	public T Current => (_index < _enumerators.Count)
		? _enumerators[_index].Current
		: throw new InvalidOperationException("The enumerator is not positioned at an element.");

	object? IEnumerator.Current => Current;

	/// <inheritdoc />
	public bool MoveNext()
	{
		while (_index < _enumerators.Count)
		{
			if (_enumerators[_index].MoveNext())
				return true;
			_index++;
		}
		return false;
	}

	/// <inheritdoc />
	public void Reset()
	{
		foreach (IEnumerator<T> enumerator in _enumerators)
			enumerator.Reset();
		_index = 0;
	}

	/// <inheritdoc />
	public void Dispose()
	{
		foreach (IEnumerator<T> enumerator in _enumerators)
			enumerator.Dispose();
	}

	[NotNull, ItemNotNull]
	private readonly List<IEnumerator<T>> _enumerators;

	private int _index;
}
