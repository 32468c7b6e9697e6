/*
 * Lists the display styles an editor for a date-time value with time can use, each member carrying
 * a DisplayName2 attribute with its display text. The enum is not exposed to COM.
 */
namespace BriviNex.BaseLib.Design;

/// <summary>
/// A style of the editor for dateTime with time.
/// </summary>
[System.ComponentModel.Description("A style of the editor for dateTime with time.")]
[BriviNex.BaseLib.Annotations.Designable]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Date Time With Time Editor Style")]
[System.Runtime.InteropServices.ComVisible(false)]
public enum DateTimeWithTimeEditorStyle
{
    /// <summary>
    /// None is 0, the value a field of this enum type holds when never assigned.
    /// </summary>
    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("None")]
    None,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar")]
    MonthCalendar,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar With Date Time On Top")]
    MonthCalendarWithDateTimeOnTop,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar With Time On Top")]
    MonthCalendarWithTimeOnTop,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar With Date Time And Clock")]
    MonthCalendarWithDateTimeAndClock,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar With Time And Clock")]
    MonthCalendarWithTimeAndClock,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Month Calendar With Time")]
    MonthCalendarWithTime,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Date Time")]
    DateTime,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Date")]
    Date,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Date Time And Clock")]
    DateTimeAndClock,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Time")]
    Time,

    [BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Time And Clock")]
    TimeAndClock,

} // DateTimeWithTimeEditorStyle
