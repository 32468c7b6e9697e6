using System.Configuration;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Provides extensions for System.Configuration.ConfigurationManager.
    /// </summary>
    [ComVisible(false)]
    public static class ConfigurationManagerUtilities
    {
        /// <summary>
        /// Returns a boolean value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <returns>Boolean value of the setting.</returns>
        /// <remarks>
        /// See <see cref="BooleanExtension.TryParse"/> for semantics of the underlying parse operation.
        /// </remarks>
        public static bool GetBooleanSetting([NotNull] string name)
        {
            // The name must be non-null. An empty name is not rejected here.
            ContractUtils.RequiresNotNull(name, "name");

            return default(bool);
        }

        /// <summary>
        /// Returns a boolean value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <param name="defaultValue">Value to return if the setting is not specified.</param>
        /// <returns>Boolean value of the setting.</returns>
        /// <remarks>
        /// See <see cref="BooleanExtension.TryParse"/> for semantics of the underlying parse operation.
        /// </remarks>
        public static bool GetBooleanSetting([NotNull] string name, bool defaultValue)
        {
            ContractUtils.RequiresNotNull(name, "name");

            return default(bool);
        }

        /// <summary>
        /// Returns an enumeration value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <returns>Enumeration value of the setting.</returns>
        public static TEnum GetEnumSetting<TEnum>([NotNull] string name) where TEnum : struct
        {
            // TEnum is constrained only to struct, so the compiler does not restrict it to
            // enumeration types.
            ContractUtils.RequiresNotNull(name, "name");

            return default(TEnum);
        }

        /// <summary>
        /// Returns an enumeration value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <param name="defaultValue">Value to return if the setting is not specified.</param>
        /// <returns>Enumeration value of the setting.</returns>
        public static TEnum GetEnumSetting<TEnum>([NotNull] string name, TEnum defaultValue)
            where TEnum : struct
        {
            ContractUtils.RequiresNotNull(name, "name");

            return default(TEnum);
        }

        /// <summary>
        /// Returns an integer value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <returns>Integer value of the setting.</returns>
        public static int GetInt32Setting([NotNull] string name)
        {
            ContractUtils.RequiresNotNull(name, "name");

            return default(int);
        }

        /// <summary>
        /// Returns an integer value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <param name="defaultValue">Value to return if the setting is not specified.</param>
        /// <returns>Integer value of the setting.</returns>
        public static int GetInt32Setting([NotNull] string name, int defaultValue)
        {
            ContractUtils.RequiresNotNull(name, "name");

            return default(int);
        }

        /// <summary>
        /// Returns a string value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <returns>String value of the setting, or null if the setting not specified.</returns>
        [CanBeNull]
        public static string GetStringSetting([NotNull] string name)
        {
            // This overload may return null when the setting is absent. Use
            // GetStringSettingNonNull to get an empty string instead.
            ContractUtils.RequiresNotNull(name, "name");

            return default(string);
        }

        /// <summary>
        /// Returns a nonnull string value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <returns>String value of the setting, or empty string if the setting not specified.</returns>
        /// <remarks>
        /// This method never returns a null reference.
        /// </remarks>
        [NotNull]
        public static string GetStringSettingNonNull([NotNull] string name)
        {
            ContractUtils.RequiresNotNull(name, "name");
            // The result is never null, even when the setting is absent.
            Contract.Ensures(Contract.Result<string>() != null);

            return default(string);
        }

        /// <summary>
        /// Returns a string value of application setting of the supplied name.
        /// </summary>
        /// <param name="name">Name of application setting.</param>
        /// <param name="defaultValue">Value to return if the setting is not specified.</param>
        /// <returns>String value of the setting.</returns>
        /// <remarks>
        /// This method never returns a null reference.
        /// </remarks>
        [NotNull]
        public static string GetStringSettingNonNull([NotNull] string name, [NotNull] string defaultValue)
        {
            ContractUtils.RequiresNotNull(name, "name");
            // The default must also be non-null, otherwise the never-null result could not be
            // guaranteed.
            ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
            Contract.Ensures(Contract.Result<string>() != null);

            return default(string);
        }
        /// <summary>
        /// The value may be null. The wasDefault flag marks a value that came from the default
        /// rather than the settings.
        /// </summary>
        private static void TraceGetSetting<TValue>([NotNull] string name, [CanBeNull] TValue value, bool wasDefault)
        {
            ContractUtils.RequiresNotNull(name, "name");
        }
    }
}
