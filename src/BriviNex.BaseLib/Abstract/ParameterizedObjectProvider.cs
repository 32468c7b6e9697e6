namespace BriviNex.BaseLib.Abstract;

/// <summary>
/// Provides objects created from given parameters.
/// </summary>
/// <remarks>
/// Each call to <see cref="ProvideObject"/> gives a new object made by <see cref="CreateObject"/>; the caller owns it
/// (and disposes it where it is disposable).
/// </remarks>
/// <typeparam name="TObject">The type of the provided objects.</typeparam>
/// <typeparam name="TParameters">The type of the parameters the objects are made from.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class ParameterizedObjectProvider<TObject, TParameters>
	where TObject : class
{
	/// <summary>
	/// Provides an object made from the given parameters.
	/// </summary>
	/// <param name="parameters">The parameters of the object.</param>
	/// <returns>The object provided.</returns>
	[NotNull]
	public TObject ProvideObject([NotNull] TParameters parameters) => CreateObject(parameters);

	/// <summary>
	/// Creates a new object from the given parameters.
	/// </summary>
	/// <param name="parameters">The parameters of the object.</param>
	/// <returns>The new object.</returns>
	[NotNull]
	protected abstract TObject CreateObject([NotNull] TParameters parameters);
}
