namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// A comparer for values of the specified type, which invokes a user-defined function to determine the order.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared.
/// </typeparam>
[ComVisible(false)]
public class FunctionDefinedComparer<T> : IComparer<T>
{
	/// <summary>
	/// Creates a new instance of this class.
	/// </summary>
	/// <param name="compareFunction">
	/// Function which compares two objects and returns a negative number, zero, or a positive number when the first
	/// is less than, equal to, or greater than the second.
	/// </param>
	public FunctionDefinedComparer([NotNull] Func<T, T, int> compareFunction)
	{
		Always.RequiresNotNull(compareFunction, nameof(compareFunction));
		_compareFunction = compareFunction;
	}

	/// <inheritdoc />
	public int Compare(T x, T y) => _compareFunction(x, y);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<T, T, int> _compareFunction;
}
