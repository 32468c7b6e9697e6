using System.Globalization;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Parsing;

/// <summary>
/// Scanner.
/// </summary>
/// <remarks>
/// Advanced to the first element on creation.
/// </remarks>
[Designable(false)]
[ComVisible(false)]
public class Scanner<TToken> : Object2, IScanner<TToken>
{
	/// <summary>
	/// Holds default(TToken) whenever AtEnd is true.
	/// </summary>
	[CanBeNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TToken _current;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IEnumerator<TToken> _enumerator;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="enumerator">
	/// Enumerator for this scanner.
	/// </param>
	/// <remarks>
	/// Advanced to the first enumeration element.
	/// </remarks>
	public Scanner([NotNull] IEnumerator<TToken> enumerator)
	{
		// The scanner owns the enumerator position from here on; moving it elsewhere would skip
		// tokens.
		Always.RequiresNotNull(enumerator);

		_enumerator = enumerator;
		// Reading the first token in the constructor means an empty sequence gives AtEnd true
		// right away.
		InternalAdvance();
	}

	#region Implementation of IScanner<TToken>

	/// <summary>
	/// Gets a value indicating that scanning has reached the end.
	/// </summary>
	/// <remarks>
	/// Remains true even after further calls to <see cref="Advance"/>.
	/// </remarks>
	public bool AtEnd { get; private set; }

	/// <summary>
	/// Gets the current token.
	/// </summary>
	public TToken Current => _current;

	/// <summary>
	/// Advances to the next element.
	/// </summary>
	public void Advance()
	{
		// Advancing past the end throws a state exception, not a silent no-op.
		Always.RequiresState(!AtEnd, "Cannot advance the scanner past the end.");
		InternalAdvance();
	}

	private void InternalAdvance()
	{
		// After MoveNext returns false, Current is not read, since enumerators leave it undefined
		// there.
		AtEnd = !_enumerator.MoveNext();
		_current = !AtEnd ? _enumerator.Current : default;
	}

	#endregion

	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Unnecessary but if there is an invariant this would be the place to put it.
	}

	/// <summary>
	/// Current is formatted with the invariant culture so the text does not depend on the thread
	/// culture.
	/// </summary>
	public override string ToString()
	{
		if (AtEnd)
			return "AtEnd";

		return string.Format(CultureInfo.InvariantCulture, "Current: {0}", Current);
	}
}
