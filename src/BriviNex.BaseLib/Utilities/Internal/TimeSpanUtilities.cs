using System;
using System.Globalization;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// TimeSpan utilities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TimeSpanUtilities
    {
        /// <summary>
        /// Syntax definition for <see cref="Duration"/> constructor/attribute parameter.
        /// </summary>
        public const string DurationSyntax = "<milliseconds>|<timeSpan>|Infinite";

        /// <summary>
        /// Parses a duration from string in <see cref="DurationSyntax"/>.
        /// </summary>
        public static TimeSpan ParseDuration([NotNull] string input, [CanBeNull] IFormatProvider formatProvider, bool ignoreCase)
        {
            Diagnostics.Always.RequiresNotNull(input, nameof(input));

            // The Infinite keyword is matched after trimming, and it is checked before the number
            // parse.
            if (StringUtilities.OrdinalEquals(input.Trim(), "Infinite", ignoreCase))
                return Timeout.InfiniteTimeSpan;

            // A plain number is read as milliseconds, for example "1,500.5" under the invariant
            // culture gives 1500.5 ms. A value out of TimeSpan range throws from FromMilliseconds.
            if (double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, formatProvider, out double doubleResult))
                return TimeSpan.FromMilliseconds(doubleResult);

            #pragma warning disable RS0030 // Do not used banned APIs
            // As the last fallback, a string that is neither a number nor a valid TimeSpan throws
            // FormatException.
            return TimeSpan.Parse(input, formatProvider);
            #pragma warning restore
        }

        /// <summary>
        /// Converts a number of milliseconds to a <see cref="TimeSpan"/> without throwing exceptions.
        /// </summary>
        /// <param name="value">
        /// The milliseconds.
        /// </param>
        /// <param name="result">
        /// The result; zero in case of an exception.
        /// </param>
        /// <returns>
        /// An exception if the conversion was not successful; null otherwise.
        /// </returns>
        [CanBeNull, ThrowsNothing]
        public static Exception TryFromMilliseconds(double value, out TimeSpan result)
        {
            // The result is set to zero before the attempt, so a failure always leaves zero.
            result = TimeSpan.Zero;

            try
            {
                // NaN raises ArgumentException, and out-of-range values raise OverflowException.
                // Both are returned instead of thrown.
                result = TimeSpan.FromMilliseconds(value);
            }
            catch (ArgumentException exception)
            {
                return exception;
            }
            catch (OverflowException exception)
            {
                return exception;
            }

            return null;
        }
    }
}
