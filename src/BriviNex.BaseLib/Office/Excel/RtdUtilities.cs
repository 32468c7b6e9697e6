namespace BriviNex.BaseLib.Office.Excel;

/// <summary>
/// Provides utility functions for working with Excel RTD server.
/// </summary>
/// <remarks>
/// Excel limits each string argument of the RTD function to 255 characters. Longer identifiers are therefore split
/// into chunks, and the count of chunks of each identifier (its span) is passed along, formatted by
/// <see cref="FormatIdentifierSpans"/>.
/// </remarks>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rtd")]
public static class RtdUtilities
{
	/// <summary>
	/// Separator for identifier spans.
	/// </summary>
	private const char IdentifierSpanSeparator = ',';

	/// <summary>
	/// A maximum length of RTD identifier.
	/// </summary>
	private const int MaxRtdIdentifierLength = 255;

	/// <summary>
	/// Formats the identifier spans (the counts of chunks of each identifier) into a string, e.g. "1,2,1".
	/// </summary>
	/// <param name="identifierSpans">The count of chunks of each identifier.</param>
	/// <returns>The spans separated by commas.</returns>
	[NotNull]
	public static string FormatIdentifierSpans([NotNull] IEnumerable<int> identifierSpans)
	{
		if (identifierSpans == null) throw new ArgumentNullException(nameof(identifierSpans));

		return string.Join(IdentifierSpanSeparator.ToString(),
			identifierSpans.Select(span => span.ToString(CultureInfo.InvariantCulture)));
	}

	/// <summary>
	/// Splits identifiers that are longer than the maximum RTD identifier length into chunks.
	/// </summary>
	/// <param name="identifiers">The identifiers to split. A <b>null</b> identifier is taken as an empty one.</param>
	/// <param name="identifierSpans">
	/// The count of chunks of each identifier, or <b>null</b> when no identifier had to be split.
	/// </param>
	/// <param name="splitIdentifiers">The chunks of all identifiers, in order.</param>
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
	public static void SplitIdentifiersByLength([NotNull, ItemCanBeNull] IEnumerable<string> identifiers,
		[CanBeNull] out List<int> identifierSpans, [NotNull, ItemNotNull] out List<string> splitIdentifiers)
	{
		if (identifiers == null) throw new ArgumentNullException(nameof(identifiers));

		var spans = new List<int>();
		splitIdentifiers = new List<string>();
		bool anySplit = false;
		foreach (string identifier in identifiers)
		{
			string text = identifier ?? "";
			// An empty identifier still takes one (empty) chunk, so that the positions are kept.
			int span = 0;
			int startIndex = 0;
			do
			{
				int length = Math.Min(MaxRtdIdentifierLength, text.Length - startIndex);
				splitIdentifiers.Add(text.Substring(startIndex, length));
				startIndex += length;
				span++;
			} while (startIndex < text.Length);

			spans.Add(span);
			anySplit |= span > 1;
		}

		identifierSpans = anySplit ? spans : null;
	}
}
