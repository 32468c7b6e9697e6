namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Contains useful methods for working with <see cref="double"/> values.
/// </summary>
[ComVisible(false)]
public static class DoubleUtilities
{
	/// <summary>
	/// Determines whether the value is negative infinity, by comparing its bits (so that no floating-point comparison
	/// is involved).
	/// </summary>
	[Pure]
	public static bool SafeIsNegativeInfinity(double value) =>
		BitConverter.DoubleToInt64Bits(value) == NegativeInfinityBits;

	/// <summary>
	/// Determines whether the value is positive infinity, by comparing its bits (so that no floating-point comparison
	/// is involved).
	/// </summary>
	[Pure]
	public static bool SafeIsPositiveInfinity(double value) =>
		BitConverter.DoubleToInt64Bits(value) == PositiveInfinityBits;

	private static readonly long NegativeInfinityBits = BitConverter.DoubleToInt64Bits(double.NegativeInfinity);

	private static readonly long PositiveInfinityBits = BitConverter.DoubleToInt64Bits(double.PositiveInfinity);
}
