using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{

#region Class

/// <summary>
/// A collection of utility methods that work on <see cref="TimeSpan"/> structure.
/// </summary>

[ComVisible(false)]

public static class TimeSpanUtilities
{
    #region Public methods

    /// <summary>
    /// The specified syntax describes a time duration.
    /// </summary>

    // Ignore Spelling: milliseconds, timespan, Infinite

    public const string DurationSyntax ="<milliseconds>/<timeSpan>/Infinite";

    /// <summary>
    /// Parses a duration string into a <see cref="TimeSpan"/> structure.
    /// </summary>
    /// <param name="input">The string to parse.</param>
    /// <param name="formatProvider">The format.</param>
    /// <param name="ignoreCase">if set to <c>true</c> parsing is case insensitive.</param>
    /// <returns>
    /// A <see cref="TimeSpan" /> value that represents
    ///   the duration specified by <paramref name="input"/>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If <paramref name="input"/> is numeric, its value is assumed to be time in milliseconds.
    /// The value can have a fractional part.
    /// </para>
    /// <para>
    /// The following syntax of <paramref name="input"/> is also recognized (case-sensitively unless
    /// <paramref name="ignoreCase"/> is set to <c>true</c>):
    ///
    /// <list type="table">
    ///  <listheader>
    ///   <term>Format</term>
    ///   <description>Description</description>
    ///  </listheader>
    ///  <item>
    ///   <term>Infinite</term>
    ///   <description>
    ///   An infinite timespan.
    ///   Applicable to e.g. <see cref="Timeout.InfiniteTimeSpan"/> (<see cref="TimeSpan"/>) and
    ///   <see cref="Timeout.Infinite"/> (int) values.
    ///   </description></item>
    ///  <item>
    ///   <term>TimeSpan format</term>
    ///   <description>Same as used in the System.TimeSpan (<see cref="TimeSpan"/>.ToString) classes.</description></item>
    ///  <item>
    ///   other
    ///   <description>An exception is thrown as the format is not recognized.</description></item>
    /// </list>
    /// </para>
    /// </remarks>
    public static TimeSpan ParseDuration([NotNull] string input, [CanBeNull] IFormatProvider formatProvider,
        bool ignoreCase)
    {
        #region Check arguments

        Diagnostics.Always.RequiresNotNull(input, nameof(input));

        #endregion

        #region Check against Infinite.

        // Checked first because "Infinite" is neither a number nor a time span text; surrounding
        // whitespace is ignored.
        if (StringUtilities.OrdinalEquals(input.Trim(), "Infinite", ignoreCase))
        {
            // This is the minus one millisecond span, matching Timeout.Infinite for int timeouts.
            return Timeout.InfiniteTimeSpan;
        }

        #endregion

        #region Check against numbers.

        // A bare number is read as milliseconds before the time span parse, so "5" means 5 ms
        // rather than 5 days. Thousands separators, sign and exponent are allowed, so "1.5e3"
        // gives 1500 ms.
        if (double.TryParse(input,  NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
            NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands |
            NumberStyles.AllowExponent, formatProvider, out var result))
        {
            // FromMilliseconds throws OverflowException for values outside the TimeSpan range and
            // ArgumentException for NaN.
            return TimeSpan.FromMilliseconds(result);
        }

        #endregion

        #region Fallback.

        // Text such as "00:00:05" lands here; anything unrecognised makes TimeSpan.Parse throw
        // FormatException.
        return TimeSpan.Parse(input, formatProvider);

        #endregion
    }
    #endregion
}

#endregion

}
