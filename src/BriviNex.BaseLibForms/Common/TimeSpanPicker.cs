/*
 * Edits a non-negative duration held in milliseconds through a single EnhancedTextBox that can
 * show the number in one of five time units; the control registers itself as the text box's value
 * provider and implements IValidatedValue to store and range-check the value. The public value
 * setters pass their number to the text box's SetValue and rethrow any exception it reports, then
 * rebuild the editor parameters. Range checks run only while _isInitialized is true, which EndInit
 * sets and BeginInit clears; the constructor leaves it false. Each change to allowed units, range
 * or decimals rebuilds a MillisecondsEditorParametersAttribute for the text box, and three flags
 * record which value property was set last so designer serialization writes only that one.
 */
namespace BriviNex.BaseLib.Forms.Common
{

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Time;

#endregion


/// <summary>
/// Represents a time span picker control.
/// </summary>
[ComVisible(false)]
[DesignableAttribute]
[DisplayName("Time Span Picker")]
[BriviNex.BaseLib.Testing.Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BriviNex.BaseLib.Testing.Tester(
    "BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public partial class TimeSpanPicker : UserControl, ISupportInitialize, IValidatedValue
{

#region Constants and Non-Public Fields

/// <summary>Default value of the MaximumValue property</summary>
public const double DefaultMaximumValue = 6.845313241232439E+36;

/// <summary>Default value of the MinimumValue property</summary>
public const double DefaultMinimumValue = 0.0d;

/// <summary>Default value of the ShowDecimals property</summary>
public const bool DefaultShowDecimals = true;

/// <summary>Default value of the Value property</summary>
public const double DefaultValue = 0.0d;

/// <summary>Default value of the CurrentTimeUnit property</summary>
public const TimeUnits DefaultCurrentTimeUnit = TimeUnits.Milliseconds;

/// <summary>Default value of the AllowedTimeUnits property</summary>
public const TimeUnits DefaultAllowedTimeUnits = TimeUnits.Days | TimeUnits.Hours | TimeUnits.Minutes | TimeUnits.Seconds | TimeUnits.Milliseconds;

/// <summary>
/// double.Epsilon is the smallest positive double, so a difference below it can only be zero; the
/// equality test in IValidatedValue.SetValue therefore treats only identical values as unchanged.
/// </summary>
private const double Epsilon = double.Epsilon;

/// <summary>
/// False from construction and after BeginInit, true after EndInit; gates the range checks in the
/// Minimum/Maximum setters and in IValidatedValue.SetValue.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _isInitialized;

/// <summary>
/// Starts at 0 by field default, matching DefaultMinimumValue.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private double _minimumValue;

/// <summary>
/// Current value in milliseconds; DoubleValue, Int32Value and TimeSpanValue all derive from it.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private double _value;

/// <summary>
/// At most one of these three flags is true: each value setter sets its own flag and clears the
/// other two, and ResetValue clears all; the ShouldSerialize methods read them.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _userHasSetDoubleValue;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _userHasSetInt32Value;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _userHasSetTimeSpanValue;

#endregion


#region Non-Public Members

// Parts created in the Visual Studio Designer
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private System.ComponentModel.IContainer components;

/// <summary>
/// Displays and edits the value; its FormatItems hold the allowed converters and its
/// CurrentFormatItem defines CurrentTimeUnit.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private EnhancedTextBox textBox1;

/// <summary>
/// Attached to textBox1 and parented to this control in InitializeComponent.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private ErrorProvider errorProvider1;

#endregion


#region Non-Public Fields

/// <summary>
/// Bit flags; a unit is offered only when all its bits are set here.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private TimeUnits _allowedTimeUnits = DefaultAllowedTimeUnits;

/// <summary>
/// One converter per unit, filled in the constructor in ascending order from milliseconds to days;
/// AllowedUnitsChanged relies on that order when it picks a fallback unit.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ItemNotNull]
[NotNull]
private readonly TimeUnitFormatConverter[] _allTimeUnitFormatConverters = new TimeUnitFormatConverter[5];

/// <summary>
/// Upper bound in milliseconds, checked against _minimumValue.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private double _maximumValue = DefaultMaximumValue;

/// <summary>
/// Decides whether the editor gets 3 decimal places or 0.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _showDecimals = DefaultShowDecimals;

#endregion


#region Instance Management Methods

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Initializes a new instance of the time span picker control.
/// </summary>
public TimeSpanPicker()
{
    // Required Winforms Designer support
    InitializeComponent();

    // Makes this control the object the text box reads and writes its value through, via
    // IValidatedValue.
    textBox1.ValueProvider = this;

    // The third argument is the number of milliseconds in one unit, for example 24 * 60 * 60 *
    // 1000 = 86,400,000 for days.
    _allTimeUnitFormatConverters[0] =
        new TimeUnitFormatConverter(TimeUnits.Milliseconds, Resource1.TimeSpanPicker_Milliseconds_ShortText, 1, 3);
    _allTimeUnitFormatConverters[1] =
        new TimeUnitFormatConverter(TimeUnits.Seconds, Resource1.TimeSpanPicker_Seconds_ShortText, 1000, 6);
    _allTimeUnitFormatConverters[2] =
        new TimeUnitFormatConverter(TimeUnits.Minutes, Resource1.TimeSpanPicker_Minutes_ShortText, 60 * 1000, 8);
    _allTimeUnitFormatConverters[3] =
        new TimeUnitFormatConverter(TimeUnits.Hours, Resource1.TimeSpanPicker_Hours_ShortText, 60 * 60 * 1000, 10);
    _allTimeUnitFormatConverters[4] =
        new TimeUnitFormatConverter(TimeUnits.Days, Resource1.TimeSpanPicker_Days_ShortText, 24 * 60 * 60 * 1000, 11);

    // Must run after all five array slots are filled, because it reads TimeUnit from every entry
    // and would fail on an empty slot.
    AllowedUnitsChanged();

    textBox1.EditorType = typeof(MillisecondsDoubleEditor);
}

#endregion


#region Public Properties

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets which time units are displayed.
/// </summary>
[Category("Configuration")]
[DisplayName("Allowed Time Units")]
[DefaultValue(DefaultAllowedTimeUnits)]
[Description("Indicates which time units are displayed.")]
public TimeUnits AllowedTimeUnits
{
    get { return _allowedTimeUnits; }
    set
    {
        // Skips rebuilding the format list and editor parameters when the flags are unchanged.
        if (_allowedTimeUnits != value)
        {
            _allowedTimeUnits = value;

            AllowedUnitsChanged();
        }
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets the time unit that is currently selected.
/// </summary>
[Category("Configuration")]
[DisplayName("Current Time Unit")]
[DefaultValue(DefaultCurrentTimeUnit)]
[Description("Indicates which time unit is selected.")]
[Editor("", typeof(System.Drawing.Design.UITypeEditor))]
public TimeUnits CurrentTimeUnit
{
    // Yields default(TimeUnits) when no format item is current or the current item is not a
    // converter.
    get { return (textBox1.CurrentFormatItem as TimeUnitFormatConverter)?.TimeUnit ?? default; }
    set
    {
        if (CurrentTimeUnit != value)
        {
            // The loop does not stop at the first match, and a unit missing from FormatItems,
            // because it is not allowed, leaves the selection unchanged without error.
            foreach (var item in textBox1.FormatItems)
            {
                if ((item is TimeUnitFormatConverter converter) && (converter.TimeUnit == value))
                {
                    textBox1.CurrentFormatItem = item;
                }
            }
        }
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// The current value of this control.
/// </summary>
[Category("Appearance")]
[Description("The current value of this control.")]
[RefreshProperties(RefreshProperties.All)]
[DisplayName("Double Value")]
public double DoubleValue
{
    get { return _value; }
    set
    {
        // The flags change before the value is applied, so they stay changed even if the call
        // below throws.
        _userHasSetDoubleValue = true;
        _userHasSetInt32Value = false;
        _userHasSetTimeSpanValue = false;
        SetValueFromPropertySetter(value);
        UpdateEditorParameters();
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets the <c>EscapePressed</c> property.
/// </summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[Browsable(false)]
public bool EscapePressed
{
    get; private set;
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// The current value of this control.
/// </summary>
[Category("Appearance")]
[Description("The current value of this control.")]
[DisplayName("Int32 Value")]
[RefreshProperties(RefreshProperties.All)]
public int Int32Value
{
    // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 gives 2 and 3.5
    // gives 4, and it throws OverflowException beyond the Int32 range.
    get { return Convert.ToInt32(DoubleValue); }
    set
    {
        _userHasSetDoubleValue = false;
        _userHasSetInt32Value = true;
        _userHasSetTimeSpanValue = false;
        SetValueFromPropertySetter(value);
        UpdateEditorParameters();
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets the <c>MaximumValue</c> property.
/// </summary>
[Category("Configuration")]
[DefaultValue(DefaultMaximumValue)]
[Description("Indicates the maximum value for the time span input control.")]
[RefreshProperties(RefreshProperties.All)]
[DisplayName("Maximum Value")]
public double MaximumValue
{
    get { return _maximumValue; }
    set
    {
        // Before EndInit the bound is stored without checks or clamping. Afterwards a maximum
        // below the minimum throws, and a value above the new maximum is pulled down first: with
        // _value 5000 and a new maximum of 2000, the value becomes 2000 before _maximumValue
        // changes.
        if (_isInitialized)
        {
            TestMaximumValue(value);
            if (_value > value)
            {
                SetValueFromPropertySetter(value);
            }
        }
        _maximumValue = value;
        UpdateEditorParameters();
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets the <c>MinimumValue</c> property.
/// </summary>
[Category("Configuration")]
[DefaultValue(DefaultMinimumValue)]
[Description("Indicates the minimum value for the time span input control.")]
[RefreshProperties(RefreshProperties.All)]
[DisplayName("Minimum Value")]
public double MinimumValue
{
    get { return _minimumValue; }
    set
    {
        // Mirrors MaximumValue: after EndInit the minimum must not exceed the maximum or be
        // negative, and a value below the new minimum is raised to it before _minimumValue is
        // stored.
        if (_isInitialized)
        {
            TestMinimumValue(value);
            if (_value < value)
            {
                SetValueFromPropertySetter(value);
            }
        }
        _minimumValue = value;
        UpdateEditorParameters();
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// The current value of this control.
/// </summary>
[Category("Appearance")]
[Description("The current value of this control.")]
[DisplayName("Time Span Value")]
[RefreshProperties(RefreshProperties.All)]
public TimeSpan TimeSpanValue
{
    // TimeSpan.FromMilliseconds throws OverflowException for values outside TimeSpan's range.
    get { return TimeSpan.FromMilliseconds(DoubleValue); }
    set
    {
        _userHasSetDoubleValue = false;
        _userHasSetInt32Value = false;
        _userHasSetTimeSpanValue = true;
        // TotalMilliseconds keeps fractional milliseconds as a double.
        SetValueFromPropertySetter(value.TotalMilliseconds);
        UpdateEditorParameters();
    }
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Gets or sets whether milliseconds decimal places are displayed.
/// </summary>
[Category("Configuration")]
[DefaultValue(DefaultShowDecimals)]
[Description("Indicates whether milliseconds decimal places are displayed.")]
[RefreshProperties(RefreshProperties.All)]
[DisplayName("Show Milliseconds Decimals")]
public bool ShowMillisecondsDecimals
{
    get { return _showDecimals; }
    set
    {
        // Rebuilds editor parameters only on an actual change.
        if (_showDecimals != value)
        {
            _showDecimals = value;
            UpdateEditorParameters();
        }
    }
}

#endregion


#region Public Methods

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Signals the start of initialization.
/// </summary>
public void BeginInit()
{
    // Suspends range checking so properties can be set in any order while the designer loads.
    _isInitialized = false;
}

///////////////////////////////////////////////////////////////////////////

/// <summary>
/// Signals the end of initialization and validates the configured values.
/// </summary>
public void EndInit()
{
    // The checks below throw on the first violation: minimum above maximum or negative, then value
    // outside the range. TestValue returns its exception instead of throwing, so it is rethrown
    // here.
    _isInitialized = true;
    EscapePressed = false;
    TestMinimumValue(_minimumValue);
    TestMaximumValue(_maximumValue);
    Exception error0 = TestValue(_value);
    if (error0 != null)
        throw error0;
}

#endregion


#region Explicit IValidatedValue Implementation

///////////////////////////////////////////////////////////////////////////

object IValidatedValue.GetValue()
{
    // Returned boxed as a double.
    return _value;
}

///////////////////////////////////////////////////////////////////////////

bool IValidatedValue.SetValue(object sender, object value, out Exception exception)
{
    // Only a boxed double passes; a boxed int or other numeric type is rejected with an exception.
    if (!(value is double doubleValue))
    {
        exception = new InvalidOperationException("Value must be double.")
            .SetErrorId("BriviNex.{33C44A6D}");
        return false;
    }

    // An unchanged value returns false with a null exception, so a false result alone does not
    // mean an error.
    if (Math.Abs(_value - doubleValue) < Epsilon)
    {
        exception = null;
        return false;
    }

    // Before EndInit any double is stored without range checking.
    exception = _isInitialized ? TestValue(doubleValue) : null;
    if (exception != null)
        return false;

    _value = doubleValue;
    exception = null;
    return true;
}

#endregion


#region Non-Public methods

///////////////////////////////////////////////////////////////////////////

private void AllowedUnitsChanged()
{
    // Read before the list is cleared, since CurrentTimeUnit comes from the text box's current
    // format item.
    TimeUnits originalCurrentTimeUnit = CurrentTimeUnit;

    TimeUnitFormatConverter newCurrentItem = null;
    textBox1.FormatItems.Clear();
    // The first allowed unit becomes the fallback and is replaced by the unit that was current
    // before. With Hours current and Seconds|Hours allowed, Seconds is picked first, then Hours;
    // if Minutes was current but not allowed, Seconds stays.
    foreach (TimeUnitFormatConverter converter in _allTimeUnitFormatConverters)
    {
        TimeUnits timeUnit = converter.TimeUnit;
        if ((_allowedTimeUnits & timeUnit) == timeUnit)
        {
            if ((newCurrentItem == null) || (originalCurrentTimeUnit == converter.TimeUnit))
                newCurrentItem = converter;
            textBox1.FormatItems.Add(converter);
        }
    }
    // With no unit allowed, the list stays empty and CurrentFormatItem is not reassigned.
    if (newCurrentItem != null)
        textBox1.CurrentFormatItem = newCurrentItem;

    UpdateEditorParameters();
}

///////////////////////////////////////////////////////////////////////////

private void SetValueFromPropertySetter(double value)
{
    // Passes a null sender and turns the reported exception into a throw, so invalid values
    // surface to the property caller.
    textBox1.SetValue(null, value, out Exception exception);
    if (exception != null)
        throw exception;
}

///////////////////////////////////////////////////////////////////////////

[DebuggerStepThrough]
private void TestMaximumValue(double value)
{
    // Equal bounds are allowed; only a maximum strictly below the minimum is rejected.
    if (_minimumValue > value)
        throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
            Resource1.TimeSpanPicker_MaximumValueMustBeGreaterOrEqualThanMinimumValue_TextFormat, value,
            _minimumValue))
            .SetErrorId("BriviNex.{D0CD4E9A}");
}

///////////////////////////////////////////////////////////////////////////

[CanBeNull]
[DebuggerStepThrough]
private Exception TestValue(double value)
{
    // Returns the exception rather than throwing so IValidatedValue.SetValue can report it through
    // its out parameter while EndInit throws it.
    if (value < _minimumValue)
        return new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
            Resource1.TimeSpanPicker_TheMillisecondsValueIsLowerThanTheMinimum_TextFormat, value, _minimumValue))
            .SetErrorId("BriviNex.{5270BF39}");

    if (value > _maximumValue)
        return new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
            Resource1.TimeSpanPicker_TheMillisecondsValueIsHigherThanTheMaximum_TextFormat, value, _maximumValue))
            .SetErrorId("BriviNex.{3FF9D867}");

    return null;
}

///////////////////////////////////////////////////////////////////////////

[DebuggerStepThrough]
private void TestMinimumValue(double value)
{
    if (_maximumValue < value)
        throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
            Resource1.TimeSpanPicker_MinimumValueMustBeLessOrEqualThanMaximumValue_TextFormat, value, _maximumValue))
            .SetErrorId("BriviNex.{6F187B11}");

    // Negative durations are rejected as a minimum, so after EndInit the value can never be
    // negative.
    if (value < 0.0)
        throw new ArgumentOutOfRangeException("value", string.Format(CultureInfo.CurrentCulture,
            Resource1.TimeSpanPicker_MinimumValueMustBeGreaterOrEqualThan_TextFormat,
            value, 0)).SetErrorId("BriviNex.{17027399}");
}

///////////////////////////////////////////////////////////////////////////

private void UpdateEditorParameters()
{
    // Built from scratch from the current units, range and decimal setting each time any of them
    // changes.
    var attribute = new MillisecondsEditorParametersAttribute(
        TimeUnitsCombination.DaysHoursMinutesSecondsMilliseconds,
        _allowedTimeUnits,
        _minimumValue,
        _maximumValue,
        _showDecimals ? 3 : 0);

    // Replaces the whole parameter array rather than modifying it.
    textBox1.EditorParameters = new Attribute[] { attribute };
}

#endregion


#region Non-Public methods - DataMemberTester related

///////////////////////////////////////////////////////////////////////////

private void ResetValue()
{
    // Writes the field directly, bypassing range checks and the text box.
    _value = DefaultValue;
    _userHasSetDoubleValue = false;
    _userHasSetInt32Value = false;
    _userHasSetTimeSpanValue = false;
}

///////////////////////////////////////////////////////////////////////////

private void ResetDoubleValue()
{
    // Reset and ShouldSerialize methods named after a property are found by name by the designer
    // and property grid; all three value properties share one backing value, so each reset clears
    // the same state.
    ResetValue();
}

///////////////////////////////////////////////////////////////////////////

private bool ShouldSerializeDoubleValue()
{
    // Only the value property set last is serialized, so loading applies one value rather than
    // three conflicting ones.
    return _userHasSetDoubleValue;
}

///////////////////////////////////////////////////////////////////////////

private void ResetInt32Value()
{
    ResetValue();
}

///////////////////////////////////////////////////////////////////////////

private bool ShouldSerializeInt32Value()
{
    return _userHasSetInt32Value;
}

///////////////////////////////////////////////////////////////////////////

private void ResetTimeSpanValue()
{
    ResetValue();
}

///////////////////////////////////////////////////////////////////////////

private bool ShouldSerializeTimeSpanValue()
{
    return _userHasSetTimeSpanValue;
}

#endregion

}

}
