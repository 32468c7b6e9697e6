using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Time;

/// <summary>
/// Represents combinations of time units.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[DisplayName2("Time Units Combination")]
[Description("Represents combinations of time units.")]
[Designable]
public enum TimeUnitsCombination
{
    /// <summary>
    /// No units.
    /// </summary>
    None = TimeUnits.None,

    /// <summary>
    /// Days, Hours, Minutes, Seconds, Milliseconds.
    /// </summary>
    DaysHoursMinutesSecondsMilliseconds = TimeUnits.All,

    /// <summary>
    /// Hours, Minutes, Seconds, Milliseconds.
    /// </summary>
    HoursMinutesSecondsMilliseconds = TimeUnits.Hours + TimeUnits.Minutes + TimeUnits.Seconds + TimeUnits.Milliseconds,

    /// <summary>
    /// Minutes, Seconds, Milliseconds.
    /// </summary>
    MinutesSecondsMilliseconds = TimeUnits.Minutes + TimeUnits.Seconds + TimeUnits.Milliseconds,

    /// <summary>
    /// Seconds, Milliseconds.
    /// </summary>
    SecondsMilliseconds = TimeUnits.Seconds + TimeUnits.Milliseconds,

    /// <summary>
    /// Milliseconds only.
    /// </summary>
    Milliseconds = TimeUnits.Milliseconds,

    /// <summary>
    /// Days, Hours, Minutes, Seconds.
    /// </summary>
    DaysHoursMinutesSeconds = TimeUnits.Days + TimeUnits.Hours + TimeUnits.Minutes + TimeUnits.Seconds,

    /// <summary>
    /// Hours, Minutes, Seconds.
    /// </summary>
    HoursMinutesSeconds = TimeUnits.Hours + TimeUnits.Minutes + TimeUnits.Seconds,

    /// <summary>
    /// Minutes, Seconds.
    /// </summary>
    MinutesSeconds = TimeUnits.Minutes + TimeUnits.Seconds,

    /// <summary>
    /// Seconds only.
    /// </summary>
    Seconds = TimeUnits.Seconds,

    /// <summary>
    /// Days, Hours, Minutes.
    /// </summary>
    DaysHoursMinutes = TimeUnits.Days + TimeUnits.Hours + TimeUnits.Minutes,

    /// <summary>
    /// Hours, Minutes.
    /// </summary>
    HoursMinutes = TimeUnits.Hours + TimeUnits.Minutes,

    /// <summary>
    /// Minutes only.
    /// </summary>
    Minutes = TimeUnits.Minutes,

    /// <summary>
    /// Days, Hours.
    /// </summary>
    DaysHours = TimeUnits.Days + TimeUnits.Hours,

    /// <summary>
    /// Days only.
    /// </summary>
    Days = TimeUnits.Days,

    /// <summary>
    /// Displayed as milliseconds only.
    /// </summary>
    DisplayAsMilliseconds = Milliseconds,

    /// <summary>
    /// All time units (the same as <see cref="DaysHoursMinutesSecondsMilliseconds"/>).
    /// </summary>
    [Description("All time units.")]
    All = DaysHoursMinutesSecondsMilliseconds,
}
