using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// Creates futures (<see cref="IFuture{TResult}"/>).
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class Future
{
	/// <summary>
	/// Creates a future whose result is computed by the function when it is first read (once, even when read from
	/// several threads); an exception of the function is thrown on each read.
	/// </summary>
	/// <typeparam name="TResult">The type of the result.</typeparam>
	/// <param name="function">The function that computes the result.</param>
	[NotNull]
	public static IFuture<TResult> FromFunc<TResult>([NotNull] Func<TResult> function)
	{
		Always.RequiresNotNull(function, nameof(function));
		return new LazyFuture<TResult>(new Lazy<TResult>(function, LazyThreadSafetyMode.ExecutionAndPublication));
	}

	/// <summary>
	/// A future backed by a <see cref="Lazy{T}"/>.
	/// </summary>
	private sealed class LazyFuture<TResult> : IFuture<TResult>
	{
		public LazyFuture([NotNull] Lazy<TResult> lazy)
		{
			_lazy = lazy;
		}

		public TResult Result => _lazy.Value;

		[NotNull]
		private readonly Lazy<TResult> _lazy;
	}
}
