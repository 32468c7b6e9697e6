/*
 * Reads application settings by name and turns them into bool, enum, int or string values,
 * returning a caller-supplied default when a setting is absent or does not parse. Each public
 * getter checks the name and fetches the raw text through SafeGetAppSettings, which turns a
 * configuration load error into null. It then parses the text and returns through
 * PassThroughTraceGetSetting, so in TRACE builds each outcome is logged with a status. Overloads
 * without a default forward to the two-argument form with false, default(TEnum), 0, null or
 * String.Empty. OpenExeConfiguration2 stands apart: it returns null when opening the exe
 * configuration throws ArgumentException.
 */
using BriviNex.BaseLib.Diagnostics.Extensions;

namespace BriviNex.BaseLib.Configuration;

/// <summary>
/// Utilities for the <see cref="System.Configuration.ConfigurationManager"/> class.
/// </summary>
[ComVisible(false)]
public static class ConfigurationManagerUtilities
{
	#region Private Constants

	/// <summary>
	/// The trace status for each outcome: Zero means the setting was absent and the default was
	/// returned, Negative means the text failed to parse and the default was returned, and Positive
	/// means the parsed value was returned.
	/// </summary>
	private const Sign DefaultStatus = Sign.Zero;
	private const Sign ErrorStatus = Sign.Negative;
	private const Sign ValueStatus = Sign.Positive;

	#endregion

	#region Private / Internal Instance Methods

	/// <summary>
	/// Because of Conditional("TRACE"), calls to this method, including evaluation of their
	/// arguments, are removed from builds that do not define TRACE.
	/// </summary>
	[Conditional("TRACE")]
	private static void TraceGetSetting<TValue>([NotNull] string name, [CanBeNull] TValue value, Sign status)
	{
		// Note: If there is a value, "Format" it first by wrapping it to quotes and ToString-ing it, lest the Trace class Quote it as object
		Type valueType = typeof(TValue);
		// Strings are wrapped in quotes so an empty or blank value stays visible in the log, a
		// null becomes the word null, and other types use ToString; for example, int 3 gives 3 and
		// string "" gives "".
		string valueString = value is null ? "null" : valueType == typeof(string) ? $"\"{value}\"" : value.ToString();
		// Both selections pass their choices in the same order, so one status always yields a
		// marker and an event type in matching positions.
		char indicator = status.SelectNotNull('!', ' ', '*');
		TraceEventType traceEventType = status.SelectNotNull(TraceEventType.Error, TraceEventType.Verbose, TraceEventType.Information);
		// With marker '*', name Retries and an int value of 3, the message reads *'Retries' ->
		// System.Int32(3), because {2} formats the declared type TValue.
		Diagnostics.TraceSources.Configuration.Retrieve.SafeTraceEvent(
			traceEventType, 0, "ConfigurationManager2.GetSetting: {0}'{1}' -> {2}({3})",
			indicator, name, valueType, valueString);
	}

	#endregion

	#region Private Static Methods

	[ThrowsNothing]
	[CanBeNull]
	private static string SafeGetAppSettings([NotNull] string name)
	{
		// A malformed configuration file makes the AppSettings access throw
		// ConfigurationErrorsException, and that case is mapped to null here, so callers treat an
		// unreadable file like a missing setting and return their default with status Zero.
		try
		{
			return ConfigurationManager.AppSettings?[name];
		}
		catch (ConfigurationErrorsException)
		{
			return null;
		}
	}

	/// <summary>
	/// Lets each getter trace its result and return it in a single expression.
	/// </summary>
	[CanBeNull]
	private static TValue PassThroughTraceGetSetting<TValue>([NotNull] string name, [CanBeNull] TValue value, Sign status)
	{
		TraceGetSetting(name, value, status);
		return value;
	}

	#endregion

	#region Public Static Methods

	/// <summary>
	/// Same as <see cref="System.Configuration.ConfigurationManager.OpenExeConfiguration"/>, but does not throw
	/// an exception if the configuration file does not exist.
	/// </summary>
	/// <param name="userLevel">Level of the user.</param>
	/// <returns>
	/// If the configuration file exists, returns its corresponding <see cref="System.Configuration.Configuration"/> object.
	/// If the configuration file does not exist, returns null.
	/// </returns>
	/// <seealso cref="System.Configuration.ConfigurationManager.OpenExeConfiguration"/>
	[CanBeNull]
	public static System.Configuration.Configuration OpenExeConfiguration2(ConfigurationUserLevel userLevel)
	{
		try
		{
			return ConfigurationManager.OpenExeConfiguration(userLevel);
		}
		catch (ArgumentException)
		{
			// The configuration file does not exist
			return null;
		}
	}

	[Throws(typeof(ArgumentNullException))]
	public static bool SafeGetBooleanSetting([NotNull] string name)
	{
		Always.RequiresNotNull(name);
		return SafeGetBooleanSetting(name, defaultValue: false);
	}

	[Throws(typeof(ArgumentNullException))]
	public static bool SafeGetBooleanSetting([NotNull] string name, bool defaultValue)
	{
		Always.RequiresNotNull(name);

		string sourceValue = SafeGetAppSettings(name);
		if (sourceValue is null)
			return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);

		bool value;
		// bool.TryParse accepts only true or false, ignoring case and surrounding whitespace, so
		// "True " parses, but "1" or "yes" falls back to the default with the error status.
		if (!bool.TryParse(sourceValue, out value))
			return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
		return PassThroughTraceGetSetting(name, value, ValueStatus);
	}

	[Throws(typeof(ArgumentNullException))]
	public static TEnum SafeGetEnumSetting<TEnum>([NotNull] string name)
		where TEnum: struct
	{
		Always.RequiresNotNull(name);
		return SafeGetEnumSetting(name, default(TEnum));
	}

	[Throws(typeof(ArgumentNullException))]
	public static TEnum SafeGetEnumSetting<TEnum>([NotNull] string name, TEnum defaultValue)
		where TEnum: struct
	{
		Always.RequiresNotNull(name);

		string sourceValue = SafeGetAppSettings(name);
		if (sourceValue is null)
			return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);

		TEnum value;
		// With ignoreCase, "red" matches a member named Red. Enum.TryParse also accepts numeric
		// text such as "7", even if no member has that value, and comma-separated names for flags
		// enums.
		if (!Enum.TryParse(sourceValue, ignoreCase: true, out value))
			return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
		return PassThroughTraceGetSetting(name, value, ValueStatus);
	}

	[Throws(typeof(ArgumentNullException))]
	public static int SafeGetInt32Setting([NotNull] string name)
	{
		Always.RequiresNotNull(name);
		return SafeGetInt32Setting(name, defaultValue: 0);
	}

	[Throws(typeof(ArgumentNullException))]
	public static int SafeGetInt32Setting([NotNull] string name, int defaultValue)
	{
		Always.RequiresNotNull(name);

		string sourceValue = SafeGetAppSettings(name);
		if (sourceValue is null)
			return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);

		int value;
		// NumberStyles.Integer allows surrounding whitespace and a leading sign only. This means
		// "1,000" and "0x10" fail, and so does an out-of-range value such as "3000000000", and
		// each of these returns the default with the error status.
		if (!Int32.TryParse(sourceValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
		return PassThroughTraceGetSetting(name, value, ValueStatus);
	}

	[Throws(typeof(ArgumentNullException))]
	[CanBeNull]
	public static string SafeGetStringSetting([NotNull] string name)
	{
		Always.RequiresNotNull(name);
		return SafeGetStringSetting(name, null);
	}

	[Throws(typeof(ArgumentNullException))]
	[CanBeNull]
	[ContractAnnotation("defaultValue:notnull => notnull")]
	public static string SafeGetStringSetting([NotNull] string name, [CanBeNull] string defaultValue)
	{
		Always.RequiresNotNull(name);

		string sourceValue = SafeGetAppSettings(name);
		if (sourceValue is null)
			return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);

		// No parsing is done here, so an empty value in the file is returned as an empty string
		// with the value status, not replaced by the default.
		return PassThroughTraceGetSetting(name, sourceValue, ValueStatus);
	}

	[Throws(typeof(ArgumentNullException))]
	[NotNull]
	public static string SafeGetStringSettingNonNull([NotNull] string name)
	{
		Always.RequiresNotNull(name);
		return SafeGetStringSettingNonNull(name, String.Empty);
	}

	[Throws(typeof(ArgumentNullException))]
	[NotNull]
	public static string SafeGetStringSettingNonNull([NotNull] string name, [NotNull] string defaultValue)
	{
		Always.RequiresNotNull(name);
		Always.RequiresNotNull(defaultValue);

		// The default is known to be non-null, and any value found is non-null too, so this
		// forward can never return null.
		return SafeGetStringSetting(name, defaultValue);
	}

	#endregion
}
