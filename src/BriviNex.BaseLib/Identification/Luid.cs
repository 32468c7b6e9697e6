namespace BriviNex.BaseLib.Identification;

/// <summary>
/// A locally unique identifier: a value that is unique among the identifiers made by
/// <see cref="NewLuid"/> within the current process.
/// </summary>
/// <remarks>
/// Format strings follow those of <see cref="Guid"/>: "D" (or none) gives the decimal value, "N" gives
/// 16 hexadecimal digits, "B" gives them in braces, and "P" in parentheses.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Serializable]
public readonly struct Luid : IEquatable<Luid>, IFormattable
{
	/// <summary>
	/// The last value handed out by <see cref="NewLuid"/>.
	/// </summary>
	private static long _lastValue;

	/// <summary>
	/// Creates a locally unique identifier with the given value.
	/// </summary>
	/// <param name="value">The value of the identifier.</param>
	public Luid(long value)
	{
		Value = value;
	}

	/// <summary>
	/// The value of the identifier.
	/// </summary>
	public long Value { get; }

	/// <summary>
	/// Makes a new identifier, different from all others made by this method in the current process.
	/// </summary>
	public static Luid NewLuid()
	{
		return new Luid(Interlocked.Increment(ref _lastValue));
	}

	public static bool operator ==(Luid left, Luid right) => left.Equals(right);

	public static bool operator !=(Luid left, Luid right) => !left.Equals(right);

	public bool Equals(Luid other) => Value == other.Value;

	public override bool Equals([CanBeNull] object obj) => obj is Luid other && Equals(other);

	public override int GetHashCode() => Value.GetHashCode();

	[NotNull]
	public override string ToString() => ToString(null, CultureInfo.CurrentCulture);

	/// <summary>
	/// Formats the identifier; see the remarks of <see cref="Luid"/> for the format strings.
	/// </summary>
	/// <exception cref="FormatException">The format string is not one of "D", "N", "B" or "P".</exception>
	[NotNull]
	public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
	{
		string hex = Value.ToString("X16", CultureInfo.InvariantCulture);
		switch (string.IsNullOrEmpty(format) ? "D" : format.ToUpperInvariant())
		{
			case "D":
				return Value.ToString(CultureInfo.InvariantCulture);
			case "N":
				return hex;
			case "B":
				return "{" + hex + "}";
			case "P":
				return "(" + hex + ")";
			default:
				throw new FormatException($"The format string \"{format}\" is not supported by {nameof(Luid)}.");
		}
	}
}
