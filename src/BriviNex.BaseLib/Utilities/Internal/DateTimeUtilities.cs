namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Contains useful methods and values for working with <see cref="DateTime"/>.
/// </summary>
[ComVisible(false)]
public static class DateTimeUtilities
{
	/// <summary>
	/// The smallest possible value of <see cref="DateTime"/>, in UTC.
	/// </summary>
	public static readonly DateTime MinValueUtc = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

	/// <summary>
	/// The smallest possible value of <see cref="DateTime"/>, in local time.
	/// </summary>
	public static readonly DateTime MinValueLocal = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Local);

	/// <summary>
	/// The smallest <see cref="DateTime"/> that can be represented as a file time (1601-01-01, in UTC).
	/// </summary>
	public static readonly DateTime MinFileTime = DateTime.FromFileTimeUtc(0);

	/// <summary>
	/// The largest <see cref="DateTime"/> that can be represented as a file time (which is the largest possible
	/// <see cref="DateTime"/>, in UTC).
	/// </summary>
	public static readonly DateTime MaxFileTime = DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc);

	/// <summary>
	/// Creates a <see cref="DateTime"/> in UTC from a number of ticks.
	/// </summary>
	/// <param name="ticks">The number of 100-nanosecond intervals since 0001-01-01.</param>
	/// <exception cref="ArgumentOutOfRangeException">The ticks are outside the range of <see cref="DateTime"/>.</exception>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public static DateTime FromTicksUtc(long ticks) => new(ticks, DateTimeKind.Utc);

	/// <summary>
	/// Converts a file time to a <see cref="DateTime"/> in UTC; a file time outside the range of <see cref="DateTime"/>
	/// gives its smallest or largest value (in UTC).
	/// </summary>
	/// <param name="fileTime">The number of 100-nanosecond intervals since 1601-01-01, in UTC.</param>
	[ThrowsNothing]
	public static DateTime FromFileTimeUtcPreservingLimits(long fileTime)
	{
		if (fileTime < 0)
			return MinValueUtc;
		if (fileTime > MaxValidFileTime)
			return MaxFileTime;
		return DateTime.FromFileTimeUtc(fileTime);
	}

	/// <summary>
	/// Determines whether a file time can be converted to a <see cref="DateTime"/>.
	/// </summary>
	/// <param name="fileTime">The number of 100-nanosecond intervals since 1601-01-01, in UTC.</param>
	[ThrowsNothing]
	public static bool IsValidFileTime(long fileTime) => (fileTime >= 0) && (fileTime <= MaxValidFileTime);

	/// <summary>
	/// Converts a Unix time in milliseconds to a <see cref="DateTime"/> in UTC; a time outside the range of
	/// <see cref="DateTime"/> gives its smallest or largest value (in UTC).
	/// </summary>
	/// <param name="milliseconds">The number of milliseconds since 1970-01-01, in UTC.</param>
	[ThrowsNothing]
	public static DateTime SafeFromUnixTimeMilliseconds(long milliseconds)
	{
		if (milliseconds < MinUnixTimeMilliseconds)
			return MinValueUtc;
		if (milliseconds > MaxUnixTimeMilliseconds)
			return MaxFileTime;
		return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;
	}

	/// <summary>
	/// Gives the specified kind to a <see cref="DateTime"/> whose kind is <see cref="DateTimeKind.Unspecified"/>; a
	/// value with a specified kind is returned as it is.
	/// </summary>
	/// <param name="dateTime">The date and time.</param>
	/// <param name="kind">The kind to give to an unspecified value.</param>
	[ThrowsNothing]
	public static DateTime WeakSpecifyKind(DateTime dateTime, DateTimeKind kind) =>
		(dateTime.Kind == DateTimeKind.Unspecified) ? DateTime.SpecifyKind(dateTime, kind) : dateTime;

	/// <summary>
	/// The largest file time that <see cref="DateTime.FromFileTimeUtc"/> accepts.
	/// </summary>
	private static readonly long MaxValidFileTime = DateTime.MaxValue.Ticks - MinFileTime.Ticks;

	private static readonly long MinUnixTimeMilliseconds = DateTimeOffset.MinValue.ToUnixTimeMilliseconds();

	private static readonly long MaxUnixTimeMilliseconds = DateTimeOffset.MaxValue.ToUnixTimeMilliseconds();
}
