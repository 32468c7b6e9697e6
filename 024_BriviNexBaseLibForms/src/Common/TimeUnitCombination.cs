using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Forms.Design;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Identifies time unit combinations.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This type is used, for instance, in the UI user control
    /// <b>BriviNex.BaseLib.Forms.TimespanUserControl</b> where it defines a combination of units
    /// that can be used for entering a <b>System.TimeSpan</b> value. Thus, with a combination
    /// <see cref="DaysHoursMinutesSecondsMilliseconds"/>, all parts of a <b>TimeSpan</b>
    /// can be entered, whereas with combination <see cref="HoursMinutesSeconds"/>,
    /// only hours, minutes and seconds can be entered.
    /// </para>
    /// <para>
    /// The identifiers have fortunately the same numeric values as the corresponding
    /// <see cref="TimeUnits"/> enum combinations. The advantage here, however, is that
    /// there is no need for an editor, because any non-defined value is automatically invalid.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [DisplayName2("Time Unit Combination")]
    [Designable]
    public enum TimeUnitCombination
    {
        /// <summary>
        /// No identifier.
        /// </summary>
        None = 0,

        /// <summary>
        /// Days, hours, minutes, seconds and milliseconds.
        /// </summary>
        DaysHoursMinutesSecondsMilliseconds =
            ((int) TimeUnits.Days) | ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes) |
            ((int) TimeUnits.Seconds) | ((int) TimeUnits.Milliseconds),

        /// <summary>
        /// Hours, minutes, seconds and milliseconds.
        /// </summary>
        HoursMinutesSecondsMilliseconds =
            ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes) |
            ((int) TimeUnits.Seconds) | ((int) TimeUnits.Milliseconds),

        /// <summary>
        /// Minutes, seconds and milliseconds.
        /// </summary>
        MinutesSecondsMilliseconds =
            ((int) TimeUnits.Minutes) |
            ((int) TimeUnits.Seconds) | ((int) TimeUnits.Milliseconds),

        /// <summary>
        /// Seconds and milliseconds.
        /// </summary>
        SecondsMilliseconds =
            ((int) TimeUnits.Seconds) | ((int) TimeUnits.Milliseconds),

        /// <summary>
        /// Milliseconds only.
        /// </summary>
        Milliseconds = (int) TimeUnits.Milliseconds,

        /// <summary>
        /// Days, hours, minutes and seconds.
        /// </summary>
        DaysHoursMinutesSeconds =
            ((int) TimeUnits.Days) | ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes) |
            ((int) TimeUnits.Seconds),

        /// <summary>
        /// Hours, minutes and seconds.
        /// </summary>
        HoursMinutesSeconds =
            ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes) |
            ((int) TimeUnits.Seconds),

        /// <summary>
        /// Minutes and seconds.
        /// </summary>
        MinutesSeconds =
            ((int) TimeUnits.Minutes) | ((int) TimeUnits.Seconds),

        /// <summary>
        /// Seconds only.
        /// </summary>
        Seconds = (int) TimeUnits.Seconds,

        /// <summary>
        /// Days, hours and minutes.
        /// </summary>
        DaysHoursMinutes =
            ((int) TimeUnits.Days) | ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes),

        /// <summary>
        /// Hours and minutes.
        /// </summary>
        HoursMinutes =
            ((int) TimeUnits.Hours) | ((int) TimeUnits.Minutes),

        /// <summary>
        /// Minutes only.
        /// </summary>
        Minutes = (int) TimeUnits.Minutes,

        /// <summary>
        /// Days and hours.
        /// </summary>
        DaysHours =
            ((int) TimeUnits.Days) | ((int) TimeUnits.Hours),

        /// <summary>
        /// Days only.
        /// </summary>
        Days = (int) TimeUnits.Days
    }
}
