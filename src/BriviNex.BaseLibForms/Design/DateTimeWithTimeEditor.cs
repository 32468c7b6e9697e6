/*
 * Provides a drop-down date and time editor for the property grid. EditValue gets the Windows
 * Forms editor service, builds a private DateTimeWithTimePicker from the style in Parameters,
 * seeds it through Start and shows it with DropDownControl, which returns once the drop-down
 * closes. The picker hosts a Krypton month calendar, a Krypton date/time picker and a clock
 * control. InitializeComponents turns the style into three visibility flags, and RecalculateSize
 * uses them to size and place the controls. User changes go through ValueChanged, which keeps the
 * controls in step and records the value; unless Escape was pressed, EditValue returns that value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Design
{
    // ====================================================================

    /// <summary>
    /// DateTimeWithTimeEditor
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DateTimeWithTimeEditor : UITypeEditor
    {
        // ----------------------------------------------------------------

        /// <summary>
        /// DateTimeWithTimePicker UI control class
        /// </summary>
        [Annotations.Designable]
        [DisplayName("Date Time With Time Picker")]
        private class DateTimeWithTimePicker : Control
        {
            /// <summary>
            /// Returns the last value computed or entered with the control
            /// </summary>
            [Browsable(false)]
            [Description("The current value of this control.")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [RefreshProperties(RefreshProperties.All)]
            [CanBeNull]
            public object Value
            {
                // Until the user changes a control this is still the object passed to Start, so an
                // unedited drop-down hands back the original value, including null or
                // DateTime.MinValue.
                get { return _value; }
            }


            /// <summary>
            /// Indicates whether an escape char has been pressed while on the control
            /// </summary>
            [Browsable(false)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool EscapePressed { get; private set; }


            /// <summary>
            /// Contains the current value of the variable/property being edited
            /// </summary>
            [CanBeNull]
            private object _value;

            /// <summary>
            /// The three child controls are created eagerly with the picker; InitializeComponents
            /// adds all of them, and RecalculateSize decides which ones are visible.
            /// </summary>
            [NotNull]
            private readonly KryptonDateTimePicker _dateTimePicker = new KryptonDateTimePicker();
            [NotNull]
            private readonly KryptonMonthCalendar _monthCalendar = new KryptonMonthCalendar();
            [NotNull]
            private readonly ClockControl _clockControl = new ClockControl();

            /// <summary>
            /// Readonly, so the style is fixed at construction; it stays TimeAndClock when the
            /// constructor receives null parameters.
            /// </summary>
            private readonly DateTimeWithTimeEditorStyle _style = DateTimeWithTimeEditorStyle.TimeAndClock;
            /// <summary>
            /// These three flags are set only by InitializeComponents and read by RecalculateSize;
            /// a style that the second switch does not list leaves all three false, their default.
            /// </summary>
            private bool _showMonthCalendar;
            private bool _showDateTimeOnTop;
            private bool _showClock;

            /// <summary>
            /// Reentrancy guard: while true, ValueChanged ignores the DateChanged and ValueChanged
            /// events raised by the code's own assignments to the controls.
            /// </summary>
            private bool _valueChanging;

            public DateTimeWithTimePicker([CanBeNull] DateTimeWithTimeEditorParameters parameters)
            {
                if (parameters != null)
                {
                    _style = parameters.Style;
                }

                // Create the controls, set properties
                InitializeComponents();

                // Must follow InitializeComponents, because the size computation reads the
                // visibility flags. Resize is subscribed afterwards, so assigning Size here does
                // not run the handler a second time.
                RecalculateSize(true);

                // Handle events
                Resize += DateTimeWithTimePicker_Resize;
            }

            public void End()
            {
                // Called by EditValue after the value has been read and before the using block
                // disposes the picker.
                _value = null; // Release reference
            }

            public void Start([NotNull] IWindowsFormsEditorService edSvc, [CanBeNull] object value)
            {
                // Store the value
                _value = value;
                // The nullable unbox maps a null value to the current time; any DateTime is used
                // as it is.
                DateTime editValue = (DateTime?)_value ?? DateTime.Now;

                // Set initial in-range value
                if (editValue.Equals(DateTime.MinValue))
                {
                    // MinValue is treated as "no value" and replaced by the current time for
                    // display only; _value itself is left unchanged.
                    editValue = DateTime.Now;
                }

                // Set the proper time on controls
                _valueChanging = true;
                // The flag stops these three assignments from running ValueChanged, which would
                // otherwise overwrite _value before the user has done anything.
                _monthCalendar.SelectionStart = editValue;
                _dateTimePicker.Value = editValue;
                _clockControl.Time = editValue;
                _valueChanging = false;
            }

            /// <summary>
            /// Overrides base implementation of <see cref="M:System.Windows.Forms.Control.ProcessDialogKey(System.Windows.Forms.Keys)"/>.
            /// </summary>
            /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
            /// <returns>The base implementation result..</returns>
            [SecuritySafeCritical]
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Escape)
                {
                    // EditValue reads this after the drop-down closes and, if it is set, discards
                    // any edit. Escape is still passed to the base so normal dialog-key handling
                    // continues.
                    EscapePressed = true;
                }

                return base.ProcessDialogKey(keyData);
            }

            private void DateTimeWithTimePicker_Resize([NotNull] object sender, [NotNull] EventArgs e)
            {
                // On a later resize the current Size is kept, and only the child controls are
                // moved and resized within it.
                RecalculateSize(false);
            }

            // --------------------------------------------------------

            private void InitializeComponents()
            {
                // Both change events lead to ValueChanged. The clock has no handler, so it only
                // displays the time and never drives the value.
                _monthCalendar.DateChanged += MonthCalendar_DateChanged;
                Controls.Add(_monthCalendar);

                _dateTimePicker.ValueChanged += DateTimePicker_ValueChanged;
                Controls.Add(_dateTimePicker);
                // Time format with up-down buttons is the default; the first switch below
                // overrides it for the date styles.
                _dateTimePicker.Format = DateTimePickerFormat.Time;
                _dateTimePicker.ShowUpDown = true;
                Controls.Add(_clockControl);

                // Only this local copy is mapped; _style itself stays None.
                var style = _style;
                if (style == DateTimeWithTimeEditorStyle.None)
                {
                    style = DateTimeWithTimeEditorStyle.TimeAndClock;
                }

                // The format of the date and time field.
                switch (style)
                {
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithDateTimeOnTop:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithDateTimeAndClock:
                    case DateTimeWithTimeEditorStyle.DateTimeAndClock:
                        var dfi = (DateTimeFormatInfo) CultureInfo.CurrentCulture.GetFormat(typeof (DateTimeFormatInfo));
                        // The date styles use the culture's short date and long time patterns
                        // joined by a space; Long format is only a fallback when no
                        // DateTimeFormatInfo is returned.
                        if (dfi != null)
                        {
                            _dateTimePicker.CustomFormat = dfi.ShortDatePattern + " " + dfi.LongTimePattern;
                            _dateTimePicker.Format = DateTimePickerFormat.Custom;
                        }
                        else
                        {
                            _dateTimePicker.Format = DateTimePickerFormat.Long;
                        }

                        break;
                    case DateTimeWithTimeEditorStyle.DateTime:
                        // DateTime keeps the up-down buttons from the defaults; Date turns them
                        // off, so the picker shows its own drop-down calendar instead.
                        _dateTimePicker.Format = DateTimePickerFormat.Short;
                        break;
                    case DateTimeWithTimeEditorStyle.Date:
                        _dateTimePicker.Format = DateTimePickerFormat.Short;
                        _dateTimePicker.ShowUpDown = false;
                        break;
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTimeOnTop:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTimeAndClock:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTime:
                    case DateTimeWithTimeEditorStyle.Time:
                    case DateTimeWithTimeEditorStyle.TimeAndClock:
                        _dateTimePicker.Format = DateTimePickerFormat.Time;
                        break;
                    case DateTimeWithTimeEditorStyle.MonthCalendar:
                        // MonthCalendar keeps the Time format set above; the picker is hidden for
                        // this style anyway, because both _showDateTimeOnTop and _showClock end up
                        // false.
                        break;
                }

                // manage the change flag about the output style.
                switch (style)
                {
                    // These styles show only the date/time field.
                    case DateTimeWithTimeEditorStyle.DateTime:
                    case DateTimeWithTimeEditorStyle.Date:
                    case DateTimeWithTimeEditorStyle.Time:
                        _showMonthCalendar = false;
                        _showDateTimeOnTop = true;
                        _showClock = false;
                        break;
                    // Calendar and clock side by side; the picker is placed above the clock rather
                    // than on top of the calendar.
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithDateTimeAndClock:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTimeAndClock:
                    case DateTimeWithTimeEditorStyle.TimeAndClock:
                        _showMonthCalendar = true;
                        _showDateTimeOnTop = false;
                        _showClock = true;
                        break;
                    // The field is stacked above the calendar and no clock is shown.
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithDateTimeOnTop:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTimeOnTop:
                    case DateTimeWithTimeEditorStyle.MonthCalendarWithTime:
                        _showMonthCalendar = true;
                        _showDateTimeOnTop = true;
                        _showClock = false;
                        break;
                    // The field and the clock are shown without a calendar.
                    case DateTimeWithTimeEditorStyle.DateTimeAndClock:
                        _showMonthCalendar = false;
                        _showDateTimeOnTop = true;
                        _showClock = true;
                        break;
                    case DateTimeWithTimeEditorStyle.MonthCalendar:
                        _showMonthCalendar = true;
                        _showDateTimeOnTop = false;
                        _showClock = false;
                        break;
                }
            }

            /// <summary>
            /// When setSize is true, the whole control's size is computed from the preferred sizes
            /// of its children. When it is false, the current Size is kept and only the children
            /// are laid out.
            /// </summary>
            private void RecalculateSize(bool setSize)
            {
                // This indicates the space between the two main control, month calendar and the clock.
                const int gapBetweenMainControls = 1;

                // Set any inner Control position and size
                Size monthCalendarSize = _monthCalendar.PreferredSize;
                // Both branches of the next line give the same value: the calendar's preferred
                // height minus the picker's height. For example, with a calendar of 162x170 and a
                // picker 20 high, clockExtraHeight is 150, which is both the clock's side and the
                // width of the clock column.
                Size dateTimePickerSize = _dateTimePicker.PreferredSize;
                // The following is only a trick to set the height of  widgets within the clock area.
                int clockExtraHeight = _showMonthCalendar ? monthCalendarSize.Height - dateTimePickerSize.Height : (_monthCalendar.PreferredSize.Height - dateTimePickerSize.Height);

                Size newSize = Size;

                // change the control size, if we request....
                if (setSize)
                {
                    if (_showMonthCalendar)
                    {
                        if (_showClock)
                        {
                            // Month and Clock only
                            newSize = new Size(monthCalendarSize.Width + gapBetweenMainControls + clockExtraHeight, monthCalendarSize.Height);
                        }
                        else
                        {
                            // Month +/- Text (DateTime) only
                            if (_showDateTimeOnTop)
                            {
                                // The field above the calendar adds its height: 170 + 20 = 190.
                                newSize = new Size(monthCalendarSize.Width, monthCalendarSize.Height + dateTimePickerSize.Height);
                            }
                            else
                            {
                                newSize = new Size(monthCalendarSize.Width, monthCalendarSize.Height);
                            }
                        }
                    }
                    else // no monthCalendar
                    {
                        if (_showClock)
                        {
                            // With no calendar the control is one clock column wide; the field on
                            // top adds its height to the clock's: 150 x (150 + 20).
                            newSize = new Size(clockExtraHeight, clockExtraHeight + dateTimePickerSize.Height);
                        }
                        else
                        {
                            // Text (DateTime) only
                            newSize = dateTimePickerSize;
                        }
                    }

                    Size = newSize;
                }


                // The calendar is pushed down by the field's height only when the field sits on
                // top of it.
                int dateTimeOffset = _showDateTimeOnTop ? dateTimePickerSize.Height : 0;


                // Set widget with the calendar as main focus, so it assumes the control number 0
                _monthCalendar.Visible = _showMonthCalendar;
                if (_showMonthCalendar)
                {
                    // Without a clock, the calendar is centred in any extra width; for example, a
                    // 200-wide control and a 162-wide calendar give a left edge of 19.
                    int startLeft = _showClock ? 0 : ((newSize.Width > monthCalendarSize.Width) ? (newSize.Width - monthCalendarSize.Width) / 2 : 0);
                    _monthCalendar.Location = new Point(startLeft, dateTimeOffset);
                    _monthCalendar.Size = monthCalendarSize;
                }


                // Set the widget with the text control
                bool dateTimeControlVisibility = _showDateTimeOnTop || _showClock;
                _dateTimePicker.Visible = dateTimeControlVisibility;
                if (dateTimeControlVisibility)
                {
                    // Beside the calendar, the picker fills the clock column: 313 - 162 - 1 = 150
                    // wide, at x = 163 and y = 3. In every other layout it spans the whole width
                    // at the origin.
                    _dateTimePicker.Width = _showMonthCalendar && _showClock ? newSize.Width - monthCalendarSize.Width - gapBetweenMainControls : newSize.Width;
                    _dateTimePicker.Height = dateTimePickerSize.Height;
                    _dateTimePicker.Location = new Point(_showClock && _showMonthCalendar ? monthCalendarSize.Width + gapBetweenMainControls : 0,
                        _showClock && _showMonthCalendar ? 3 : 0);
                }


                // Set widget with the clock
                _clockControl.Visible = _showClock;
                if (_showClock)
                {
                    int startLeft = _showMonthCalendar ? monthCalendarSize.Width + gapBetweenMainControls : 0;
                    // This is the width left over after the clock square. In the 313-wide example
                    // it is 313 - 163 - 150 = 0, so nothing shifts. If the control is widened to
                    // 353, it is 40 and the clock moves right by 20.
                    int positionLeft = newSize.Width - startLeft - clockExtraHeight;

                    if (positionLeft > 0)
                    {
                        // Compute a better margin distribution for the clock if it has to much margin around.
                        startLeft += positionLeft / 2;
                    }

                    // Final location of the clock.
                    _clockControl.Location = new Point(startLeft, dateTimePickerSize.Height);
                    // Make it like a square...
                    _clockControl.Size = new Size(clockExtraHeight, clockExtraHeight);
                }
            }


            private void MonthCalendar_DateChanged([NotNull] object sender, [NotNull] DateRangeEventArgs e)
            {
                ValueChanged(sender);
            }


            private void DateTimePicker_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
            {
                ValueChanged(sender);
            }

            /// <summary>
            /// The sender decides which control leads; the other controls are then updated to
            /// match.
            /// </summary>
            private void ValueChanged([NotNull] object sender)
            {
                if (_valueChanging)
                {
                    return;
                }

                // This is the value used if the sender is neither control. The two handlers above
                // always pass the calendar or the picker.
                DateTime result = DateTime.Now;

                try
                {
                    _valueChanging = true;

                    if (sender == _monthCalendar)
                    {
                        // A calendar click keeps the time of day already in the picker and
                        // replaces only the date.
                        result = _monthCalendar.SelectionStart.Date + _dateTimePicker.Value.TimeOfDay;
                        _dateTimePicker.Value = result;
                    }

                    if (sender == _dateTimePicker)
                    {
                        result = _dateTimePicker.Value;
                        // A change in the picker moves the calendar selection to the picker's full
                        // date and time.
                        _monthCalendar.SelectionStart = result;
                    }

                    _clockControl.Time = result;
                    _value = result;
                }
                finally
                {
                    // Cleared in finally, so an exception thrown while a control is being set
                    // cannot leave every later change ignored.
                    _valueChanging = false;
                }
            }
        }

        // ----------------------------------------------------------------

        [NotNull]
        public DateTimeWithTimeEditorParameters Parameters { get; } = new DateTimeWithTimeEditorParameters();
        // ----------------------------------------------------------------

        public override Object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, Object value)
        {
            // A null provider or a missing editor service skips editing entirely, and the incoming
            // value is returned unchanged.
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider?.GetService(
                typeof (IWindowsFormsEditorService));
            if (edSvc != null)
            {
                // Filled before the picker is built, because the picker's constructor reads the
                // style only once, into a readonly field.
                DesignUtilities.RetrieveEditorParameters(context, value, this.Parameters);

                // The using declaration disposes the picker when EditValue returns, after End has
                // been called.
                using var picker = new DateTimeWithTimePicker(this.Parameters);
                picker.Start(edSvc,
                    value); // Pass current value to the control. The value needs to be unboxed according to the type of the property itself.

                // This call blocks until the drop-down closes. Only the caller can see the escape
                // state after that, so it checks EscapePressed below.
                edSvc.DropDownControl(picker);

                if (!picker.EscapePressed)
                {
                    value = picker.Value;
                }
                // Remove DateTimeWithTimePicker
                picker.End();
            }


            return value;
        }

        /// <summary>
        /// Makes the property grid show a drop-down arrow for properties that use this editor.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle([CanBeNull] ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
    // ====================================================================
}
