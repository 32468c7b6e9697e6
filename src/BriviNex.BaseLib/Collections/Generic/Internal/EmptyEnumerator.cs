using System.Collections;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// An enumerator over no elements.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public sealed class EmptyEnumerator<T> : IEnumerator<T>
{
	private EmptyEnumerator()
	{
	}

	/// <summary>
	/// The single instance (the enumerator has no state).
	/// </summary>
	[NotNull]
	public static EmptyEnumerator<T> Instance { get; } = new EmptyEnumerator<T>();

	/// <summary>
	/// Not available: the enumerator is never positioned at an element.
	/// </summary>
	/// <exception cref="InvalidOperationException">Always.</exception>
	public T Current => throw new InvalidOperationException("The enumeration has no elements.");

	object? IEnumerator.Current => Current;

	/// <summary>
	/// Always returns <see langword="false"/>, since there are no elements.
	/// </summary>
	public bool MoveNext() => false;

	/// <inheritdoc />
	public void Reset()
	{
	}

	/// <inheritdoc />
	public void Dispose()
	{
	}
}
