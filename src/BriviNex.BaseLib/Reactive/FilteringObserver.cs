namespace BriviNex.BaseLib.Reactive;

/// <summary>
/// An observer that passes to an inner observer only the elements that satisfy a predicate; completion and errors are
/// always passed on.
/// </summary>
/// <typeparam name="T">The type of the elements.</typeparam>
[ComVisible(false)]
public class FilteringObserver<T> : IObserver<T>
{
	/// <summary>
	/// Initializes a new instance with the inner observer and the predicate.
	/// </summary>
	/// <param name="innerObserver">The observer that receives the elements that pass.</param>
	/// <param name="predicate">Determines whether an element is passed on.</param>
	public FilteringObserver([NotNull] IObserver<T> innerObserver, [NotNull] Func<T, bool> predicate)
	{
		Always.RequiresNotNull(innerObserver, nameof(innerObserver));
		Always.RequiresNotNull(predicate, nameof(predicate));

		_innerObserver = innerObserver;
		_predicate = predicate;
	}

	/// <inheritdoc />
	public void OnCompleted()
	{
		_innerObserver.OnCompleted();
	}

	/// <inheritdoc />
	public void OnError(Exception error)
	{
		Always.RequiresNotNull(error, nameof(error));

		_innerObserver.OnError(error);
	}

	/// <inheritdoc />
	public void OnNext([CanBeNull] T value)
	{
		// Exceptions thrown by the predicate propagate to the caller, and the inner observer is not notified.
		if (_predicate(value))
			_innerObserver.OnNext(value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IObserver<T> _innerObserver;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<T, bool> _predicate;
}
