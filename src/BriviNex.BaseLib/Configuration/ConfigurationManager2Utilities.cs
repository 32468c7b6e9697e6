using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration.Portable;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Utilities for the <see cref="ConfigurationManager2"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ConfigurationManager2Utilities
    {
        /// <summary>
        /// Gets boolean application property setting value from the application configuration file.
        /// </summary>
        public static bool GetBooleanSetting([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            return GetBooleanSetting(name, false);
        }

        /// <summary>
        /// Gets boolean application property setting value from the application configuration file.
        /// </summary>
        public static bool GetBooleanSetting([NotNull] string name, bool defaultValue)
        {
            Always.RequiresNotNull(name, nameof(name));

            // A missing key yields null and falls back to the default; the lookup itself is not
            // guarded, so a null name reaching the indexer is stopped by the check above.
            string stringValue = ConfigurationManager2.AppSettings[name];
            if (stringValue == null)
            {
                TraceGetSetting(name, defaultValue, true);
                return defaultValue;
            }

            bool value;
            // A present but unparsable value also returns the default, but unlike the missing case
            // it writes no trace line, so a misspelt value is silent.
            if (!bool.TryParse(stringValue, out value))
                return defaultValue;

            TraceGetSetting(name, value, false);
            return value;
        }

        /// <summary>
        /// Gets enum application property setting value from the application configuration file.
        /// </summary>
        public static TEnum GetEnumSetting<TEnum>([NotNull] string name)
            where TEnum : struct
        {
            Always.RequiresNotNull(name, nameof(name));

            return GetEnumSetting(
                name, default(TEnum));
        }

        /// <summary>
        /// Gets enum application property setting value from the application configuration file.
        /// </summary>
        public static TEnum GetEnumSetting<TEnum>([NotNull] string name, TEnum defaultValue)
            where TEnum : struct
        {
            Always.RequiresNotNull(name, nameof(name));

            string stringValue = ConfigurationManager2.AppSettings[name];
            if (stringValue == null)
            {
                TraceGetSetting(name, defaultValue, true);
                return defaultValue;
            }

            TEnum value;
            // Enum.TryParse accepts names and numeric text, so "2" parses even when no member has
            // that value; it may also succeed for values outside the declared members.
            if (!Enum.TryParse(stringValue, out value))
                return defaultValue;

            TraceGetSetting(name, value, false);
            return value;
        }

        /// <summary>
        /// Gets int32 application property setting value from the application configuration file.
        /// </summary>
        public static int GetInt32Setting([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            return GetInt32Setting(name, 0);
        }

        /// <summary>
        /// Gets int32 application property setting value from the application configuration file.
        /// </summary>
        public static int GetInt32Setting([NotNull] string name, int defaultValue)
        {
            Always.RequiresNotNull(name, nameof(name));

            string stringValue = ConfigurationManager2.AppSettings[name];
            if (stringValue == null)
            {
                TraceGetSetting(name, defaultValue, true);
                return defaultValue;
            }

            int value;
            // Parsing uses the current culture; text out of the Int32 range fails here and gives
            // the default rather than throwing.
            if (!int.TryParse(stringValue, out value))
                return defaultValue;

            TraceGetSetting(name, value, false);
            return value;
        }

        /// <summary>
        /// Gets string application property setting value from the application configuration file.
        /// </summary>
        [CanBeNull]
        public static string GetStringSetting([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            return GetStringSetting(name, null);
        }

        /// <summary>
        /// Gets string application property setting value from the application configuration file.
        /// </summary>
        [CanBeNull]
        [ContractAnnotation("defaultValue:notnull => notnull")]
        public static string GetStringSetting([NotNull] string name, [CanBeNull] string defaultValue)
        {
            Always.RequiresNotNull(name, nameof(name));

            string value = ConfigurationManager2.AppSettings[name];
            // An empty string is a present value and is returned as is; only a missing key falls
            // back to the default.
            if (value == null)
            {
                TraceGetSetting(name, defaultValue, true);
                return defaultValue;
            }

            TraceGetSetting(name, value, false);
            return value;
        }

        /// <summary>
        /// Gets string application property setting value from the application configuration file.
        /// </summary>
        [NotNull]
        public static string GetStringSettingNonNull([NotNull] string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            return GetStringSettingNonNull(name, string.Empty);
        }

        /// <summary>
        /// Gets string application property setting value from the application configuration file.
        /// </summary>
        [NotNull]
        public static string GetStringSettingNonNull([NotNull] string name, [NotNull] string defaultValue)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(defaultValue, nameof(defaultValue));

            // Both arguments are non-null and the lookup only returns the stored value or the
            // default, so the result is never null.
            return GetStringSetting(name, defaultValue);
        }

        private static void TraceGetSetting<TValue>([NotNull] string name, [CanBeNull] TValue value, bool wasDefault)
        {
            Type type = typeof(TValue);
            string text;
            // Checked first so a null default is shown as the word null rather than quoted; for
            // value types this is never true.
            if (value == null)
                text =  "null";
            else if (type == typeof(string))
                text = "\"" + value + "\"";
            else
                text = value.ToString();

            // The leading marker is '*' when the value came from configuration and a space when
            // the default was used, for example *'Retries' -> System.Int32(3).
            Trace.WriteLineIf(Switches.Configuration.DisplayGetSwitch.Enabled,
                string.Format(CultureInfo.InvariantCulture, "ConfigurationManager2.GetSetting: {0}'{1}' -> {2}({3})",
                    wasDefault ? ' ' : '*', name, type, text));
        }
    }
}
