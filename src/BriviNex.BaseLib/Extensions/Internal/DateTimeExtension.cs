using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="DateTime"/> structure.
/// </summary>
[ComVisible(false)]
public static class DateTimeExtension
{
    /// <summary>
    /// Converts <see cref="DateTime"/> to valid DateTime values:
    /// - the Windows file time of zero for values below the Windows file time range
    /// </summary>
    /// <param name="dateTime">Value to convert</param>
    /// <returns>valid <see cref="DateTime"/> value</returns>
    public static DateTime CoerceToFileTimeUtcLimits(this DateTime dateTime)
    {
        // This tick count is the 1601-01-01 file time epoch; earlier instants cannot be converted
        // to file time, so they are clamped to the epoch, while later values are returned
        // unchanged with their original Kind.
        return dateTime.ToUniversalTime().Ticks switch
        {
            < 504_911_232_000_000_000 => DateTime.FromFileTimeUtc(0),
            _ => dateTime
        };
    }

    /// <summary>
    /// Is this a limit value?
    /// </summary>
    /// <returns>
    /// true if it is a limit value, false if not.
    /// </returns>
    public static bool IsLimitValue(this DateTime dateTime)
    {
        // Equality compares ticks only, so a limit value of any Kind counts.
        return dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue;
    }

    /// <summary>
    /// Returns number of months from the first date, until the second date is reached.
    /// </summary>
    public static int MonthsTo(this DateTime dateTime, DateTime toDateTime)
    {
        // Example: from 2020-01-31 to 2020-03-01 gives 2 months, since day 1 is not later than day
        // 31.
        int spanMonths = (toDateTime.Year - dateTime.Year) * 12 + toDateTime.Month - dateTime.Month;
        // Additional month is counted if the ToDateTime is in later day-of-month
        if (toDateTime.Day > dateTime.Day)
        {
            // A later day of month counts a partly elapsed month as a whole one, so 2020-01-10 to
            // 2020-02-15 gives 2.
            spanMonths++;
        }
        // Intentionally, 0 is also returned when ToDateTime is in an earlier month than FromDateTime.
        return Math.Max(spanMonths, 0);
    }

    /// <summary>
    /// Rounds towards the nearest full second; throws away any sub-second fractions. Half-seconds are rounded up.
    /// </summary>
    public static DateTime RoundToSeconds(this DateTime dateTime)
    {
        // Adding half a second first turns truncation into rounding: 12:00:00.5 becomes 12:00:01
        // and 12:00:00.4 stays 12:00:00. Near MaxValue this addition throws
        // ArgumentOutOfRangeException.
        var rolledOverDateTime = dateTime.AddSeconds(0.5);
        // Rebuilding from the calendar fields drops milliseconds and ticks while keeping Kind.
        return new DateTime(
            rolledOverDateTime.Year, rolledOverDateTime.Month, rolledOverDateTime.Day,
            rolledOverDateTime.Hour, rolledOverDateTime.Minute, rolledOverDateTime.Second,
            rolledOverDateTime.Kind);
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to a Windows file time while preserving limit values,
    /// i.e. <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
    /// </summary>
    /// <returns>
    /// The value of the current <see cref="DateTime"/> object expressed as a Windows file time.
    /// </returns>
    public static long ToFileTimeUtcPreservingLimits(this DateTime dateTime)
    {
        if (dateTime == DateTime.MinValue)
        {
            // MinValue maps to file time zero and does not throw, unlike ToFileTimeUtc.
            return 0;
        }
        else if (dateTime == DateTime.MaxValue)
        {
            // -1 serves as the marker for MaxValue on the file time side, since it lies outside
            // the valid file time range.
            return -1;
        }
        else
        {
            // Other values before the 1601 epoch still throw ArgumentOutOfRangeException here.
            return dateTime.ToFileTimeUtc();
        }
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to local time.
    /// </summary>
    /// <returns>
    /// A <see cref="DateTime"/> object whose <see cref="P:System.DateTime.Kind"/> property is <see cref="F:System.DateTimeKind.Local"/> and whose value is the
    /// local time equivalent of the value of the current <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MaxValue"/> if the converted value is too large
    /// to be represented by a <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MinValue"/> if the converted value is too small to be represented by
    /// a <see cref="DateTime"/> object.
    /// </returns>
    [ThrowsNothing]
    public static DateTime ToLocalTime(this DateTime dateTime, DateTimeKind unspecifiedKindTreatment, bool preserveLimits)
    {
        // Unspecified kinds are resolved first, so the conversion knows whether the input is local
        // or UTC.
        dateTime = DateTimeUtilities.WeakSpecifyKind(dateTime, unspecifiedKindTreatment);

        if (!preserveLimits)
        {
            return dateTime.ToLocalTime();
        }

        // Limit values keep their tick count instead of being shifted by the zone offset and
        // clamped.
        return ToLocalTimePreservingLimits(dateTime);
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to local time while preserving limit values,
    /// i.e. <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="DateTime"/> object whose <see cref="P:System.DateTime.Kind"/> property is <see cref="F:System.DateTimeKind.Local"/> and whose value is the
    /// local time equivalent of the value of the current <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MaxValue"/> if the converted value is too large
    /// to be represented by a <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MinValue"/> if the converted value is too small to be represented by
    /// a <see cref="DateTime"/> object.
    /// </returns>
    [ThrowsNothing]
    public static DateTime ToLocalTimePreservingLimits(this DateTime dateTime)
    {
        if (dateTime.IsLimitValue())
        {
            // Only Kind is relabeled; MinValue and MaxValue keep their ticks, so a round trip
            // still recognizes them as limits.
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
        }

        return dateTime.ToLocalTime();
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to its equivalent string representation,
    /// optionally preserving limit values, i.e. <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// controlled by the format specifier.
    /// </summary>
    /// <param name="format">A <see cref="DateTime"/> format string.</param>
    /// <returns>A string representation of value of the current <see cref="DateTime"/> object as specified by <paramref name="format"/> and the current culture.</returns>
    [NotNull]
    public static string ToString2(this DateTime dateTime, [CanBeNull] string format)
    {
        return dateTime.ToString2(format, CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to its equivalent string representation using the specified culture-specific format information,
    /// optionally preserving limit values, i.e. <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>,
    /// controlled by the format specifier.
    /// </summary>
    /// <param name="format">A <see cref="DateTime"/> format string.</param>
    /// <param name="formatProvider">An <see cref="IFormatProvider"/> that supplies culture-specific formatting information.</param>
    /// <returns>A string representation of value of the current <see cref="DateTime"/> object as specified by <paramref name="format"/> and <paramref name="formatProvider"/>.</returns>
    [NotNull]
    public static string ToString2(this DateTime dateTime, [CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
    {
        // A leading '!' turns on limit preservation; without it, limit values are formatted as
        // ordinary dates.
        if (!string.IsNullOrEmpty(format) && format[0] == '!')
        {
            if (dateTime == DateTime.MinValue)
            {
                return "MinValue";
            }
            if (dateTime == DateTime.MaxValue)
            {
                return "MaxValue";
            }
            // The marker is stripped so that the rest is a normal format string; "!" alone leaves
            // an empty format, which uses the default pattern.
            format = format.Mid(1);
        }
        return dateTime.ToString(format, formatProvider);
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to Coordinated Universal Time (UTC).
    /// </summary>
    /// <returns>
    /// A <see cref="DateTime"/> object whose <see cref="P:System.DateTime.Kind"/> property is <see cref="F:System.DateTimeKind.Utc"/> and whose value is the UTC
    /// equivalent to the value of the current <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MaxValue"/> if the converted value is too large to be
    /// represented by a <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MinValue"/> if the converted value is too small to be represented by a
    /// <see cref="DateTime"/> object.
    /// </returns>
    public static DateTime ToUniversalTime(this DateTime dateTime, DateTimeKind unspecifiedKindTreatment, bool preserveLimits)
    {
        dateTime = DateTimeUtilities.WeakSpecifyKind(dateTime, unspecifiedKindTreatment);

        if (!preserveLimits)
        {
            // Without preservation, MinValue and MaxValue may be shifted by the zone offset and
            // then clamped by the framework.
            return dateTime.ToUniversalTime();
        }

        return ToUniversalTimePreservingLimits(dateTime);
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to Coordinated Universal Time (UTC) while preserving limit values,
    /// i.e. <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="DateTime"/> object whose <see cref="P:System.DateTime.Kind"/> property is <see cref="F:System.DateTimeKind.Utc"/> and whose value is the UTC
    /// equivalent to the value of the current <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MaxValue"/> if the converted value is too large to be
    /// represented by a <see cref="DateTime"/> object, or <see cref="F:System.DateTime.MinValue"/> if the converted value is too small to be represented by a
    /// <see cref="DateTime"/> object.
    /// </returns>
    public static DateTime ToUniversalTimePreservingLimits(this DateTime dateTime)
    {
        if (dateTime.IsLimitValue())
        {
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        }

        return dateTime.ToUniversalTime();
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to Unix time, i.e. the number of milliseconds elapsed since years 1970.
    /// </summary>
    /// <returns>
    /// The value of the current <see cref="DateTime"/> object expressed as a Unix time.
    /// </returns>
    public static long ToUnixTimeMilliseconds(this DateTime dateTime)
    {
        // The DateTimeOffset constructor treats Unspecified as local time and can throw when the
        // offset pushes a limit value out of range.
        return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// Converts the value of the current <see cref="DateTime"/> object to a Windows file time.
    /// </summary>
    /// <param name="fileTimeUtc">
    /// The value of the current <see cref="DateTime"/> object expressed as a Windows file time.
    /// If the operation fails, this parameter is set to 0 (zero).
    /// </param>
    /// <returns>
    /// true if the operation succeeds; otherwise, false.
    /// </returns>
    public static bool TryToFileTimeUtc(this DateTime dateTime, out long fileTimeUtc)
    {
        try
        {
            // Only values before the 1601 epoch throw here; every other exception type propagates.
            fileTimeUtc = dateTime.ToFileTimeUtc();
        }
        catch (ArgumentOutOfRangeException)
        {
            fileTimeUtc = 0;
            return false;
        }
        return true;
    }
}
