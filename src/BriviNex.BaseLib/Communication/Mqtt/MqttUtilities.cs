using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Communication.Mqtt;

/// <summary>
/// Utilities for MQTT topic names, topic filters and client IDs.
/// </summary>
/// <remarks>
/// Topic levels are separated by '/'. In a topic filter, '+' stands for exactly one level, and '#' (only as the last
/// level) for any number of remaining levels, including none. Wildcards at the first level do not match topic names
/// that begin with '$'.
/// </remarks>
[ComVisible(false)]
public static class MqttUtilities
{
	/// <summary>
	/// The topic level separator.
	/// </summary>
	public const char TopicLevelSeparator = '/';

	/// <summary>
	/// The single-level wildcard.
	/// </summary>
	public const string SingleLevelWildcard = "+";

	/// <summary>
	/// The multi-level wildcard.
	/// </summary>
	public const string MultiLevelWildcard = "#";

	/// <summary>
	/// Determines whether a string (a topic name or filter) contains a wildcard character.
	/// </summary>
	public static bool ContainsWildcards([NotNull] string topicNameOrFilter)
	{
		Always.RequiresNotNull(topicNameOrFilter, nameof(topicNameOrFilter));

		return topicNameOrFilter.IndexOfAny(WildcardCharacters) >= 0;
	}

	/// <summary>
	/// Generates a client ID that is unique with high probability, beginning with the given prefix.
	/// </summary>
	/// <param name="prefix">The prefix; may be empty.</param>
	[NotNull]
	public static string GenerateClientId([NotNull] string prefix)
	{
		Always.RequiresNotNull(prefix, nameof(prefix));

		string uniquePart = Guid.NewGuid().ToString("N");
		return (prefix.Length == 0) ? uniquePart : prefix + "-" + uniquePart;
	}

	/// <summary>
	/// Determines whether a topic name matches a topic filter. A filter that is not valid matches nothing.
	/// </summary>
	/// <param name="topicName">The topic name.</param>
	/// <param name="topicFilter">The topic filter.</param>
	public static bool MatchTopicFilter([NotNull] string topicName, [NotNull] string topicFilter)
	{
		Always.RequiresNotNull(topicName, nameof(topicName));
		Always.RequiresNotNull(topicFilter, nameof(topicFilter));

		if (TryParseTopicFilter(topicFilter, out IReadOnlyList<string> topicFilterLevels) != null)
			return false;
		return MatchTopicFilter(topicName.Split(TopicLevelSeparator), topicFilterLevels);
	}

	/// <summary>
	/// Determines whether a topic name, given by its levels, matches a topic filter, given by its levels.
	/// </summary>
	/// <param name="topicLevels">The levels of the topic name.</param>
	/// <param name="topicFilterLevels">The levels of a valid topic filter.</param>
	public static bool MatchTopicFilter([NotNull, ItemNotNull] IReadOnlyList<string> topicLevels,
		[NotNull, ItemNotNull] IReadOnlyList<string> topicFilterLevels)
	{
		Always.RequiresNotNull(topicLevels, nameof(topicLevels));
		Always.RequiresNotNull(topicFilterLevels, nameof(topicFilterLevels));

		// Topics beginning with '$' are reserved, and are not matched by a wildcard at the first level.
		if ((topicLevels.Count != 0) && (topicFilterLevels.Count != 0) && topicLevels[0].StartsWith("$", StringComparison.Ordinal)
			&& ((topicFilterLevels[0] == SingleLevelWildcard) || (topicFilterLevels[0] == MultiLevelWildcard)))
			return false;

		for (int i = 0; i < topicFilterLevels.Count; i++)
		{
			string filterLevel = topicFilterLevels[i];
			if (filterLevel == MultiLevelWildcard)
				return true;    // Matches the parent level and any number of child levels.
			if (i >= topicLevels.Count)
				return false;
			if ((filterLevel != SingleLevelWildcard) && (filterLevel != topicLevels[i]))
				return false;
		}
		return topicLevels.Count == topicFilterLevels.Count;
	}

	/// <summary>
	/// Makes a topic name from its levels.
	/// </summary>
	[NotNull]
	public static string TopicNameFromLevels([NotNull, ItemNotNull] IEnumerable<string> topicLevels)
	{
		Always.RequiresNotNull(topicLevels, nameof(topicLevels));

		return string.Join(TopicLevelSeparator.ToString(), topicLevels);
	}

	/// <summary>
	/// Parses a topic name or filter into its levels, and checks that the wildcards are used properly.
	/// </summary>
	/// <param name="topicNameOrFilter">The topic name or filter.</param>
	/// <param name="topicFilterLevels">The levels, or <c>null</c> if the string is not valid.</param>
	/// <returns>The exception describing why the string is not valid, or <c>null</c> if it is valid.</returns>
	[CanBeNull]
	public static Exception TryParseTopicFilter([NotNull] string topicNameOrFilter,
		[CanBeNull] out IReadOnlyList<string> topicFilterLevels)
	{
		Always.RequiresNotNull(topicNameOrFilter, nameof(topicNameOrFilter));

		topicFilterLevels = null;
		if (topicNameOrFilter.Length == 0)
			return new FormatException("An MQTT topic name or filter must not be empty.").SetErrorId("BriviNex.{F58E33FC}");

		string[] levels = topicNameOrFilter.Split(TopicLevelSeparator);
		for (int i = 0; i < levels.Length; i++)
		{
			string level = levels[i];
			if ((level == MultiLevelWildcard) && (i != levels.Length - 1))
				return new FormatException(
						$"The multi-level wildcard '#' must be the last level in the MQTT topic filter \"{topicNameOrFilter}\".")
					.SetErrorId("BriviNex.{5BAABFAB}");
			if ((level.Length > 1) && (level.IndexOfAny(WildcardCharacters) >= 0))
				return new FormatException(
						$"A wildcard must occupy an entire level in the MQTT topic filter \"{topicNameOrFilter}\".")
					.SetErrorId("BriviNex.{4912F4ED}");
		}
		topicFilterLevels = levels;
		return null;
	}

	[NotNull]
	private static readonly char[] WildcardCharacters = { '+', '#' };
}
