using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Combination of time units.
/// </summary>
[ComVisible(false)]
[Designable]
public enum TimeUnitCombination
{
    /// <summary>
    /// No combination.
    /// </summary>
    None = 0,

    /// <summary>
    /// Days, hours, minutes, seconds, and milliseconds.
    /// </summary>
    DaysHoursMinutesSecondsMilliseconds = (int)(TimeUnits.Days | TimeUnits.Hours | TimeUnits.Minutes | TimeUnits.Seconds | TimeUnits.Milliseconds),

    /// <summary>
    /// Hours, minutes, seconds, and milliseconds.
    /// </summary>
    HoursMinutesSecondsMilliseconds = (int)(TimeUnits.Hours | TimeUnits.Minutes | TimeUnits.Seconds | TimeUnits.Milliseconds),

    /// <summary>
    /// Minutes, seconds, and milliseconds.
    /// </summary>
    MinutesSecondsMilliseconds = (int)(TimeUnits.Minutes | TimeUnits.Seconds | TimeUnits.Milliseconds),

    /// <summary>
    /// Seconds and milliseconds.
    /// </summary>
    SecondsMilliseconds = (int)(TimeUnits.Seconds | TimeUnits.Milliseconds),

    /// <summary>
    /// Milliseconds.
    /// </summary>
    Milliseconds = (int)TimeUnits.Milliseconds,

    /// <summary>
    /// Days, hours, minutes, and seconds.
    /// </summary>
    DaysHoursMinutesSeconds = (int)(TimeUnits.Days | TimeUnits.Hours | TimeUnits.Minutes | TimeUnits.Seconds),

    /// <summary>
    /// Hours, minutes, and seconds.
    /// </summary>
    HoursMinutesSeconds = (int)(TimeUnits.Hours | TimeUnits.Minutes | TimeUnits.Seconds),

    /// <summary>
    /// Minutes and seconds.
    /// </summary>
    MinutesSeconds = (int)(TimeUnits.Minutes | TimeUnits.Seconds),

    /// <summary>
    /// Seconds.
    /// </summary>
    Seconds = (int)TimeUnits.Seconds,

    /// <summary>
    /// Days, hours, and minutes.
    /// </summary>
    DaysHoursMinutes = (int)(TimeUnits.Days | TimeUnits.Hours | TimeUnits.Minutes),

    /// <summary>
    /// Hours and minutes.
    /// </summary>
    HoursMinutes = (int)(TimeUnits.Hours | TimeUnits.Minutes),

    /// <summary>
    /// Minutes.
    /// </summary>
    Minutes = (int)TimeUnits.Minutes,

    /// <summary>
    /// Days and hours.
    /// </summary>
    DaysHours = (int)(TimeUnits.Days | TimeUnits.Hours),

    /// <summary>
    /// Days.
    /// </summary>
    Days = (int)TimeUnits.Days,
}
