using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines various combination of time units.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    public enum TimeUnitCombination
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Days, hours, minutes, seconds, milliseconds.
        /// </summary>
        DaysHoursMinutesSecondsMilliseconds = 31,

        /// <summary>
        /// Hours, minutes, seconds, milliseconds.
        /// </summary>
        HoursMinutesSecondsMilliseconds = 30,

        /// <summary>
        /// Minutes, seconds, milliseconds.
        /// </summary>
        MinutesSecondsMilliseconds = 28,

        /// <summary>
        /// Seconds, milliseconds.
        /// </summary>
        SecondsMilliseconds = 24,

        /// <summary>
        /// Milliseconds.
        /// </summary>
        Milliseconds = 16,

        /// <summary>
        /// Days, hours, minutes, seconds.
        /// </summary>
        DaysHoursMinutesSeconds = 15,

        /// <summary>
        /// Hours, minutes, seconds.
        /// </summary>
        HoursMinutesSeconds = 14,

        /// <summary>
        /// Minutes, seconds.
        /// </summary>
        MinutesSeconds = 12,

        /// <summary>
        /// Seconds.
        /// </summary>
        Seconds = 8,

        /// <summary>
        /// Days, hours, minutes.
        /// </summary>
        DaysHoursMinutes = 7,

        /// <summary>
        /// Hours, minutes.
        /// </summary>
        HoursMinutes = 6,

        /// <summary>
        /// Minutes.
        /// </summary>
        Minutes = 4,

        /// <summary>
        /// Days, hours.
        /// </summary>
        DaysHours = 3,

        /// <summary>
        /// Days.
        /// </summary>
        Days = 1,
    }
}
