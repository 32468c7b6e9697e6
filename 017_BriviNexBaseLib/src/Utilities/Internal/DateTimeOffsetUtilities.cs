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
}
