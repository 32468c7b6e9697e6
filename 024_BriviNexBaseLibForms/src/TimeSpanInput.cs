/*
 * Holds one time span as a double and lets the user edit it through two synchronized views: a row
 * of numeric up-downs, one per unit from days to milliseconds, and a column of text boxes, one per
 * unit. Each view control is wrapped in a unit-aware object that receives the whole value as
 * ValueInLowestUnit. A user edit reaches NumericUpDownValueChanged or TextBoxTextChanged, which
 * pass it to SetValue. SetValue checks the range, stores the value and pushes it to every other
 * wrapper. Configuration properties choose which units are shown and then recompute limits,
 * decimal places and layout. Between BeginInit and EndInit, range checks and decimal-place updates
 * are postponed, and EndInit validates and applies them all at once.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Provides an control for entering and displaying time span value.
    /// </summary>
    [DesignableAttribute]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TimeSpan")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class TimeSpanInput : UserControl, ISupportInitialize
    {
        /// <summary>
        /// double.Epsilon is the smallest positive double, so each `Math.Abs(a - b) &lt; Epsilon`
        /// test below is true only when the difference is exactly zero.
        /// </summary>
        private const double Epsilon = double.Epsilon;

        /// <summary>
        /// False from construction until EndInit and again after BeginInit; while false, MinValue,
        /// MaxValue and SetValue skip range tests, and LastUnitDecimalPlaces postpones its update.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Decides whether enabledCheckBox is shown and whether ValueEnabled may become false; the
        /// ValueEnabled setter throws when it is false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowDisabling = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _disabledValue;

        /// <summary>
        /// Cast to TimeUnits in UpDownToDisplayChanged and tested bitwise against each up-down's
        /// TimeUnit.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeUnitCombination _upDownsToDisplay;
        /// <summary>
        /// Flags tested bitwise against each text box's TimeUnit in TextBoxToDisplayChanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeUnits _textBoxesToDisplay;

        /// <summary>
        /// Written both by the ValueEnabled setter and directly by the checkbox handler;
        /// ValueEnabledChanged propagates it to all wrappers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueEnabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _maxValue;
        /// <summary>
        /// Applied to the lowest active up-down, and used to shift the decimal places of every text
        /// box, in LastUnitDecimalPlacesChanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _lastUnitDecimalPlaces;

        /// <summary>
        /// Set when LastUnitDecimalPlaces changes before initialization, so that EndInit applies
        /// the change once the active units are known.
        /// </summary>
        private bool _callLastUnitDecimalPlacesAfterInitilize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minValue;
        /// <summary>
        /// Enabled value in the lowest unit. It is kept while the control is disabled, so turning
        /// ValueEnabled back on shows it again.
        /// </summary>
        private double _value;

        /// <summary>
        /// Ordered lowest unit first (milliseconds up to days). With this order the first active
        /// entry is the lowest shown unit and the last active entry is the highest, which
        /// GetMaxValueForUpDown and LastUnitDecimalPlacesChanged rely on.
        /// </summary>
        [NotNull]
        private readonly System.Collections.Generic.IEnumerable<NumericUpDownWithUnit> _numericUpDownCollection;
        [NotNull]
        private readonly System.Collections.Generic.IEnumerable<TextBoxWithUnit> _textBoxCollection;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeSpanInput()
        {
            // Must run first, because every wrapper built below takes controls that this call
            // creates.
            InitializeComponent();

            // Instatiate UpDown controls described by designer
            this.UpDown1 = new NumericUpDownWithUnit(this.daysNumericUpDown, TimeUnits.Days,
                this.daysUpDownLabel, this.errorProvider1, Decimal.MaxValue, 3, 3, 2, 86400000,
                1, false, false);
            // Days is the highest unit and milliseconds the lowest, matching the case where all
            // five units are shown; UpDownToDisplayChanged reassigns these flags later.
            this.UpDown1.IsHighestUnit = true;
            this.UpDown1.Active = true;
            this.UpDown1.EndInit();
            this.UpDown2 = new NumericUpDownWithUnit(this.hoursNumericUpDown, TimeUnits.Hours, this.hoursUpDownLabel,
                this.errorProvider1, 23, 2, 4, 2, 3600000, 24, false, false);
            this.UpDown2.Active = true;
            this.UpDown2.EndInit();
            this.UpDown3 = new NumericUpDownWithUnit(this.minutesNumericUpDown, TimeUnits.Minutes,
                this.minutesUpDownLabel, this.errorProvider1, 59, 2, 6, 2, 60000,
                60, false, false);
            this.UpDown3.Active = true;
            this.UpDown3.EndInit();
            this.UpDown4 = new NumericUpDownWithUnit(this.secondsNumericUpDown, TimeUnits.Seconds,
                this.secondsUpDownLabel, this.errorProvider1, 59, 2, 8, 2, 1000,
                60, false, false);
            this.UpDown4.Active = true;
            this.UpDown4.EndInit();
            this.UpDown5 = new NumericUpDownWithUnit(this.millisecondsNumericUpDown, TimeUnits.Milliseconds,
                this.millisecondsUpDownLabel, this.errorProvider1, 999, 3, 11, 3, 1,
                1000, false, false);
            this.UpDown5.IsLowestUnit = true;
            this.UpDown5.Active = true;
            this.UpDown5.EndInit();

            // Add them to collection
            this._numericUpDownCollection = new[]
            {
                this.UpDown5, this.UpDown4, this.UpDown3, this.UpDown2, this.UpDown1
            };


            // Instatiate TextBox controls described by designer
            this.TextBox1 = new TextBoxWithUnit(this.daysTextBox, TimeUnits.Days, this.daysLabel,
                this.daysPanel, this.errorProvider1, 86400000, 11, false, false);
            this.TextBox1.EndInit();
            this.TextBox2 = new TextBoxWithUnit(this.hoursTextBox, TimeUnits.Hours, this.hoursLabel,
                this.hoursPanel, this.errorProvider1, 3600000, 10, false, false);
            this.TextBox2.EndInit();
            this.TextBox3 = new TextBoxWithUnit(this.minutesTextBox, TimeUnits.Minutes, this.minutesLabel,
                this.minutesPanel, this.errorProvider1, 60000, 8, false, false);
            this.TextBox3.EndInit();
            this.TextBox4 = new TextBoxWithUnit(this.secondsTextBox, TimeUnits.Seconds, this.secondsLabel,
                this.secondsPanel, this.errorProvider1, 1000, 6, false, false);
            this.TextBox4.EndInit();
            this.TextBox5 = new TextBoxWithUnit(this.millisecondsTextBox, TimeUnits.Milliseconds, this.millisecondsLabel,
                this.millisecondsPanel, this.errorProvider1, 1, 3, true, true);
            this.TextBox5.EndInit();

            // Add them to collection
            this._textBoxCollection = new[] {this.TextBox5, this.TextBox4, this.TextBox3, this.TextBox2, this.TextBox1};

            // Initialize all properties holding a component
            this.ResetPropertiesUsingDefaultAttributes(false);

            // Centres the text box column once and writes the current value into every wrapper; a
            // null sender means no wrapper is skipped.
            TimeSpanInput_SizeChanged(null, null);
            DisplayValue(null);
        }

        [Category("Configuration")]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [DefaultValue(false)]
        public bool AllowDisabling
        {
            get { return this._allowDisabling; }
            set
            {
                // Only a real change hides or shows the checkbox and forces the value back to
                // enabled.
                if (this._allowDisabling != value)
                {
                    this._allowDisabling = value;
                    // _allowDisabling is already updated here, so AllowDisablingChanged hides the
                    // checkbox when disabling is turned off and re-enables the value, leaving no
                    // disabled state behind.
                    this.AllowDisablingChanged();
                }
            }
        }

        [Category("Configuration")]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [DefaultValue(-1.0)]
        public double DisabledValue
        {
            get { return this._disabledValue; }
            set
            {
                this._disabledValue = value;
                // If the current value equals the new sentinel, the control switches to disabled.
                // For example, DisabledValue = 0 while the value is 0 disables it, and this throws
                // ArgumentException when AllowDisabling is false.
                if (Math.Abs(this._disabledValue - this._value) < Epsilon)
                    this.ValueEnabled = false;
            }
        }

        /// <summary>
        /// Gets or sets the Double value of this control.
        /// </summary>
        [Category("Appearance")]
        [Description("The current value of the time span input control.")]
        [DefaultValue(0)]
        public double DoubleValue
        {
            get
            {
                // While disabled, the getter returns the sentinel, not the stored _value.
                return this._valueEnabled ? this._value : this._disabledValue;
            }
            set
            {
                // Assigning the sentinel leaves _value unchanged: it only clamps _value into
                // [MinValue, MaxValue] and disables. Any other number goes through SetValue with
                // no sender, so a range failure throws to the caller, and the enabled state stays
                // as it was. For example, with DisabledValue -1, setting -1 and then 5000 stores
                // 5000, but the getter keeps returning -1 until ValueEnabled is set to true.
                if (Math.Abs(value - this._disabledValue) < Epsilon)
                {
                    AdjustValueToRange();
                    this.ValueEnabled = false;
                }
                else
                {
                    this.SetValue(null, value);
                }
            }
        }

        [Category("Configuration")]
        [Description("Indicates which time unit controls are displayed.")]
        [DefaultValue(TimeUnitCombination.DaysHoursMinutesSecondsMilliseconds)]
        public TimeUnitCombination UpDownsToDisplay
        {
            get { return this._upDownsToDisplay; }
            set
            {
                if (this._upDownsToDisplay != value)
                {
                    this._upDownsToDisplay = value;
                    this.UpDownToDisplayChanged();
                }
            }
        }

        [Category("Configuration")]
        [Description("Indicates which time unit controls are displayed.")]
        [DefaultValue(TimeUnits.All)]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public TimeUnits TextBoxesToDisplay
        {
            get { return this._textBoxesToDisplay; }
            set
            {
                if (this._textBoxesToDisplay != value)
                {
                    this._textBoxesToDisplay = value;
                    this.TextBoxToDisplayChanged();
                }
            }
        }

        [Category("Configuration")]
        [Description("Indicates whether it is enabled display value.")]
        [DefaultValue(true)]
        public bool ValueEnabled
        {
            get { return this._valueEnabled; }
            set
            {
                // Disabling throws when AllowDisabling is false; assigning the current state does
                // nothing.
                if (this._valueEnabled != value)
                {
                    if (!this._allowDisabling && !value)
                        throw new ArgumentException("Disabling is not allowed.");
                    this._valueEnabled = value;
                    this.ValueEnabledChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Int32 value of this control.
        /// </summary>
        [Category("Appearance")]
        [Description("The current value of the time span input control.")]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Int32Value
        {
            // Convert.ToInt32 rounds half to even (2.5 gives 2) and throws OverflowException
            // outside the Int32 range; it reads DoubleValue, so it returns the sentinel while the
            // value is disabled.
            get { return Convert.ToInt32(this.DoubleValue); }
            set { this.DoubleValue = value; }
        }
        
        [Category("Configuration")]
        [Description("Indicates the number of last unit decimal places to display.")]
        [DefaultValue(3)]
        public int LastUnitDecimalPlaces
        {
            get { return this._lastUnitDecimalPlaces; }
            set
            {
                if (this._lastUnitDecimalPlaces != value)
                {
                    this._lastUnitDecimalPlaces = value;
                    // After initialization the decimal places change at once; before it, EndInit
                    // applies them through the flag.
                    if (this._isInitialized)
                        this.LastUnitDecimalPlacesChanged();
                    else
                        this._callLastUnitDecimalPlacesAfterInitilize = true;
                }
            }
        }

        [Category("Configuration")]
        [Description("Indicates the maximum value for the time span input control.")]
        [DefaultValue(7.9228162514264337593543950335E+28)]
        public double MaxValue
        {
            get { return this._maxValue; }
            set
            {
                // Before initialization the new maximum is stored without any check, and EndInit
                // validates it later.
                if (this._isInitialized)
                {
                    // Throws when the maximum is below MinValue or larger than the highest shown
                    // up-down can display.
                    this.TestMaxValue(value);

                    if (this._value > value)
                    {
                        // The current value is clamped down before _maxValue changes. SetValue
                        // then tests it against the old maximum, which passes because the new
                        // maximum is below the current value.
                        this.SetValue(null, value);
                    }
                }
                this._maxValue = value;
                // Refreshes Maximum of the highest shown up-down from the new limit.
                this.SetMaximumNumericUpDown();
            }
        }

        [Category("Configuration")]
        [Description("Indicates the minimum value for the time span input control.")]
        [DefaultValue(0.0)]
        public double MinValue
        {
            get { return this._minValue; }
            set
            {
                if (this._isInitialized)
                {
                    // Throws when the minimum exceeds MaxValue or is negative.
                    this.TestMinValue(value);

                    if (this._value < value)
                    {
                        this.SetValue(null, value);
                    }
                }
                this._minValue = value;
                this.SetMinimumNumericUpDown();
                // The reset button's visibility depends on MinValue being at most zero, so it is
                // refreshed here.
                this.UpdateResetToZeroButton();
            }
        }

        /// <summary>
        /// Wrapper around daysNumericUpDown, created in the constructor; Content serialization
        /// makes the designer persist the wrapper's properties instead of replacing the object,
        /// which suits the private setter.
        /// </summary>
        [NotNull]
        [Category("Configuration")]
        [Description("Days up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public NumericUpDownWithUnit UpDown1
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Hours up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public NumericUpDownWithUnit UpDown2
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Minutes up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public NumericUpDownWithUnit UpDown3
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Seconds up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public NumericUpDownWithUnit UpDown4
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Milliseconds up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public NumericUpDownWithUnit UpDown5
        {
            get; private set;
        }

        /// <summary>
        /// Wrapper around daysTextBox, created in the constructor; like the up-down wrappers, it is
        /// serialized by content.
        /// </summary>
        [NotNull]
        [Category("Configuration")]
        [Description("Days text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public TextBoxWithUnit TextBox1
        {
            get; private set;
        }
        
        [NotNull]
        [Category("Configuration")]
        [Description("Hours text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public TextBoxWithUnit TextBox2
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Minutes text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public TextBoxWithUnit TextBox3
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Seconds text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public TextBoxWithUnit TextBox4
        {
            get; private set;
        }

        [NotNull]
        [Category("Configuration")]
        [Description("Milliseconds text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public TextBoxWithUnit TextBox5
        {
            get; private set;
        }

        /// <summary>
        /// Gets a value indicating whether the Escape key was pressed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EscapePressed
        {
            // Set by ProcessDialogKey when Escape is pressed and cleared only by EndInit.
            get; private set;
        }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Gets or sets the size that is the lower limit that TimeSpanInput can specify for auto size mode.")]
        [DefaultValue(typeof(System.Drawing.Size), "0, 0")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_TimeSpanInput")]
        public System.Drawing.Size AutoMinimumSize
        {
            // Per-dimension lower bound applied in CalculateMinimumSize when the control computes
            // its own MinimumSize.
            get; set;
        }

        #region ISupportInitialize implementation

        public void BeginInit()
        {
            // Lets designer code assign MinValue, MaxValue and the value in any order without
            // intermediate range errors.
            this._isInitialized = false;
        }

        public void EndInit()
        {
            this._isInitialized = true;
            this.EscapePressed = false;

            // Validation runs in the order minimum, maximum, value, and throws
            // ArgumentOutOfRangeException on the first inconsistency. The flag is already true by
            // then, so a throw here leaves the remaining steps undone.
            this.TestMinValue(this._minValue);
            this.TestMaxValue(this._maxValue);
            this.TestValue(this._value);
            // Highlighting is enabled only now, after the designer values have been applied.
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
            {
                upDown.EnableHighlighting();
            }
            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
            {
                textBox.EnableHighlighting();
            }
            // Applies a LastUnitDecimalPlaces change that arrived before initialization.
            if (this._callLastUnitDecimalPlacesAfterInitilize)
                this.LastUnitDecimalPlacesChanged();
            this.SetMinimumSize();
        }
        #endregion

        private void TimeSpanInput_SizeChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Recentres the text boxes whenever the control is resized; the constructor also calls
            // this with null arguments.
            this.CenterControl(true);
        }

        private void enabledCheckBox_CheckedChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Ignored while the checkbox is not shown. When ValueEnabledChanged sets Checked, the
            // values already match, so the handler does nothing and does not loop.
            if (this.enabledCheckBox.Visible && (this._valueEnabled != this.enabledCheckBox.Checked))
            {
                // Writes the field directly and propagates it, so a user click on the visible
                // checkbox takes effect at once.
                this._valueEnabled = this.enabledCheckBox.Checked;
                this.ValueEnabledChanged();
            }
        }

        private void enabledCheckBox_VisibleChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Control.Visible reads false while the control is not displayed, so a click-state
            // difference missed then is reconciled when the checkbox appears.
            this.enabledCheckBox_CheckedChanged(sender, e);
        }

        private void AllowDisablingChanged()
        {
            this.enabledCheckBox.Visible = this._allowDisabling;
            // A hidden checkbox must not leave the value disabled, so the value is re-enabled
            // here.
            this.ValueEnabled = true;
        }

        private void UpDownToDisplayChanged()
        {
            TimeUnits newUpDownsToDisplay = (TimeUnits) this._upDownsToDisplay;
            this.UpdateSeparatorPanel();
            // Hides the whole up-down row when no unit is selected.
            this.valueUpDownPanel.Visible = (newUpDownsToDisplay != TimeUnits.None);

            NumericUpDownWithUnit lastActiveUpDown = null;
            NumericUpDownWithUnit firstActiveUpDown = null;

            // Walks from lowest to highest unit. The first matching up-down becomes the lowest
            // unit and is held in lastActiveUpDown; each later match overwrites firstActiveUpDown,
            // which ends as the highest shown unit. For example, with hours and minutes selected,
            // minutes is lowest and hours is highest.
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
            {
                if ((newUpDownsToDisplay & upDown.TimeUnit) != 0)
                {
                    if (lastActiveUpDown == null)
                    {
                        upDown.IsLowestUnit = true;
                        lastActiveUpDown = upDown;
                    }
                    else
                    {
                        upDown.IsLowestUnit = false;
                    }
                    upDown.Active = true;

                    firstActiveUpDown = upDown;
                }
                else
                {
                    upDown.IsLowestUnit = false;
                    upDown.Active = false;
                }
                // Clears IsHighestUnit on every up-down so that exactly one flag is set after the
                // loop.
                upDown.IsHighestUnit = false;
            }

            if (firstActiveUpDown != null)
                firstActiveUpDown.IsHighestUnit = true;

            // When the new highest unit cannot display the current MaxValue, assigning MaxValue
            // lowers it, clamps the value and refreshes the up-down maximum; TestMaxValue throws
            // if MinValue exceeds the new limit. Otherwise only the up-down maximum is refreshed.
            double maxValue = this.GetMaxValueForUpDown();
            if (maxValue < this.MaxValue)
            {
                // Update value to range
                this.MaxValue = maxValue;
            }
            else
            {
                // Update maximum in upDowns
                this.SetMaximumNumericUpDown();
            }

            // The lowest shown unit's preferred precision becomes LastUnitDecimalPlaces; this only
            // has an effect when the number differs.
            if (lastActiveUpDown != null)
                this.LastUnitDecimalPlaces = lastActiveUpDown.DecimalPlacesIfLowestUnit;

            // Relayouts and redisplays, because the same value is now split across a different set
            // of units.
            this.SetUpDownLayout(true);
        }

        private void TextBoxToDisplayChanged()
        {
            this.UpdateSeparatorPanel();

            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
                textBox.Active = ((this._textBoxesToDisplay & textBox.TimeUnit) != 0);
            // The lowest active text box may have changed, so decimal places are recomputed before
            // the layout.
            this.LastUnitDecimalPlacesChanged();

            this.SetTextBoxLayout(true);
        }

        private void ValueEnabledChanged()
        {
            // The values already match when this was reached from the checkbox handler, so setting
            // Checked causes no second round trip.
            this.enabledCheckBox.Checked = this._valueEnabled;
            // The reset button's Enabled depends on ValueEnabled.
            this.UpdateResetToZeroButton();
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
            {
                upDown.ValueEnabled = this._valueEnabled;
            }
            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
            {
                textBox.ValueEnabled = this._valueEnabled;
            }
        }

        /// <summary>
        /// Each text box's parent panel gets a minimum height equal to the text box's bottom edge
        /// while keeping its minimum width; for example, Y = 4 and height 20 give 24.
        /// </summary>
        private void SetTextBoxPanelsMinimumSize()
        {
            foreach(var textBox in new[] {
                this.daysTextBox, this.hoursTextBox, this.minutesTextBox, this.secondsTextBox, this.millisecondsTextBox,})
            {
                var panel = textBox.Parent as Panel;
                if (panel != null)
                    panel.MinimumSize = new System.Drawing.Size(panel.MinimumSize.Width, textBox.Location.Y + textBox.Height);
            }
        }

        /// <summary>
        /// Computes one shared left padding for the five text box panels so the text boxes sit
        /// centred in the first active panel, pulled left if the widest active label would
        /// overflow. For example, with panel width 300, text box width 100 and label width 120, pos
        /// starts at 100; 100 + 100 + 120 &gt; 300, so pos becomes 80. With center false, pos stays
        /// 0 and all paddings are reset.
        /// </summary>
        private void CenterControl(bool center)
        {
            int pos = 0;

            if (center)
            {
                // Find maximum label size
                int maxSize = 0;
                // Only labels of active text boxes count toward the width to reserve.
                if (this.TextBox1.Active)
                {
                    if (this.daysLabel.Size.Width > maxSize)
                        maxSize = this.daysLabel.Size.Width;
                }
                if (this.TextBox2.Active)
                {
                    if (this.hoursLabel.Size.Width > maxSize)
                        maxSize = this.hoursLabel.Size.Width;
                }
                if (this.TextBox3.Active)
                {
                    if (this.minutesLabel.Size.Width > maxSize)
                        maxSize = this.minutesLabel.Size.Width;
                }
                if (this.TextBox4.Active)
                {
                    if (this.secondsLabel.Size.Width > maxSize)
                        maxSize = this.secondsLabel.Size.Width;
                }
                if (this.TextBox5.Active)
                {
                    if (this.millisecondsLabel.Size.Width > maxSize)
                        maxSize = this.millisecondsLabel.Size.Width;
                }

                // Find panel width
                Panel panel = null;
                // The reference width comes from the first active panel from days down to
                // milliseconds, but never less than the control's MinimumSize width.
                if (this.TextBox1.Active)
                    panel = this.daysPanel;
                else if (this.TextBox2.Active)
                    panel = this.hoursPanel;
                else if (this.TextBox3.Active)
                    panel = this.minutesPanel;
                else if (this.TextBox4.Active)
                    panel = this.secondsPanel;
                else if (this.TextBox5.Active)
                    panel = this.millisecondsPanel;

                if (panel != null)
                {
                    int panelWith = panel.Size.Width;
                    if (panelWith < this.MinimumSize.Width)
                        panelWith = this.MinimumSize.Width;

                    // Calculate position
                    pos = (panelWith - this.daysTextBox.Size.Width)/2;
                    // daysTextBox's width stands for every text box in this calculation.
                    if (pos + this.daysTextBox.Size.Width + maxSize > panelWith)
                        pos = panelWith - this.daysTextBox.Size.Width - maxSize;
                    if (pos < 0)
                        pos = 0;
                }
                else
                    return;
            }

            // Only the left padding changes; the top, right and bottom values are kept.
            this.daysPanel.Padding = new Padding(pos, this.daysPanel.Padding.Top,
                this.daysPanel.Padding.Right, this.daysPanel.Padding.Bottom);
            this.hoursPanel.Padding = new Padding(pos, this.hoursPanel.Padding.Top,
                this.hoursPanel.Padding.Right, this.hoursPanel.Padding.Bottom);
            this.minutesPanel.Padding = new Padding(pos, this.minutesPanel.Padding.Top,
                this.minutesPanel.Padding.Right, this.minutesPanel.Padding.Bottom);
            this.secondsPanel.Padding = new Padding(pos, this.secondsPanel.Padding.Top,
                this.secondsPanel.Padding.Right, this.secondsPanel.Padding.Bottom);
            this.millisecondsPanel.Padding = new Padding(pos, this.millisecondsPanel.Padding.Top,
                this.millisecondsPanel.Padding.Right, this.millisecondsPanel.Padding.Bottom);
        }

        private void SetUpDownLayout(bool refreshValue)
        {
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
                upDown.SetLayout();

            // Redisplaying is optional, so callers that change only the layout avoid rewriting
            // values.
            if (refreshValue)
                this.DisplayUpDownValue(null);
        }

        private void SetTextBoxLayout(bool refreshValue)
        {
            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
                textBox.SetLayout();

            if (refreshValue)
                this.DisplayTextBoxValue(null);
        }

        /// <summary>
        /// Returns true only when the value changed and passed validation. An equal value just
        /// clears the sender's error and skips redisplay. For a user edit (sender not null), a
        /// failure shows the message on that control and keeps the old value. For a programmatic
        /// call (null sender), the exception is rethrown to the caller.
        /// </summary>
        private bool SetValue([CanBeNull] ControlWithUnit sender, double value)
        {
            if (Math.Abs(this._value - value) < Epsilon)
            {
                if (sender != null)
                    sender.SetError(null);
                return false;
            }
            try
            {
                // Range checks apply only after initialization; before it, any value is stored and
                // EndInit validates it later.
                if (this._isInitialized)
                    this.TestValue(value);

                this._value = value;
                // The sender is skipped during redisplay, so the control the user is typing in is
                // not rewritten under the cursor.
                this.DisplayValue(sender);
            }
            catch (Exception ex)
            {
                // The reset button is refreshed on the failure path as well.
                this.UpdateResetToZeroButton();

                if (sender != null)
                {
                    sender.SetError(ex.Message);
                    return false;
                }
                else
                {
                    throw;
                }
            }

            if (sender != null)
                sender.SetError(null);

            this.UpdateResetToZeroButton();

            return true;
        }

        private void DisplayValue([CanBeNull] ControlWithUnit sender)
        {
            // Text boxes are updated before up-downs; both receive the raw _value, so the disabled
            // sentinel is never displayed.
            this.DisplayTextBoxValue(sender);
            this.DisplayUpDownValue(sender);
        }

        private void DisplayTextBoxValue([CanBeNull] ControlWithUnit sender)
        {
            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
            {
                if (textBox != sender)
                    textBox.ValueInLowestUnit = this._value;
            }
        }

        private void DisplayUpDownValue([CanBeNull] ControlWithUnit sender)
        {
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
            {
                if (upDown != sender)
                    upDown.ValueInLowestUnit = this._value;
            }
        }

        private void NumericUpDownValueChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var numericUpDown = sender as System.Windows.Forms.NumericUpDown;
            if (numericUpDown == null)
                return;

            // Tag must hold the NumericUpDownWithUnit wrapper; any other sender or tag is ignored.
            var numericUpDownWithUnit = numericUpDown.Tag as NumericUpDownWithUnit;
            if (numericUpDownWithUnit == null)
                return;

            // numericUpDown.Value was changed programmatically -> resulting new value should be ignored

            if (!numericUpDownWithUnit.ValueChanged())
                return;

            // numericUpDown.Value was changed by user -> set new value in time span input

            this.SetValue(numericUpDownWithUnit, this.GetUpDownValue());
        }

        private double GetUpDownValue()
        {
            // Every up-down contributes its ValueInLowestUnit, whether it is active or not.
            return this._numericUpDownCollection.Sum(u => u.ValueInLowestUnit);
        }
        
        private void LastUnitDecimalPlacesChanged()
        {
            // First active in lowest-first order is the lowest shown up-down, and only that one
            // receives the decimal places.
            NumericUpDownWithUnit upDown = this._numericUpDownCollection.FirstOrDefault(u => u.Active);
            if (upDown != null)
                upDown.DecimalPlaces = this._lastUnitDecimalPlaces;

            TextBoxWithUnit tbase = null;
            foreach (TextBoxWithUnit textBox in this._textBoxCollection)
            {
                if (textBox.Active)
                {
                    tbase = textBox;
                    break;
                }
            }

            if (tbase != null)
            {
                // A negative DefaultDecimalPlaces on the lowest active text box means only that
                // box changes.
                if (tbase.DefaultDecimalPlaces < 0)
                    tbase.DecimalPlaces = this._lastUnitDecimalPlaces;
                else
                {
                    // Calculate difference between requested and default decimal places
                    int diff = this._lastUnitDecimalPlaces - tbase.DefaultDecimalPlaces;
                    foreach (TextBoxWithUnit textBox in this._textBoxCollection)
                    {
                        if (textBox.DefaultDecimalPlaces < 0)
                            continue;
                        textBox.DecimalPlaces = textBox.DefaultDecimalPlaces + diff > 0 ? textBox.DefaultDecimalPlaces + diff : 0;
                    }       
                }
            }
        }

        private void TextBoxTextChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;

            // Tag must hold the TextBoxWithUnit wrapper; other senders are ignored.
            var textBoxWithUnit = textBox.Tag as TextBoxWithUnit;
            if (textBoxWithUnit == null)
                return;

            // textBox.Text was changed programmatically -> return it; we want to ignore it

            if (!textBoxWithUnit.ValueChanged())
                return;

            // textbox.Text was changed by user -> set new value in time span input

            this.SetValue(textBoxWithUnit, textBoxWithUnit.ValueInLowestUnit);
        }

        /// <summary>
        /// Panel heights are set first, then paddings are reset so centring does not inflate the
        /// measurement, then the minimum is computed. Size (0, 0) is raised by WinForms to
        /// MinimumSize, which shrinks the control to its minimum. Finally the text boxes are
        /// recentred at the new size.
        /// </summary>
        private void SetMinimumSize()
        {
            this.SetTextBoxPanelsMinimumSize();
            this.CenterControl(false);
            this.MinimumSize = this.CalculateMinimumSize();
            this.Size = new System.Drawing.Size(0, 0);

            this.CenterControl(true);
        }

        private System.Drawing.Size CalculateMinimumSize()
        {
            System.Drawing.Size size = this.CalculateMinimumSize(this);
            // Bottom padding is added because the child controls' bounds do not include it.
            size = new System.Drawing.Size(size.Width, size.Height + this.Padding.Bottom);

            // Each dimension takes the larger of measured and AutoMinimumSize. For example,
            // 250×146 measured with AutoMinimumSize 300×0 gives 300×146.
            int width = size.Width > this.AutoMinimumSize.Width ? size.Width : this.AutoMinimumSize.Width;
            int height = size.Height > this.AutoMinimumSize.Height ? size.Height : this.AutoMinimumSize.Height;

            return new System.Drawing.Size(width, height);
        }

        /// <summary>
        /// Returns the bottom-right extent needed by the visible content of the control, computed
        /// recursively; a control without children yields 0×0, so its own bounds, added by the
        /// caller, dominate.
        /// </summary>
        private System.Drawing.Size CalculateMinimumSize([NotNull] Control control)
        {
            int minWidth = 0;
            int minHeight = 0;

            // topPanel is sized from its visible checkbox and reset button placed side by side
            // with a 3-pixel gap, for example 80 + 3 + 60 = 143, and keeps its own height.
            if (control == this.topPanel)
            {
                // TopPanel => calculate width depending on controls it contains
                if(this.enabledCheckBox.Visible)
                    minWidth += this.enabledCheckBox.Width;

                if (this.resetToZeroButton.Visible)
                    minWidth = (minWidth == 0) ? this.resetToZeroButton.Width : minWidth + 3 + this.resetToZeroButton.Width;

                minHeight = this.topPanel.Height;
            }
            else
            {
                foreach (Control containedControl in control.Controls)
                {
                    if (containedControl.Visible)
                    {
                        if (!(containedControl is Panel))
                        {
                            // Panel is always too wide and needs more space
                            if (minWidth < containedControl.Location.X + containedControl.Width)
                                minWidth = containedControl.Location.X + containedControl.Width;

                            if (minHeight < containedControl.Location.Y + containedControl.Height)
                                minHeight = containedControl.Location.Y + containedControl.Height;
                        }

                        // Every visible child also counts its content extent, offset by its
                        // location, so a panel is sized by what it contains.
                        System.Drawing.Size size = this.CalculateMinimumSize(containedControl);

                        if (minWidth < containedControl.Location.X + size.Width)
                            minWidth = containedControl.Location.X + size.Width;

                        if (minHeight < containedControl.Location.Y + size.Height)
                            minHeight = containedControl.Location.Y + size.Height;
                    }
                }
            }
            return new System.Drawing.Size(minWidth, minHeight);
        }

        /// <summary>
        /// Checks the maximum against MinValue and against what the highest shown up-down can
        /// display; throws ArgumentOutOfRangeException with a localized message.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMaxValue(double value)
        {
            // Test draw constrains
            if (this._minValue > value)
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextFormat, value, this._minValue));
            
            // Test resolution constrains
            if (this.GetMaxValueForUpDown() < value)
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_TextFormat, value));
        }

        /// <summary>
        /// The last active up-down in lowest-first order is the highest shown unit. Its limit is
        /// its LowestUnitsNumber times Decimal.MaxValue, written here as a double, because
        /// NumericUpDown holds decimals. With no active up-down, any double is allowed.
        /// </summary>
        private double GetMaxValueForUpDown()
        {
            NumericUpDownWithUnit lastActiveUpDown = null;
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection.Where(u => u.Active))
                lastActiveUpDown = upDown;

            if (lastActiveUpDown != null)
                return (lastActiveUpDown.LowestUnitsNumber * 7.9228162514264337593543950335E+28);
            else
                return double.MaxValue;
        }

        /// <summary>
        /// Requires 0 ≤ minimum ≤ MaxValue.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMinValue(double value)
        {
            // Test draw constrains
            if (this._maxValue < value)
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextFormat, value, this._maxValue));            
            if (value < 0)
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat, value, 0));
        }

        /// <summary>
        /// Requires MinValue ≤ value ≤ MaxValue; SetValue and EndInit rely on this throwing.
        /// </summary>
        [DebuggerStepThrough]
        private void TestValue(double value)
        {
            // Check range
            if (value < this._minValue)
                throw new ArgumentOutOfRangeException("value",string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat, value, this._minValue));
            if (value > this._maxValue)
                throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat, value, this._maxValue));
        }

        /// <summary>
        /// Moves the value only when it lies outside the range, so a disabled control re-enables
        /// with a valid number.
        /// </summary>
        private void AdjustValueToRange()
        {
            if (this._value < this._minValue)
                this.SetValue(null, this._minValue);
            if (this._value > this._maxValue)
                this.SetValue(null, this._maxValue);
        }

        /// <summary>
        /// Only the highest shown up-down gets a computed Maximum; the others keep the per-unit
        /// limits given in the constructor. The quotient is capped at Decimal.MaxValue, because
        /// casting a larger double to decimal throws OverflowException.
        /// </summary>
        private void SetMaximumNumericUpDown()
        {
            NumericUpDownWithUnit lastActive = null;
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection.Where(u => u.Active))
                lastActive = upDown;

            if (lastActive != null && lastActive.IsHighestUnit)
            {
                double result = this._maxValue/lastActive.LowestUnitsNumber;
                lastActive.Maximum = result >= 7.9228162514264337593543950335E+28 ? Decimal.MaxValue : (decimal) result;
            }
        }

        /// <summary>
        /// Mirrors SetMaximumNumericUpDown for the lower bound, capping at Decimal.MinValue.
        /// </summary>
        private void SetMinimumNumericUpDown()
        {
            NumericUpDownWithUnit lastActive = null;
            foreach (NumericUpDownWithUnit upDown in this._numericUpDownCollection)
            {
                if (upDown.Active)
                    lastActive = upDown;
            }

            if (lastActive != null && lastActive.IsHighestUnit)
            {
                double result = this._minValue/lastActive.LowestUnitsNumber;
                lastActive.Minimum = result <= -7.9228162514264337593543950335E+28 ? Decimal.MinValue : (decimal) result;
            }
        }

        private void UpdateResetToZeroButton()
        {
            // The button is shown only when zero is not below the minimum.
            this.resetToZeroButton.Visible = (this._minValue <= 0 );
            if (this.resetToZeroButton.Visible)
            {
                // It is enabled only for an enabled, nonzero value; both comparisons are false for
                // zero.
                this.resetToZeroButton.Enabled = this.ValueEnabled && (this._value > 0 || this._value < 0);
            }
        }

        private void UpdateSeparatorPanel()
        {
            // The separator appears only when both the up-down row and at least one text box are
            // shown.
            this.separatorPanel.Visible = (this.UpDownsToDisplay != 0 &&
                                           this.TextBoxesToDisplay != TimeUnits.None);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.EscapePressed = true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private void resetToZeroButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Zero is applied only when it lies in range; with a null sender, SetValue would throw
            // otherwise.
            if (this._minValue <= 0 && this._maxValue >= 0)
                this.SetValue(null, 0);
        }

        private void TimeSpanInput_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Control.Visible reads false for the children of a control that is not shown, so a
            // measurement taken while hidden can miss them; the size is recomputed when the
            // control appears.
            if (this.Visible)
                this.SetMinimumSize();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns errorProvider1, so disposing it releases the error provider.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, loads their layout and text from resources, and wires every
        /// up-down's ValueChanged and every text box's TextChanged to the shared handlers; the
        /// wrappers built after it depend on these controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSpanInput));
            this.enabledCheckBox = new System.Windows.Forms.CheckBox();
            this.topPanel = new System.Windows.Forms.Panel();
            this.resetToZeroButton = new System.Windows.Forms.Button();
            this.valueUpDownPanel = new System.Windows.Forms.Panel();
            this.millisecondsUpDownLabel = new System.Windows.Forms.Label();
            this.millisecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.secondsUpDownLabel = new System.Windows.Forms.Label();
            this.secondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.minutesUpDownLabel = new System.Windows.Forms.Label();
            this.minutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.hoursUpDownLabel = new System.Windows.Forms.Label();
            this.hoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.daysUpDownLabel = new System.Windows.Forms.Label();
            this.daysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.daysPanel = new System.Windows.Forms.Panel();
            this.daysLabel = new System.Windows.Forms.Label();
            this.daysTextBox = new System.Windows.Forms.TextBox();
            this.hoursPanel = new System.Windows.Forms.Panel();
            this.hoursLabel = new System.Windows.Forms.Label();
            this.hoursTextBox = new System.Windows.Forms.TextBox();
            this.minutesPanel = new System.Windows.Forms.Panel();
            this.minutesLabel = new System.Windows.Forms.Label();
            this.minutesTextBox = new System.Windows.Forms.TextBox();
            this.secondsPanel = new System.Windows.Forms.Panel();
            this.secondsLabel = new System.Windows.Forms.Label();
            this.secondsTextBox = new System.Windows.Forms.TextBox();
            this.millisecondsPanel = new System.Windows.Forms.Panel();
            this.millisecondsLabel = new System.Windows.Forms.Label();
            this.millisecondsTextBox = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.separatorPanel = new System.Windows.Forms.Panel();
            this.linePanel = new System.Windows.Forms.Panel();
            this.topPanel.SuspendLayout();
            this.valueUpDownPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).BeginInit();
            this.daysPanel.SuspendLayout();
            this.hoursPanel.SuspendLayout();
            this.minutesPanel.SuspendLayout();
            this.secondsPanel.SuspendLayout();
            this.millisecondsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.separatorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // enabledCheckBox
            // 
            resources.ApplyResources(this.enabledCheckBox, "enabledCheckBox");
            this.enabledCheckBox.Checked = true;
            this.enabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.UseVisualStyleBackColor = true;
            this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
            this.enabledCheckBox.VisibleChanged += new System.EventHandler(this.enabledCheckBox_VisibleChanged);
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Controls.Add(this.resetToZeroButton);
            this.topPanel.Controls.Add(this.enabledCheckBox);
            this.topPanel.Name = "topPanel";
            // 
            // resetToZeroButton
            // 
            resources.ApplyResources(this.resetToZeroButton, "resetToZeroButton");
            this.resetToZeroButton.Name = "resetToZeroButton";
            this.resetToZeroButton.UseVisualStyleBackColor = true;
            this.resetToZeroButton.Click += new System.EventHandler(this.resetToZeroButton_Click);
            // 
            // valueUpDownPanel
            // 
            resources.ApplyResources(this.valueUpDownPanel, "valueUpDownPanel");
            this.valueUpDownPanel.Controls.Add(this.millisecondsUpDownLabel);
            this.valueUpDownPanel.Controls.Add(this.millisecondsNumericUpDown);
            this.valueUpDownPanel.Controls.Add(this.secondsUpDownLabel);
            this.valueUpDownPanel.Controls.Add(this.secondsNumericUpDown);
            this.valueUpDownPanel.Controls.Add(this.minutesUpDownLabel);
            this.valueUpDownPanel.Controls.Add(this.minutesNumericUpDown);
            this.valueUpDownPanel.Controls.Add(this.hoursUpDownLabel);
            this.valueUpDownPanel.Controls.Add(this.hoursNumericUpDown);
            this.valueUpDownPanel.Controls.Add(this.daysUpDownLabel);
            this.valueUpDownPanel.Controls.Add(this.daysNumericUpDown);
            this.valueUpDownPanel.Name = "valueUpDownPanel";
            // 
            // millisecondsUpDownLabel
            // 
            resources.ApplyResources(this.millisecondsUpDownLabel, "millisecondsUpDownLabel");
            this.millisecondsUpDownLabel.Name = "millisecondsUpDownLabel";
            // 
            // millisecondsNumericUpDown
            // 
            this.millisecondsNumericUpDown.DecimalPlaces = 3;
            resources.ApplyResources(this.millisecondsNumericUpDown, "millisecondsNumericUpDown");
            this.millisecondsNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
            this.millisecondsNumericUpDown.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            196608});
            this.millisecondsNumericUpDown.Name = "millisecondsNumericUpDown";
            this.millisecondsNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
            // 
            // secondsUpDownLabel
            // 
            resources.ApplyResources(this.secondsUpDownLabel, "secondsUpDownLabel");
            this.secondsUpDownLabel.Name = "secondsUpDownLabel";
            // 
            // secondsNumericUpDown
            // 
            resources.ApplyResources(this.secondsNumericUpDown, "secondsNumericUpDown");
            this.secondsNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
            this.secondsNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.secondsNumericUpDown.Name = "secondsNumericUpDown";
            this.secondsNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
            // 
            // minutesUpDownLabel
            // 
            resources.ApplyResources(this.minutesUpDownLabel, "minutesUpDownLabel");
            this.minutesUpDownLabel.Name = "minutesUpDownLabel";
            // 
            // minutesNumericUpDown
            // 
            resources.ApplyResources(this.minutesNumericUpDown, "minutesNumericUpDown");
            this.minutesNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
            this.minutesNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.minutesNumericUpDown.Name = "minutesNumericUpDown";
            this.minutesNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
            // 
            // hoursUpDownLabel
            // 
            resources.ApplyResources(this.hoursUpDownLabel, "hoursUpDownLabel");
            this.hoursUpDownLabel.Name = "hoursUpDownLabel";
            // 
            // hoursNumericUpDown
            // 
            resources.ApplyResources(this.hoursNumericUpDown, "hoursNumericUpDown");
            this.hoursNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
            this.hoursNumericUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.hoursNumericUpDown.Name = "hoursNumericUpDown";
            this.hoursNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
            // 
            // daysUpDownLabel
            // 
            resources.ApplyResources(this.daysUpDownLabel, "daysUpDownLabel");
            this.daysUpDownLabel.Name = "daysUpDownLabel";
            // 
            // daysNumericUpDown
            // 
            resources.ApplyResources(this.daysNumericUpDown, "daysNumericUpDown");
            this.daysNumericUpDown.ForeColor = System.Drawing.SystemColors.WindowText;
            this.daysNumericUpDown.Name = "daysNumericUpDown";
            this.daysNumericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
            // 
            // daysPanel
            // 
            resources.ApplyResources(this.daysPanel, "daysPanel");
            this.daysPanel.Controls.Add(this.daysLabel);
            this.daysPanel.Controls.Add(this.daysTextBox);
            this.daysPanel.Name = "daysPanel";
            // 
            // daysLabel
            // 
            resources.ApplyResources(this.daysLabel, "daysLabel");
            this.daysLabel.Name = "daysLabel";
            // 
            // daysTextBox
            // 
            resources.ApplyResources(this.daysTextBox, "daysTextBox");
            this.daysTextBox.Name = "daysTextBox";
            this.daysTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // hoursPanel
            // 
            resources.ApplyResources(this.hoursPanel, "hoursPanel");
            this.hoursPanel.Controls.Add(this.hoursLabel);
            this.hoursPanel.Controls.Add(this.hoursTextBox);
            this.hoursPanel.Name = "hoursPanel";
            // 
            // hoursLabel
            // 
            resources.ApplyResources(this.hoursLabel, "hoursLabel");
            this.hoursLabel.Name = "hoursLabel";
            // 
            // hoursTextBox
            // 
            resources.ApplyResources(this.hoursTextBox, "hoursTextBox");
            this.hoursTextBox.Name = "hoursTextBox";
            this.hoursTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // minutesPanel
            // 
            resources.ApplyResources(this.minutesPanel, "minutesPanel");
            this.minutesPanel.Controls.Add(this.minutesLabel);
            this.minutesPanel.Controls.Add(this.minutesTextBox);
            this.minutesPanel.Name = "minutesPanel";
            // 
            // minutesLabel
            // 
            resources.ApplyResources(this.minutesLabel, "minutesLabel");
            this.minutesLabel.Name = "minutesLabel";
            // 
            // minutesTextBox
            // 
            resources.ApplyResources(this.minutesTextBox, "minutesTextBox");
            this.minutesTextBox.Name = "minutesTextBox";
            this.minutesTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // secondsPanel
            // 
            resources.ApplyResources(this.secondsPanel, "secondsPanel");
            this.secondsPanel.Controls.Add(this.secondsLabel);
            this.secondsPanel.Controls.Add(this.secondsTextBox);
            this.secondsPanel.Name = "secondsPanel";
            // 
            // secondsLabel
            // 
            resources.ApplyResources(this.secondsLabel, "secondsLabel");
            this.secondsLabel.Name = "secondsLabel";
            // 
            // secondsTextBox
            // 
            resources.ApplyResources(this.secondsTextBox, "secondsTextBox");
            this.secondsTextBox.Name = "secondsTextBox";
            this.secondsTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // millisecondsPanel
            // 
            resources.ApplyResources(this.millisecondsPanel, "millisecondsPanel");
            this.millisecondsPanel.Controls.Add(this.millisecondsLabel);
            this.millisecondsPanel.Controls.Add(this.millisecondsTextBox);
            this.millisecondsPanel.Name = "millisecondsPanel";
            // 
            // millisecondsLabel
            // 
            resources.ApplyResources(this.millisecondsLabel, "millisecondsLabel");
            this.millisecondsLabel.Name = "millisecondsLabel";
            // 
            // millisecondsTextBox
            // 
            resources.ApplyResources(this.millisecondsTextBox, "millisecondsTextBox");
            this.millisecondsTextBox.Name = "millisecondsTextBox";
            this.millisecondsTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // separatorPanel
            // 
            this.separatorPanel.Controls.Add(this.linePanel);
            resources.ApplyResources(this.separatorPanel, "separatorPanel");
            this.separatorPanel.Name = "separatorPanel";
            // 
            // linePanel
            // 
            this.linePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.linePanel, "linePanel");
            this.linePanel.Name = "linePanel";
            // 
            // TimeSpanInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.millisecondsPanel);
            this.Controls.Add(this.secondsPanel);
            this.Controls.Add(this.minutesPanel);
            this.Controls.Add(this.hoursPanel);
            this.Controls.Add(this.daysPanel);
            this.Controls.Add(this.separatorPanel);
            this.Controls.Add(this.valueUpDownPanel);
            this.Controls.Add(this.topPanel);
            this.MinimumSize = new System.Drawing.Size(327, 156);
            this.Name = "TimeSpanInput";
            this.SizeChanged += new System.EventHandler(this.TimeSpanInput_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.TimeSpanInput_VisibleChanged);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.valueUpDownPanel.ResumeLayout(false);
            this.valueUpDownPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.millisecondsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysNumericUpDown)).EndInit();
            this.daysPanel.ResumeLayout(false);
            this.daysPanel.PerformLayout();
            this.hoursPanel.ResumeLayout(false);
            this.hoursPanel.PerformLayout();
            this.minutesPanel.ResumeLayout(false);
            this.minutesPanel.PerformLayout();
            this.secondsPanel.ResumeLayout(false);
            this.secondsPanel.PerformLayout();
            this.millisecondsPanel.ResumeLayout(false);
            this.millisecondsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.separatorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [CanBeNull] private System.ComponentModel.IContainer components;
        [NotNull] private System.Windows.Forms.CheckBox enabledCheckBox;
        [NotNull] private System.Windows.Forms.Panel topPanel;
        [NotNull] private System.Windows.Forms.Panel valueUpDownPanel;
        [NotNull] private System.Windows.Forms.Label millisecondsUpDownLabel;
        [NotNull] private System.Windows.Forms.NumericUpDown millisecondsNumericUpDown;
        [NotNull] private System.Windows.Forms.Label secondsUpDownLabel;
        [NotNull] private System.Windows.Forms.NumericUpDown secondsNumericUpDown;
        [NotNull] private System.Windows.Forms.Label minutesUpDownLabel;
        [NotNull] private System.Windows.Forms.NumericUpDown minutesNumericUpDown;
        [NotNull] private System.Windows.Forms.Label hoursUpDownLabel;
        [NotNull] private System.Windows.Forms.NumericUpDown hoursNumericUpDown;
        [NotNull] private System.Windows.Forms.Label daysUpDownLabel;
        [NotNull] private System.Windows.Forms.NumericUpDown daysNumericUpDown;
        [NotNull] private System.Windows.Forms.Panel daysPanel;
        [NotNull] private System.Windows.Forms.Label daysLabel;
        [NotNull] private System.Windows.Forms.TextBox daysTextBox;
        [NotNull] private System.Windows.Forms.Panel hoursPanel;
        [NotNull] private System.Windows.Forms.Label hoursLabel;
        [NotNull] private System.Windows.Forms.TextBox hoursTextBox;
        [NotNull] private System.Windows.Forms.Panel minutesPanel;
        [NotNull] private System.Windows.Forms.Label minutesLabel;
        [NotNull] private System.Windows.Forms.TextBox minutesTextBox;
        [NotNull] private System.Windows.Forms.Panel secondsPanel;
        [NotNull] private System.Windows.Forms.Label secondsLabel;
        [NotNull] private System.Windows.Forms.TextBox secondsTextBox;
        [NotNull] private System.Windows.Forms.Panel millisecondsPanel;
        [NotNull] private System.Windows.Forms.Label millisecondsLabel;
        [NotNull] private System.Windows.Forms.TextBox millisecondsTextBox;
        /// <summary>
        /// Shared by all ten wrappers to show validation messages next to the edited control.
        /// </summary>
        [NotNull] private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// Visibility and enabled state are managed only by UpdateResetToZeroButton.
        /// </summary>
        [NotNull] private System.Windows.Forms.Button resetToZeroButton;
        /// <summary>
        /// Shown or hidden by UpdateSeparatorPanel; linePanel inside it draws the dividing line.
        /// </summary>
        [NotNull] private System.Windows.Forms.Panel separatorPanel;
        [NotNull] private System.Windows.Forms.Panel linePanel;
    }
}
