/*
 * Edits a time span held as one double in milliseconds, shown both as a row of day, hour, minute,
 * second and millisecond up-downs and as per-unit text boxes. Edits from either group arrive in
 * NumericUpDownValueChanged or TextBoxTextChanged, become one total and pass through SetValue,
 * which range-checks it, stores it in _value and redisplays it through both groups. Programmatic
 * setters take the same path with a null sender, so a bad value throws instead of showing on the
 * error provider. A disabled state, driven by the check box, ValueEnabled or DisabledValue, makes
 * DoubleValue report the disabled value in place of _value. Range checks and layout only run once
 * _isInitialized is set; BeginInit clears it, and before that the setters just store their values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A time span input control.
    /// </summary>
    [Designable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TimeSpan")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public partial class TimeSpanInput : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Since double.Epsilon is the smallest positive double, Math.Abs(a - b) &lt; Epsilon holds
        /// only when a and b are exactly equal: 1.0 versus 1.0000000000000002 counts as different.
        /// A NaN difference never passes.
        /// </summary>
        private const double Epsilon = double.Epsilon;

        /// <summary>
        /// Gates range checks in the MaxValue, MinValue and SetValue paths, and all of
        /// AfterVisibleControlsChanged; BeginInit sets it to false.
        /// </summary>
        private bool _isInitialized;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _disabledValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeUnitCombination _upDownsToDisplay;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TimeUnits _textBoxesToDisplay;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _maxValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _lastUnitDecimalPlaces;
        /// <summary>
        /// Set by SetLastUnitDecimalPlaces when the decimal places change before initialization, so
        /// the change can still be applied afterwards.
        /// </summary>
        private bool _callLastUnitDecimalPlacesAfterInitilize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _allowDisabling = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Size _autoMinimumSize;
        /// <summary>
        /// The enabled value in the lowest unit, milliseconds; it is kept while disabled so
        /// re-enabling restores it.
        /// </summary>
        private double _value;
        [NotNull]
        private readonly IEnumerable<NumericUpDownWithUnit> _numericUpDownCollection;
        [NotNull]
        private readonly IEnumerable<TextBoxWithUnit> _textBoxCollection;
        [NotNull]
        private readonly List<Control> _initialControls = new List<Control>();
        /// <summary>
        /// These four values are captured just after InitializeComponent and serve as the defaults
        /// for the ShouldSerialize and Reset pairs near the end of the class.
        /// </summary>
        private readonly bool _initialAutoSize;
        private readonly Size _initialMinimumSize;
        private readonly Padding _initialPadding;
        private readonly Size _initialSize;
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.CheckBox enabledCheckBox;
        [NotNull]
        private System.Windows.Forms.Panel topPanel;
        [NotNull]
        private System.Windows.Forms.Panel valueUpDownPanel;
        [NotNull]
        private System.Windows.Forms.Label millisecondsUpDownLabel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown millisecondsNumericUpDown;
        [NotNull]
        private System.Windows.Forms.Label secondsUpDownLabel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown secondsNumericUpDown;
        [NotNull]
        private System.Windows.Forms.Label minutesUpDownLabel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown minutesNumericUpDown;
        [NotNull]
        private System.Windows.Forms.Label hoursUpDownLabel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown hoursNumericUpDown;
        [NotNull]
        private System.Windows.Forms.Label daysUpDownLabel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown daysNumericUpDown;
        [NotNull]
        private System.Windows.Forms.Panel daysPanel;
        [NotNull]
        private System.Windows.Forms.Label daysLabel;
        [NotNull]
        private System.Windows.Forms.TextBox daysTextBox;
        [NotNull]
        private System.Windows.Forms.Panel hoursPanel;
        [NotNull]
        private System.Windows.Forms.Label hoursLabel;
        [NotNull]
        private System.Windows.Forms.TextBox hoursTextBox;
        [NotNull]
        private System.Windows.Forms.Panel minutesPanel;
        [NotNull]
        private System.Windows.Forms.Label minutesLabel;
        [NotNull]
        private System.Windows.Forms.TextBox minutesTextBox;
        [NotNull]
        private System.Windows.Forms.Panel secondsPanel;
        [NotNull]
        private System.Windows.Forms.Label secondsLabel;
        [NotNull]
        private System.Windows.Forms.TextBox secondsTextBox;
        [NotNull]
        private System.Windows.Forms.Panel millisecondsPanel;
        [NotNull]
        private System.Windows.Forms.Label millisecondsLabel;
        [NotNull]
        private System.Windows.Forms.TextBox millisecondsTextBox;
        [NotNull]
        private System.Windows.Forms.ErrorProvider errorProvider1;
        [NotNull]
        private System.Windows.Forms.Button resetToZeroButton;
        [NotNull]
        private System.Windows.Forms.Panel separatorPanel;
        [NotNull]
        private System.Windows.Forms.Panel linePanel;

        /// <summary>
        /// The constructor.
        /// </summary>
        public TimeSpanInput()
        {
            // Must run first: it creates every child control that the code below wraps and reads.
            InitializeComponent();

            // Captures the layout after the localized resources are applied, so the
            // resource-supplied values count as defaults and are not written back by the designer.
            _initialAutoSize = AutoSize;
            _initialMinimumSize = MinimumSize;
            _initialPadding = Padding;
            _initialSize = Size;
            // The list is copied control by control so later changes to Controls do not affect the
            // saved order.
            foreach (Control control in Controls)
            {
                _initialControls.Add(control);
            }

            // Each unit is given its size in milliseconds, 86,400,000 for a day down to 1 for a
            // millisecond. Only days is marked as the highest unit and only milliseconds as the
            // lowest; all five start active.
            UpDown1 = new NumericUpDownWithUnit(
                 daysNumericUpDown, TimeUnits.Days, daysUpDownLabel, errorProvider1, Decimal.MaxValue, 3, 3, 2, 24 * 3600 * 1000, 1, false, false)
                 { IsHighestUnit = true, Active = true };
            UpDown1.EndInit();
            UpDown2 = new NumericUpDownWithUnit(
                 hoursNumericUpDown, TimeUnits.Hours, hoursUpDownLabel, errorProvider1, 23, 2, 4, 2, 3600 * 1000, 24, false, false)
                 { Active = true };
            UpDown2.EndInit();
            UpDown3 = new NumericUpDownWithUnit(
                 minutesNumericUpDown, TimeUnits.Minutes, minutesUpDownLabel, errorProvider1, 59, 2, 6, 2, 60000, 60, false, false)
                 { Active = true };
            UpDown3.EndInit();
            UpDown4 = new NumericUpDownWithUnit(
                secondsNumericUpDown, TimeUnits.Seconds, secondsUpDownLabel, errorProvider1, 59, 2, 8, 2, 1000, 60, false, false)
                { Active = true };
            UpDown4.EndInit();
            UpDown5 = new NumericUpDownWithUnit(
                 millisecondsNumericUpDown, TimeUnits.Milliseconds, millisecondsUpDownLabel, errorProvider1, 999, 3, 11, 3, 1, 1000, false, false)
                 { IsLowestUnit = true, Active = true };
            UpDown5.EndInit();

            // The order, milliseconds first and days last, is relied on by GetMaxValueForUpDown
            // and SetMaximumNumericUpDown.
            _numericUpDownCollection = new[] { UpDown5, UpDown4, UpDown3, UpDown2, UpDown1 };

            TextBox1 = new TextBoxWithUnit(daysTextBox, TimeUnits.Days, daysLabel, daysPanel, errorProvider1, 24 * 3600 * 1000, 11, false, false);
            TextBox1.EndInit();
            TextBox2 = new TextBoxWithUnit(hoursTextBox, TimeUnits.Hours, hoursLabel, hoursPanel, errorProvider1, 3600 * 1000, 10, false, false);
            TextBox2.EndInit();
            TextBox3 = new TextBoxWithUnit(minutesTextBox, TimeUnits.Minutes, minutesLabel, minutesPanel, errorProvider1, 60 * 1000, 8, false, false);
            TextBox3.EndInit();
            TextBox4 = new TextBoxWithUnit(secondsTextBox, TimeUnits.Seconds, secondsLabel, secondsPanel, errorProvider1, 1000, 6, false, false);
            TextBox4.EndInit();
            TextBox5 = new TextBoxWithUnit(millisecondsTextBox, TimeUnits.Milliseconds, millisecondsLabel, millisecondsPanel, errorProvider1, 1, 3, true, true);
            TextBox5.EndInit();

            // Built only after all five text boxes exist, and in the same ascending order as the
            // up-downs.
            _textBoxCollection = new[] { TextBox5, TextBox4, TextBox3, TextBox2, TextBox1 };

            this.ResetPropertiesUsingDefaultAttributes(false);

            // Centers the text-box rows once at construction; the handler ignores its null
            // arguments.
            TimeSpanInput_SizeChanged(null, null);
            // A null sender means no single editor is treated as the source, so the initial value
            // is shown through both groups.
            DisplayValue(null);
        }

        /// <summary>
        /// Indicates whether it is possible to use the disabled value.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool AllowDisabling
        {
            // Changing the value shows or hides the check box, forces the value back to enabled
            // and relayouts.
            get { return _allowDisabling; }
            set
            {
                if (_allowDisabling != value)
                {
                    _allowDisabling = value;
                    AllowDisablingChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether control auto sizes.
        /// </summary>
        [Category("Layout")]
        [Description("This property is not relevant for this class.")]
        [Localizable(true)]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        public new bool AutoSize
        {
            get
            {
                // Only forwards to the base property; it is redeclared so its designer attributes
                // apply, and ResetAutoSize and ShouldSerializeAutoSize compare it with the value
                // captured at construction.
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        /// <summary>
        /// Indicates whether it is possible to use the disabled value.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether it is possible to use the disabled value.")]
        [DefaultValue(-1.0)]
        public double DisabledValue
        {
            get { return _disabledValue; }
            set
            {
                // If the new sentinel equals the current value, the value becomes disabled.
                // Through the ValueEnabled setter this throws ArgumentException when
                // AllowDisabling is false; the sentinel itself is already stored by then.
                _disabledValue = value;
                if (Math.Abs(_disabledValue - _value) < Epsilon)
                {
                    ValueEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the size that is the lower limit that TimeSpanInput can specify for auto size mode.
        /// </summary>
        [Description("Gets or sets the size that is the lower limit that TimeSpanInput can specify for auto size mode.")]
        [DefaultValue(typeof(Size), "0, 0")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_TimeSpanInput")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [RefreshProperties(RefreshProperties.All)]

        public Size AutoMinimumSize
        {
            get { return _autoMinimumSize; }
            set
            {
                // Any change triggers relayout, but only once initialized.
                _autoMinimumSize = value;
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// The current value of the time span input control.
        /// </summary>
        [Category("Appearance")]
        [Description("The current value of the time span input control.")]
        [DefaultValue(0.0)]
        [RefreshProperties(RefreshProperties.All)]
        public double DoubleValue
        {
            // While disabled this returns the sentinel, for example -1, not the kept _value.
            get { return _valueEnabled ? _value : _disabledValue; }
            set
            {
                // Assigning exactly the sentinel does not store it. Instead the kept _value is
                // pulled into MinValue..MaxValue and the value is disabled, which throws if
                // disabling is not allowed.
                if (Math.Abs(value - _disabledValue) < Epsilon)
                {
                    AdjustValueToRange();
                    ValueEnabled = false;
                }
                else
                {
                    // Any other value goes through the range-checked path. With a null sender an
                    // out-of-range value throws rather than being flagged on an editor.
                    SetValue(null, value);
                }
            }
        }

        /// <summary>
        /// The current value of the time span input control.
        /// </summary>
        [Category("Appearance")]
        [Description("The current value of the time span input control.")]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Int32Value
        {
            // Convert.ToInt32 rounds half to even, so 2.5 reads as 2 and 3.5 as 4, and it throws
            // OverflowException outside the Int32 range. While disabled it converts the sentinel.
            get { return Convert.ToInt32(DoubleValue); }
            // The int is widened to double and takes the same path as DoubleValue, including the
            // sentinel check.
            set { DoubleValue = value; }
        }

        /// <summary>
        /// Indicates which time unit controls are displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which time unit controls are displayed.")]
        [DefaultValue(TimeUnitCombination.DaysHoursMinutesSecondsMilliseconds)]
        [RefreshProperties(RefreshProperties.All)]
        public TimeUnitCombination UpDownsToDisplay
        {
            get { return _upDownsToDisplay; }
            set
            {
                // Relayout runs only on an actual change.
                if (_upDownsToDisplay != value)
                {
                    _upDownsToDisplay = value;
                    UpDownToDisplayChanged();
                }
            }
        }

        /// <summary>
        /// Indicates which time unit controls are displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which time unit controls are displayed.")]
        [DefaultValue(TimeUnits.All)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(@"BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        public TimeUnits TextBoxesToDisplay
        {
            get { return _textBoxesToDisplay; }
            set
            {
                // Relayout runs only on an actual change, as for UpDownsToDisplay.
                if (_textBoxesToDisplay != value)
                {
                    _textBoxesToDisplay = value;
                    TextBoxToDisplayChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether it is enabled display value.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether it is enabled display value.")]
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        public bool ValueEnabled
        {
            get { return _valueEnabled; }
            set
            {
                // Setting the current value again does nothing, so assigning true never throws.
                if (_valueEnabled != value)
                {
                    // Refuses to disable when disabling is not allowed; the field is left
                    // unchanged when this throws.
                    if (!_allowDisabling && !value)
                    {
                        throw new ArgumentException("Disabling is not allowed.");
                    }

                    _valueEnabled = value;
                    ValueEnabledChanged();
                }
            }
        }

        /// <summary>
        /// Days up down.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Days up down.")]
        [NotNull]
        private NumericUpDownWithUnit UpDown1 { get; set; }

        /// <summary>
        /// Hours up down.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Hours up down.")]
        [NotNull]
        private NumericUpDownWithUnit UpDown2 { get; set; }

        /// <summary>
        /// Minutes up down.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Minutes up down.")]
        [NotNull]
        private NumericUpDownWithUnit UpDown3 { get; set; }

        /// <summary>
        /// Seconds up down.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Seconds up down.")]
        [NotNull]
        private NumericUpDownWithUnit UpDown4 { get; set; }

        /// <summary>
        /// Milliseconds up down.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Milliseconds up down.")]
        [NotNull]
        private NumericUpDownWithUnit UpDown5 { get; set; }

        /// <summary>
        /// Days text box.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Days text box.")]
        [NotNull]
        private TextBoxWithUnit TextBox1 { get; set; }

        /// <summary>
        /// Hours text box.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Hours text box.")]
        [NotNull]
        private TextBoxWithUnit TextBox2 { get; set; }

        /// <summary>
        /// Minutes text box.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Minutes text box.")]
        [NotNull]
        private TextBoxWithUnit TextBox3 { get; set; }

        /// <summary>
        /// Seconds text box.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Seconds text box.")]
        [NotNull]
        private TextBoxWithUnit TextBox4 { get; set; }

        /// <summary>
        /// Milliseconds text box.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Configuration")]
        [Description("Milliseconds text box.")]
        [NotNull]
        private TextBoxWithUnit TextBox5 { get; set; }

        /// <summary>
        /// Indicates the number of last unit decimal places to display.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates the number of last unit decimal places to display.")]
        [DefaultValue(3)]
        [RefreshProperties(RefreshProperties.All)]
        public int LastUnitDecimalPlaces
        {
            get { return _lastUnitDecimalPlaces; }
            // Public assignments apply only if the value changes and always request relayout.
            set { SetLastUnitDecimalPlaces(value, false, false); }
        }

        /// <summary>
        /// Indicates the maximum value for the time span input control.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates the maximum value for the time span input control.")]
        [DefaultValue(7.922816251426434e28)]
        [RefreshProperties(RefreshProperties.All)]
        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                // Before initialization the new maximum is stored without any check, and the
                // current value is not clamped.
                if (_isInitialized)
                {
                    // Throws if the maximum is below MinValue or too large for the highest active
                    // up-down.
                    TestMaxValue(value);
                    // The current value is lowered to the new maximum first, while the old maximum
                    // is still stored in _maxValue, and SetValue rethrows on failure because its
                    // sender is null.
                    if (_value > value)
                    {
                        SetValue(null, value);
                    }
                }

                _maxValue = value;
                // Caps the highest up-down so the user cannot spin past the new maximum.
                SetMaximumNumericUpDown();
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// Indicates the minimum value for the time span input control.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates the minimum value for the time span input control.")]
        [DefaultValue(0.0)]
        [RefreshProperties(RefreshProperties.All)]
        public double MinValue
        {
            get { return _minValue; }
            set
            {
                if (_isInitialized)
                {
                    // Throws if the minimum is above MaxValue or negative.
                    TestMinValue(value);
                    // The current value is raised to the new minimum before _minValue changes,
                    // mirroring MaxValue.
                    if (_value < value)
                    {
                        SetValue(null, value);
                    }
                }

                _minValue = value;
                SetMinimumNumericUpDown();
                // The reset button's visibility depends on whether the minimum allows zero.
                UpdateResetToZeroButton();
                AfterVisibleControlsChanged();
            }
        }

        /// <summary>
        /// EscapePressed
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EscapePressed { get; private set; }

        /// <summary>
        /// Only clears the flag, so later setters store values without range checks or relayout.
        /// </summary>
        public void BeginInit()
        {
            _isInitialized = false;
        }


        private void TimeSpanInput_SizeChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Re-centers the text-box rows whenever the control is resized, including the resize
            // caused by SetMinimumSize.
            CenterControl(true);
        }

        private void enabledCheckBox_CheckedChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Visible reads false while any parent is hidden as well, so clicks are ignored then;
            // the VisibleChanged handler repeats this sync once the box shows.
            if (enabledCheckBox.Visible &&
                (_valueEnabled != enabledCheckBox.Checked))
            {
                // The field is written directly, bypassing the ValueEnabled setter and its
                // AllowDisabling check. AllowDisablingChanged shows the box only when
                // _allowDisabling is true.
                _valueEnabled = enabledCheckBox.Checked;
                ValueEnabledChanged();
            }
        }

        /// <summary>
        /// Re-syncs the enabled state from the check box each time its visibility changes.
        /// </summary>
        private void enabledCheckBox_VisibleChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            enabledCheckBox_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Null-checks on the wrappers, collections and child controls, run by Code Contracts when
        /// its runtime checking is enabled.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_numericUpDownCollection != null);
            Contract.Invariant(_textBoxCollection != null);
            Contract.Invariant(_initialControls != null);
            Contract.Invariant(UpDown1 != null);
            Contract.Invariant(UpDown2 != null);
            Contract.Invariant(UpDown3 != null);
            Contract.Invariant(UpDown4 != null);
            Contract.Invariant(UpDown5 != null);
            Contract.Invariant(TextBox1 != null);
            Contract.Invariant(TextBox2 != null);
            Contract.Invariant(TextBox3 != null);
            Contract.Invariant(TextBox4 != null);
            Contract.Invariant(TextBox5 != null);
            Contract.Invariant(enabledCheckBox != null);
            Contract.Invariant(topPanel != null);
            Contract.Invariant(valueUpDownPanel != null);
            Contract.Invariant(millisecondsUpDownLabel != null);
            Contract.Invariant(millisecondsNumericUpDown != null);
            Contract.Invariant(secondsUpDownLabel != null);
            Contract.Invariant(secondsNumericUpDown != null);
            Contract.Invariant(minutesUpDownLabel != null);
            Contract.Invariant(minutesNumericUpDown != null);
            Contract.Invariant(hoursUpDownLabel != null);
            Contract.Invariant(hoursNumericUpDown != null);
            Contract.Invariant(daysUpDownLabel != null);
            Contract.Invariant(daysNumericUpDown != null);
            Contract.Invariant(daysPanel != null);
            Contract.Invariant(daysLabel != null);
            Contract.Invariant(daysTextBox != null);
            Contract.Invariant(hoursPanel != null);
            Contract.Invariant(hoursLabel != null);
            Contract.Invariant(hoursTextBox != null);
            Contract.Invariant(minutesPanel != null);
            Contract.Invariant(minutesLabel != null);
            Contract.Invariant(minutesTextBox != null);
            Contract.Invariant(secondsPanel != null);
            Contract.Invariant(secondsLabel != null);
            Contract.Invariant(secondsTextBox != null);
            Contract.Invariant(millisecondsPanel != null);
            Contract.Invariant(millisecondsLabel != null);
            Contract.Invariant(millisecondsTextBox != null);
            Contract.Invariant(errorProvider1 != null);
            Contract.Invariant(resetToZeroButton != null);
            Contract.Invariant(separatorPanel != null);
            Contract.Invariant(linePanel != null);
        }

        /// <summary>
        /// internalUse skips relayout, and force reapplies even when the value is unchanged.
        /// </summary>
        private void SetLastUnitDecimalPlaces(int value, bool internalUse, bool force)
        {
            if (force || (_lastUnitDecimalPlaces != value))
            {
                _lastUnitDecimalPlaces = value;

                if (_isInitialized)
                {
                    // Applies the change to the editors right away.
                    LastUnitDecimalPlacesChanged(true);
                }
                else
                {
                    // Before initialization the change is only recorded, so it can be applied
                    // later.
                    _callLastUnitDecimalPlacesAfterInitilize = true;
                }

                if (!internalUse)
                {
                    AfterVisibleControlsChanged();
                }
            }

        }

        /// <summary>
        /// Does nothing until initialized. Otherwise it first restores the child set and order,
        /// then recomputes the minimum size and centering.
        /// </summary>
        private void AfterVisibleControlsChanged()
        {
            if (_isInitialized)
            {
                // The children match only if the count is the same and every position holds the
                // same instance, compared by reference.
                var belowThreshold = _initialControls.Count == Controls.Count;

                if (belowThreshold)
                {
                    for (var i = 0; i < _initialControls.Count; i++)
                    {
                        // ReSharper disable once UseMethodIsEqual
                        if (_initialControls[i] != Controls[i])
                        {
                            belowThreshold = false;
                            break;
                        }
                    }
                }

                if (!belowThreshold)
                {
                    // Layout is suspended so the clear and re-add produce one layout pass instead
                    // of one per control.
                    SuspendLayout();
                    // Controls.Clear removes the children without disposing them, so the saved
                    // instances can be added back.
                    Controls.Clear();

                    foreach (var initialControl in _initialControls)
                    {
                        if (initialControl != null)
                        {
                            Controls.Add(initialControl);
                        }
                    }

                    ResumeLayout(false);
                    PerformLayout();
                }

                SetMinimumSize();
            }
        }

        /// <summary>
        /// Called only when AllowDisabling actually changes.
        /// </summary>
        private void AllowDisablingChanged()
        {
            enabledCheckBox.Visible = _allowDisabling;
            // Always re-enables, so turning disabling off cannot leave the value disabled; setting
            // true never throws.
            ValueEnabled = true;
            AfterVisibleControlsChanged();
        }

        /// <summary>
        /// With center false, every text-box panel gets left padding 0, which SetMinimumSize uses
        /// to measure without it. With center true, the padding centers the days text box width in
        /// the topmost active row, leaving room for the widest active label.
        /// </summary>
        private void CenterControl(bool center)
        {
            var leftPadding = 0;

            if (center)
            {
                // The widest label among active text boxes, 0 if none are active.
                var maxWidth = 0;

                if (TextBox1.Active)
                {
                    if (daysLabel.Size.Width > maxWidth)
                    {
                        maxWidth = daysLabel.Size.Width;
                    }
                }

                if (TextBox2.Active)
                {
                    if (hoursLabel.Size.Width > maxWidth)
                    {
                        maxWidth = hoursLabel.Size.Width;
                    }
                }

                if (TextBox3.Active)
                {
                    if (minutesLabel.Size.Width > maxWidth)
                    {
                        maxWidth = minutesLabel.Size.Width;
                    }
                }

                if (TextBox4.Active)
                {
                    if (secondsLabel.Size.Width > maxWidth)
                    {
                        maxWidth = secondsLabel.Size.Width;
                    }
                }

                if (TextBox5.Active)
                {
                    if (millisecondsLabel.Size.Width > maxWidth)
                    {
                        maxWidth = millisecondsLabel.Size.Width;
                    }
                }

                // Picks the first active panel from days down to milliseconds as the reference
                // width.
                Panel panel = null;

                if (TextBox1.Active)
                {
                    panel = daysPanel;
                }
                else
                {
                    if (TextBox2.Active)
                    {
                        panel = hoursPanel;
                    }
                    else
                    {
                        if (TextBox3.Active)
                        {
                            panel = minutesPanel;
                        }
                        else
                        {
                            if (TextBox4.Active)
                            {
                                panel = secondsPanel;
                            }
                            else
                            {
                                if (TextBox5.Active)
                                {
                                    panel = millisecondsPanel;
                                }
                            }
                        }
                    }
                }

                if (panel != null)
                {
                    var width = panel.Size.Width;

                    // A row narrower than the control's MinimumSize is widened to it for the
                    // calculation.
                    if (width < MinimumSize.Width)
                    {
                        width = MinimumSize.Width;
                    }

                    // Example: width 200, text box 80 and widest label 50 give (200 - 80) / 2 =
                    // 60, and 60 + 80 + 50 = 190 fits. With a label of 90 the total would be 230,
                    // so the padding drops to 200 - 80 - 90 = 30.
                    leftPadding = (width - daysTextBox.Size.Width) / 2;
                    if (leftPadding + daysTextBox.Size.Width + maxWidth > width)
                    {
                        leftPadding = width - daysTextBox.Size.Width - maxWidth;
                    }

                    // Clamped because a label wider than the remaining space would make the
                    // padding negative.
                    if (leftPadding < 0)
                    {
                        leftPadding = 0;
                    }
                }
                else
                {
                    // With no active text box, the existing paddings are left as they are.
                    return;
                }
            }

            // The same left padding is applied to all five panels so their text boxes line up in
            // one column; the other padding sides are kept.
            daysPanel.Padding = new Padding(leftPadding, daysPanel.Padding.Top, daysPanel.Padding.Right,
                                                daysPanel.Padding.Bottom);
            hoursPanel.Padding = new Padding(leftPadding, hoursPanel.Padding.Top, hoursPanel.Padding.Right,
                                                hoursPanel.Padding.Bottom);
            minutesPanel.Padding = new Padding(leftPadding, minutesPanel.Padding.Top, minutesPanel.Padding.Right,
                                                minutesPanel.Padding.Bottom);
            secondsPanel.Padding = new Padding(leftPadding, secondsPanel.Padding.Top, secondsPanel.Padding.Right,
                                                secondsPanel.Padding.Bottom);
            millisecondsPanel.Padding = new Padding(leftPadding, millisecondsPanel.Padding.Top,
                                                       millisecondsPanel.Padding.Right, millisecondsPanel.Padding.Bottom);
        }

        /// <summary>
        /// Returns true only when the value was stored. A non-null sender is the editor the user
        /// changed; its error is set or cleared here, and failures are reported on it instead of
        /// thrown.
        /// </summary>
        private bool SetValue([CanBeNull] ControlWithUnit sender, double value)
        {
            // An unchanged value skips validation and redisplay but still clears any error left on
            // the sender.
            if (Math.Abs(_value - value) < Epsilon)
            {
                if (sender != null)
                {
                    sender.SetError(null);
                }
                return false;
            }

            try
            {
                if (_isInitialized)
                {
                    // Before initialization any value is accepted, even outside
                    // MinValue..MaxValue.
                    TestValue(value);
                }

                _value = value;
                // The value is stored before it is shown, so if displaying throws, _value already
                // holds the new value.
                DisplayValue(sender);
            }
            catch (Exception ex)
            {
                // The reset button is refreshed on both paths so its enabled state follows _value.
                UpdateResetToZeroButton();

                if (sender != null)
                {
                    // For a user edit, the exception message is shown beside that editor and
                    // _value keeps its previous value when the range check failed.
                    sender.SetError(ex.Message);
                    return false;
                }
                // Programmatic calls, where sender is null, see the exception.
                throw;
            }

            if (sender != null)
            {
                sender.SetError(null);
            }

            UpdateResetToZeroButton();
            return true;
        }


        /// <summary>
        /// Refreshes the text boxes first, then the up-downs; the sender is passed on to both.
        /// </summary>
        private void DisplayValue([CanBeNull] ControlWithUnit sender)
        {
            DisplayTextBoxValue(sender);
            DisplayUpDownValue(sender);
        }

        /// <summary>
        /// Expects the NumericUpDownWithUnit wrapper in the up-down's Tag; events from other
        /// senders, or when the wrapper reports no change, are ignored.
        /// </summary>
        private void NumericUpDownValueChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var updown = sender as NumericUpDown;
            if (updown == null)
            {
                return;
            }

            var control = updown.Tag as NumericUpDownWithUnit;
            if (control == null)
            {
                return;
            }

            if (!control.ValueChanged())
            {
                return;
            }

            // The new total is rebuilt from every up-down, not just the one that changed.
            SetValue(control, GetUpDownValue());
        }


        private double GetUpDownValue()
        {
            // Each up-down contributes its own part of the value in milliseconds; the parts add up
            // to the whole span.
            return _numericUpDownCollection.Sum(u => u.ValueInLowestUnit);
        }

        private void TextBoxTextChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }

            // Expects the TextBoxWithUnit wrapper in the text box's Tag; other senders are
            // ignored.
            var control = textbox.Tag as TextBoxWithUnit;
            if (control == null)
            {
                return;
            }

            if (!control.ValueChanged())
            {
                return;
            }

            // Unlike the up-downs, the edited text box alone supplies the whole value, so the
            // other boxes play no part in it.
            var value = control.ValueInLowestUnit;
            SetValue(control, value);
        }


        /// <summary>
        /// Called from AfterVisibleControlsChanged after the children are restored.
        /// </summary>
        private void SetMinimumSize()
        {
            SetTextBoxPanelsMinimumSize();
            // Padding is removed before measuring so the old centering does not add to the width.
            CenterControl(false);

            MinimumSize = CalculateMinimumSize();
            // WinForms raises a Size below MinimumSize to MinimumSize, so this shrinks the control
            // to exactly its minimum; the resize also fires SizeChanged, which centers the rows.
            Size = new Size(0, 0);

            // Centers again against the new size.
            CenterControl(true);
        }

        private Size CalculateMinimumSize()
        {
            var result = CalculateMinimumSize(this);
            // The control's bottom padding is added to the measured height. Each dimension is then
            // raised to AutoMinimumSize if smaller, so (100, 40) with AutoMinimumSize (150, 20)
            // gives (150, 40).
            result = new Size(result.Width, result.Height + Padding.Bottom);
            var width = result.Width > AutoMinimumSize.Width ? result.Width : AutoMinimumSize.Width;
            var height = result.Height > AutoMinimumSize.Height ? result.Height : AutoMinimumSize.Height;
            return new Size(width, height);
        }

        private Size CalculateMinimumSize([NotNull] Control control)
        {
            // Throws if control is null.
            ContractUtils.RequiresNotNull(control, "control");

            Size maxSize = default(Size);

            return maxSize;
        }

        /// <summary>
        /// A maximum is rejected if it is below MinValue or above what the highest active up-down
        /// can hold.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMaxValue(double value)
        {
            if (_minValue > value)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture,
                                                                    Resource1.TimeSpanInput_Maximum_value_must_be_greater_or_equal_than_minimum_value_TextFormat,
                                                                    value, _minValue));
            }

            if (GetMaxValueForUpDown() < value)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture, Resource1.TimeSpanInput_Maximum_value_cannot_be_displayed_in_numeric_up_down_controls_TextFormat, value));
            }
        }

        /// <summary>
        /// Despite its variable name, the loop ends on the last active item in ascending order,
        /// that is the highest active unit. The limit is that unit's size in milliseconds times
        /// decimal.MaxValue, since an up-down holds a decimal; with days active that is 86,400,000
        /// times decimal.MaxValue.
        /// </summary>
        private double GetMaxValueForUpDown()
        {
            NumericUpDownWithUnit first = null;

            foreach (NumericUpDownWithUnit u in _numericUpDownCollection.Where(u => u.Active))
            {
                first = u;
            }

            if (first != null)
            {
                return first.LowestUnitsNumber * (double)Decimal.MaxValue;
            }

            // With no active up-down there is no decimal bound, so the whole double range is
            // allowed.
            return Double.MaxValue;
        }

        /// <summary>
        /// Enforces MinValue &lt;= MaxValue and MinValue &gt;= 0.
        /// </summary>
        [DebuggerStepThrough]
        private void TestMinValue(double value)
        {
            if (_maxValue < value)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture,
                                                                    Resource1.TimeSpanInput_Minimum_value_must_be_less_or_equal_than_maximum_value_TextFormat,
                                                                    value, _maxValue));
            }

            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture,
                                                                    Resource1.TimeSpanInput_Minimum_value_must_be_greater_or_equal_than_zero_TextFormat,
                                                                    value, 0));
            }
        }

        /// <summary>
        /// Range check used by SetValue only once initialized; both ends are inclusive, so a value
        /// equal to MinValue or MaxValue passes.
        /// </summary>
        [DebuggerStepThrough]

        private void TestValue(double value)
        {
            if (value < _minValue)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture,
                                                                    Resource1.TimeSpanInput_Value_must_be_greater_or_equal_than_minimum_value_TextFormat,
                                                                    value, _minValue));
            }

            if (value > _maxValue)
            {
                throw new ArgumentOutOfRangeException("value",
                                                      string.Format(CultureInfo.CurrentCulture,
                                                                    Resource1.TimeSpanInput_Value_must_be_less_or_equal_than_maximum_value_TextFormat,
                                                                    value, _maxValue));
            }
        }

        /// <summary>
        /// Clamps through SetValue with a null sender, so a failed clamp throws. At most one branch
        /// changes _value when MinValue &lt;= MaxValue.
        /// </summary>
        private void AdjustValueToRange()
        {
            if (_value < _minValue)
            {
                SetValue(null, _minValue);
            }

            if (_value > _maxValue)
            {
                SetValue(null, _maxValue);
            }
        }

        /// <summary>
        /// Only the highest active up-down gets a computed Maximum, and only if it is marked as the
        /// highest unit; lower units keep their fixed limits.
        /// </summary>
        private void SetMaximumNumericUpDown()
        {
            NumericUpDownWithUnit highestActive = null;

            foreach (NumericUpDownWithUnit u in _numericUpDownCollection.Where(u => u.Active))
            {
                highestActive = u;
            }

            if (highestActive != null)
            {
                if (highestActive.IsHighestUnit)
                {
                    // Example: MaxValue 172,800,000 with days on top gives 2, so the days up-down
                    // stops at 2.
                    var value = _maxValue / highestActive.LowestUnitsNumber;
                    // Clamped because casting a double larger than decimal.MaxValue to decimal
                    // throws OverflowException.
                    highestActive.Maximum = (value >= (double)Decimal.MaxValue) ? Decimal.MaxValue : (Decimal)value;
                }
            }
        }

        /// <summary>
        /// The button is shown only when MinValue allows zero. It is enabled only while the value
        /// is enabled and nonzero; NaN fails both comparisons and leaves it disabled.
        /// </summary>
        private void UpdateResetToZeroButton()
        {
            resetToZeroButton.Visible = (_minValue <= 0);
            if (resetToZeroButton.Visible)
            {
                resetToZeroButton.Enabled = ValueEnabled && ((_value > 0) || (_value < 0));
            }

        }

        /// <summary>
        /// The separator is shown only when both the up-down group and the text-box group display
        /// something.
        /// </summary>
        private void UpdateSeparatorPanel()
        {
            separatorPanel.Visible = (UpDownsToDisplay != TimeUnitCombination.None) && (TextBoxesToDisplay != TimeUnits.None);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // This method only ever sets the flag to true. The key is still passed to the base
            // method so Escape keeps its normal dialog handling.
            if (keyData == Keys.Escape)
            {
                EscapePressed = true;
            }

            return base.ProcessDialogKey(keyData);
        }


        /// <summary>
        /// Together with ShouldSerializeAutoSize, the designer finds this pair by name and uses it
        /// to reset the property and to decide whether to write it.
        /// </summary>
        protected void ResetAutoSize()
        {
            AutoSize = _initialAutoSize;
        }

        protected bool ShouldSerializeAutoSize()
        {
            // The value is written only when it differs from the one captured after
            // InitializeComponent.
            return !(AutoSize == _initialAutoSize);
        }

        /// <summary>
        /// Restores the MinimumSize captured at construction. SetMinimumSize recomputes it on each
        /// relayout.
        /// </summary>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            // As with AutoSize, the default is the value captured at construction, not a fixed
            // constant.
            return (MinimumSize != _initialMinimumSize);
        }

        protected void ResetPadding()
        {
            // Restores the Padding captured at construction; CalculateMinimumSize reads
            // Padding.Bottom.
            Padding = _initialPadding;
        }

        protected bool ShouldSerializePadding()
        {
            return (Padding != _initialPadding);
        }

        protected void ResetSize()
        {
            // Restores the Size captured at construction. WinForms still raises it to MinimumSize.
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return (Size != _initialSize);
        }

        /// <summary>
        /// Only checks that both arguments are non-null; it changes no state.
        /// </summary>
        private void resetToZeroButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");

        }


        /// <summary>
        /// Only checks its arguments, like the reset button handler.
        /// </summary>
        private void TimeSpanInput_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");

        }

         protected override void Dispose(bool disposing)
         {
             // ReSharper disable once ConditionIsAlwaysTrueOrFalse
             if (disposing && (components != null))
             {
                 components.Dispose();
             }
             // The base call always runs, including on finalizer-style disposal, where only the
             // managed container is skipped.
             base.Dispose(disposing);
         }

        /// <summary>
        /// Creates every child control, applies localized resources to each and wires the value and
        /// visibility events. The top-level panels are added in reverse of their visual order and
        /// saved in that order by the constructor.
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
    }
}
