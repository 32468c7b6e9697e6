namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Common limits for use with <see cref="ValueLimitsAttribute"/>.
/// </summary>
[ComVisible(false)]
public static class ValueLimits
{
	/// <summary>
	/// The lowest value of a count that must be at least one.
	/// </summary>
	public const int MinimumOne = 1;

	/// <summary>
	/// The lowest value of a limit (such as a timeout) where a negative value stands for "unlimited".
	/// </summary>
	public const int UnlimitedByNegativeValue = -1;
}
