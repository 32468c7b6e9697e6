using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Communication.Mqtt;

/// <summary>
/// Utilities for the file emulation of MQTT: the directories that stand for topics, and the names of the files that
/// hold the messages.
/// </summary>
/// <remarks>
/// <para>
/// A topic is stored as a directory path, one directory per topic level. In a level, the characters that cannot be
/// used in a file name, and '%', are written as '%' followed by two hexadecimal digits; an empty level is written as
/// "%".
/// </para>
/// <para>
/// A message payload is stored in a file named <c>MqttMessage-{ticks}-{counter}-Payload-Q{qos}-R{retain}.bin</c>,
/// where the ticks and the counter are written with 19 digits, so that the older messages sort before the newer
/// ones, the QoS is 0, 1 or 2, and the retain flag is 0 or 1.
/// </para>
/// </remarks>
[ComVisible(false)]
internal static class FileMqttUtilities
{
	/// <summary>
	/// The first part of the name of each message file.
	/// </summary>
	public const string MessageFileNamePrefix = "MqttMessage";

	/// <summary>
	/// The extension of a payload file.
	/// </summary>
	public const string PayloadFileNameExtension = ".bin";

	/// <summary>
	/// Makes the name of the file that holds a message payload.
	/// </summary>
	[NotNull]
	public static string FormatPayloadFileName(long ticks, long counter, byte publishQoS, bool retain)
	{
		Always.Requires<ArgumentOutOfRangeException>(ticks >= 0, nameof(ticks));
		Always.Requires<ArgumentOutOfRangeException>(counter >= 0, nameof(counter));
		Always.Requires<ArgumentOutOfRangeException>(publishQoS <= (byte)EMqttQualityOfServiceBase.ExactlyOnce, nameof(publishQoS));

		return string.Format(CultureInfo.InvariantCulture, "{0}-{1:D19}-{2:D19}-{3}-Q{4}-R{5}{6}",
			MessageFileNamePrefix, ticks, counter, FileMqttContentKind.Payload, publishQoS, retain ? 1 : 0,
			PayloadFileNameExtension);
	}

	/// <summary>
	/// Makes the directory sub path that stands for a topic name.
	/// </summary>
	[NotNull]
	public static string GetTopicSubPath([NotNull] string topicName)
	{
		Always.RequiresNotNull(topicName, nameof(topicName));

		return Path.Combine(topicName.Split(MqttUtilities.TopicLevelSeparator).Select(EncodeTopicLevel).ToArray());
	}

	/// <summary>
	/// Gets the topic levels from the directory sub path that stands for a topic.
	/// </summary>
	/// <returns>The topic levels, or <c>null</c> if the sub path does not stand for a topic name.</returns>
	[CanBeNull, ItemNotNull]
	public static IReadOnlyList<string> GetTopicSegments([NotNull] string subPath)
	{
		Always.RequiresNotNull(subPath, nameof(subPath));

		if (subPath.Length == 0)
			return null;
		var topicSegments = new List<string>();
		foreach (string directoryName in subPath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
		{
			string topicLevel = DecodeTopicLevel(directoryName);
			if ((topicLevel is null) || (topicLevel.IndexOfAny(new[] { '+', '#' }) >= 0))
				return null;
			topicSegments.Add(topicLevel);
		}
		return topicSegments;
	}

	/// <summary>
	/// Parses the name of a message file into its parts.
	/// </summary>
	/// <returns>The exception describing why the name is not valid, or <c>null</c> if it is valid.</returns>
	[CanBeNull]
	public static Exception TryParseMessageFileName([NotNull] string fileName, out long ticks, out long counter,
		[CanBeNull] out string contentParts, [CanBeNull] out string rest)
	{
		Always.RequiresNotNull(fileName, nameof(fileName));

		ticks = 0;
		counter = 0;
		contentParts = null;
		rest = null;
		string[] parts = fileName.Split(new[] { '-' }, 5);
		if ((parts.Length != 5) || !string.Equals(parts[0], MessageFileNamePrefix, StringComparison.OrdinalIgnoreCase))
			return NotValid(fileName, "message file name");
		if (!long.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out ticks)
			|| !long.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out counter))
			return NotValid(fileName, "message file name");
		contentParts = parts[3];
		rest = parts[4];
		return null;
	}

	/// <summary>
	/// Parses the content part of the name of a message file.
	/// </summary>
	/// <returns>The exception describing why the part is not valid, or <c>null</c> if it is valid.</returns>
	[CanBeNull]
	public static Exception TryParseContentKind([NotNull] string contentParts, out FileMqttContentKind contentKind)
	{
		Always.RequiresNotNull(contentParts, nameof(contentParts));

		if (Enum.TryParse(contentParts, true, out contentKind) && (contentKind != FileMqttContentKind.None)
			&& Enum.IsDefined(typeof(FileMqttContentKind), contentKind))
			return null;
		contentKind = FileMqttContentKind.None;
		return NotValid(contentParts, "content part of a message file name");
	}

	/// <summary>
	/// Parses the rest (after the content part) of the name of a payload file.
	/// </summary>
	/// <returns>The exception describing why the part is not valid, or <c>null</c> if it is valid.</returns>
	[CanBeNull]
	public static Exception TryParsePayloadFileNamePart([NotNull] string rest, out byte publishQoS, out bool retain)
	{
		Always.RequiresNotNull(rest, nameof(rest));

		publishQoS = 0;
		retain = false;
		if (!rest.EndsWith(PayloadFileNameExtension, StringComparison.OrdinalIgnoreCase))
			return NotValid(rest, "payload part of a message file name");
		string[] parts = rest.Substring(0, rest.Length - PayloadFileNameExtension.Length).Split('-');
		if ((parts.Length != 2) || (parts[0].Length != 2) || (parts[1].Length != 2)
			|| (char.ToUpperInvariant(parts[0][0]) != 'Q') || (char.ToUpperInvariant(parts[1][0]) != 'R')
			|| (parts[0][1] < '0') || (parts[0][1] > '2') || ((parts[1][1] != '0') && (parts[1][1] != '1')))
			return NotValid(rest, "payload part of a message file name");
		publishQoS = (byte)(parts[0][1] - '0');
		retain = parts[1][1] == '1';
		return null;
	}

	[NotNull]
	private static Exception NotValid([NotNull] string text, [NotNull] string what) =>
		new FormatException($"\"{text}\" is not a valid {what}.").SetErrorId("BriviNex.{C3F0A5D2}");

	[NotNull]
	private static string EncodeTopicLevel([NotNull] string topicLevel)
	{
		if (topicLevel.Length == 0)
			return "%";
		var stringBuilder = new StringBuilder();
		foreach (char c in topicLevel)
		{
			if ((c == '%') || (c < ' ') || InvalidFileNameCharacters.Contains(c))
				stringBuilder.Append('%').Append(((int)c).ToString("X2", CultureInfo.InvariantCulture));
			else
				stringBuilder.Append(c);
		}
		string result = stringBuilder.ToString();
		// "." and ".." would stand for the directory itself and its parent.
		return (result == ".") ? "%2E" : (result == "..") ? "%2E%2E" : result;
	}

	[CanBeNull]
	private static string DecodeTopicLevel([NotNull] string directoryName)
	{
		if (directoryName == "%")
			return "";
		var stringBuilder = new StringBuilder();
		for (int i = 0; i < directoryName.Length; i++)
		{
			char c = directoryName[i];
			if (c != '%')
			{
				stringBuilder.Append(c);
				continue;
			}
			if ((i + 2 >= directoryName.Length)
				|| !int.TryParse(directoryName.Substring(i + 1, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int code))
				return null;
			stringBuilder.Append((char)code);
			i += 2;
		}
		return stringBuilder.ToString();
	}

	[NotNull]
	private static readonly HashSet<char> InvalidFileNameCharacters =
		new(Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }));
}
