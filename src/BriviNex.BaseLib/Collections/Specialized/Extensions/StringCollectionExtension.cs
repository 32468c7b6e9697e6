namespace BriviNex.BaseLib.Collections.Specialized.Extensions;

/// <summary>
/// Extension methods for <see cref="StringCollection"/>.
/// </summary>
[ComVisible(false)]
public static class StringCollectionExtension
{
	/// <summary>
	/// Formats the strings of the collection into a comma-separated list, suitable for a later use by
	/// <see cref="ParseList"/>.
	/// </summary>
	[Pure, NotNull]
	public static string FormatList([NotNull, ItemNotNull] this StringCollection stringCollection)
	{
		Always.RequiresNotNull(stringCollection, nameof(stringCollection));
		return string.Join(",", stringCollection);
	}

	/// <summary>
	/// Replaces the strings of the collection with those of a comma-separated list (as made by
	/// <see cref="FormatList"/>). The strings are trimmed, and empty ones are left out.
	/// </summary>
	/// <param name="stringCollection">The collection to fill.</param>
	/// <param name="value">The comma-separated list.</param>
	public static void ParseList([NotNull, ItemNotNull] this StringCollection stringCollection, [NotNull] string value)
	{
		Always.RequiresNotNull(stringCollection, nameof(stringCollection));
		Always.RequiresNotNull(value, nameof(value));

		stringCollection.Clear();
		foreach (string item in value.Split(','))
		{
			string trimmedItem = item.Trim();
			if (trimmedItem.Length != 0)
				stringCollection.Add(trimmedItem);
		}
	}
}
