namespace BriviNex.BaseLib.Configuration.Portable
{
    #region Using directives

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Diagnostics.Extensions;
    using BriviNex.BaseLib.Extensions.Internal;

    using System;
    using System.Globalization;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    ///   Provides useful methods for handling configuration in a manner similar to .NET Framework's
    ///   <b><see cref="ConfigurationManager"/></b> class, but with a richer object model, omitting
    ///   its legacy and optional nature, and without getting bogged down in details.  The main purpose
    ///   is to be simply easier to use, and to consistently trace all configuration values gotten from
    ///   the application settings.
    /// </summary>
    [ComVisible(false)]
    public static class ConfigurationManager2Utilities
    {
        /// <summary>
        ///   The default status, used when the value is still undefined.
        /// </summary>
        private const Sign DefaultStatus = Sign.None;

        /// <summary>
        ///   The error status, used when the value definition is erroneous (missing or invalid).
        /// </summary>
        private const Sign ErrorStatus = Sign.Negative;

        /// <summary>
        ///   The value status, used when the value is properly gotten from configuration.
        /// </summary>
        private const Sign ValueStatus = Sign.Positive;

        /// <summary>
        ///   Retrieves a <see cref="Boolean"/> configuration value from a named application setting.
        ///   No trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <returns>
        ///   The <see cref="Boolean"/> configuration value, if present and can be decoded, 
        ///   <b>false</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static bool GetBooleanSetting(
            [NotNull] string name)
        {
            // The name is checked here as well so that the exception names this overload's
            // argument before any delegation.
            Always.RequiresNotNull(name, "name");

            // A missing or unparsable setting yields false; this overload passes false as the
            // fallback and so still traces the read.
            return GetBooleanSetting(name, false);
        }

        /// <summary>
        ///   Retrieves a <see cref="Boolean"/> configuration value from a named application setting,
        ///   providing a fallback default value when the configuration entry is either not present,
        ///   or cannot be decoded due to an invalid value. Trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <param name="defaultValue">
        ///   The default value to return if the configuration entry is not available.
        /// </param>
        /// <returns>
        ///   The <see cref="Boolean"/> configuration value, if present and can be decoded, 
        ///   <paramref name="defaultValue"/> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static bool GetBooleanSetting(
            [NotNull] string name,
            bool defaultValue)
        {
            // A null name is rejected before the lookup, because the settings collection would
            // otherwise treat it as a key.
            Always.RequiresNotNull(name, "name");

            // A null result means the key is absent; an empty string means the key is present with
            // no value.
            string value = ConfigurationManager2.AppSettings[name];

            if (value == null)
            {
                // An absent key returns the fallback with the default status, traced at Verbose
                // level with a blank marker.
                return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);
            }

            bool result;
            // bool.TryParse accepts "true" and "false" in any case, with surrounding spaces; "1",
            // "yes" and "" fail and take the error path.
            if (!bool.TryParse(value, out result))
            {
                // A present but unparsable value also returns the fallback, but with the error
                // status, traced at Error level with a "!" marker.
                return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
            }

            // A parsed value is traced at Information level with a "*" marker.
            return PassThroughTraceGetSetting(name, result, ValueStatus);
        }

        /// <summary>
        ///   Retrieves an enumeration configuration value from a named application setting.
        ///   No trace is created.
        /// </summary>
        /// <typeparam name="TEnum">
        ///   The enumeration type.  Has to have a <b>struct</b> constraint due to .NET Framework
        ///   limitations.
        /// </typeparam>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <returns>
        ///   The enumeration configuration value, if present and can be decoded, the default value
        ///   for <typeparamref name="TEnum"/> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static TEnum GetEnumSetting<TEnum>(
            [NotNull] string name)
            where TEnum : struct
        {
            Always.RequiresNotNull(name, "name");

            // default(TEnum) is the member whose value is zero, or the bare zero value if no
            // member has it.
            return GetEnumSetting(name, default(TEnum));
        }

        /// <summary>
        ///   Retrieves an enumeration configuration value from a named application setting,
        ///   providing a fallback default value when the configuration entry is either not present,
        ///   or cannot be decoded due to an invalid value. Trace is created.
        /// </summary>
        /// <typeparam name="TEnum">
        ///   The enumeration type.  Has to have a <b>struct</b> constraint due to .NET Framework
        ///   limitations.
        /// </typeparam>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <param name="defaultValue">
        ///   The default value to return if the configuration entry is not available.
        /// </param>
        /// <returns>
        ///   The enumeration configuration value, if present and can be decoded, 
        ///   <paramref name="defaultValue"/> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static TEnum GetEnumSetting<TEnum>(
            [NotNull] string name,
            TEnum defaultValue)
            where TEnum : struct
        {
            Always.RequiresNotNull(name, "name");

            string value = ConfigurationManager2.AppSettings[name];

            if (value == null)
            {
                return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);
            }

            TEnum result;
            // This overload of Enum.TryParse is case-sensitive and also accepts numeric strings
            // and comma lists, so "5" passes even when no member has the value 5.
            if (!Enum.TryParse(value, out result))
            {
                // A present but unparsable value returns the fallback with the error status.
                return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
            }

            return PassThroughTraceGetSetting(name, result, ValueStatus);
        }

        /// <summary>
        ///   Retrieves a <see cref="Int32"/> (integer) configuration value from a named application setting.
        ///   No trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <returns>
        ///   The <see cref="Int32"/> configuration value, if present and can be decoded, 
        ///   <b>0</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static int GetInt32Setting(
            [NotNull] string name)
        {
            Always.RequiresNotNull(name, "name");

            // A missing or unparsable setting yields 0.
            return GetInt32Setting(name, 0);
        }

        /// <summary>
        ///   Retrieves a <see cref="Int32"/> (integer) configuration value from a named application setting,
        ///   providing a fallback default value when the configuration entry is either not present,
        ///   or cannot be decoded due to an invalid value. Trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <param name="defaultValue">
        ///   The default value to return if the configuration entry is not available.
        /// </param>
        /// <returns>
        ///   The <see cref="Int32"/> configuration value, if present and can be decoded, 
        ///   <paramref name="defaultValue"/> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        public static int GetInt32Setting(
            [NotNull] string name,
            int defaultValue)
        {
            Always.RequiresNotNull(name, "name");

            string value = ConfigurationManager2.AppSettings[name];
            if (value == null)
            {
                return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);
            }

            // Parse the integer
            int result;
            // The invariant culture keeps parsing independent of the machine's locale;
            // NumberStyles.Integer allows a leading sign and surrounding spaces only, so "1,000"
            // and "1.5" fail.
            if (
                !int.TryParse(
                    value,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out result))
            {
                // Values out of the Int32 range also fail parsing and land here, returning the
                // fallback.
                return PassThroughTraceGetSetting(name, defaultValue, ErrorStatus);
            }

            return PassThroughTraceGetSetting(name, result, ValueStatus);
        }

        /// <summary>
        ///   Retrieves a <see cref="String"/> configuration value from a named application setting.
        ///   No trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <returns>
        ///   The <see cref="String"/> configuration value, if present,
        ///   <b>null</b> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        [CanBeNull]
        public static string GetStringSetting(
            [NotNull] string name)
        {
            Always.RequiresNotNull(name, "name");

            // A null fallback makes an absent key return null.
            return GetStringSetting(name, null);
        }

        /// <summary>
        ///   Retrieves a <see cref="String"/> configuration value from a named application setting,
        ///   providing a default when not available. Trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <param name="defaultValue">
        ///   The default value to return if the configuration entry is not available.
        /// </param>
        /// <returns>
        ///   The <see cref="String"/> configuration value, if present, 
        ///   <paramref name="defaultValue"/> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        [CanBeNull]
        [ContractAnnotation("defaultValue:notnull => notnull")]
        public static string GetStringSetting(
            [NotNull] string name,
            [CanBeNull] string defaultValue)
        {
            Always.RequiresNotNull(name, "name");

            string value = ConfigurationManager2.AppSettings[name];
            if (value == null)
            {
                // Absent keys return defaultValue unchanged, null included, which the contract
                // annotation reflects.
                return PassThroughTraceGetSetting(name, defaultValue, DefaultStatus);
            }

            // Any present string, including an empty one, counts as a valid value; there is no
            // error path for strings.
            return PassThroughTraceGetSetting(name, value, ValueStatus);
        }

        /// <summary>
        ///   Retrieves a <see cref="String"/> configuration value from a named application setting,
        ///   guaranteeing non-<b>null</b> result.  No trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <returns>
        ///   The <see cref="String"/> configuration value, if present,
        ///   otherwise, with guaranteed non-<b>null</b> return value, empty string.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>.
        /// </exception>
        [NotNull]
        public static string GetStringSettingNonNull(
            [NotNull] string name)
        {
            Always.RequiresNotNull(name, "name");

            return GetStringSettingNonNull(name, string.Empty);
        }

        /// <summary>
        ///   Retrieves a <see cref="String"/> configuration value from a named application setting,
        ///   providing a default value to return when the configuration value is not available,
        ///   guaranteeing non-<b>null</b> result.  Trace is created.
        /// </summary>
        /// <param name="name">
        ///   The name of the application setting.
        /// </param>
        /// <param name="defaultValue">
        ///   The default value to return if the configuration entry is not available.
        /// </param>
        /// <returns>
        ///   The <see cref="String"/> configuration value, if present,
        ///   otherwise <paramref name="defaultValue"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="name"/> is <b>null</b>,
        ///   or <paramref name="defaultValue"/> is <b>null</b>.
        /// </exception>
        [NotNull]
        public static string GetStringSettingNonNull(
            [NotNull] string name,
            [NotNull] string defaultValue)
        {
            Always.RequiresNotNull(name, "name");
            // Checking the fallback up front guarantees a non-null result, because the lookup
            // below returns either the stored string or this fallback.
            Always.RequiresNotNull(defaultValue, "defaultValue");

            // The read is traced inside GetStringSetting, so this method adds no trace of its own.
            string value = GetStringSetting(name, defaultValue);

            return value;
        }

        /// <summary>
        /// Tracing is a side effect; the value is returned unchanged so that callers can trace and
        /// return in one statement.
        /// </summary>
        [CanBeNull]
        private static TValue PassThroughTraceGetSetting<TValue>(
            [NotNull] string name,
            [CanBeNull] TValue value,
            Sign status)
        {
            // Trace
            TraceGetSetting(name, value, status);

            return value;
        }

        private static void TraceGetSetting<TValue>(
            [NotNull] string name,
            [CanBeNull] TValue value,
            Sign status)
        {
            // The declared generic type is reported, not the runtime type of the value.
            Type type = typeof(TValue);

            // Display the value
            string valueDisplayString;
            if (value == null)
            {
                // Null is shown as the word null, without quotes, so it can be told apart from the
                // string "null".
                valueDisplayString = "null";
            }
            else
            {
                if (type == typeof(string))
                {
                    // Strings are quoted so that empty or blank values stay visible in the trace,
                    // for example "" as against null.
                    valueDisplayString = "\"" + value + "\"";
                }
                else
                {
                    valueDisplayString = value.ToString();
                }
            }

            // Status
            char statusChar = status.SelectNotNull('!', ' ', '*');

            // Trace level
            TraceEventType traceEventType = status.SelectNotNull(
                TraceEventType.Error,
                TraceEventType.Verbose,
                TraceEventType.Information);

            // Trace
            TraceSources.Configuration.Retrieve.SafeTraceEvent(
                traceEventType,
                0,
                "ConfigurationManager2.GetSetting: {0}'{1}' -> {2}({3})",
                statusChar,
                name,
                type,
                valueDisplayString);
        }
    }
}
