using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Formatting;

/// <summary>
/// Common interface of string formats.
/// </summary>
[ComVisible(false)]
public interface IStringFormat
{
	/// <summary>
	/// The format string.
	/// </summary>
	[NotNull]
	string Format { [ThrowsNothing] get;
		// Setting may throw ArgumentException while reading never throws; TestFormat lets a caller
		// check a string first and get the error back as a value instead.
		[Throws(typeof(ArgumentException))] set; }

	/// <summary>
	/// Test whether a given format string is correct.
	/// </summary>
	/// <param name="format">The format string to test.</param>
	/// <remarks>
	/// Returns information about the error, null if the format is OK.
	/// </remarks>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	Exception? TestFormat([NotNull] string format);
}
