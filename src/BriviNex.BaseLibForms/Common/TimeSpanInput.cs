/*
 * Lets a user enter a duration, held as one double in milliseconds, through two synchronized
 * groups of controls. Numeric up-downs split the value into days, hours, minutes, seconds and
 * milliseconds parts, while each text box shows the whole value in its own unit. Every edit,
 * whether typed or set in code, goes through SetValue, which checks MinValue and MaxValue, stores
 * the value and pushes it to every other control. Display properties choose which units are active
 * and then rework the lowest and highest units, decimal places, centering and minimum size. Range
 * checks and layout fixes run only after EndInit; before that, settings are only stored.
 */
using System;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Time;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Design;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a control for entering of the time span.
    /// </summary>
    [ComVisible(false)]
    [DisplayName("Time Span Input")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    [Designable]
    public class TimeSpanInput : UserControl, ISupportInitialize
    {
        // Name of the "Configuration" property category.
        private const string ConfigurationCategory = "Configuration";

        // Epsilon for comparison of double values.
        private const double Epsilon = 5E-324;

        /// <summary>
        /// Indicates whether the control is fully initialized.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Holds the value of the "AllowDisabling" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowDisabling = true;

        /// <summary>
        /// Holds the value of the "AllowResetting" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowResetting = true;

        /// <summary>
        /// Holds the value of the "DisabledValue" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _disabledValue;

        /// <summary>
        /// Holds the value of the "UpDownsToDisplay" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeUnitsCombination _upDownsToDisplay;

        /// <summary>
        /// Holds the value of the "TextBoxesToDisplay" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private TimeUnits _textBoxesToDisplay;

        /// <summary>
        /// Holds the value of the "ShowEqualSigns" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showEqualSigns;

        /// <summary>
        /// Holds the value of the "ValueEnabled" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueEnabled;

        /// <summary>
        /// Holds the value of the "MaxValue" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _maxValue;

        /// <summary>
        /// Holds the value of the "LastUnitDecimalPlaces" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _lastUnitDecimalPlaces;

        /// <summary>
        /// Secondary value for reinitializing.
        /// </summary>
        private bool _callLastUnitDecimalPlacesAfterInitialize;

        /// <summary>
        /// Holds the value of the "MinValue" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minValue;

        /// <summary>
        /// Holds the value of the "AutoMinimumSize" property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Size _autoMinimumSize;

        /// <summary>
        /// Holds the value of the "Value" property.
        /// </summary>
        private double _value;

	    /// <summary>
	    /// Up down controls.
	    /// </summary>
	    [NotNull]
	    private readonly IEnumerable<NumericUpDownWithUnit> _numericUpDownCollection;

        /// <summary>
        /// Text box controls.
        /// </summary>
        [NotNull] 
        private readonly IEnumerable<TextBoxWithUnit> _textBoxCollection;

	    /// <summary>
	    /// AutoSize property value.
	    /// </summary>
	    private readonly bool _initialAutoSize;

        /// <summary>
        /// MinimumSize property value.
        /// </summary>
        private readonly Size _initialMinimumSize;
        
        /// <summary>
        /// Padding property value.
        /// </summary>
        private readonly Padding _initialPadding;

        /// <summary>
        /// Size property value.
        /// </summary>
        private readonly Size _initialSize;

        /// <summary>
        /// EnabledText property value.
        /// </summary>
        [NotNull]
        private readonly string _initialEnabledText;

        /// <summary>
        /// ResetToZeroText property value.
        /// </summary>
        [NotNull]
        private readonly string _initialResetToZeroText;

        /// <summary>
        /// List of initialized controls.
        /// </summary>
        [NotNull] [ItemNotNull] 
        private readonly List<Control> _initialControls = new List<Control>();

        /// <summary>
        /// Indicates whether the enabled check box is being changed.
        /// </summary>
        private bool _enableCheckBoxChanging;

        /// <summary>
        /// Indicates whether the text boxes are initialized.
        /// </summary>
        private readonly bool _textBoxesAreInitialized;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeSpanInput() {
            // Must come first: every following step reads the child controls that the designer
            // code creates and sizes from resources.
            InitializeComponent();                                                                                      
            // These values are captured after the designer resources are applied. The Reset* and
            // ShouldSerialize* methods compare against them, so the designer stores only what
            // differs from this starting state.
            _initialAutoSize = AutoSize;
            _initialMinimumSize = MinimumSize;
            _initialPadding = Padding;
            _initialSize = Size;
            _initialEnabledText = EnabledText;
            _initialResetToZeroText = ResetToZeroText;
            // Add initial controls to a list.                                    
            foreach (Control control in Controls) {
                // Snapshot of the child order as the designer added it.
                // AfterVisibleControlsChanged compares the live Controls list against this list
                // and restores this exact order when they differ.
                _initialControls.Add(control);
            }
            //
            UpDown1 = new NumericUpDownWithUnit(
                numericUpDown:daysNumericUpDown,
                timeUnit:TimeUnits.Days,
                label:daysUpDownLabel,
                errorProvider:errorProvider1,
                maximum:decimal.MaxValue,
                digitPlacesIfNoHighestUnit: 3,
                digitPlacesIfHighestUnit: 3,
                decimalPlacesIfLowestUnit:3,
                lowestUnitsNumber:TimeSpanUtility.MillisecondsPerDay,
                unitsNumberInHigher:1,
                isLabelHighlighted: false,
                isValueHighlighted: false) {IsHighestUnit = true, Active = true};
            // The days up-down starts as the highest unit, so its cap is decimal.MaxValue rather
            // than a fixed count. SetMaximumNumericUpDown later lowers that cap from MaxValue.
            UpDown1.EndInit();
            //
            UpDown2 = new NumericUpDownWithUnit(
                numericUpDown: hoursNumericUpDown,
                timeUnit: TimeUnits.Hours,
                label: hoursUpDownLabel,
                errorProvider: errorProvider1,
                maximum: 23,
                digitPlacesIfNoHighestUnit: 2,
                digitPlacesIfHighestUnit: 2,
                decimalPlacesIfLowestUnit: 4,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerHour,
                unitsNumberInHigher: 24,
                isLabelHighlighted: false,
                isValueHighlighted: false) {Active = true};
            // Each lower up-down is capped one below its unitsNumberInHigher: 23 for 24 hours, 59
            // for 60 minutes or seconds, and 999 for 1000 milliseconds. A full count therefore
            // always carries into the next unit.
            UpDown2.EndInit();
            //
            UpDown3 = new NumericUpDownWithUnit(
                numericUpDown: minutesNumericUpDown,
                timeUnit: TimeUnits.Minutes,
                label: minutesUpDownLabel,
                errorProvider: errorProvider1,
                maximum: 59,
                digitPlacesIfNoHighestUnit: 2,
                digitPlacesIfHighestUnit: 2,
                decimalPlacesIfLowestUnit: 6,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerMinute,
                unitsNumberInHigher: 60,
                isLabelHighlighted: false,
                isValueHighlighted: false) { Active = true };
            UpDown3.EndInit();
            //
            UpDown4 = new NumericUpDownWithUnit(
                numericUpDown: secondsNumericUpDown,
                timeUnit: TimeUnits.Seconds,
                label: secondsUpDownLabel,
                errorProvider: errorProvider1,
                maximum: 59,
                digitPlacesIfNoHighestUnit: 2,
                digitPlacesIfHighestUnit: 2,
                decimalPlacesIfLowestUnit: 8,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerSecond,
                unitsNumberInHigher: 60,
                isLabelHighlighted: false,
                isValueHighlighted: false) { Active = true };
            UpDown4.EndInit();
            //
            UpDown5 = new NumericUpDownWithUnit(
                numericUpDown: millisecondsNumericUpDown,
                timeUnit: TimeUnits.Milliseconds,
                label: millisecondsUpDownLabel,
                errorProvider: errorProvider1,
                maximum: 999,
                digitPlacesIfNoHighestUnit: 3,
                digitPlacesIfHighestUnit: 3,
                decimalPlacesIfLowestUnit: 11,
                lowestUnitsNumber: 1,
                unitsNumberInHigher: TimeSpanUtility.MillisecondsPerSecond,
                isLabelHighlighted: false,
                isValueHighlighted: false) {IsLowestUnit = true, Active = true};
            // Milliseconds starts as the lowest unit with lowestUnitsNumber 1, so _value is
            // counted directly in this unit. The array below lists the up-downs from milliseconds
            // up to days, so a "first active" search finds the lowest shown unit and a "last
            // active" search finds the highest.
            UpDown5.EndInit();
            //
            _numericUpDownCollection = new[] {UpDown5, UpDown4, UpDown3, UpDown2, UpDown1};
            //
            TextBox1 = new TextBoxWithUnit(
                textBox: daysTextBox,
                timeUnit: TimeUnits.Days,
                label: daysLabel,
                label2: daysPrefixLabel,
                parent: daysPanel,
                errorProvider: errorProvider1,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerDay,
                decimalPlaces: 11,
                isLabelHighlighted: false,
                isValueHighlighted: false);
            // Unlike an up-down, a text box shows the entire value in its own unit, which is why
            // each one carries its own decimalPlaces rather than a maximum.
            TextBox1.EndInit();
            //
            TextBox2 = new TextBoxWithUnit(
                textBox: hoursTextBox,
                timeUnit: TimeUnits.Hours,
                label: hoursLabel,
                label2: hoursPrefixLabel,
                parent: hoursPanel,
                errorProvider: errorProvider1,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerHour,
                decimalPlaces: 10,
                isLabelHighlighted: false,
                isValueHighlighted: false);
            TextBox2.EndInit();
            //
            TextBox3 = new TextBoxWithUnit(
                textBox: minutesTextBox,
                timeUnit: TimeUnits.Minutes,
                label: minutesLabel,
                label2: minutesPrefixLabel,
                parent: minutesPanel,
                errorProvider: errorProvider1,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerMinute,
                decimalPlaces: 8,
                isLabelHighlighted: false,
                isValueHighlighted: false);
            TextBox3.EndInit();
            //
            TextBox4 = new TextBoxWithUnit(
                textBox: secondsTextBox,
                timeUnit: TimeUnits.Seconds,
                label: secondsLabel,
                label2: secondsPrefixLabel,
                parent: secondsPanel,
                errorProvider: errorProvider1,
                lowestUnitsNumber: TimeSpanUtility.MillisecondsPerSecond,
                decimalPlaces: 6,
                isLabelHighlighted: false,
                isValueHighlighted: false);
            TextBox4.EndInit();
            //
            TextBox5 = new TextBoxWithUnit(
                textBox: millisecondsTextBox,
                timeUnit: TimeUnits.Milliseconds,
                label: millisecondsLabel,
                label2: millisecondsPrefixLabel,
                parent: millisecondsPanel,
                errorProvider: errorProvider1,
                lowestUnitsNumber: 1,
                decimalPlaces: 3,
                isLabelHighlighted: false,
                isValueHighlighted: false);
            // The text box array is also ordered from milliseconds up to days. UpdatePrefixLabels
            // and LastUnitDecimalPlacesChanged depend on that order.
            TextBox5.EndInit();
            //
            _textBoxCollection = new[] {TextBox5, TextBox4, TextBox3, TextBox2, TextBox1};
            //
            _textBoxesAreInitialized = true;
            
            // Runs only once both collections and _textBoxesAreInitialized are set, so any setter
            // of this class that iterates the wrappers or centers the text boxes finds them in
            // place. _isInitialized is still false here, so range checks and
            // AfterVisibleControlsChanged are skipped.
            this.ResetPropertiesUsingDefaultAttributes();
            // Called directly with null arguments to center the text boxes now that their wrappers
            // exist. Size events raised during InitializeComponent returned early.
            TimeSpanInput_SizeChanged(null, null);
            // A null sender means no control is skipped, so every up-down and text box shows the
            // starting _value.
            DisplayValue(null);
        }

        /// <summary>
        /// Indicates whether it is possible to use the disabled value.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(false)]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Allow Disabling")]
        public bool AllowDisabling
        {
             // Plain read of the stored flag; the setter below does all the work.
             get { return _allowDisabling; }
             set
             {
                 // Reacts only to a real change. AllowDisablingChanged re-enables the value, so
                 // turning disabling off never leaves the control in the disabled state.
                 if (_allowDisabling != value) {
                     _allowDisabling = value;
                     // Shows or hides the Enabled check box and reworks the reset button and
                     // layout.
                     AllowDisablingChanged();
                 }
             }
        }

        /// <summary>
        /// Indicates whether reset button is displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(true)]
        [Description("Indicates whether reset button is displayed.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Allow Resetting")]
        public bool AllowResetting
        {
            // Plain read of the stored flag.
            get { return _allowResetting; }
            set
            {
                // Reacts only to a real change: the reset button's visibility depends on this
                // flag, and the control's minimum size depends on which buttons are visible.
                if (_allowResetting != value) {
                    _allowResetting = value;
                    // Visibility must be updated before AfterVisibleControlsChanged, because
                    // CalculateMinimumSize only counts the button when it is visible.
                    UpdateResetToZeroButton();
                    AfterVisibleControlsChanged();
                }
            }
        }
        
        /// <summary>
        /// Property is not relevant.     
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("This property is not relevant for this class.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Auto-Size")]
        public new bool AutoSize
        { 
            // Behaves exactly like the base property. The redeclaration only carries the designer
            // attributes above, and the Reset and ShouldSerialize pair further down compares it
            // with its starting value.
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }
        
        /// <summary>
        /// Indicates whether it is possible to use the disabled value.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(-1d)]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [DisplayName("Disabled Value")]
        public double DisabledValue
        {
            // Returns the stored disabled value whether or not the value is currently disabled.
            get { return _disabledValue;}
            set
            {
                // Stored without a range check, because the disabled value is returned by
                // DoubleValue in place of _value and is never tested against MinValue or MaxValue.
                _disabledValue = value;
                // With Epsilon being the smallest positive double, this test holds only for an
                // exact match. If the current value equals the new disabled value, the value is
                // switched off through the ValueEnabled setter, which throws when AllowDisabling
                // is false.
                if (Math.Abs(_disabledValue - _value) < Epsilon)
                    ValueEnabled = false;
                // The reset button hides itself when the disabled value is exactly 0 and disabling
                // is allowed, so it is re-evaluated on every assignment.
                UpdateResetToZeroButton();
                AfterVisibleControlsChanged();
            }
        }
        
        /// <summary>
        /// The current value of the time span input control, in milliseconds.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0d)]
        [Description("The current value of the time span input control.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Double Value")]
        public double DoubleValue
        {
            // While disabled, callers read DisabledValue instead of the edited value. The edited
            // value is kept, so enabling again restores it.
            get { return _valueEnabled ? _value : _disabledValue;}
            // A null sender means SetValue rethrows a range error instead of showing it on a
            // control. A value equal to the current one changes nothing.
            set { SetValue(null, value); }
        }

        /// <summary>
        /// Indicates which time unit controls are displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(TimeUnitsCombination.All)]
        [Description("Indicates which time unit controls are displayed.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Up-downs To Display")]
        public TimeUnitsCombination UpDownsToDisplay
        {
            // Plain read of the stored mask.
            get { return _upDownsToDisplay; }
            set
            {
                // Only a real change reworks the up-downs. Setting the same mask again does not
                // recompute the layout or the decimal places.
                if (_upDownsToDisplay != value) {
                    _upDownsToDisplay = value;
                    // Recomputes the lowest and highest up-downs, the maximum, the decimal places
                    // and the layout from the new mask.
                    UpDownToDisplayChanged();
                }
            }
        }

        /// <summary>
        /// Indicates which time unit controls are displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(TimeUnits.All)]
        [Description("Indicates which time unit controls are displayed.")]
        [Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Text Boxes To Display")]
        public TimeUnits TextBoxesToDisplay
        {
            // Plain read of the stored flags.
            get { return _textBoxesToDisplay; }
            set
            {
                // Only a real change updates the text boxes, their prefix labels, their decimal
                // places and the layout.
                if (_textBoxesToDisplay != value) {
                    _textBoxesToDisplay = value;
                    // Updates text box activity, prefix labels, decimal places and layout from the
                    // new flags.
                    TextBoxToDisplayChanged();
                }
            }
        }
        
        /// <summary>
        /// Indicates whether equal signs are displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(true)]
        [Description("Indicates whether equal signs are displayed.")]
        [DisplayName("Show Equal Signs")]
        public bool ShowEqualSigns
        {
            // Plain read of the stored flag.
            get { return _showEqualSigns; }
            set
            {
                // Only a real change recomputes the prefix labels and re-centers the text boxes.
                if (_showEqualSigns != value) {
                    _showEqualSigns = value;
                    // Recomputes which prefix labels show, then redoes the text box layout.
                    ShowEqualSignsChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether it is enabled display value.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(true)]
        [Description("Indicates whether it is enabled display value.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Value Enabled")]
        public bool ValueEnabled
        {
            // Plain read of the stored flag.
            get { return _valueEnabled; }
            set
            {
                if (_valueEnabled != value) {
                    // Disabling is refused when AllowDisabling is false. Enabling is always
                    // accepted, and assigning the current value passes without any check.
                    if (!_allowDisabling && !value)
                        throw new ArgumentException("Disabling is not allowed.")
                            .SetErrorId("BriviNex.{68FDC841}");

                    // The field is written before ValueEnabledChanged, so the check box and
                    // wrappers read the new state.
                    _valueEnabled = value;
                    ValueEnabledChanged();
                }
            }
        }

        /// <summary>
        /// The current value of the time span input control, in milliseconds.
        /// </summary>
        [Category("Appearance")]
        [Browsable(false)]
        [DefaultValue(0)]
        [Description("The current value of the time span input control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public int Int32Value
        {
            // Convert.ToInt32 rounds a double to the nearest integer, with ties going to the even
            // number: 2.5 ms reads as 2 and 3.5 ms as 4. It throws OverflowException outside the
            // Int32 range. While disabled, it converts DisabledValue.
            get{ return Convert.ToInt32(DoubleValue); }
            // Widens to double and goes through DoubleValue, so the same range checks apply.
            set{ DoubleValue = value; }
        }
        

        /// <summary>
        /// The current value of the time span input control, in milliseconds.
        /// </summary>
        [Category("Appearance")]
        [Browsable(false)]
        [DefaultValue(0)]
        [Description("The current value of the time span input control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public long Int64Value
        {
            // Same rounding as Int32Value, but with the Int64 range.
            get{ return Convert.ToInt64(DoubleValue); }
            // Goes through DoubleValue and SetValue. Very large longs may lose precision when
            // widened to double.
            set{ DoubleValue = value; }
        }

        /// <summary>
        /// Indicates the number of last unit decimal places to display.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(3)]
        [Description("Indicates the number of last unit decimal places to display.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Last Unit Decimal Places")]
        public int LastUnitDecimalPlaces
        {
            // Returns the requested count, which may differ from what the controls show until
            // EndInit applies it.
            get { return _lastUnitDecimalPlaces; }
            // A public set is neither internal nor forced: it applies only on change and relays
            // out afterwards.
            set { SetLastUnitDecimalPlaces(value, false, false); }
        }

        /// <summary>
        /// Indicates the maximum value for the time span input control, in milliseconds.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(7.922816251426434E+28)]
        [Description("Indicates the maximum value for the time span input control.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Max Value")]
        public double MaxValue
        {
            // Plain read of the stored limit.
            get { return _maxValue; }
            set
            {
                // Before EndInit a new limit is only stored, so the designer can set MinValue and
                // MaxValue in any order. EndInit checks them together.
                if (_isInitialized) {
                    // Throws when the new maximum is below MinValue, or when the highest shown
                    // up-down cannot reach it.
                    TestMaxValue(value);
                    // Clamps the current value down before the limit is stored. The check inside
                    // SetValue still uses the old limit, which the new value is below, so it
                    // passes.
                    if (_value > value)
                        SetValue(null, value);
                }
                // The limit is stored even before initialization, so EndInit can validate it.
                _maxValue = value;
                // Only the highest active up-down gets a derived Maximum; the lower ones keep
                // their fixed carries.
                SetMaximumNumericUpDown();
                // The up-down width may change with its range, so the minimum size is redone.
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// Indicates the minimum value for the time span input control.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(0d)]
        [Description("Indicates the minimum value for the time span input control.")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Min Value")]
        public double MinValue
        {
            // Plain read of the stored limit.
            get { return _minValue; }
            set
            {
                // Before EndInit a new minimum is only stored; EndInit checks it against MaxValue
                // and zero.
                if (_isInitialized) {
                    // Throws when the new minimum is above MaxValue or below zero.
                    TestMinValue(value);
                    // Raises the current value to the new minimum while the old minimum is still
                    // stored, so the check inside SetValue passes.
                    if (_value < value)
                        SetValue(null, value);
                }
                // The limit is stored even before initialization, so EndInit can validate it.
                _minValue = value;
                // Only the highest active up-down gets a derived Minimum.
                SetMinimumNumericUpDown();
                // The reset button shows only while 0 is at or above MinValue, so a positive
                // minimum hides it.
                UpdateResetToZeroButton();
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the size that is the lower limit that TimeSpanInput can
        /// specify for auto size mode.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets the size that is the lower limit that TimeSpanInput can specify for auto size mode.")]
        [DefaultValue(typeof(Size), "0, 0")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Auto Minimum Size")]
        public Size AutoMinimumSize
        {
            // Plain read of the stored floor.
            get { return _autoMinimumSize; }
            set
            {
                // A floor for the computed minimum size: CalculateMinimumSize takes the larger of
                // this and the measured size in each dimension.
                _autoMinimumSize = value;
                // Reapplies the minimum size, but only after EndInit.
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// Gets or sets text associated with the Enabled check box.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Text associated with the Enabled check box.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Localizable(true)]
        [LocalizationRequired]
        [NotNull]
        [DisplayName("Enabled Text")]
        public string EnabledText
        {
            // The ?? "" keeps the non-null contract even if the check box text is null.
            get { return enabledCheckBox.Text ?? ""; }
            set
            {
                // Null is rejected with an exception rather than stored, which matches the
                // InvalidValue attribute above.
                Always.RequiresNotNull(value, nameof(value));
                enabledCheckBox.Text = value;
            }
        }
        
        /// <summary>
        /// Gets or sets text associated with the Reset To Zero button.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Text associated with the Reset To Zero button.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Localizable(true)]
        [LocalizationRequired]
        [NotNull]
        [DisplayName("Reset To Zero Text")]
        public string ResetToZeroText
        {
            // The ?? "" keeps the non-null contract for the button text.
            get { return resetToZeroButton.Text ?? ""; }
            set
            {
                // Null is rejected before the button text is touched.
                Always.RequiresNotNull(value, nameof(value));
                resetToZeroButton.Text = value;
            }
        }
        
        /// <summary>
        /// Up down for days.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Days up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private NumericUpDownWithUnit UpDown1 { get; }

        /// <summary>
        /// Up down for hours.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Hours up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private NumericUpDownWithUnit UpDown2 { get; }

        /// <summary>
        /// Up down for minutes.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Minutes up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private NumericUpDownWithUnit UpDown3 { get; }

        /// <summary>
        /// Up down for seconds.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Seconds up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private NumericUpDownWithUnit UpDown4 { get; }

        /// <summary>
        /// Up down for milliseconds.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Milliseconds up down.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private NumericUpDownWithUnit UpDown5 { get; }

        /// <summary>
        /// Text box for days.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Days text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private TextBoxWithUnit TextBox1 { get; }

        /// <summary>
        /// Text box for hours.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Hours text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private TextBoxWithUnit TextBox2 { get; }
        
        /// <summary>
        /// Text box for minutes.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Minutes text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private TextBoxWithUnit TextBox3 { get; }
        
        /// <summary>
        /// Text box for seconds.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Seconds text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private TextBoxWithUnit TextBox4 { get; }
        
        /// <summary>
        /// Text box for milliseconds.
        /// </summary>
        [Category(ConfigurationCategory)]
        [Description("Milliseconds text box.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        private TextBoxWithUnit TextBox5 { get; }

        /// <summary>
        /// Indicates whether Escape key was pressed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool EscapePressed { get; private set; }

        /// <summary>
        /// This method is required by the interface.
        /// </summary>
        public void BeginInit() {
            // Turns off range checks, deferred decimal places and layout fixes until EndInit. This
            // allows properties to be set in any order.
            _isInitialized = false;
        }
        
        /// <summary>
        /// This method is required by the interface.
        /// </summary>
        public void EndInit() {
            // From here on, setters validate immediately and AfterVisibleControlsChanged does its
            // work.
            _isInitialized = true;
            // Each initialization pass starts with no recorded Escape press.
            EscapePressed = false;
            // The order matters. MinValue is checked first (against MaxValue and zero), then
            // MaxValue (against the up-down range), then the value against both. Any inconsistency
            // set during initialization throws ArgumentOutOfRangeException here.
            TestMinValue(_minValue);
            TestMaxValue(_maxValue);
            // The value set before initialization was never checked. An out-of-range value throws
            // here; it is not clamped.
            TestValue(_value);
            // Highlighting is turned on only now, so the many changes made during setup do not
            // trigger it.
            foreach (NumericUpDownWithUnit u in _numericUpDownCollection)
                u.EnableHighlighting();
            foreach (TextBoxWithUnit t in _textBoxCollection)
                t.EnableHighlighting();
            // Applies a LastUnitDecimalPlaces value that SetLastUnitDecimalPlaces stored while
            // uninitialized. The flag is cleared afterwards, so this runs only once per deferral.
            if (_callLastUnitDecimalPlacesAfterInitialize) {
                LastUnitDecimalPlacesChanged(true);
                _callLastUnitDecimalPlacesAfterInitialize = false;
            }
            // Restores the child order and computes the minimum size, which were skipped while
            // uninitialized.
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// Centers control.
        /// </summary>
        private void TimeSpanInput_SizeChanged([CanBeNull] object sender, [CanBeNull] EventArgs e) {
            // Every resize re-centers the text boxes. CenterControl returns early until the text
            // box wrappers exist.
            CenterControl(true);
        }

        /// <summary>
        /// Handles event when the check box was changed.
        /// </summary>
        private void enabledCheckBox_CheckedChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Skips the echo caused when ValueEnabledChanged sets Checked itself. Only a user
            // toggle gets through.
            if (!_enableCheckBoxChanging) {                                                    
                // Writes the field directly and calls ValueEnabledChanged, which sets Checked to
                // the same value under the guard and passes the state on to the wrappers.
                if (_valueEnabled != enabledCheckBox.Checked) {
                    _valueEnabled = enabledCheckBox.Checked;
                    ValueEnabledChanged();
                }
            }
        }

        /// <summary>
        /// Fixes visibility of the check box.
        /// </summary>
        private void enabledCheckBox_VisibleChanged([CanBeNull] object sender, [CanBeNull] EventArgs e) {
            // Reuses the sync logic so the field follows the check box state after its visibility
            // changes. With equal states nothing happens.
            enabledCheckBox_CheckedChanged(sender, e);
        }


        /// <summary>
        /// Object invariant method.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant() {
        }

        /// <summary>
        /// Sets the <see cref="LastUnitDecimalPlaces"/> property.
        /// </summary>
        private void SetLastUnitDecimalPlaces(int value, bool internalUse, bool force) {
            // force reapplies a value equal to the current one. UpDownToDisplayChanged needs this
            // because the lowest unit may have changed while the count stayed the same.
            if (force || _lastUnitDecimalPlaces != value) {
                _lastUnitDecimalPlaces = value;
                // Before EndInit the change is only flagged, because the wrappers' decimal places
                // are worked out once the setup is complete.
                if (_isInitialized) LastUnitDecimalPlacesChanged(true);
                else _callLastUnitDecimalPlacesAfterInitialize = true;
                // Internal callers run AfterVisibleControlsChanged themselves, so it is skipped
                // here to avoid a second layout pass.
                if (!internalUse)
                    AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// We have to redefine the order of the controls after the containment and auto size algorithms breaked it.
        /// </summary>
        private void AfterVisibleControlsChanged() {
            // Does nothing before EndInit. Child order and minimum size are settled once, at
            // EndInit.
            if (_isInitialized) {
                // Different counts already mean the order differs, so the element-by-element check
                // is skipped.
                var sameControlOrder = _initialControls.Count == Controls.Count;
                if (sameControlOrder) {
                    for (var i = 0; i < _initialControls.Count; i++) {
                        // Compares by reference and position: any child at a different index
                        // counts as a changed order.
                        if (!ReferenceEquals(_initialControls[i], Controls[i])) {
                            sameControlOrder = false;
                            break;
                        }
                    }
                }
                // The children are re-added only when the order really changed, because clearing
                // and re-adding relays out every child.
                if (!sameControlOrder) {
                    SuspendLayout();
                    // Clearing and re-adding in snapshot order restores the original child
                    // indexes. Suspending layout avoids relaying out after each add.
                    Controls.Clear();
                    foreach (var initialControl in _initialControls) {
                        Controls.Add(initialControl);
                    }
                    ResumeLayout(false);
                    // ResumeLayout(false) defers the layout, so PerformLayout runs it once with
                    // the restored order.
                    PerformLayout();
                }
                // Runs after every visibility or order change, so the minimum size always matches
                // what is shown.
                SetMinimumSize();
            }
        }

        /// <summary>
        /// Sets layout after changing of the <see cref="AllowDisabling"/> property.
        /// </summary>
        private void AllowDisablingChanged() {
            // The check box is the only way for the user to toggle the value, so hiding it also
            // means the user can no longer disable the value.
            enabledCheckBox.Visible = _allowDisabling;
            // Goes through the setter: when the value is currently disabled this enables it and
            // syncs the check box. When it is already enabled nothing happens.
            ValueEnabled = true;
            UpdateResetToZeroButton();
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// Sets layout after changing of the UpDownsToDisplay property.
        /// </summary>
        private void UpDownToDisplayChanged() {
            // The mask is read once into a local; the loop casts it to TimeUnits to test each
            // up-down's unit flag.
            var mask = _upDownsToDisplay;
            UpdateSeparatorPanel();
            // The whole up-down panel hides when the mask is empty.
            valueUpDownPanel.Visible = mask != (TimeUnitsCombination)0;
                                       
            // The first active text box shows its equal sign only when up-downs are shown, so the
            // prefixes depend on this mask too.
            UpdatePrefixLabels();

            NumericUpDownWithUnit firstNumericUpDown = null;
            NumericUpDownWithUnit lastNumericUpDown = null;
            // Walks from milliseconds up to days. The first active up-down becomes the lowest unit
            // and the last one the highest. For example, with only minutes and hours shown,
            // minutes is lowest, hours is highest, and the other three are made inactive.
            foreach (var numericUpDown in _numericUpDownCollection) {
                // An up-down is active only when its unit bit is set in the mask.
                if (((TimeUnits)mask & numericUpDown.TimeUnit) != 0) {
                    if (firstNumericUpDown == null) {
                        // Only the first active up-down on the way up becomes the lowest unit.
                        // Every later active one is explicitly cleared, so no stale flag stays
                        // from a previous mask.
                        numericUpDown.IsLowestUnit = true;
                        firstNumericUpDown = numericUpDown;
                    }
                    else numericUpDown.IsLowestUnit = false;
                    numericUpDown.Active = true;
                    lastNumericUpDown = numericUpDown;
                }
                else {
                    numericUpDown.IsLowestUnit = false;
                    numericUpDown.Active = false;
                }
                // The highest-unit flag is cleared on every up-down, then given only to the last
                // active one below, so exactly one holds it when any are shown.
                numericUpDown.IsHighestUnit = false;
            }
            // When the mask is empty, no up-down holds either flag.
            if (lastNumericUpDown != null)
                lastNumericUpDown.IsHighestUnit = true;
            
            // The highest shown unit multiplied by decimal.MaxValue is the largest value the
            // up-downs can display.
            var maxValueForUpDown = GetMaxValueForUpDown();
            // Lowering MaxValue goes through its setter, which validates, clamps the value and
            // updates the up-down maximum. Otherwise only the up-down maximum is refreshed for the
            // new highest unit.
            if (maxValueForUpDown < MaxValue)
                MaxValue = maxValueForUpDown;
            else SetMaximumNumericUpDown();

            // The decimal places follow the new lowest up-down's DecimalPlacesIfLowestUnit, for
            // example 6 when minutes is lowest. With nothing shown the current count is kept. The
            // call is internal, so layout is left to the steps below, and forced, so equal counts
            // are still reapplied.
            SetLastUnitDecimalPlaces(
                (firstNumericUpDown != null) 
                    ? firstNumericUpDown.DecimalPlacesIfLowestUnit 
                    : LastUnitDecimalPlaces, true, true);
            
            // Layout first, then the value is shown again so every active up-down shows its part
            // for the new unit set.
            SetUpDownLayout(true);
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// Updates prefix labels.
        /// </summary>
        private void UpdatePrefixLabels() {
            // The lowest active text box shows its equal sign only when up-downs are shown above
            // it. Every later active box follows ShowEqualSigns alone. For example, with no
            // up-downs and ShowEqualSigns on, the lowest shown box has no prefix and the others
            // have one.
            var showSecondLabel = UpDownsToDisplay != 0 && _showEqualSigns;
            foreach (var t in _textBoxCollection) {
                if (t.Active) {
                    t.ShowSecondLabel = showSecondLabel;
                    // From the second active box on, the up-down condition no longer applies.
                    showSecondLabel = _showEqualSigns;
                }
            }
        }

        /// <summary>
        /// Sets layout after changing of the <see cref="TextBoxesToDisplay"/> property.
        /// </summary>
        private void TextBoxToDisplayChanged() {
            UpdateSeparatorPanel();
            // Same prefix rule as UpdatePrefixLabels, repeated here because that method reads
            // t.Active, which is only updated in this loop.
            var showSecondLabel = UpDownsToDisplay != 0 && _showEqualSigns;
            foreach (var t in _textBoxCollection) {
                // The new activity is worked out from the flags before it is assigned, so the
                // prefix decision uses the new set of boxes.
                var active = (_textBoxesToDisplay & t.TimeUnit) != 0;
                if (active) {
                    t.ShowSecondLabel = showSecondLabel;
                    showSecondLabel = _showEqualSigns;
                }
                // Activity is assigned after the prefix flag, so each box updates once with both
                // settings.
                t.Active = active;
            }
            // Passes false because SetTextBoxLayout(true) refreshes the text box values right
            // after.
            LastUnitDecimalPlacesChanged(false);
            SetTextBoxLayout(true);
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// Sets layout after changing of the <see cref="ShowEqualSigns"/> property.
        /// </summary>
        private void ShowEqualSignsChanged() {
            // Prefix visibility changes the label widths that CenterControl uses, so the layout is
            // redone after it.
            UpdatePrefixLabels();
            SetTextBoxLayout(true);
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// Method will be called when the value enable property is changed.
        /// </summary>
        private void ValueEnabledChanged() {
            try {
                // The flag blocks enabledCheckBox_CheckedChanged, so setting Checked here does not
                // call back into ValueEnabledChanged.
                _enableCheckBoxChanging = true;
                enabledCheckBox.Checked = _valueEnabled;
            }
            finally {
                // Cleared in finally, so a failure while setting Checked cannot leave user toggles
                // ignored for good.
                _enableCheckBoxChanging = false;
            }
            // The reset button is enabled only while the value is enabled and nonzero.
            UpdateResetToZeroButton();
            // Every wrapper, active or not, receives the state, so a unit shown later is already
            // in step.
            foreach (var u in _numericUpDownCollection)
                u.ValueEnabled = _valueEnabled;
            foreach (var t in _textBoxCollection)
                t.ValueEnabled = _valueEnabled;
        }

        /// <summary>
        /// Sets minimum size of the text box panels.
        /// </summary>
        private void SetTextBoxPanelsMinimumSize() {
            // The text box fields are listed directly, so inactive units are resized too.
            foreach (var textBox in new[] {daysTextBox, hoursTextBox, minutesTextBox, secondsTextBox, millisecondsTextBox}) {
                // A text box that is not inside a Panel is skipped.
                if (textBox.Parent is Panel panel)
                {
                    var size = panel.MinimumSize;
                    // Only the height is changed: each panel must be at least tall enough to reach
                    // the bottom of its text box. The width keeps its earlier minimum.
                    size.Height = textBox.Location.Y + textBox.Height;
                    panel.MinimumSize = size;
                }
            }
        }
        
        /// <summary>
        /// Centers control.
        /// </summary>
        private void CenterControl(bool center) {
            // With center false, offset stays 0 and every panel's left padding is reset to 0.
            var offset = 0;
            if (center) {
                // Size events raised during InitializeComponent arrive before the wrappers exist.
                // This return avoids reading TextBox1 to TextBox5 while they are still null.
                if (!_textBoxesAreInitialized)
                    return;
                var width = 0;
                var maxPrefixLabelWidth = 0;
                Panel panel = null;
                // The checks go from days down to milliseconds. width becomes the widest active
                // unit label, and panel becomes the highest active unit's panel, used as the width
                // reference.
                if (TextBox1.Active) {
                    if (daysLabel.Width > width)
                        width = daysLabel.Width;
                    panel = daysPanel;
                    if (TextBox1.ShowSecondLabel && daysPrefixLabel.Width > maxPrefixLabelWidth)
                        maxPrefixLabelWidth = daysPrefixLabel.Width;
                }
                if (TextBox2.Active) {
                    if (hoursLabel.Width > width)
                        width = hoursLabel.Width;
                    // Only the first active panel found is kept as the width reference.
                    if (panel == null)
                        panel = hoursPanel;
                    if (TextBox2.ShowSecondLabel && hoursPrefixLabel.Width > maxPrefixLabelWidth)
                        maxPrefixLabelWidth = hoursPrefixLabel.Width;
                }
                if (TextBox3.Active) {
                    if (minutesLabel.Width > width)
                        width = minutesLabel.Width;
                    if (panel == null)
                        panel = minutesPanel;
                    if (TextBox3.ShowSecondLabel && minutesPrefixLabel.Width > maxPrefixLabelWidth)
                        maxPrefixLabelWidth = minutesPrefixLabel.Width;
                }
                if (TextBox4.Active) {
                    if (secondsLabel.Width > width)
                        width = secondsLabel.Width;
                    if (panel == null)
                        panel = secondsPanel;
                    if (TextBox4.ShowSecondLabel && secondsPrefixLabel.Width > maxPrefixLabelWidth)
                        maxPrefixLabelWidth = secondsPrefixLabel.Width;
                }
                if (TextBox5.Active) {
                    if (millisecondsLabel.Width > width)
                        width = millisecondsLabel.Width;
                    if (panel == null)
                        panel = millisecondsPanel;
                    if (TextBox5.ShowSecondLabel && millisecondsPrefixLabel.Width > maxPrefixLabelWidth)
                        maxPrefixLabelWidth = millisecondsPrefixLabel.Width;
                }
                // With no active text box, the method returns without touching any padding.
                if (panel != null) {
                    var panelWidth = panel.Size.Width;
                    // A panel narrower than the control's minimum width is measured at that
                    // minimum.
                    if (panelWidth < MinimumSize.Width) panelWidth =
                        MinimumSize.Width;
                    // Every text box is treated as having the days text box's width. For example,
                    // with a panel width of 200, a text box of 80, a widest label of 30 and a
                    // widest prefix of 20, the offset is 60, which passes both checks below.
                    offset = (panelWidth - daysTextBox.Size.Width)/2;
                    // If the box plus its unit label would overflow, it is shifted left. For
                    // example, a panel width of 120 gives 20 at first, then 120 - 80 - 30 = 10.
                    if (offset + daysTextBox.Size.Width + width > panelWidth)
                        offset = panelWidth - daysTextBox.Size.Width - width;
                    // It never goes left of the widest visible prefix label, so in the 120 example
                    // the offset ends at 20 even if the label then overflows.
                    if (offset < maxPrefixLabelWidth)
                        offset = maxPrefixLabelWidth;
                }
                else return;
            }
            // Each panel's left padding is the shared offset minus its own prefix label width, so
            // every text box starts at the same x whatever its prefix width.
            daysPanel.Padding = new Padding(center ? offset - daysPrefixLabel.Width : 0, daysPanel.Padding.Top,
                daysPanel.Padding.Right, daysPanel.Padding.Bottom);
            hoursPanel.Padding = new Padding(center ? offset - hoursPrefixLabel.Width : 0, hoursPanel.Padding.Top,
                hoursPanel.Padding.Right, hoursPanel.Padding.Bottom);
            minutesPanel.Padding = new Padding(center ? offset - minutesPrefixLabel.Width : 0, minutesPanel.Padding.Top,
                minutesPanel.Padding.Right, minutesPanel.Padding.Bottom);
            secondsPanel.Padding = new Padding(center ? offset - secondsPrefixLabel.Width : 0, secondsPanel.Padding.Top,
                secondsPanel.Padding.Right, secondsPanel.Padding.Bottom);
            millisecondsPanel.Padding = new Padding(center ? offset - millisecondsPrefixLabel.Width : 0,
                millisecondsPanel.Padding.Top, millisecondsPanel.Padding.Right, millisecondsPanel.Padding.Bottom);
        }

        /// <summary>
        /// Calls <see cref="BriviNex.BaseLib.Forms.Common.NumericUpDownWithUnit.SetLayout"/> methods.
        /// </summary>
        private void SetUpDownLayout(bool refreshValue) {
            // Each wrapper relays itself out according to its Active, IsLowestUnit and
            // IsHighestUnit flags.
            foreach (var u in _numericUpDownCollection)
                u.SetLayout();
            // A null sender refreshes every up-down.
            if (refreshValue)
                DisplayUpDownValue(null);
        }

        /// <summary>
        /// Calls <see cref="BriviNex.BaseLib.Forms.Common.TextBoxWithUnit.SetLayout"/> methods.
        /// </summary>
        private void SetTextBoxLayout(bool refreshValue) {
            // Each text box wrapper relays itself out.
            foreach (var t in _textBoxCollection)
                t.SetLayout();
            // A null sender refreshes every text box.
            if (refreshValue)
                DisplayTextBoxValue(null);
        }

        /// <summary>
        /// Sets certain value in all text boxes and up downs.
        /// </summary>
        /// <param name="sender">Source of the value</param>
        /// <param name="value">The new value</param>       
        /// <returns>if value was changed</returns>
        private bool SetValue([CanBeNull] ControlWithUnit sender, double value) {
            // Exact equality (see Epsilon). An unchanged value clears any earlier error on the
            // editing control and returns false without redisplaying anything.
            if (Math.Abs(_value - value) < Epsilon) {
                if (sender != null)
                    sender.SetError(null);
                return false;
            }
            try {
                // Range checks run only after EndInit. Before that, any value is stored and
                // EndInit checks it.
                if (_isInitialized)
                    TestValue(value);
                // The value is stored only once TestValue has passed, so an out-of-range edit
                // leaves _value unchanged.
                _value = value;
                // The sender is skipped so the control being typed into is not rewritten while the
                // user edits it.
                DisplayValue(sender);
            }
            catch (Exception e) {
                // The reset button is brought in line with the current _value even after a
                // failure.
                UpdateResetToZeroButton();
                // A user edit turns into an error mark on that control instead of an exception.
                // For example, with MinValue 1000, typing 500 in the milliseconds box shows the
                // message there and keeps the old value.
                if (sender != null) {
                    sender.SetError(e.Message);
                    return false;
                }
                // Values set in code (sender null) rethrow, so callers of DoubleValue, MaxValue
                // and MinValue see the ArgumentOutOfRangeException.
                throw;
            }
            // A successful edit clears any mark left by an earlier invalid entry.
            if (sender != null)
                sender.SetError(null);
            UpdateResetToZeroButton();
            return true;
        }

        /// <summary>
        /// Displays value in a text box and up downs.
        /// </summary>
        /// <param name="sender">Source of the value, it won't refresh</param>
        private void DisplayValue([CanBeNull] ControlWithUnit sender) {
            // Text boxes first, then up-downs. Both receive the full _value, skipping only the
            // sender.
            DisplayTextBoxValue(sender);
            DisplayUpDownValue(sender);
        }
        
        /// <summary>
        /// Does part of the <see cref="DisplayValue"/> method.
        /// </summary>
        private void DisplayTextBoxValue([CanBeNull] ControlWithUnit sender) {
            foreach (var t in _textBoxCollection) {
                // Each text box gets the whole value, because each shows the full span in its own
                // unit.
                if (!ReferenceEquals(t, sender))
                    t.ValueInLowestUnit = _value;
            }
        }

        /// <summary>
        /// Does part of the <see cref="DisplayValue"/> method.
        /// </summary>
        private void DisplayUpDownValue([CanBeNull] ControlWithUnit sender) {
            foreach (var u in _numericUpDownCollection) {
                // Each up-down gets the whole value; the wrapper shows its own part of it.
                if (!ReferenceEquals(u, sender))
                    u.ValueInLowestUnit = _value;
            }
        }

        /// <summary>
        /// Method will be called when the value of a normal up down is changed.
        /// </summary>
        private void NumericUpDownValueChanged([CanBeNull] object sender, [CanBeNull] EventArgs e) {
            // The wrapper is found through the NumericUpDown's Tag. Events from a control without
            // a wrapper there are ignored.
            if (!((sender as NumericUpDown)?.Tag is NumericUpDownWithUnit u))
                return;
            // Events where the wrapper reports no change are dropped before they reach SetValue.
            if (!u.ValueChanged())
                return;
            // The up-downs each hold one part of the span, so the new value is the sum of all
            // their parts, not just the changed one.
            SetValue(u, GetUpDownValue());
        }
       
        /// <summary>
        /// Gets combined value
        /// </summary>
        private double GetUpDownValue() {
            // Adds up every up-down's contribution in the lowest unit. For example, 1 hour and 30
            // minutes contribute their millisecond counts, which add up to 90 minutes' worth.
            return _numericUpDownCollection.Sum(u => u.ValueInLowestUnit);
        }

        /// <summary>
        /// Changes decimal places
        /// </summary>
        private void LastUnitDecimalPlacesChanged(bool refreshTextBoxValue) {
            // The reference up-down is the lowest active one, because the collection runs from
            // milliseconds upward.
            var numericUpDown = _numericUpDownCollection.FirstOrDefault(u => u.Active);
            TextBoxWithUnit textBox = null;
            foreach (var t in _textBoxCollection) {
                if (t.Active) {
                    textBox = t;
                    break;
                }
            }
            // With no text box shown, only the lowest up-down takes the count, and nothing further
            // is adjusted.
            if (textBox == null) {
                if (numericUpDown != null)
                    numericUpDown.DecimalPlaces = _lastUnitDecimalPlaces;
                return;
            }
            var textBoxIsBigger = false;
            if (numericUpDown != null) {
                // A smaller LowestUnitsNumber means a finer unit. For example, a milliseconds text
                // box under minutes up-downs keeps the text box as the reference, and the up-down
                // is matched to it at the end.
                if (textBox.LowestUnitsNumber < numericUpDown.LowestUnitsNumber) {
                    textBoxIsBigger = true;
                }
                else {
                    // Otherwise the reference becomes the text box with the same unit as the
                    // lowest up-down, so the two controls for that unit share the count set on the
                    // up-down just below.
                    textBox = null;
                    foreach (var t in _textBoxCollection) {
                        if (Math.Abs(t.LowestUnitsNumber - numericUpDown.LowestUnitsNumber) < Epsilon) {
                            textBox = t;
                            break;
                        }
                    }
                    numericUpDown.DecimalPlaces = _lastUnitDecimalPlaces;
                }
            }
            // Without a reference, or when its default is negative, only the reference box takes
            // the count and every other box goes back to its own default.
            if (textBox == null || textBox.DefaultDecimalPlaces < 0) {
                foreach (var t in _textBoxCollection) {
                    if (ReferenceEquals(t, textBox))
                        textBox.DecimalPlaces = _lastUnitDecimalPlaces;
                    else t.DecimalPlaces = t.DefaultDecimalPlaces;
                }
            }
            else {
                // Otherwise every box with a non-negative default shifts by the same amount. For
                // example, with a reference default of 8 and a count of 6, dif is -2, so a default
                // of 11 becomes 9 and a default of 3 becomes 1. Results below zero are clamped to
                // 0.
                var dif = _lastUnitDecimalPlaces - textBox.DefaultDecimalPlaces;
                foreach (var t in _textBoxCollection) {
                    if (t.DefaultDecimalPlaces >= 0)
                        t.DecimalPlaces = (t.DefaultDecimalPlaces + dif) > 0 ? (t.DefaultDecimalPlaces + dif) : 0;
                }
            }
            // The text is redone only on request, because a count change alone does not reformat
            // the boxes.
            if (refreshTextBoxValue)
                DisplayTextBoxValue(null);
            // The lowest up-down copies the final count of the text box with its own unit, so both
            // controls for that unit show the same precision.
            if (textBoxIsBigger) {
                textBox = null;
                foreach (var t in _textBoxCollection) {
                    if (Math.Abs(t.LowestUnitsNumber - numericUpDown.LowestUnitsNumber) < Epsilon) {
                        textBox = t;
                        break;
                    }
                }
                if (textBox != null)
                    numericUpDown.DecimalPlaces = textBox.DecimalPlaces;
            }
        }

        /// <summary>
        /// Method will be called when the text of a normal text box is changed.
        /// </summary>
        private void TextBoxTextChanged([CanBeNull] object sender, [CanBeNull] EventArgs e) {
            // The wrapper is found through the TextBox's Tag. Events from other text boxes are
            // ignored.
            if (!((sender as TextBox)?.Tag is TextBoxWithUnit t))
                return;
            // Events where the wrapper reports no change are dropped.
            if (!t.ValueChanged())
                return;
            // Unlike the up-downs, a single text box holds the whole span, so its own value is the
            // new total.
            SetValue(t, t.ValueInLowestUnit);
        }

        /// <summary>
        /// Sets the size of the control when not in auto size mode.
        /// </summary>
        private void SetMinimumSize() {
            // The panel heights come first, so the measurement below sees each text box fully
            // contained.
            SetTextBoxPanelsMinimumSize();
            // The centering padding is cleared before measuring, so it does not count toward the
            // minimum width.
            CenterControl(false);
            MinimumSize = CalculateMinimumSize();
            // Asking for 0 by 0 makes WinForms clamp the size up to the MinimumSize just set, so
            // the control shrinks to fit its content. This resize raises SizeChanged.
            Size = new Size(0, 0);
            // Re-centers for the final size, now that the minimum is settled.
            CenterControl(true);
        }

        /// <summary>
        /// Calculates minimum size.
        /// </summary>
        private Size CalculateMinimumSize() {
            // Measures the content of the whole control, then adds the bottom padding.
            var size = CalculateMinimumSize(this);
            size.Height += Padding.Bottom;
            // AutoMinimumSize is a per-dimension floor. For example, a measured 150 by 60 with a
            // floor of 200 by 40 gives 200 by 60.
            var width = size.Width > AutoMinimumSize.Width ? size.Width : AutoMinimumSize.Width;
            var height = size.Height > AutoMinimumSize.Height ? size.Height : AutoMinimumSize.Height;
            return new Size(width, height);
        }

        /// <summary>
        /// Calculates minimum size.
        /// </summary>
        private Size CalculateMinimumSize([NotNull] Control control) {
            var width = 0;
            var height = 0;
            // The top panel is measured from its buttons alone: the check box width, a 3-pixel gap
            // and the reset button width. For example, 80 and 60 give 143. Its height is used as
            // it stands.
            if (ReferenceEquals(control, topPanel)) {
                if (enabledCheckBox.Visible)
                    width += enabledCheckBox.Width;
                if (resetToZeroButton.Visible) {
                    // Without a visible check box the gap is left out, so the width is just the
                    // button's.
                    width = (width == 0) 
                        ? resetToZeroButton.Width
                        : width + 3 + resetToZeroButton.Width;
                }
                height = topPanel.Height;
            }
            else {
                // Only visible children count, so hidden unit panels and buttons do not enlarge
                // the control.
                foreach (Control c in control.Controls) {
                    if (c.Visible) {
                        // A non-panel child counts by its own right and bottom edges. A panel is
                        // measured only through its content, so its own size does not count.
                        if (!(c is Panel)) {
                            if (width < c.Location.X + c.Width)
                                width = c.Location.X + c.Width;
                            if (height < c.Location.Y + c.Height)
                                height = c.Location.Y + c.Height;
                        }
                        // Recurses into every visible child, panel or not, and extends the extent
                        // by the child's location plus its content extent.
                        var size = CalculateMinimumSize(c);
                        if (width < c.Location.X + size.Width)
                            width = c.Location.X + size.Width;
                        if (height < c.Location.Y + size.Height)
                            height = c.Location.Y + size.Height;
                    }
                }
            }
            return new Size(width, height);
        }
        
        /// <summary>
        /// Tests maximum value for validity.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMaxValue(double value) {
            // The maximum must not be below the current minimum. Equal limits are allowed.
            if (_minValue > value)
                throw new ArgumentOutOfRangeException(nameof(value), 
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextFormat, 
                        value, _minValue))
                    .SetErrorId("BriviNex.{FED1CE0D}");
            // The maximum must fit the highest active up-down, whose Maximum is a decimal.
            if (GetMaxValueForUpDown() < value) 
                throw new ArgumentOutOfRangeException(nameof(value),
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_TextFormat, value))
                    .SetErrorId("BriviNex.{B797E543}");
        }
        
        /// <summary>
        /// Gets maximum value for up down.
        /// </summary>
        private double GetMaxValueForUpDown() {
            // After this loop the variable holds the last active up-down, which is the highest
            // shown unit.
            NumericUpDownWithUnit numericUpDownWithUnit = null;
            foreach (var u in _numericUpDownCollection.Where(u => u.Active)) {
                numericUpDownWithUnit = u;
            }
            // The highest unit's size in lowest units, times decimal.MaxValue, is the largest
            // value the up-downs can represent.
            if (numericUpDownWithUnit != null)
                return numericUpDownWithUnit.LowestUnitsNumber * (double)decimal.MaxValue;
            // With no up-down shown the text boxes alone apply, so any double is accepted.
            return double.MaxValue;
        }
                
        /// <summary>
        /// Tests min value for validity.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMinValue(double value) {
            // The minimum must not exceed the current maximum.
            if (_maxValue < value)
                throw new ArgumentOutOfRangeException(nameof(value),
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextFormat, value, _maxValue))
                    .SetErrorId("BriviNex.{CD5B31C0}");
            // Negative minimums are always rejected, so after EndInit every accepted value is zero
            // or more.
            if (value < 0)
                throw new ArgumentOutOfRangeException(nameof(value), 
                        String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat, value, 0))
                    .SetErrorId("BriviNex.{5E8DBA31}");
        }

        /// <summary>
        /// Tests value for validity.
        /// </summary>
        [DebuggerStepThrough]
        private void TestValue(double value) {
            // Inclusive at both ends: a value equal to MinValue or MaxValue passes.
            if (value < _minValue)
                throw new ArgumentOutOfRangeException(nameof(value),
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat, value, _minValue))
                    .SetErrorId("BriviNex.{31239EB8}");
            if (value > _maxValue)
                throw new ArgumentOutOfRangeException(nameof(value),
                    String.Format(CultureInfo.CurrentCulture,
                        Resource1.TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat, value, _maxValue))
                    .SetErrorId("BriviNex.{8EB4048D}");
        }

        /// <summary>
        /// Adjusts value to max/min
        /// </summary>
        private double AdjustValueToRange(double value) {
            // Clamps into the range. For example, with limits 1000 and 5000, 200 becomes 1000 and
            // 9000 becomes 5000. The minimum is applied first, so when the limits are crossed the
            // maximum wins.
            if (value < _minValue) value = _minValue;
            if (value > _maxValue) value = _maxValue;
            return value;
        }
        
        /// <summary>
        /// Sets Maximum for the numeric up down.
        /// </summary>
        private void SetMaximumNumericUpDown() {
            // Finds the last active up-down, which is the highest shown unit.
            NumericUpDownWithUnit numericUpDownWithUnit = null;
            foreach (var u in _numericUpDownCollection.Where(u => u.Active)) {
                numericUpDownWithUnit = u;
            }
            if (numericUpDownWithUnit != null) {
                // Only the highest up-down is given a derived limit. Lower units keep their fixed
                // carry limits from the constructor.
                if (numericUpDownWithUnit.IsHighestUnit) {
                    var d = _maxValue/numericUpDownWithUnit.LowestUnitsNumber;
                    // MaxValue is expressed in the highest unit. For example, a unit of 60000
                    // lowest units and a MaxValue of 150000 give a Maximum of 2.5. Quotients too
                    // big for decimal are capped at decimal.MaxValue instead of converted, since
                    // converting them would overflow.
                    numericUpDownWithUnit.Maximum = d < (double)decimal.MaxValue ? (decimal)d : decimal.MaxValue;
                }
            }
        }

        /// <summary>
        /// Sets Minimum for the numeric up down.
        /// </summary>
        private void SetMinimumNumericUpDown() {
            // Finds the last active up-down, which is the highest shown unit.
            NumericUpDownWithUnit numericUpDownWithUnit = null;
            foreach (var u in _numericUpDownCollection) {
                if (u.Active) {
                    numericUpDownWithUnit = u;
                }
            }

            if (numericUpDownWithUnit != null) {
                if (numericUpDownWithUnit.IsHighestUnit) {
                    var d = _minValue/numericUpDownWithUnit.LowestUnitsNumber;
                    // Same scaling as the maximum, with a floor at decimal.MinValue so the
                    // conversion from double cannot overflow.
                    numericUpDownWithUnit.Minimum = d > (double)decimal.MinValue ? (decimal)d : decimal.MinValue;
                }
            }
        }

        /// <summary>
        /// Makes <see cref="resetToZeroButton"/> update.
        /// </summary>
        private void UpdateResetToZeroButton() {
            // The button shows only when resetting is allowed, 0 is not below MinValue, and either
            // disabling is off or the disabled value is not exactly 0. With the default
            // DisabledValue of -1 and MinValue 0, it shows.
            resetToZeroButton.Visible = _allowResetting && _minValue <= 0 && (!_allowDisabling || Math.Abs(_disabledValue - 0) >= Epsilon);
            // The button is clickable only while the value is enabled and nonzero, since resetting
            // 0 to 0 would change nothing.
            resetToZeroButton.Enabled =  ValueEnabled && (_value > 0 || _value < 0);
        }

        /// <summary>
        /// Updates <see cref="separatorPanel"/> panel.
        /// </summary>
        private void UpdateSeparatorPanel() {
            // The line between the two groups shows only when both up-downs and text boxes are
            // shown.
            separatorPanel.Visible = UpDownsToDisplay != 0 && TextBoxesToDisplay != 0;
        }

        /// <summary>
        /// Method was redefined by us to detect escape key.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        protected override bool ProcessDialogKey(Keys keyData) {
            // Escape is only recorded, not consumed. EscapePressed stays true until the next
            // EndInit.
            if (keyData == Keys.Escape)
                EscapePressed = true;
            // The base class still processes the key, so dialog behaviour such as a Cancel button
            // still works.
            return base.ProcessDialogKey(keyData);
        }
     
        /// <summary>
        /// Resets the <see cref="AutoSize"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetAutoSize() {
            // Paired with ShouldSerializeAutoSize, which the designer finds by naming convention.
            // Resetting restores the value from right after InitializeComponent.
            AutoSize = _initialAutoSize;
        }

        /// <summary>
        /// Specifies whether the <see cref="AutoSize"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializeAutoSize()
        {
            // AutoSize is stored only when it differs from the value captured in the constructor.
            return !Equals(AutoSize, _initialAutoSize);
        }

        /// <summary>
        /// Resets the <see cref="EnabledText"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetEnabledText() {
            // Goes through the setter, so the captured text is checked for null as well.
            EnabledText = _initialEnabledText;
        }

        /// <summary>
        /// Specifies whether the <see cref="EnabledText"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializeEnabledText()
        {
            // Uses value equality of strings, so text equal to the captured text is not stored.
            return EnabledText != _initialEnabledText;
        }

        /// <summary>
        /// Resets the <see cref="MinimumSize"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetMinimumSize() {
            // Restores the minimum size captured before any SetMinimumSize call. The next
            // AfterVisibleControlsChanged after EndInit recomputes it.
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Specifies whether the <see cref="MinimumSize"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializeMinimumSize()
        {
            // MinimumSize is usually recomputed by SetMinimumSize, so after EndInit this often
            // reports a difference.
            return !Equals(MinimumSize, _initialMinimumSize);
        }

        /// <summary>
        /// Resets the <see cref="Padding"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetPadding() {
            // Restores the padding captured after InitializeComponent.
            Padding = _initialPadding;
        }

        /// <summary>
        /// Specifies whether the <see cref="Padding"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializePadding()
        {
            // Compares by value through Equals.
            return !Equals(Padding, _initialPadding);
        }

        /// <summary>
        /// Resets the <see cref="ResetToZeroText"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetResetToZeroText() {
            // Goes through the setter, so null is rejected there as well.
            ResetToZeroText = _initialResetToZeroText;
        }

        /// <summary>
        /// Specifies whether the <see cref="ResetToZeroText"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializeResetToZeroText()
        {
            // Uses Equals on the strings, which compares them by value.
            return !Equals(ResetToZeroText, _initialResetToZeroText);
        }

        /// <summary>
        /// Resets the <see cref="Size"/> property.
        /// </summary>
        [UsedImplicitly]
        protected void ResetSize() {
            // Restores the captured size. WinForms still clamps it to the current MinimumSize.
            Size = _initialSize;
        }

        /// <summary>
        /// Specifies whether the <see cref="Size"/> property should be serialized.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Global
        protected bool ShouldSerializeSize()
        {
            // Size is stored only when it differs from the size captured after
            // InitializeComponent.
            return !Equals(Size, _initialSize);
        }

        /// <summary>
        /// Handles event when the reset button is clicked.
        /// </summary>
        private void resetToZeroButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The click does nothing when 0 is outside MinValue to MaxValue. Within that range,
            // SetValue cannot fail its range check.
            if (_minValue <= 0 && _maxValue >= 0)
                SetValue(null, 0);
        }

        /// <summary>
        /// Restores the minimum size after visible changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        private void TimeSpanInput_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only becoming visible triggers a new size. Hiding keeps the current size.
            if (Visible)
                SetMinimumSize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns errorProvider1, so disposing it also releases the error marks. Child
            // controls are disposed by the base class.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TimeSpanInput));
            this.enabledCheckBox = new CheckBox();
            this.topPanel = new Panel();
            this.resetToZeroButton = new Button();
            this.valueUpDownPanel = new Panel();
            this.millisecondsUpDownLabel = new Label();
            this.millisecondsNumericUpDown = new NumericUpDown();
            this.secondsUpDownLabel = new Label();
            this.secondsNumericUpDown = new NumericUpDown();
            this.minutesUpDownLabel = new Label();
            this.minutesNumericUpDown = new NumericUpDown();
            this.hoursUpDownLabel = new Label();
            this.hoursNumericUpDown = new NumericUpDown();
            this.daysUpDownLabel = new Label();
            this.daysNumericUpDown = new NumericUpDown();
            this.daysPanel = new Panel();
            this.daysLabel = new Label();
            this.daysTextBox = new TextBox();
            this.daysPrefixLabel = new Label();
            this.hoursPanel = new Panel();
            this.hoursLabel = new Label();
            this.hoursTextBox = new TextBox();
            this.hoursPrefixLabel = new Label();
            this.minutesPanel = new Panel();
            this.minutesLabel = new Label();
            this.minutesTextBox = new TextBox();
            this.minutesPrefixLabel = new Label();
            this.secondsPanel = new Panel();
            this.secondsLabel = new Label();
            this.secondsTextBox = new TextBox();
            this.secondsPrefixLabel = new Label();
            this.millisecondsPanel = new Panel();
            this.millisecondsLabel = new Label();
            this.millisecondsTextBox = new TextBox();
            this.millisecondsPrefixLabel = new Label();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.separatorPanel = new Panel();
            this.linePanel = new Panel();
            this.topPanel.SuspendLayout();
            this.valueUpDownPanel.SuspendLayout();
            ((ISupportInitialize)(this.millisecondsNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.secondsNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.minutesNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.hoursNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.daysNumericUpDown)).BeginInit();
            this.daysPanel.SuspendLayout();
            this.hoursPanel.SuspendLayout();
            this.minutesPanel.SuspendLayout();
            this.secondsPanel.SuspendLayout();
            this.millisecondsPanel.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.separatorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // enabledCheckBox
            // 
            resources.ApplyResources(this.enabledCheckBox, "enabledCheckBox");
            this.enabledCheckBox.Checked = true;
            this.enabledCheckBox.CheckState = CheckState.Checked;
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.UseVisualStyleBackColor = true;
            this.enabledCheckBox.CheckedChanged += new EventHandler(this.enabledCheckBox_CheckedChanged);
            this.enabledCheckBox.VisibleChanged += new EventHandler(this.enabledCheckBox_VisibleChanged);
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
            this.resetToZeroButton.Click += new EventHandler(this.resetToZeroButton_Click);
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
            this.millisecondsNumericUpDown.ForeColor = SystemColors.WindowText;
            this.millisecondsNumericUpDown.Maximum = new decimal(new int[] {999999, 0, 0, 196608});
            this.millisecondsNumericUpDown.Name = "millisecondsNumericUpDown";
            this.millisecondsNumericUpDown.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            // 
            // secondsUpDownLabel
            // 
            resources.ApplyResources(this.secondsUpDownLabel, "secondsUpDownLabel");
            this.secondsUpDownLabel.Name = "secondsUpDownLabel";
            // 
            // secondsNumericUpDown
            // 
            resources.ApplyResources(this.secondsNumericUpDown, "secondsNumericUpDown");
            this.secondsNumericUpDown.ForeColor = SystemColors.WindowText;
            this.secondsNumericUpDown.Maximum = new decimal(new int[] {59, 0, 0, 0});
            this.secondsNumericUpDown.Name = "secondsNumericUpDown";
            this.secondsNumericUpDown.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            // 
            // minutesUpDownLabel
            // 
            resources.ApplyResources(this.minutesUpDownLabel, "minutesUpDownLabel");
            this.minutesUpDownLabel.Name = "minutesUpDownLabel";
            // 
            // minutesNumericUpDown
            // 
            resources.ApplyResources(this.minutesNumericUpDown, "minutesNumericUpDown");
            this.minutesNumericUpDown.ForeColor = SystemColors.WindowText;
            this.minutesNumericUpDown.Maximum = new decimal(new int[] {59, 0, 0, 0});
            this.minutesNumericUpDown.Name = "minutesNumericUpDown";
            this.minutesNumericUpDown.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            // 
            // hoursUpDownLabel
            // 
            resources.ApplyResources(this.hoursUpDownLabel, "hoursUpDownLabel");
            this.hoursUpDownLabel.Name = "hoursUpDownLabel";
            // 
            // hoursNumericUpDown
            // 
            resources.ApplyResources(this.hoursNumericUpDown, "hoursNumericUpDown");
            this.hoursNumericUpDown.ForeColor = SystemColors.WindowText;
            this.hoursNumericUpDown.Maximum = new decimal(new int[] {23, 0, 0, 0});
            this.hoursNumericUpDown.Name = "hoursNumericUpDown";
            this.hoursNumericUpDown.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            // 
            // daysUpDownLabel
            // 
            resources.ApplyResources(this.daysUpDownLabel, "daysUpDownLabel");
            this.daysUpDownLabel.Name = "daysUpDownLabel";
            // 
            // daysNumericUpDown
            // 
            resources.ApplyResources(this.daysNumericUpDown, "daysNumericUpDown");
            this.daysNumericUpDown.ForeColor = SystemColors.WindowText;
            this.daysNumericUpDown.Name = "daysNumericUpDown";
            this.daysNumericUpDown.ValueChanged += new EventHandler(this.NumericUpDownValueChanged);
            // 
            // daysPanel
            // 
            resources.ApplyResources(this.daysPanel, "daysPanel");
            this.daysPanel.Controls.Add(this.daysLabel);
            this.daysPanel.Controls.Add(this.daysTextBox);
            this.daysPanel.Controls.Add(this.daysPrefixLabel);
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
            this.daysTextBox.TextChanged += new EventHandler(this.TextBoxTextChanged);
            // 
            // daysPrefixLabel
            // 
            resources.ApplyResources(this.daysPrefixLabel, "daysPrefixLabel");
            this.daysPrefixLabel.Name = "daysPrefixLabel";
            // 
            // hoursPanel
            // 
            resources.ApplyResources(this.hoursPanel, "hoursPanel");
            this.hoursPanel.Controls.Add(this.hoursLabel);
            this.hoursPanel.Controls.Add(this.hoursTextBox);
            this.hoursPanel.Controls.Add(this.hoursPrefixLabel);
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
            this.hoursTextBox.TextChanged += new EventHandler(this.TextBoxTextChanged);
            // 
            // hoursPrefixLabel
            // 
            resources.ApplyResources(this.hoursPrefixLabel, "hoursPrefixLabel");
            this.hoursPrefixLabel.Name = "hoursPrefixLabel";
            // 
            // minutesPanel
            // 
            resources.ApplyResources(this.minutesPanel, "minutesPanel");
            this.minutesPanel.Controls.Add(this.minutesLabel);
            this.minutesPanel.Controls.Add(this.minutesTextBox);
            this.minutesPanel.Controls.Add(this.minutesPrefixLabel);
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
            this.minutesTextBox.TextChanged += new EventHandler(this.TextBoxTextChanged);
            // 
            // minutesPrefixLabel
            // 
            resources.ApplyResources(this.minutesPrefixLabel, "minutesPrefixLabel");
            this.minutesPrefixLabel.Name = "minutesPrefixLabel";
            // 
            // secondsPanel
            // 
            resources.ApplyResources(this.secondsPanel, "secondsPanel");
            this.secondsPanel.Controls.Add(this.secondsLabel);
            this.secondsPanel.Controls.Add(this.secondsTextBox);
            this.secondsPanel.Controls.Add(this.secondsPrefixLabel);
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
            this.secondsTextBox.TextChanged += new EventHandler(this.TextBoxTextChanged);
            // 
            // secondsPrefixLabel
            // 
            resources.ApplyResources(this.secondsPrefixLabel, "secondsPrefixLabel");
            this.secondsPrefixLabel.Name = "secondsPrefixLabel";
            // 
            // millisecondsPanel
            // 
            resources.ApplyResources(this.millisecondsPanel, "millisecondsPanel");
            this.millisecondsPanel.Controls.Add(this.millisecondsLabel);
            this.millisecondsPanel.Controls.Add(this.millisecondsTextBox);
            this.millisecondsPanel.Controls.Add(this.millisecondsPrefixLabel);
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
            this.millisecondsTextBox.TextChanged += new EventHandler(this.TextBoxTextChanged);
            // 
            // millisecondsPrefixLabel
            // 
            resources.ApplyResources(this.millisecondsPrefixLabel, "millisecondsPrefixLabel");
            this.millisecondsPrefixLabel.Name = "millisecondsPrefixLabel";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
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
            this.linePanel.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.linePanel, "linePanel");
            this.linePanel.Name = "linePanel";
            // 
            // TimeSpanInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.millisecondsPanel);
            this.Controls.Add(this.secondsPanel);
            this.Controls.Add(this.minutesPanel);
            this.Controls.Add(this.hoursPanel);
            this.Controls.Add(this.daysPanel);
            this.Controls.Add(this.separatorPanel);
            this.Controls.Add(this.valueUpDownPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "TimeSpanInput";
            this.SizeChanged += new EventHandler(this.TimeSpanInput_SizeChanged);
            this.VisibleChanged += new EventHandler(this.TimeSpanInput_VisibleChanged);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.valueUpDownPanel.ResumeLayout(false);
            this.valueUpDownPanel.PerformLayout();
            ((ISupportInitialize)(this.millisecondsNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.secondsNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.minutesNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.hoursNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.daysNumericUpDown)).EndInit();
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
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.separatorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Container created in InitializeComponent; it owns errorProvider1 and is disposed in
        /// Dispose.
        /// </summary>
        [CanBeNull] private IContainer components;
        /// <summary>
        /// Toggling this check box enables or disables the value. It is shown only while
        /// AllowDisabling is true.
        /// </summary>
        [NotNull] private CheckBox enabledCheckBox;
        /// <summary>
        /// CalculateMinimumSize measures this panel by its check box and reset button alone.
        /// </summary>
        [NotNull] private Panel topPanel;
        [NotNull] private Panel valueUpDownPanel;
        [NotNull] private Label millisecondsUpDownLabel;
        [NotNull] private NumericUpDown millisecondsNumericUpDown;
        [NotNull] private Label secondsUpDownLabel;
        [NotNull] private NumericUpDown secondsNumericUpDown;
        [NotNull] private Label minutesUpDownLabel;
        [NotNull] private NumericUpDown minutesNumericUpDown;
        [NotNull] private Label hoursUpDownLabel;
        [NotNull] private NumericUpDown hoursNumericUpDown;
        [NotNull] private Label daysUpDownLabel;
        [NotNull] private NumericUpDown daysNumericUpDown;
        [NotNull] private Panel daysPanel;
        [NotNull] private Label daysLabel;
        [NotNull] private TextBox daysTextBox;
        [NotNull] private Panel hoursPanel;
        [NotNull] private Label hoursLabel;
        [NotNull] private TextBox hoursTextBox;
        [NotNull] private Panel minutesPanel;
        [NotNull] private Label minutesLabel;
        [NotNull] private TextBox minutesTextBox;
        [NotNull] private Panel secondsPanel;
        [NotNull] private Label secondsLabel;
        [NotNull] private TextBox secondsTextBox;
        [NotNull] private Panel millisecondsPanel;
        [NotNull] private Label millisecondsLabel;
        [NotNull] private TextBox millisecondsTextBox;
        /// <summary>
        /// A single provider shared by all ten wrappers, so each one can mark its own control with
        /// a range error from SetValue.
        /// </summary>
        [NotNull] private ErrorProvider errorProvider1;
        /// <summary>
        /// Visibility and enabled state are set only in UpdateResetToZeroButton.
        /// </summary>
        [NotNull] private Button resetToZeroButton;
        /// <summary>
        /// Shown only when both groups are shown; see UpdateSeparatorPanel.
        /// </summary>
        [NotNull] private Panel separatorPanel;
        [NotNull] private Panel linePanel;
        /// <summary>
        /// The prefix label widths are subtracted from the shared offset in CenterControl, so the
        /// text boxes line up whatever prefix each unit shows.
        /// </summary>
        [NotNull] private Label daysPrefixLabel;
        [NotNull] private Label hoursPrefixLabel;
        [NotNull] private Label minutesPrefixLabel;
        [NotNull] private Label secondsPrefixLabel;
        [NotNull] private Label millisecondsPrefixLabel;
    }
}
