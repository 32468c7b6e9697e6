using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Navigation.Parsing;

namespace BriviNex.BaseLib.Navigation;

// The construction from browse names, parsing, formatting and relative-path parts of the BrowsePath class.
public sealed partial class BrowsePath
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BrowsePath"/> class from a sequence of browse names, starting
	/// from the root. An empty sequence gives the root.
	/// </summary>
	/// <param name="browseNames">The browse names (unescaped). Each must be a valid browse name.</param>
	public BrowsePath([NotNull, ItemNotNull] IEnumerable<string> browseNames)
	{
		Always.RequiresNotNull(browseNames, nameof(browseNames));

		_browseNames = new StringCollection(browseNames);
		Always.Requires(_browseNames.All(IsValidBrowseName), nameof(browseNames));
	}

	/// <summary>
	/// The length of the browse path, i.e. the count of the browse names it consists of.
	/// </summary>
	[DefaultValue(0)]
	[Description("The length of the browse path, i.e. the count of the browse names it consists of.")]
	public int Length => _browseNames.Count;

	/// <summary>
	/// Attempts to parse a browse path string, resolving a relative string against a base path. A ".." in a
	/// relative string cannot go above the base path.
	/// </summary>
	/// <param name="basePath">The base path for a relative string; <see langword="null"/> if none.</param>
	/// <param name="value">The browse path string.</param>
	/// <param name="browsePath">The parsed browse path, or <see langword="null"/> on error.</param>
	/// <returns>The parsing error, or <see langword="null"/> on success.</returns>
	[CanBeNull]
	[Pure]
	public static IStringParsingError? TryParse([CanBeNull] BrowsePath? basePath, [NotNull] string value,
		[CanBeNull] out BrowsePath? browsePath) =>
		TryParse(basePath, value, 0, out browsePath);

	/// <summary>
	/// Attempts to parse a browse path string, resolving a relative string against a base path, with specified
	/// maximum parent depth (how many levels above the base path a ".." may reach).
	/// </summary>
	/// <param name="basePath">The base path for a relative string; <see langword="null"/> if none.</param>
	/// <param name="value">The browse path string.</param>
	/// <param name="maximumParentDepth">The maximum parent depth.</param>
	/// <param name="browsePath">The parsed browse path, or <see langword="null"/> on error.</param>
	/// <returns>The parsing error, or <see langword="null"/> on success.</returns>
	[CanBeNull]
	[Pure]
	public static IStringParsingError? TryParse([CanBeNull] BrowsePath? basePath, [NotNull] string value,
		int maximumParentDepth, [CanBeNull] out BrowsePath? browsePath)
	{
		Always.RequiresNotNull(value, nameof(value));
		Always.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));

		return new BrowsePathParser(basePath, maximumParentDepth).TryParse(value, out browsePath);
	}

	/// <summary>
	/// Attempts to compute a relative path string that leads from the current browse path to a given browse path,
	/// with specified maximum parent depth.
	/// </summary>
	/// <param name="toPath">The browse path to which to construct the relative path.</param>
	/// <param name="maximumParentDepth">How many ".." steps the relative path may contain.</param>
	/// <param name="relativeResult">
	/// The relative path string; when more parent steps are needed than allowed, the absolute path string of
	/// <paramref name="toPath"/> (which leads to it from anywhere).
	/// </param>
	/// <returns><see langword="true"/> if a relative path within the maximum parent depth was found.</returns>
	public bool TryRelativeTo([NotNull] BrowsePath toPath, int maximumParentDepth, [NotNull] out string relativeResult)
	{
		Always.RequiresNotNull(toPath, nameof(toPath));
		Always.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));

		int commonPrefixLength = CommonPrefixLength(toPath);
		int parentSteps = Length - commonPrefixLength;
		if (parentSteps > maximumParentDepth)
		{
			relativeResult = toPath.ToPathString();
			return false;
		}

		// E.g. from "/A/B/C" to "/A/X" gives "../../X"; from a path to itself gives ".".
		IEnumerable<string> elements = Enumerable.Repeat("..", parentSteps)
			.Concat(toPath.BrowseNames.Skip(commonPrefixLength).Select(EscapeName));
		string relative = string.Join(BrowsePathParser.SeparatorCharacter.ToString(), elements);
		relativeResult = relative.Length == 0 ? BrowsePathParser.ReferenceCharacter.ToString() : relative;
		return true;
	}

	/// <summary>
	/// Replaces the browse names of this browse path by those of another one.
	/// </summary>
	private void Assign([NotNull] BrowsePath browsePath)
	{
		Always.RequiresNotNull(browsePath, nameof(browsePath));

		// Copied first, since the other path may be this very instance.
		string[] browseNames = browsePath.BrowseNames.ToArray();
		_browseNames.Clear();
		_browseNames.AddRange(browseNames);
	}

	/// <summary>
	/// Makes the escaped absolute string form of this browse path, e.g. "/A/B"; "/" for the root.
	/// </summary>
	[NotNull]
	[Pure]
	private string ToPathString() => BrowsePathParser.SeparatorCharacter + ToPathString(this);

	/// <summary>
	/// Makes the escaped string form of the browse names of a browse path, separated but without the leading
	/// separator, e.g. "A/B"; for a single browse name, the escaped browse name.
	/// </summary>
	[NotNull]
	[Pure]
	private static string ToPathString([NotNull] BrowsePath browsePath) =>
		string.Join(BrowsePathParser.SeparatorCharacter.ToString(), browsePath.BrowseNames.Select(EscapeName));

	/// <summary>
	/// Escapes the characters of a browse name that have a meaning in browse path strings (the escape, reference
	/// and separator characters), by preceding each of them with the escape character.
	/// </summary>
	[NotNull]
	[Pure]
	private static string EscapeName([NotNull] string browseName)
	{
		var stringBuilder = new StringBuilder(browseName.Length);
		foreach (char c in browseName)
		{
			if (c == BrowsePathParser.EscapeCharacter || c == BrowsePathParser.ReferenceCharacter ||
			    c == BrowsePathParser.SeparatorCharacter)
				stringBuilder.Append(BrowsePathParser.EscapeCharacter);
			stringBuilder.Append(c);
		}
		return stringBuilder.ToString();
	}
}
