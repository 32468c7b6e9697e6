namespace BriviNex.BaseLib.Extensions.Logging;

/// <summary>
/// Reads the state that <c>LoggerExtensions.Log…(message, args)</c> passes to a logger: the message template, under the
/// key "{OriginalFormat}" at the end, and the argument values before it.
/// </summary>
[ComVisible(false)]
public static class FormattedLogValuesUtilities
{
	/// <summary>
	/// The key under which the message template stands.
	/// </summary>
	public const string OriginalFormatKey = "{OriginalFormat}";

	/// <summary>
	/// Determines whether the state is formatted log values (a message template with its argument values).
	/// </summary>
	/// <param name="state">The logger state.</param>
	public static bool IsOfType([CanBeNull] object state)
	{
		return state is IReadOnlyList<KeyValuePair<string, object>> list && list.Count != 0 &&
			list[list.Count - 1].Key == OriginalFormatKey;
	}

	/// <summary>
	/// Gets the message template.
	/// </summary>
	/// <param name="formattedLogValues">The formatted log values.</param>
	[CanBeNull]
	public static string GetOriginalMessage([NotNull] object formattedLogValues)
	{
		IReadOnlyList<KeyValuePair<string, object>> list = AsList(formattedLogValues);
		return list[list.Count - 1].Value as string;
	}

	/// <summary>
	/// Gets the argument values, in the order of the message arguments.
	/// </summary>
	/// <param name="formattedLogValues">The formatted log values.</param>
	[NotNull]
	public static object[] GetValues([NotNull] object formattedLogValues)
	{
		IReadOnlyList<KeyValuePair<string, object>> list = AsList(formattedLogValues);
		return list.Take(list.Count - 1).Select(pair => pair.Value).ToArray();
	}

	[NotNull]
	private static IReadOnlyList<KeyValuePair<string, object>> AsList([NotNull] object formattedLogValues)
	{
		Always.RequiresNotNull(formattedLogValues, nameof(formattedLogValues));
		Always.Requires(IsOfType(formattedLogValues), nameof(formattedLogValues), "The object is not formatted log values.");
		return (IReadOnlyList<KeyValuePair<string, object>>)formattedLogValues;
	}
}
