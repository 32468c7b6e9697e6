namespace BriviNex.BaseLib.Time;

/// <summary>
/// Constants for converting between time units.
/// </summary>
[ComVisible(false)]
public static class TimeSpanUtility
{
	/// <summary>
	/// The number of milliseconds in a second.
	/// </summary>
	public const int MillisecondsPerSecond = 1000;

	/// <summary>
	/// The number of milliseconds in a minute.
	/// </summary>
	public const int MillisecondsPerMinute = 60 * MillisecondsPerSecond;

	/// <summary>
	/// The number of milliseconds in an hour.
	/// </summary>
	public const int MillisecondsPerHour = 60 * MillisecondsPerMinute;

	/// <summary>
	/// The number of milliseconds in a day.
	/// </summary>
	public const int MillisecondsPerDay = 24 * MillisecondsPerHour;
}
