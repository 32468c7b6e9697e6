using System;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    /// <summary>
    /// Provides extension methods for the <b>BooleanSwitch</b> class.
    /// </summary>
    [ComVisible(false)]
    public static class BooleanSwitchExtension
    {
        /// <summary>
        /// Retrieves the <see cref="BooleanSwitch.Enabled"/> property value, without risking an exception
        /// (in case of badly formatted configuration string value).
        /// </summary>
        /// <param name="booleanSwitch">
        /// The boolean switch.
        /// </param>
        /// <param name="defaultValue">
        /// The default value, to return in case of the exception.
        /// </param>
        /// <returns>
        /// The value of the switch; or the default value in case of exception.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// booleanSwitch is a <b>null</b> reference.
        /// </exception>
        public static bool SafeGetEnabled([NotNull] this BooleanSwitch booleanSwitch, bool defaultValue)
        {
            // Validates the argument outside the try, so a null switch throws
            // ArgumentNullException instead of returning the default.
            Always.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));

            // Reading Enabled can parse the configured value, and a malformed value throws here.
            try
            {
                return booleanSwitch.Enabled;
            }
            catch (ConfigurationErrorsException) // Invalid boolean value such as "t"
            {
                // A badly formed configured value yields the caller's default instead of an
                // exception.
                return defaultValue;
            }
            catch (SystemException) // Another case of invalid boolean value such as "1-2"
            {
                // SystemException also covers parse errors such as FormatException. It is listed
                // second because the first handler is more specific.
                return defaultValue;
            }
        }
    }
}
