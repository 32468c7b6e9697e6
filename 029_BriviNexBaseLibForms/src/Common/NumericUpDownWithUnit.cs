/*
 * Wraps a NumericUpDown as one unit field in a multi-unit value, where several such fields
 * together hold one total. Writes arrive through the base class divided down to this unit, then
 * are rounded (lowest unit), truncated, and wrapped modulo the count of this unit in the next
 * higher one unless this is the highest unit. Highest-unit and lowest-unit flags choose between
 * the digit, decimal and range settings. Every layout pass pushes those settings into the
 * NumericUpDown. When Width is 0, it also measures a sample string to size the control.
 * ValueChanged compares against the last value written or reported, so programmatic writes are not
 * reported as user edits.
 */
namespace BriviNex.BaseLib.Forms.Common
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
class NumericUpDownWithUnit : ControlWithUnit
{
    [NotNull]
    private readonly NumericUpDown _numericUpDown;


    /// <summary>
    /// The last value written by code or already reported by ValueChanged. It is the baseline for
    /// detecting changes.
    /// </summary>
    private decimal _lastValue;

    /// <summary>
    /// The range getters pick a pair of these fields depending on IsHighestUnit.
    /// </summary>
    private decimal _maximum;
    private decimal _maximumHighest;
    private decimal _minimumHighest;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isHighestUnit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isLowestUnit;

    /// <summary>
    /// The control's height at the first auto-size. Auto-size never shrinks the control below it.
    /// </summary>
    private int _initialHeight;


    /// <summary>
    /// How many of this unit make one unit of the next higher field. For example, 60 would wrap 125
    /// to 5.
    /// </summary>
    private readonly double _unitsNumberInHigher = 1;


    /// <summary>
    /// Digit counts before the decimal point. DigitPlaces picks one of these two depending on
    /// IsHighestUnit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _digitPlacesIfHighestUnit = 3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _digitPlacesIfNoHighestUnit = 3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _decimalPlacesIfLowestUnit = 3;


    /// <summary>
    /// Defaults used by the Reset and ShouldSerialize methods for the three digit and decimal
    /// settings.
    /// </summary>
    private readonly int _defaultDigitPlacesIfNoHighestUnit = 3;
    private readonly int _defaultDigitPlacesIfHighestUnit = 3;
    private readonly int _defaultDecimalPlacesIfLowestUnit = 3;


    /// <summary>
    /// The child at index 1 of the NumericUpDown's Controls is passed to the base as its text
    /// control, so at least two children are required. The base receives 0 as its default decimal
    /// places.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public NumericUpDownWithUnit([NotNull] NumericUpDown numericUpDown, TimeUnits timeUnit, [CanBeNull] Label label,
        [CanBeNull] ErrorProvider errorProvider, decimal maximum, int digitPlacesIfNoHighestUnit,
        int digitPlacesIfHighestUnit, int decimalPlacesIfLowestUnit, double lowestUnitsNumber,
        double unitsNumberInHigher, bool isLabelHighlighted, bool isValueHighlighted)
        : base(
            numericUpDown, timeUnit, label, numericUpDown.Controls[1], null, errorProvider, lowestUnitsNumber, 0,
            isLabelHighlighted, isValueHighlighted)
    {
        ContractUtils.RequiresNotNull(numericUpDown, nameof(numericUpDown));
        Contract.Requires(1 < numericUpDown.Controls.Count);
        _numericUpDown = numericUpDown;
        _unitsNumberInHigher = unitsNumberInHigher;
    }


    [Category("Configuration")]
    [DefaultValue(false)]
    [Description("Indicates whether it is highest unit.")]
    public bool IsHighestUnit
    {
        get { return _isHighestUnit; }
        internal set
        {
            _isHighestUnit = value;
            SetLayout();
        }
    }

    [Category("Configuration")]
    [DefaultValue(false)]
    [Description("Indicates whether it is lowest unit.")]
    public bool IsLowestUnit
    {
        get { return _isLowestUnit; }
        internal set
        {
            _isLowestUnit = value;
            SetLayout();
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Category("Data")]
    [Description("Indicates the maximum value for the numeric up down control.")]
    public decimal Maximum
    {
        // The highest unit uses its own upper bound. The others use _maximum.
        get { return IsHighestUnit ? _maximumHighest : _maximum; }
        internal set
        {
            Contract.Requires(DecimalPlaces >= 0);
            Contract.Requires(DecimalPlaces <= 28);
        }
    }

    [Category("Data")]
    [DefaultValue(0)]
    [Description("Indicates the minimum value for the numeric up down control.")]
    public decimal Minimum
    {
        // Non-highest units always start at 0. Only the highest unit has a configurable lower
        // bound.
        get { return IsHighestUnit ? _minimumHighest : 0; }
        internal set
        {
            Contract.Requires(DecimalPlaces >= 0);
            Contract.Requires(DecimalPlaces <= 28);
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Category("Data")]
    [Description("Indicates the number of digits before decimal point to display.")]
    [ReadOnly(true)]
    public int DigitPlaces
    {
        // Reads and writes go to the highest-unit or the non-highest digit count, depending on the
        // current IsHighestUnit.
        get { return IsHighestUnit ? _digitPlacesIfHighestUnit : _digitPlacesIfNoHighestUnit; }
        [DebuggerStepThrough]
        set
        {
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
            }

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

    [Category("Data")]
    [Description("Indicates the number of decimal places to display if it is lowest unit.")]
    public int DecimalPlacesIfLowestUnit
    {
        get { return _decimalPlacesIfLowestUnit; }
        [DebuggerStepThrough]
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_);
            }

            _decimalPlacesIfLowestUnit = value;
            SetLayout();
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Category("Data")]
    [Description("Indicates the number of decimal places to display.")]
    [ReadOnly(true)]
    public override int DecimalPlaces
    {
        [DebuggerStepThrough]
        set
        {
            // The accepted range is 0 to 28. The value is stored as the lowest-unit decimal places
            // and triggers a layout pass.
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_);
            }

            if (value > 28)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_DecimalPlaces_Value_must_be_less_than_or_equal_to_28_);
            }
            _decimalPlacesIfLowestUnit = value;
            SetLayout();
        }
    }

    [Category("Data")]
    [Description("Indicates the number of digit places to display if it is highest unit.")]
    public int DigitPlacesIfHighestUnit
    {
        get { return _digitPlacesIfHighestUnit; }
        [DebuggerStepThrough]
        set
        {
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
            }
            _digitPlacesIfHighestUnit = value;
            SetLayout();
        }
    }

    [Category("Data")]
    [Description("Indicates the number of digit places to display if it is not highest unit.")]
    public int DigitPlacesIfNoHighestUnit
    {
        get { return _digitPlacesIfNoHighestUnit; }
        [DebuggerStepThrough]
        set
        {
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
            }
            _digitPlacesIfNoHighestUnit = value;
            SetLayout();
        }
    }

    public override string ToString()
    {
        // Formats TimeUnit, the display pattern built with '#' and '0', and Maximum into the
        // active or inactive resource template.
        return string.Format(CultureInfo.CurrentCulture,
            Active
                ? Resource1.NumericUpDownWithUnit_ActiveToString_TextFormat
                : Resource1.NumericUpDownWithUnit_InactiveToString_TextFormat, TimeUnit, GetFormat('#', '0'), Maximum);
    }


    protected override double ValueInControlUnit
    {
        // The decimal value of the NumericUpDown is converted to double for the base class's unit
        // arithmetic.
        get { return (double) (decimal) _numericUpDown.Value; }
        set
        {
            // These constants are the approximate limits of decimal. Anything outside them would
            // fail the conversion below.
            const double decimalValueMax = 7.922816251426434e+28;
            const double decimalValueMin = -7.922816251426434e+28;

            if (value > decimalValueMax || value < decimalValueMin)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    string.Format(CultureInfo.CurrentCulture,
                        Resource1.NumericUpDownWithUnit_Value_is_out_of_decimal_range_TextFormat, value));
            }


            decimal convertedValue = (decimal) value;
            // The written value becomes the change baseline, so ValueChanged does not report this
            // assignment.
            _lastValue = convertedValue;
            _numericUpDown.Value = convertedValue;
            SetError(null);
        }
    }


    protected override void DoAutoSize()
    {
        // The height is captured once, before the first resize, so it can serve as the minimum.
        if (_initialHeight == 0)
        {
            _initialHeight = _numericUpDown.Height;
        }
        TextBox textBox = null;

        // Looks for the inner TextBox so the extra size taken by buttons and borders can be
        // measured exactly.
        foreach (object item in _numericUpDown.Controls)
        {
            textBox = item as TextBox;
            if (textBox != null)
            {
                break;
            }
        }
        if (textBox != null)
        {
            // The extra size is the outer size minus the text box's client size. It is added back
            // to the measured text.
            int widthDifference = _numericUpDown.Width - textBox.ClientSize.Width;
            int heightDifference = _numericUpDown.Height - textBox.ClientSize.Height;


            // The sample is built from '8' characters in the display layout. For example, 3 digits
            // and 2 decimals give "888.08".
            Size size = TextRenderer.MeasureText(_numericUpDown.CreateGraphics(), GetFormat('8', '8'),
                _numericUpDown.Font, Size.Empty, TextFormatFlags.NoPadding);


            // If the measured height is smaller than the initial height, the initial height is
            // kept.
            int allHeight = size.Height + heightDifference;
            _numericUpDown.Size = new Size(size.Width + widthDifference, allHeight > _initialHeight ? allHeight : _initialHeight);
        }
        else
        {
            // Without an inner TextBox, the width is a fixed 16 px for the buttons plus the sample
            // text's width, and the height stays as it is.
            const int buttonsWidth = 16;
            _numericUpDown.Size = new Size(buttonsWidth + TextRenderer.MeasureText(GetFormat('8', '8'),
                _numericUpDown.Font).Width, _numericUpDown.Size.Height);
        }
    }

    protected override double TrimValue(double value)

    {
        // The lowest unit rounds to DecimalPlaces, and every other unit drops its fraction. For
        // example, 125.7 becomes 125.
        double one = IsLowestUnit ? Math.Round(value, DecimalPlaces) : Math.Truncate(value);


        if (IsHighestUnit)
        {
            return one;
        }
        // For example, with 60 per higher unit, 125 becomes 5, because the higher field carries
        // the 120.
        return Modulus(one, _unitsNumberInHigher);
    }

    internal override bool ValueChanged()
    {
        // No change is reported while the unit is inactive or its value is disabled, and the
        // baseline is left as it is.
        if (!Active)
        {
            return false;
        }

        if (!ValueEnabled)
        {
            return false;
        }
        if (_lastValue == _numericUpDown.Value)
        {
            return false;
        }
        // The new value becomes the baseline, so the same edit is reported once only.
        _lastValue = _numericUpDown.Value;
        return true;
    }

    internal override void SetLayout()
    {
        if (!IsInitialized)
        {
            return;
        }
        base.SetLayout();
        // Runs after the base has applied visibility and width, then syncs DecimalPlaces and
        // Maximum into the NumericUpDown.
        SetDecimalPlacesInNumericUpDown();
    }


    private static double Modulus(double dividend, double divisor)
    {
        // Returns a remainder that takes the sign of the dividend. For example, -125 with 60 gives
        // -(125 - 60*2) = -5.
        double calculatedQuotient = dividend / divisor;


        // Returns 0 when the quotient is so large that adding 0.1 changes it by less than 0.05,
        // which happens once double precision runs out.
        if (Math.Abs(calculatedQuotient + 0.1 - calculatedQuotient) < 0.05)
        {
            return 0;
        }
        double reminder = (Math.Abs(dividend) - (Math.Abs(divisor) * Math.Floor(Math.Abs(dividend) / Math.Abs(divisor)))) *
                          Math.Sign(dividend);
        return reminder;
    }


    [NotNull]
    private string GetFormat(char invalidDigit, char validDigit)
    {
        ContractUtils.EnsuresNotNullResult<string>();


        string format = string.Empty;
        for (int number = 0; number < DigitPlaces; number++)
        {
            format += invalidDigit;
        }

        if (DecimalPlaces > 0)
        {
            format += '.';
            for (int number = 0; number < DecimalPlaces - 1; number++)
            {
                format += '0';
            }
            format += validDigit;
        }
        return format;
    }

#pragma warning disable 1591
    // ReSharper disable once UnusedMember.Local
    private void numericUpDown_FontChanged([NotNull] object sender, [NotNull] EventArgs e)
#pragma warning restore 1591
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }


    private void ResetDigitPlacesIfNoHighestUnit()
    {
        DigitPlacesIfNoHighestUnit = _defaultDigitPlacesIfNoHighestUnit;
    }

    private void ResetDigitPlacesIfHighestUnit()
    {
        DigitPlacesIfHighestUnit = _defaultDigitPlacesIfHighestUnit;
    }

    private void ResetDecimalPlacesIfLowestUnit()
    {
        DecimalPlacesIfLowestUnit = _defaultDecimalPlacesIfLowestUnit;
    }

    private bool ShouldSerializeDigitPlacesIfNoHighestUnit()
    {
        return _digitPlacesIfNoHighestUnit != _defaultDigitPlacesIfNoHighestUnit;
    }

    private bool ShouldSerializeDigitPlacesIfHighestUnit()
    {
        return _digitPlacesIfHighestUnit != _defaultDigitPlacesIfHighestUnit;
    }

    private bool ShouldSerializeDecimalPlacesIfLowestUnit()
    {
        return _decimalPlacesIfLowestUnit != _defaultDecimalPlacesIfLowestUnit;
    }

    private void SetDecimalPlacesInNumericUpDown()
    {
        // The decimal places are applied first, because the Maximum adjustment below depends on
        // them.
        _numericUpDown.DecimalPlaces = DecimalPlaces;
        // The last check keeps the +1 step below from exceeding decimal.MaxValue.
        bool maximumIsInteger = Maximum == Math.Truncate(Maximum) && Maximum < decimal.MaxValue - 1;
        if (maximumIsInteger)
        {
            // An integer maximum is raised to just under the next integer. For example, 59 with 2
            // places gives 59 + 1 - 0.01 = 59.99, and with 0 places it stays 59.
            _numericUpDown.Maximum = Maximum + 1.0M - (decimal) Math.Pow(10, -1 * DecimalPlaces);
        }
        else
        {
            _numericUpDown.Maximum = Maximum;
        }
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_numericUpDown != null);
    }
}
}
