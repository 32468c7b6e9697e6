namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Contains useful values for working with <see cref="DateTimeOffset"/>.
/// </summary>
[ComVisible(false)]
public static class DateTimeOffsetUtilities
{
	/// <summary>
	/// The smallest value that can be represented as a file time (1601-01-01, in UTC). The file system reports this
	/// value as the time of a file that does not exist.
	/// </summary>
	public static readonly DateTimeOffset MinimumFileTime = new DateTimeOffset(DateTime.FromFileTimeUtc(0));

	/// <summary>
	/// Converts a Unix time in milliseconds to a <see cref="DateTimeOffset"/> (with zero offset); a time outside the
	/// range of <see cref="DateTimeOffset"/> gives its smallest or largest value.
	/// </summary>
	/// <param name="milliseconds">The number of milliseconds since 1970-01-01, in UTC.</param>
	[ThrowsNothing]
	public static DateTimeOffset SafeFromUnixTimeMilliseconds(long milliseconds) =>
		new DateTimeOffset(DateTimeUtilities.SafeFromUnixTimeMilliseconds(milliseconds));
}
