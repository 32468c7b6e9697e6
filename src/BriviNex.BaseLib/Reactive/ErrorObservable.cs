namespace BriviNex.BaseLib.Reactive;

/// <summary>
/// An observable sequence that fails at once: each subscriber gets <see cref="IObserver{T}.OnError"/> with an exception
/// made by the exception factory.
/// </summary>
/// <typeparam name="T">The type of the elements (none are ever produced).</typeparam>
[ComVisible(false)]
public sealed class ErrorObservable<T> : IObservable<T>
{
	/// <summary>
	/// Initializes a new instance with the factory that makes the exception for each subscriber.
	/// </summary>
	/// <param name="exceptionFactory">The function that makes the exception.</param>
	public ErrorObservable([NotNull] Func<Exception> exceptionFactory)
	{
		Always.RequiresNotNull(exceptionFactory, nameof(exceptionFactory));
		_exceptionFactory = exceptionFactory;
	}

	/// <inheritdoc/>
	[NotNull]
	public IDisposable Subscribe([NotNull] IObserver<T> observer)
	{
		Always.RequiresNotNull(observer, nameof(observer));
		observer.OnError(_exceptionFactory());
		return System.Reactive.Disposables.Disposable.Empty;
	}

	[NotNull]
	private readonly Func<Exception> _exceptionFactory;
}
