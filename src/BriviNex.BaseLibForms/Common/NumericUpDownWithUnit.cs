namespace BriviNex.BaseLib.Forms.Common
{
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Time;

/// <summary>
/// Numeric up down with unit.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[DisplayName("Numeric Up-Down With Unit")]
internal class NumericUpDownWithUnit : ControlWithUnit
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NumericUpDownWithUnit"/> class.
    /// </summary>
    /// <param name="numericUpDown"><see cref="NumericUpDown"/> control that will be customized.</param>
    /// <param name="timeUnit">Time unit that will be selected in the <see cref="ControlWithUnit.Combobox"/>.</param>
    /// <param name="label"><see cref="Label"/> that will be bind with <see cref="NumericUpDown"/>.</param>
    /// <param name="errorProvider">An <see cref="ErrorProvider"/> component that will be adding to this instance.</param>
    /// <param name="maximum">Maximum value of <see cref="NumericUpDown.Maximum"/>.</param>
    /// <param name="digitPlacesIfNoHighestUnit">Initial setting for these units that are not highest in <see cref="NumericUpDownWithUnit"/>.</param>
    /// <param name="digitPlacesIfHighestUnit">Initial setting for the highest unit in <see cref="NumericUpDownWithUnit"/>.</param>
    /// <param name="decimalPlacesIfLowestUnit">Initial setting for the lowest unit in <see cref="NumericUpDownWithUnit"/>. </param>
    /// <param name="lowestUnitsNumber"><see cref="ControlWithUnit.LowestUnitsNumber"/>.</param>
    /// <param name="unitsNumberInHigher"><see cref="_unitsNumberInHigher"/>.</param>
    /// <param name="isLabelHighlighted">Indicates whether a label loses highlights whenever control is focused.</param>
    /// <param name="isValueHighlighted">Indicates whether a control loses highlights whenever control is focused.</param>
    public NumericUpDownWithUnit(
        [NotNull] NumericUpDown numericUpDown,
        TimeUnits timeUnit,
        [CanBeNull] Label label,
        [CanBeNull] ErrorProvider errorProvider,
        decimal maximum,
        int digitPlacesIfNoHighestUnit,
        int digitPlacesIfHighestUnit,
        int decimalPlacesIfLowestUnit,
        double lowestUnitsNumber,
        double unitsNumberInHigher,
        bool isLabelHighlighted,
        bool isValueHighlighted)
        : base(
            Check.PassThroughNonNull(numericUpDown, nameof(numericUpDown)),
            timeUnit, label, null, numericUpDown.Controls[1], null, errorProvider,
            lowestUnitsNumber, 0, isLabelHighlighted, isValueHighlighted)
    {
        _numericUpDown = numericUpDown;
        // A font change alters the measured text size, so the layout is recomputed.
        numericUpDown.FontChanged += numericUpDown_FontChanged;

        // Both maximums start equal. Which one applies depends on IsHighestUnit.
        _maximum = maximum;
        _maximumHighest = maximum;

        // Negative values keep the field default of 3 decimal places.
        if (decimalPlacesIfLowestUnit >= 0)
        {
            _defaultDecimalPlacesIfLowestUnit = decimalPlacesIfLowestUnit;
        }

        // Zero or negative digit counts keep the field default of 3.
        if (digitPlacesIfNoHighestUnit > 0)
        {
            _defaultDigitPlacesIfNoHighestUnit = digitPlacesIfNoHighestUnit;
        }

        if (digitPlacesIfHighestUnit > 0)
        {
            _defaultDigitPlacesIfHighestUnit = digitPlacesIfHighestUnit;
        }

        // Zero keeps the default of 1, so Modulus never divides by zero.
        if (Math.Abs(unitsNumberInHigher - 0) > double.Epsilon)
        {
            _unitsNumberInHigher = unitsNumberInHigher;
        }

        // These go through the property setters, which validate the values and call SetLayout.
        // SetLayout does nothing until IsInitialized is true.
        ResetDigitPlacesIfHighestUnit();
        ResetDigitPlacesIfNoHighestUnit();
        ResetDecimalPlacesIfLowestUnit();
    }

    /// <summary>
    /// Indicates whether it is the highest unit.
    /// </summary>
    /// <value><c>true</c> if the highest unit; <c>false</c> otherwise.</value>
    [Category("Configuration")]
    [DefaultValue(false)]
    [Description("Indicates whether it is the highest unit.")]
    [DisplayName("Is Highest Unit")]
    public bool IsHighestUnit
    {
        get { return _isHighestUnit; }

        internal set
        {
            // Changing the role switches which Maximum, Minimum, DigitPlaces and DecimalPlaces
            // apply, so the layout is redone.
            _isHighestUnit = value;
            SetLayout();
        }
    }

    /// <summary>
    /// Indicates whether it is the lowest unit.
    /// </summary>
    /// <value><c>true</c> if the lowest unit; <c>false</c> otherwise.</value>
    [Category("Configuration")]
    [DefaultValue(false)]
    [Description("Indicates whether it is the lowest unit.")]
    [DisplayName("Is Lowest Unit")]
    public bool IsLowestUnit
    {
        get { return _isLowestUnit; }

        internal set
        {
            // The lowest-unit flag decides whether a fraction is shown, so the layout is redone.
            _isLowestUnit = value;
            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the maximum value for the numeric up down control.
    /// </summary>
    /// <value>
    /// If it is not highest unit, <see cref="_maximum"/> includes a maximum value for the numeric up down
    /// control; otherwise <see cref="_maximumHighest"/> includes a maximum value.
    /// </value>
    [Category("Data")]
    [Description("Indicates the maximum value for the numeric up down control.")]
    [DisplayName("Maximum")]
    public decimal Maximum
    {
        // The highest unit has its own maximum. Lower units share _maximum.
        get { return IsHighestUnit ? _maximumHighest : _maximum; }

        internal set
        {
            // Subtracts half of one displayed step, then rounds to DecimalPlaces. For example,
            // 59.6 with 0 decimal places becomes 59. For positive values, halves round away from zero.
            decimal maximum = Math.Round(value - 0.5m / (decimal)Math.Pow(10, DecimalPlaces), DecimalPlaces, value > 0 ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);

            if (IsHighestUnit)
            {
                _maximumHighest = maximum;
            }
            else
            {
                _maximum = maximum;
            }

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the minimum value for the numeric up down control.
    /// </summary>
    /// <value>
    /// If it is not highest unit, the minimum value for the numeric up down control is zero;
    /// otherwise <see cref="_minimumHighest"/> includes a minimum value.
    /// </value>
    [Category("Data")]
    [DefaultValue(0)]
    [Description("Indicates the minimum value for the numeric up down control.")]
    [DisplayName("Minimum")]
    public decimal Minimum
    {
        // Only the highest unit can have a minimum other than 0.
        get { return IsHighestUnit ? _minimumHighest : 0; }

        internal set
        {
            // Rounded the same way as Maximum. The result is kept only for the highest unit,
            // because other units always report a minimum of 0.
            decimal minimum = Math.Round(value - 0.5m / (decimal)Math.Pow(10, DecimalPlaces), DecimalPlaces);
            if (IsHighestUnit)
            {
                _minimumHighest = minimum;
            }

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the number of digits before decimal point to display.
    /// </summary>
    /// <value>
    /// If control unit is the highest, <see cref="_digitPlacesIfHighestUnit"/> includes the number
    /// of digits before decimal point, otherwise <see cref="_digitPlacesIfNoHighestUnit"/> includes
    /// the number of digits before decimal point.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/>
    /// is less than 1.
    /// </exception>
    [Category("Data")]
    [Description("Indicates the number of digits before decimal point to display.")]
    [ReadOnly(true)]
    [DisplayName("Digit Places")]
    public int DigitPlaces
    {
        get { return IsHighestUnit ? _digitPlacesIfHighestUnit : _digitPlacesIfNoHighestUnit; }

        [DebuggerStepThrough]
        set
        {
            // Zero is rejected, because the format always needs at least one digit place.
            if (value <= 0)
            {
                // ReSharper disable LocalizableElement
                // ReSharper disable BadControlBracesIndent
                throw new ArgumentOutOfRangeException(nameof(value), Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_)
                    .SetErrorId("BriviNex.{AA7DFE49}");
                // ReSharper restore BadControlBracesIndent
                // ReSharper restore LocalizableElement
            }

            // Only the setting for the current role is changed. The other role keeps its own digit
            // count.
            if (IsHighestUnit)
            {
                _digitPlacesIfHighestUnit = value;
            }
            else
            {
                _digitPlacesIfNoHighestUnit = value;
            }

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the number of decimal places to display if it is the lowest unit.
    /// </summary>
    /// <value>Indicates the number of decimal places to display in the lowest unit.</value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/>
    /// is less than zero.
    /// </exception>
    [Category("Data")]
    [Description("Indicates the number of decimal places to display if it is the lowest unit.")]
    [DisplayName("Decimal Places If Lowest Unit")]
    public int DecimalPlacesIfLowestUnit
    {
        get { return _decimalPlacesIfLowestUnit; }

        [DebuggerStepThrough]
        set
        {
            if (value < 0)
            {
                // ReSharper disable LocalizableElement
                // ReSharper disable BadControlBracesIndent
                throw new ArgumentOutOfRangeException(nameof(value), Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_)
                    .SetErrorId("BriviNex.{8D2131E4}");
                // ReSharper restore BadControlBracesIndent
                // ReSharper restore LocalizableElement
            }

            _decimalPlacesIfLowestUnit = value;

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the number of decimal places to display.
    /// </summary>
    /// <value>If it is not the lowest unit, the value is zero as this instance of control
    /// does not have a decimal part and <see cref="DecimalPlacesIfLowestUnit"/> if the lowest unit.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/>
    /// is out of 0..28 range.
    /// </exception>
    [Category("Data")]
    [Description("Indicates the number of decimal places to display.")]
    [ReadOnly(true)]
    [DisplayName("Decimal Places")]
    public override int DecimalPlaces
    {
        // Only the lowest unit shows a fraction. Higher units always show whole numbers.
        get { return IsLowestUnit ? DecimalPlacesIfLowestUnit : 0; }

        [DebuggerStepThrough]
        set
        {
            if (value < 0)
            {
                // ReSharper disable LocalizableElement
                throw new ArgumentOutOfRangeException(
                    nameof(value), Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_)
                    .SetErrorId("BriviNex.{7FB851E9}");
                // ReSharper restore LocalizableElement
            }

            // 28 is the largest scale a decimal can hold.
            if (value > 28)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(value),
                    Resource1.NumericUpDownWithUnit_DecimalPlaces_Value_must_be_less_than_or_equal_to_28_)
                    .SetErrorId("BriviNex.{5851BE27}");
            }

            // Stored even when this is not the lowest unit. It takes effect once IsLowestUnit
            // becomes true.
            _decimalPlacesIfLowestUnit = value;

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the number of digit places to display if it is the highest unit.
    /// </summary>
    /// <value>Indicates the number of decimal places to display if it is the highest unit.</value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is 0 or less.</exception>
    [Category("Data")]
    [Description("Indicates the number of digit places to display if it is the highest unit.")]
    [DisplayName("Digit Places If Highest Unit")]
    public int DigitPlacesIfHighestUnit
    {
        get { return _digitPlacesIfHighestUnit; }

        [DebuggerStepThrough]
        set
        {
            if (value <= 0)
            {
                // ReSharper disable LocalizableElement
                // ReSharper disable BadControlBracesIndent
                throw new ArgumentOutOfRangeException(
                    nameof(value), Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_)
                    .SetErrorId("BriviNex.{5181B8DF}");
                // ReSharper restore BadControlBracesIndent
                // ReSharper restore LocalizableElement
            }

            _digitPlacesIfHighestUnit = value;

            SetLayout();
        }
    }

    /// <summary>
    /// Indicates the number of digit places to display if it is not highest unit.
    /// </summary>
    /// <value>Indicates the number of decimal places to display if it is not highest unit.</value>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is 0 or less.</exception>
    [Category("Data")]
    [Description("Indicates the number of digit places to display if it is not highest unit.")]
    [DisplayName("Digit Places If No Highest Unit")]
    public int DigitPlacesIfNoHighestUnit
    {
        get { return _digitPlacesIfNoHighestUnit; }

        [DebuggerStepThrough]
        set
        {
            if (value <= 0)
            {
                // ReSharper disable LocalizableElement
                throw new ArgumentOutOfRangeException(
                    nameof(value), Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_)
                    .SetErrorId("BriviNex.{CE809A68}");
            }

            _digitPlacesIfNoHighestUnit = value;
            SetLayout();
        }
    }

    /// <inheritdoc />
    [MustUseReturnValue]
    public override string ToString()
    {
        // ReSharper disable HeuristicUnreachableCode
        return string.Format(
            CultureInfo.CurrentCulture,
            Active ?
            Resource1.NumericUpDownWithUnit_ActiveToString_TextFormat :
            Resource1.NumericUpDownWithUnit_InactiveToString_TextFormat,
            TimeUnit,
            GetFormat('#', '0'),
            Maximum);
        // ReSharper restore HeuristicUnreachableCode
    }

    /// <inheritdoc />
    protected override double ValueInControlUnit
    {
        // Converting decimal to double can lose digits beyond double precision.
        get { return (double)_numericUpDown.Value; }

        set
        {
            // Checked before the cast, because converting a double outside decimal range to
            // decimal throws OverflowException.
            if ((value > (double)decimal.MaxValue) || (value < (double)decimal.MinValue))
            {
                throw new ArgumentOutOfRangeException(
                    nameof(value),
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resource1.NumericUpDownWithUnit_Value_is_out_of_decimal_range_TextFormat,
                        value))
                    .SetErrorId("BriviNex.{404CA1CE}");
            }

            var newValue = (decimal)value;
            // Recorded before the control is updated, so ValueChanged does not report a value set
            // from code as a user change.
            _lastValue = newValue;
            // NumericUpDown.Value throws when the new value is outside its Minimum..Maximum.
            _numericUpDown.Value = newValue;

            // A value set from code clears any pending error.
            SetError(null);
        }
    }

    /// <inheritdoc />
    protected override void DoAutoSize()
    {
        // The first height is cached, so auto-size never makes the control shorter than it
        // started.
        if (_initialHeight == 0)
        {
            _initialHeight = _numericUpDown.Height;
        }

        TextBox textBox = null;
        // The first TextBox child is the edit area. Its client size is what the text needs.
        foreach (var item in _numericUpDown.Controls)
        {
            textBox = item as TextBox;
            if (textBox != null)
            {
                break;
            }
        }

        if (textBox != null)
        {
            // Width and height outside the edit area (buttons and borders) are kept as fixed
            // spacing.
            int horizontalSpacing = _numericUpDown.Width - textBox.ClientSize.Width;
            // Under Mono the edit area lies under the buttons rather than beside them: their width is spacing too.
            foreach (Control item in _numericUpDown.Controls)
            {
                if (item != textBox && item.Bounds.IntersectsWith(textBox.Bounds))
                {
                    horizontalSpacing += item.Width;
                }
            }
            int verticalSpacing = _numericUpDown.Height - textBox.ClientSize.Height;
            // '8' is used for every digit position as a wide sample. For example, 3 digit places
            // and 2 decimal places measure "888.88".
            Size measuredTextSize = TextRenderer.MeasureText(
                _numericUpDown.CreateGraphics(),
                GetFormat('8', '8'),
                _numericUpDown.Font,
                Size.Empty,
                TextFormatFlags.NoPadding);
            var contentHeight = measuredTextSize.Height + verticalSpacing;
            _numericUpDown.Size = new Size(
                measuredTextSize.Width + horizontalSpacing, contentHeight > _initialHeight ? contentHeight : _initialHeight);
        }
        else
        {
            // Without an edit TextBox, a fixed 16 pixels is added to the text width, and the
            // height is left unchanged.
            _numericUpDown.Size = new Size(16 + TextRenderer.MeasureText(GetFormat('8', '8'), _numericUpDown.Font).Width, _numericUpDown.Size.Height);
        }
    }

    /// <inheritdoc />
    protected override double TrimValue(double value)
    {
        // The lowest unit keeps DecimalPlaces of fraction. Higher units drop the fraction, since
        // it belongs to the units below them.
        var result = IsLowestUnit ? Math.Round(value, DecimalPlaces) : Math.Truncate(value);

        if (IsHighestUnit)
        {
            // The highest unit keeps the whole amount without wrapping.
            return result;
        }

        // Units below the highest wrap within the next higher unit. For example, 135 with
        // _unitsNumberInHigher 60 gives 15.
        return Modulus(result, _unitsNumberInHigher);
    }

    /// <inheritdoc />
    internal override bool ValueChanged()
    {
        // An inactive or disabled field never reports a change and leaves _lastValue untouched.
        if (!Active)
        {
            return false;
        }

        if (!ValueEnabled)
        {
            return false;
        }

        if (_lastValue != _numericUpDown.Value)
        {
            // Updating the stored value makes each change reported only once.
            _lastValue = _numericUpDown.Value;
            return true;
        }

        return false;
    }

    /// <inheritdoc />
    protected override void ValueEnabledChanged(bool valueEnabled)
    {
        if (valueEnabled)
        {
            // Both members are looked up by name on NumericUpDown. When enabled, the value is
            // flagged as changed and the edit text is rebuilt, so the box shows the value again.
            // Each step is skipped when its lookup yields null.
            var currentValueChangedFieldInfo = typeof(NumericUpDown).GetField67("currentValueChanged");
            if (currentValueChangedFieldInfo != null)
            {
                currentValueChangedFieldInfo.SetValue(_numericUpDown, true);
            }

            var updateEditTextWithContextMethodInfo = typeof(NumericUpDown).GetMethod(
                "UpdateEditText", BindingFlags.NonPublic | BindingFlags.Instance);
            if (updateEditTextWithContextMethodInfo != null)
            {
                updateEditTextWithContextMethodInfo.Invoke(_numericUpDown, null);
            }
        }
        // The base is notified for both enabling and disabling, after the text refresh.
        base.ValueEnabledChanged(valueEnabled);
    }

    /// <inheritdoc />
    internal override void SetLayout()
    {
        // Property setters call this during construction, before the control is initialized.
        if (!IsInitialized)
        {
            return;
        }

        base.SetLayout();
        // After the base layout, the current DecimalPlaces and Maximum are pushed into the inner
        // control.
        SetDecimalPlacesInNumericUpDown();
    }

    /// <summary>
    /// Computes the floating-point remainder of a division.
    /// </summary>
    /// <param name="dividend">Floating-point dividend.</param>
    /// <param name="divisor">Floating-point divisor.</param>
    /// <returns>Floating-point remainder, according to:
    /// dividend = quotient * divisor + remainder.
    /// </returns>
    private static double Modulus(double dividend, double divisor)
    {
        var results = dividend / divisor;

        // Returns 0 when the quotient is so large that adding 0.1 no longer changes it in double
        // precision. At that size, Floor below could not split the whole part from the fractional
        // part.
        if (Math.Abs(results + 0.1 - results) < 0.05)
        {
            return 0;
        }

        // The remainder keeps the sign of the dividend, and the quotient is floored on absolute
        // values. For example, (135, 60) gives 15 and (-135, 60) gives -15.
        return (Math.Abs(dividend) - Math.Abs(divisor) * Math.Floor(Math.Abs(dividend) / Math.Abs(divisor))) * Math.Sign(dividend);
    }

    /// <summary>
    /// Gets the specific and re-arranged format.
    /// </summary>
    /// <param name="invalidDigit">Invalid digit for leading zeros.</param>
    /// <param name="validDigit">Valid digit.</param>
    /// <returns>Gets the specific and re-arranged format</returns>
    [NotNull]
    private string GetFormat(char invalidDigit, char validDigit)
    {
        // Produces DigitPlaces minus 1 leading invalid digits and one valid digit, so at least one
        // digit always shows. For example, ('#', '0') with 3 digit places and 2 decimal places
        // gives "##0.00".
        return
            (DigitPlaces > 0 ? new string(invalidDigit, DigitPlaces - 1) : "") +
            validDigit.ToString(CultureInfo.CurrentCulture) +
            (DecimalPlaces > 0 ? "." + new string(validDigit, DecimalPlaces) : "");
    }

    /// <summary>
    /// Handles the FontChanged event of NumericUpDown.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void numericUpDown_FontChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Re-calculation of bound width in case of size changes due to font change
        SetLayout();
    }

    /// <summary>
    /// Resets the number of digit places to display if it is not the highest unit.
    /// </summary>
    private void ResetDigitPlacesIfNoHighestUnit()
    {
        // This method follows the designer's Reset naming convention and pairs with
        // ShouldSerializeDigitPlacesIfNoHighestUnit.
        DigitPlacesIfNoHighestUnit = _defaultDigitPlacesIfNoHighestUnit;
    }

    /// <summary>
    /// Resets the number of digit places to display for the highest unit.
    /// </summary>
    private void ResetDigitPlacesIfHighestUnit()
    {
        DigitPlacesIfHighestUnit = _defaultDigitPlacesIfHighestUnit;
    }

    /// <summary>
    /// Resets the number of decimal places to display if it is the lowest unit.
    /// </summary>
    private void ResetDecimalPlacesIfLowestUnit()
    {
        DecimalPlacesIfLowestUnit = _defaultDecimalPlacesIfLowestUnit;
    }

    /// <summary>
    /// Indicates whether <see cref="_digitPlacesIfNoHighestUnit"/> has to be serialized, serialization will occur only if its value
    /// does not match its initialized value.
    /// </summary>
    /// <returns> <c>true</c> if serialization will occur; otherwise, <c>false</c>.</returns>
    private bool ShouldSerializeDigitPlacesIfNoHighestUnit()
    {
        // Found by name by the designer serializer. The value is written only when it differs from
        // the constructor default.
        return _digitPlacesIfNoHighestUnit != _defaultDigitPlacesIfNoHighestUnit;
    }

    /// <summary>
    /// Indicates whether <see cref="_digitPlacesIfHighestUnit"/> has to be serialized, serialization will occur only if its value
    /// does not match its initialized value.
    /// </summary>
    /// <returns> <c>true</c> if serialization will occur; otherwise, <c>false</c>.</returns>
    private bool ShouldSerializeDigitPlacesIfHighestUnit()
    {
        // Found by name by the designer serializer. The value is written only when it differs from
        // the constructor default.
        return _digitPlacesIfHighestUnit != _defaultDigitPlacesIfHighestUnit;
    }

    /// <summary>
    /// Indicates whether <see cref="_decimalPlacesIfLowestUnit"/> has
    /// to be serialized, serialization will occur only if its value
    /// does not match its initialized value.
    /// </summary>
    /// <returns> <c>true</c> if serialization will occur; otherwise, <c>false</c>.</returns>
    private bool ShouldSerializeDecimalPlacesIfLowestUnit()
    {
        // Found by name by the designer serializer. The value is written only when it differs from
        // the constructor default.
        return _decimalPlacesIfLowestUnit != _defaultDecimalPlacesIfLowestUnit;
    }

    /// <summary>
    /// Sets the number of decimal places displayed in the numeric up down control.
    /// </summary>
    private void SetDecimalPlacesInNumericUpDown()
    {
        // Set before Maximum, because the raised maximum uses DecimalPlaces.
        _numericUpDown.DecimalPlaces = DecimalPlaces;

        // new decimal(-2, -1, -1, false, 0) is decimal.MaxValue minus 1. Below it, adding 1 to
        // Maximum cannot overflow decimal.
        bool roundTheMaximum = Maximum == Math.Truncate(Maximum) && Maximum < (new decimal(-2, -1, -1, false, 0));

        // A whole-number maximum is raised to just under the next whole number, so the fraction
        // stays reachable. For example, Maximum 59 with 2 decimal places allows 59.99. With 0
        // decimal places it stays 59.
        _numericUpDown.Maximum = roundTheMaximum ? Maximum + 1.0m - (decimal)Math.Pow(10, -1 * DecimalPlaces) : Maximum;
    }

    /// <summary>
    /// No shown code calls this, hence UsedImplicitly.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable AssignNullToNotNullAttribute
        Debug.Assert(_numericUpDown != null);
        // ReSharper restore AssignNullToNotNullAttribute
    }

    /// <summary>
    /// <see cref="NumericUpDown"/> control that will be customized.
    /// </summary>
    [NotNull]
    private readonly NumericUpDown _numericUpDown;

    /// <summary>
    /// Last value
    /// </summary>
    private decimal _lastValue;

    /// <summary>
    /// Maximum value for the "numeric up down control that has not highest unit."
    /// </summary>
    private decimal _maximum;

    /// <summary>
    /// Maximum value for the "numeric up down control that has highest unit."
    /// </summary>
    private decimal _maximumHighest;

    /// <summary>
    /// Minimum value for the "numeric up down control that has highest unit."
    /// </summary>
    private decimal _minimumHighest;

    /// <summary>
    /// Number of digit places that will be displayed when it is not the highest unit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _digitPlacesIfNoHighestUnit = 3;

    /// <summary>
    /// Number of digit places that will be displayed if it is the highest unit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _digitPlacesIfHighestUnit = 3;

    /// <summary>
    /// Number of decimal places that will be displayed if it is the lowest unit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _decimalPlacesIfLowestUnit = 3;

    /// <summary>
    /// Indicates whether it is the highest unit
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isHighestUnit;

    /// <summary>
    /// Indicates whether it is the lowest unit
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isLowestUnit;

    /// <summary>
    /// Initial height
    /// </summary>
    private int _initialHeight;

    /// <summary>
    /// The units number that will be added to the next higher unit. If for example value is 60, one unit of
    /// current TimeUnit in <see cref="NumericUpDownWithUnit"/> equals 60 of its lower unit and it will be displayed together,
    /// so for 135 seconds will be 2m 15s instead of 135s.
    /// </summary>
    /// <remarks>Default value is set to 1.</remarks>
    private readonly double _unitsNumberInHigher = 1;

    /// <summary>
    /// Default number of digit places to display if it is not the highest unit
    /// </summary>
    private readonly int _defaultDigitPlacesIfNoHighestUnit = 3;

    /// <summary>
    /// Default number of digit places to display if it is the highest unit
    /// </summary>
    private readonly int _defaultDigitPlacesIfHighestUnit = 3;

    /// <summary>
    /// Default number of decimal places to display if it is the lowest unit
    /// </summary>
    private readonly int _defaultDecimalPlacesIfLowestUnit = 3;
}
}
