/*
 * Converts between version times and DateTime values. A version time counts whole seconds since
 * EpochDateTime, must fit in the uint range, and uses 0 for DateTime.MinValue, the null marker.
 * Each conversion checks its range first, and the local-time variants convert through UTC.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Utilities.Internal;

[ComVisible(false)]
public static class UAVersionTimeUtilities
{
    public static readonly DateTime NullDateTime = DateTime.MinValue;

    public static DateTime EpochDateTime => new(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The latest time is EpochDateTime plus uint.MaxValue seconds, the largest count a version
    /// time may hold.
    /// </summary>
    public static DateTime MaximumDateTime => EpochDateTime.AddSeconds(uint.MaxValue);

    /// <summary>
    /// The earliest convertible time is one second past the epoch because 0 is reserved for
    /// NullDateTime.
    /// </summary>
    public static DateTime MinimumDateTime => EpochDateTime.AddSeconds(1);

    public static bool CanConvertFromDateTime(DateTime dateTime)
    {
        // DateTime equality ignores Kind, so MinValue of any kind passes, while every other value
        // must be UTC and within range.
        return dateTime == NullDateTime ||
               (dateTime.Kind == DateTimeKind.Utc && MinimumDateTime <= dateTime && dateTime <= MaximumDateTime);
    }

    public static bool CanConvertFromDateTimeLocal(DateTime dateTimeLocal)
    {
        if (dateTimeLocal == NullDateTime)
            return true;
        if (dateTimeLocal.Kind != DateTimeKind.Local)
            return false;
        return CanConvertFromDateTime(dateTimeLocal.ToUniversalTimePreservingLimits());
    }

    [NotNull]
    public static string FormatAsDateTime(long versionTime)
    {
        // The value 0 formats as an empty string instead of going through the MinValue null
        // marker.
        return (versionTime != 0)
            ? ToDateTime(versionTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
            : "";
    }

    public static long FromDateTime(DateTime dateTime)
    {
        Always.Requires(CanConvertFromDateTime(dateTime), nameof(dateTime));
        if (dateTime == NullDateTime)
            return 0;
        // Adding 0.5 before truncating rounds to the nearest second: 10.6 seconds after the epoch
        // gives 11 and 10.4 gives 10.
        return (long)((dateTime - EpochDateTime).TotalSeconds + 0.5);
    }

    public static bool IsValid(long versionTime)
    {
        return versionTime >= 0 && versionTime <= uint.MaxValue;
    }

    public static DateTime ToDateTime(long versionTime)
    {
        Always.Requires(IsValid(versionTime), nameof(versionTime));
        return (versionTime != 0) ? EpochDateTime.AddSeconds(versionTime) : NullDateTime;
    }

    public static DateTime ToDateTimeLocal(long versionTime)
    {
        Always.Requires(IsValid(versionTime), nameof(versionTime));
        return (versionTime != 0) ? ToDateTime(versionTime).ToLocalTime() : NullDateTime;
    }
}
