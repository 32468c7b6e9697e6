/*
 * Wraps Windows Forms controls so that each one shows a single unit's share of a numeric value.
 * The value is held in a common lowest unit and converted with a fixed factor. ValueInLowestUnit
 * multiplies the control's own number by that factor on read. On write it divides, then lets the
 * subclass TrimValue round and wrap the result into the control's range. Property setters call
 * SetLayout, which does nothing until EndInit marks the wrapper initialized. After that,
 * visibility, width and, for the numeric variant, the up-down control's decimal places and upper
 * limit follow the current settings. Callers poll ValueChanged to learn of user edits since the
 * last check.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Annotations.Designable]
	public abstract class ControlWithUnit
	{
        /// <summary>
        /// The wrapped control that shows the value; layout, visibility, enabling, highlighting and
        /// error icons act on it.
        /// </summary>
        [NotNull]
        readonly Control _control;
        [CanBeNull]
        readonly Label _label;
        [CanBeNull]
        readonly Control _parent;
        /// <summary>
        /// The control whose Text and font are read and written. For a text box it is the same
        /// object as _control.
        /// </summary>
        [NotNull]
        readonly Control _textControl;
        [CanBeNull]
        readonly ErrorProvider _errorProvider;

        /// <summary>
        /// Multiplier from the control's unit to the lowest unit. The constructor never leaves it
        /// zero, so the division in the ValueInLowestUnit setter always has a non-zero divisor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _lowestUnitsNumber = 1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _valueEnabled = true;

        /// <summary>
        /// Requested width: -1 restores the original width, 0 auto-sizes, and a positive value is a
        /// fixed pixel width.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _width;
        /// <summary>
        /// Control width captured on the first SetWidth call; 0 means not yet captured.
        /// </summary>
        int _originalWidth;

        /// <summary>
        /// Font override; null means the text control's own font is shown and nothing is
        /// serialized.
        /// </summary>
        [CanBeNull]
        Font _font;
        /// <summary>
        /// Color.Empty in either color field marks "no override", so the getters fall back to the
        /// text control's color.
        /// </summary>
        Color _backColor = Color.Empty;
        Color _foreColor = Color.Empty;
        /// <summary>
        /// Text saved when the value is disabled, and put back when it is enabled again.
        /// </summary>
        [CanBeNull]
        string _originalText;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _decimalPlaces;

        /// <summary>
        /// Falls back to -1 when the constructor receives a value below -1; ResetDecimalPlaces and
        /// ShouldSerializeDecimalPlaces compare against it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly int _defaultDecimalPlaces = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _active = true;

        /// <summary>
        /// Stays false until EndInit, so SetLayout calls made during setup are skipped and applied
        /// in one pass at initialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _isInitialized;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _isLabelHighlighted;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _isValueHighlighted;

        readonly bool _defaultIsLabelHighlighted;
        readonly bool _defaultIsValueHighlighted;

        /// <summary>
        /// Highlight setters only record their flags until EnableHighlighting turns this on and
        /// applies them.
        /// </summary>
        bool _highlightingEnabled;


        /// <summary>
        /// Both required controls are checked before any state is stored. control.Tag is set to
        /// this wrapper so code holding only the control can get back to it. A zero
        /// lowestUnitsNumber keeps the factor at 1, and a decimalPlaces below -1 keeps the default
        /// at -1. The decimal places field is written directly rather than through the virtual
        /// DecimalPlaces setter, which in NumericUpDownWithUnit rejects -1 and calls SetLayout.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ControlWithUnit([NotNull] Control control, TimeUnits timeUnit, [CanBeNull] Label label,
            [NotNull] Control textControl, [CanBeNull] Control parent, [CanBeNull] ErrorProvider errorProvider,
            double lowestUnitsNumber,
            int decimalPlaces, bool isLabelHighlighted, bool isValueHighlighted)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (textControl == null)
                throw new ArgumentNullException("textControl");

            TimeUnit = timeUnit;
            _control = control;
            control.Tag = this;
            _textControl = textControl;
            _label = label;
            _parent = parent;
            _errorProvider = errorProvider;

            // Compares against zero with an epsilon tolerance; a NaN argument also fails this
            // test, so the factor stays 1.
            if (Math.Abs(lowestUnitsNumber - 0) > double.Epsilon)
            {
                _lowestUnitsNumber = lowestUnitsNumber;
            }

            if (decimalPlaces >= -1)
            {
                _defaultDecimalPlaces = decimalPlaces;
            }

            SetDecimalPlacesByDefault();

            _defaultIsLabelHighlighted = isLabelHighlighted;
            _isLabelHighlighted = isLabelHighlighted;

            _defaultIsValueHighlighted = isValueHighlighted;
            _isValueHighlighted = isValueHighlighted;
        }

        [Category("Configuration"), Description("Indicates time unit.")]
        [DefaultValue(TimeUnits.None)]
        public TimeUnits TimeUnit { get; private set; }

        [Category("Configuration"), Description("Indicates whether it is active.")]
        [DefaultValue(false)]
        public bool Active
        {
            get { return _active; }
            // Shows or hides the controls through SetLayout once the wrapper is initialized.
            internal set
            {
                _active = value;
                SetLayout();
            }
        }

        [Category("Layout"), Description("The width of the control in pixels. If set to -1 then sets original width. If set to 0 then auto-size.")]
        [DefaultValue(0)]
        public int Width
        {
            get
            {
                return _width;
            }
            [DebuggerStepThrough]
            set
            {
                // Values below -1 are rejected. An unchanged value skips SetWidth, so setting the
                // same width twice does not resize the control.
                if (value < -1)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.ControlWithUnit_Width_is_out_of_range_);
                }
                if (_width != value)
                {
                    _width = value;
                    SetWidth();
                }
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Appearance"), Description("The font used to display text in control.")]
        [CanBeNull]
        public virtual Font Font
        {
            get
            {
                // Reports the override when one is set; otherwise it reports the text control's
                // current font.
                return _font ?? _textControl.Font;
            }
            set
            {
                _font = value;

                // Null clears the override and resets the text control to its ambient font rather
                // than assigning null.
                if (value == null)
                {
                    _textControl.ResetFont();
                    return;
                }

                _textControl.Font = value;
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Appearance"), Description("The background color of the text.")]
        public Color BackColor
        {
            get
            {
                return _backColor == Color.Empty ? _textControl.BackColor : _backColor;
            }
            set
            {
                // Returns early on an unchanged color. Assigning Color.Empty resets the text
                // control's color to its default.
                if (_backColor == value)
                {
                    return;
                }

                _backColor = value;

                if (_backColor == Color.Empty)
                {
                    _textControl.ResetBackColor();
                    return;
                }

                _textControl.BackColor = _backColor;
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Appearance"), Description("The foreground color of the text.")]
        public Color ForeColor
        {
            get
            {
                return _foreColor == Color.Empty ? _textControl.ForeColor : _foreColor;
            }
            set
            {
                if (_foreColor == value)
                {
                    return;
                }

                _foreColor = value;

                if (_foreColor == Color.Empty)
                {
                    _textControl.ResetForeColor();
                    return;
                }

                _textControl.ForeColor = _foreColor;
            }
        }

        [Category("Data"), Description("Indicates the number of decimal places to display.")]
        public virtual int DecimalPlaces
        {
            get
            {
                return _decimalPlaces;
            }
            [DebuggerStepThrough]
            set
            {
                // -1 is allowed as the "default" marker; anything lower throws.
                if (value < -1)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.ControlWithUnit_Decimal_places_must_be_greater_or_equal_0_or_equal__1__default__);
                }
                _decimalPlaces = value;
            }
        }

        [Category("Configuration"), Description("Indicates whether label is highlighted.")]
        public bool IsLabelHighlighted
        {
            get
            {
                return _isLabelHighlighted;
            }

            set
            {
                // The label's font changes only when the flag actually flips and highlighting has
                // been enabled.
                if (_isLabelHighlighted != value)
                {
                    _isLabelHighlighted = value;
                    HighLightControl(_label, value, false);
                }
            }
        }

        [Category("Configuration"), Description("Indicates whether value is highlighted.")]
        public bool IsValueHighlighted
        {
            get
            {
                return _isValueHighlighted;
            }

            set
            {
                // Acts on the value control (_control), not on the text control.
                if (_isValueHighlighted != value)
                {
                    _isValueHighlighted = value;
                    HighLightControl(_control, value, true);
                }
            }
        }

        internal double ValueInLowestUnit
        {
            // Inactive wrappers contribute 0 and ignore writes. Example with factor 60: a control
            // value of 2 reads as 120. Writing 7800 divides to 130, which TrimValue can wrap, for
            // instance to 10 when 60 units make the next higher unit.
            get
            {
                if (!Active)
                    return 0;

                var value = ValueInControlUnit;
                return value * _lowestUnitsNumber;
            }
            set
            {
                if (!Active)
                    return;

                var result = value / _lowestUnitsNumber;
                ValueInControlUnit = TrimValue(result);
            }
        }

        internal double LowestUnitsNumber
        {
            get { return _lowestUnitsNumber; }
        }

        internal int DefaultDecimalPlaces
        {
            get { return _defaultDecimalPlaces; }
        }

        protected abstract double ValueInControlUnit
        {
            get;
            set;
        }

        internal bool ValueEnabled
        {
            get
            {
                return _valueEnabled;
            }

            // ValueEnabledChanged runs only on an actual change, so the saved text is not
            // overwritten by a repeated disable.
            set
            {
                if (_valueEnabled != value)
                {
                    _valueEnabled = value;
                    ValueEnabledChanged(_valueEnabled);
                }
            }
        }

        /// <summary>
        /// Must be called once setup is complete; it triggers OnInitialized and so the first real
        /// SetLayout.
        /// </summary>
        internal void EndInit()
        {
            IsInitialized = true;
        }

        /// <summary>
        /// The error icon is placed top-left when the control sits more than 10 pixels from its
        /// container's left edge, else top-right. A null message, as passed by the value setters,
        /// clears the error in ErrorProvider.
        /// </summary>
        internal virtual void SetError([CanBeNull] string errorMessage)
        {
            if (_errorProvider != null)
            {
                var alignLeft = _control.Location.X > 10;
                _errorProvider.SetIconAlignment(_control, alignLeft ? ErrorIconAlignment.TopLeft : ErrorIconAlignment.TopRight);
                _errorProvider.SetError(_control, errorMessage);
            }
        }

        /// <summary>
        /// ShouldSerializeX and ResetX pairs follow the designer naming convention and are found by
        /// name through reflection. They keep default values out of serialized designer code and
        /// back the "Reset" command.
        /// </summary>
        bool ShouldSerializeFont()
        {
            return _font != null;
        }

        void ResetFont()
        {
            Font = null;
        }

        bool ShouldSerializeBackColor()
        {
            return _backColor != Color.Empty;
        }

        void ResetBackColor()
        {
            BackColor = Color.Empty;
        }

        bool ShouldSerializeForeColor()
        {
            return _foreColor != Color.Empty;
        }

        void ResetForeColor()
        {
            ForeColor = Color.Empty;
        }

        bool ShouldSerializeDecimalPlaces()
        {
            return _decimalPlaces != _defaultDecimalPlaces;
        }

        void ResetDecimalPlaces()
        {
            DecimalPlaces = _defaultDecimalPlaces;
        }

        bool ShouldSerializeIsLabelHighlighted()
        {
            return _isLabelHighlighted != _defaultIsLabelHighlighted;
        }

        void ResetIsLabelHighlighted()
        {
            IsLabelHighlighted = _defaultIsLabelHighlighted;
        }

        bool ShouldSerializeIsValueHighlighted()
        {
            return _isValueHighlighted != _defaultIsValueHighlighted;
        }

        void ResetIsValueHighlighted()
        {
            IsValueHighlighted = _defaultIsValueHighlighted;
        }

        void SetDecimalPlacesByDefault()
        {
            _decimalPlaces = _defaultDecimalPlaces;
        }

        protected abstract double TrimValue(double value);

        /// <summary>
        /// Does nothing until highlighting is enabled or when the label is absent. Highlighting
        /// builds a bold copy of the control's current font. Un-highlighting the value reapplies
        /// the Font property, which resets to the default when no override exists. Un-highlighting
        /// the label resets its font.
        /// </summary>
        void HighLightControl([CanBeNull] Control control, bool highLighted, bool isValue)
        {
            if (!_highlightingEnabled)
                return;

            if (control == null)
                return;

            if (highLighted)
            {
                control.Font = new Font(control.Font, control.Font.Style | FontStyle.Bold);
                return;
            }

            if (isValue)
            {
                Font = _font;
                return;
            }

            control.ResetFont();
        }

        internal abstract bool ValueChanged();

        /// <summary>
        /// Nothing happens before initialization. With a parent container, only the parent's
        /// visibility is toggled. Without one, the label and control are toggled individually. A
        /// width of 0 re-runs auto-size so size follows the current content.
        /// </summary>
        internal virtual void SetLayout()
        {
            if (!_isInitialized)
                return;

            if (_parent != null)
            {
                _parent.Visible = Active;
            }
            else
            {
                if (_label != null)
                {
                    _label.Visible = Active;
                }
                _control.Visible = Active; 
            }

            if (_width == 0)
            {
                DoAutoSize();
            }
        }

        /// <summary>
        /// Applies any highlight flags that were set while highlighting was still disabled.
        /// </summary>
        internal void EnableHighlighting()
        {
            _highlightingEnabled = true;

            if (_isLabelHighlighted)
            {
                HighLightControl(_label, _isLabelHighlighted, false);
            }

            if (_isValueHighlighted)
            {
                HighLightControl(_control, _isValueHighlighted, true);
            }
        }

        /// <summary>
        /// Disabling stores the current text and blanks it. Enabling writes the stored text back. A
        /// text box is switched to FixedSingle while this happens and ends with Fixed3D.
        /// </summary>
        protected virtual void ValueEnabledChanged(bool valueEnabled)
        {
            var textBox = _control as TextBox;
            if (textBox != null)
            {
                textBox.BorderStyle = BorderStyle.FixedSingle;
            }
            _control.Enabled = valueEnabled;

            if (valueEnabled)
            {
                if (textBox != null)
                {
                    textBox.Text = _originalText;
                }
                else
                {
                    _textControl.Text = _originalText;
                }
            }
            else
            {
                _originalText = _textControl.Text;
                _textControl.Text = "";
            }

            if (textBox != null)
            {
                textBox.BorderStyle = BorderStyle.Fixed3D;
            }
        }

        /// <summary>
        /// Captures the original width on the first call, before any resize, so -1 can later
        /// restore it. A width of -1 restores that width, 0 auto-sizes, and a positive value is
        /// applied directly while the height is kept.
        /// </summary>
        protected virtual void SetWidth()
        {
            if (_originalWidth == 0)
            {
                _originalWidth = _control.Width;
            }

            if (_width < 0)
            {
                if (_originalWidth != 0)
                {
                    _control.Size = new Size(_originalWidth, _control.Height);
                }
                return;
            }
            if (_width == 0)
            {
                DoAutoSize();
                return;
            }
            _control.Size = new Size(_width, _control.Height);
        }

        /// <summary>
        /// Base auto-size only restores the captured original width; subclasses measure their
        /// content instead.
        /// </summary>
        protected virtual void DoAutoSize()
        {
            if (_originalWidth != 0)
            {
                _control.Size = new Size(_originalWidth, _control.Height);
            }
        }

        protected virtual void OnInitialized()
        {
            SetLayout();
        }

        protected bool IsInitialized
        {
            get
            {
                return _isInitialized;
            }

            // Setting true runs OnInitialized, and so SetLayout, immediately.
            private set
            {
                _isInitialized = value;

                if (_isInitialized)
                    OnInitialized();
            }
        }

    }

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Annotations.Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NumericUpDownWithUnit : ControlWithUnit
	{
        [NotNull]
        readonly NumericUpDown _numericUpDown;

        /// <summary>
        /// Number of this unit that make one of the next higher unit; TrimValue wraps values by it
        /// for every unit except the highest.
        /// </summary>
        readonly double _unitsNumberInHigher;

        /// <summary>
        /// Value last written or last reported by ValueChanged; an edit counts as a change only
        /// when it differs from this.
        /// </summary>
        private decimal _lastValue;

        /// <summary>
        /// The highest unit keeps its own limits: Maximum and Minimum read and write
        /// _maximumHighest and _minimumHighest when IsHighestUnit is set, and the other field
        /// otherwise.
        /// </summary>
        private decimal _maximum;
        private decimal _maximumHighest;

        private decimal _minimumHighest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _digitPlacesIfHighestUnit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _digitPlacesIfNoHighestUnit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _decimalPlacesIfLowestUnit;

        readonly int _defaultDigitPlacesIfNoHighestUnit;
        readonly int _defaultDigitPlacesIfHighestUnit;
        readonly int _defaultDecimalPlacesIfLowestUnit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _isHighestUnit;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _isLowestUnit;

        [Category("Configuration"), Description("Indicates whether it is highest unit.")]
        [DefaultValue(false)]
        public bool IsHighestUnit
        {
            get
            {
                return _isHighestUnit;
            }
            // Switching this changes which limits, digit places and wrap rule apply, so layout is
            // recomputed.
            internal set
            {
                _isHighestUnit = value;
                SetLayout();
            }
        }

        [Category("Configuration"), Description("Indicates whether it is lowest unit.")]
        [DefaultValue(false)]
        public bool IsLowestUnit
        {
            get
            {
                return _isLowestUnit;
            }
            // Switching this changes DecimalPlaces between DecimalPlacesIfLowestUnit and 0, so
            // layout is recomputed.
            internal set
            {
                _isLowestUnit = value;
                SetLayout();
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Category("Data"), Description("Indicates the maximum value for the numeric up down control.")]
        public decimal Maximum
        {
            get
            {
                return IsHighestUnit ? _maximumHighest : _maximum;
            }
            // Writes only to the limit of the current mode, then pushes it to the control through
            // SetLayout.
            internal set
            {
                // Subtracting half of the last shown decimal place before rounding keeps the
                // stored limit strictly under the given value, e.g. value 60 with 0 decimal places
                // gives Math.Round(59.5, 0) = 60 with halves rounded away from zero, while with 2
                // decimal places it gives Math.Round(59.995, 2) = 60.00.
                decimal result = Math.Round(value - 0.5m / (decimal)Math.Pow(10, DecimalPlaces), DecimalPlaces, MidpointRounding.AwayFromZero);

                if (IsHighestUnit)
                {
                    _maximumHighest = result;
                }
                else
                {
                    _maximum = result;
                }

                SetLayout();
            }
        }

        [Category("Data"), Description("Indicates the minimum value for the numeric up down control.")]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public decimal Minimum
        {
            get
            {
                // Units other than the highest always report a minimum of 0.
                return IsHighestUnit ? _minimumHighest : 0;
            }
            internal set
            {
                // Uses Math.Round's default midpoint handling, which rounds halves to even.
                // Example: value 1 with 0 decimal places gives Math.Round(0.5, 0) = 0. Outside
                // highest-unit mode the result is not stored.
                decimal result = Math.Round(value - 0.5m / (decimal)Math.Pow(10, DecimalPlaces), DecimalPlaces);

                if (IsHighestUnit)
                {
                    _minimumHighest = result;
                }

                SetLayout();
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Category("Data"), Description("Indicates the number of digits before decimal point to display."), ReadOnly(true)]
        public int DigitPlaces
        {
            get
            {
                return IsHighestUnit ? _digitPlacesIfHighestUnit : _digitPlacesIfNoHighestUnit;
            }
            [DebuggerStepThrough]
            set
            {
                // Writes the digit count for the current mode; zero or negative counts throw.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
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

        [Category("Data"), Description("Indicates the number of decimal places to display if it is lowest unit.")]
        public int DecimalPlacesIfLowestUnit
        {
            get
            {
                return _decimalPlacesIfLowestUnit;
            }
            [DebuggerStepThrough]
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_);
                }

                _decimalPlacesIfLowestUnit = value;
                SetLayout();
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Category("Data"), Description("Indicates the number of decimal places to display."), ReadOnly(true)]
        public override int DecimalPlaces
        {
            get
            {
                // Only the lowest unit shows fractions; every other unit shows whole numbers. The
                // setter keeps the value within 0..28, the largest scale a decimal supports, and
                // stores it as the lowest-unit setting.
                return IsLowestUnit ? DecimalPlacesIfLowestUnit : 0;
            }
            [DebuggerStepThrough]
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_Value_must_be_greater_or_equal_than_zero_);
                }

                if (value > 28)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_DecimalPlaces_Value_must_be_less_than_or_equal_to_28_);
                }

                _decimalPlacesIfLowestUnit = value;
                SetLayout();
            }
        }

        [Category("Data"), Description("Indicates the number of digit places to display if it is highest unit.")]
        public int DigitPlacesIfHighestUnit
        {
            get
            {
                return _digitPlacesIfHighestUnit;
            }
            [DebuggerStepThrough]
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
                }

                _digitPlacesIfHighestUnit = value;
                SetLayout();
            }
        }

        [Category("Data"), Description("Indicates the number of digit places to display if it is not highest unit.")]
        public int DigitPlacesIfNoHighestUnit
        {
            get
            {
                return _digitPlacesIfNoHighestUnit;
            }
            [DebuggerStepThrough]
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource1.NumericUpDownWithUnit_Value_must_be_greater_than_zero_);
                }
                _digitPlacesIfNoHighestUnit = value;
                SetLayout();
            }
        }

        public override string ToString()
        {
            // Formats the unit, the digit pattern from GetFormat('#', '0') and the current Maximum
            // through a resource format chosen by Active.
            return String.Format(
                CultureInfo.CurrentCulture,
                Active ? Resource1.NumericUpDownWithUnit_ActiveToString_TextFormat : Resource1.NumericUpDownWithUnit_InactiveToString_TextFormat,
                TimeUnit, GetFormat('#', '0'), Maximum);
        }

        protected override double ValueInControlUnit
        {
            get
            {
                return (double) _numericUpDown.Value;
            }
            set
            {
                // Checks the range first, so an out-of-range double gives an
                // ArgumentOutOfRangeException with a message instead of the cast's
                // OverflowException. NumericUpDown itself throws if the result falls outside its
                // Minimum and Maximum. _lastValue is updated first, so this programmatic write is
                // not reported by ValueChanged.
                if (value > (double)decimal.MaxValue || value < (double)decimal.MinValue)
                {
                    throw new ArgumentOutOfRangeException("value",
                        String.Format(CultureInfo.CurrentCulture, Resource1.NumericUpDownWithUnit_Value_is_out_of_decimal_range_TextFormat, value));
                }

                decimal result = (Decimal)value;

                _lastValue = result;
                _numericUpDown.Value = result;
                SetError(null);
            }
        }

        protected override void DoAutoSize()
        {
            // Measures a sample made of '8' characters in the control's font and adds 16 pixels.
            // Example: 3 digit places and 2 decimal places measure "888.88".
            _numericUpDown.Size = new Size(16 + TextRenderer.MeasureText(GetFormat('8', '8'), _numericUpDown.Font).Width, _numericUpDown.Size.Height);
        }

        protected override double TrimValue(double value)
        {
            // The lowest unit rounds to its decimal places, and other units drop their fraction.
            // The highest unit is returned unwrapped. Example: 130.7 in a non-lowest, non-highest
            // unit with 60 per higher unit truncates to 130 and wraps to 10.
            double result = IsLowestUnit ? Math.Round(value, DecimalPlaces) : Math.Truncate(value);

            if (IsHighestUnit)
            {
                return result;
            }

            return Modulus(result, _unitsNumberInHigher);
        }

        internal override bool ValueChanged()
        {
            // Returns true at most once per edit: a true result stores the new value, so an
            // immediate second call returns false.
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

            _lastValue = _numericUpDown.Value;
            return true;
        }

        internal override void SetLayout()
        {
            // Skipped before initialization, so the base layout and the control's decimal settings
            // are first applied together from OnInitialized.
            if (!IsInitialized)
                return;

            base.SetLayout();
            SetDecimalPlacesInNumericUpDown();
        }

        /// <summary>
        /// Returns 0 when the quotient is so large that adding 0.1 to it is lost to double
        /// precision. Otherwise it returns the remainder with the dividend's sign. Example: 130 and
        /// 60 give 130 - 60*2 = 10, and -130 gives -10.
        /// </summary>
        static double Modulus(double dividend, double divisor)
        {
            double dividendDivisor = dividend / divisor;

            if (Math.Abs(dividendDivisor + 0.1 - dividendDivisor) < 0.05)
            {
                return 0;
            }

            double result = (Math.Abs(dividend) - Math.Abs(divisor) * Math.Floor(Math.Abs(dividend) / Math.Abs(divisor))) * Math.Sign(dividend);
            return result;
        }

        [NotNull]
        string GetFormat(char invalidDigit, char validDigit)
        {
            // Builds DigitPlaces - 1 copies of invalidDigit, one validDigit, and optional
            // decimals. Example: 3 digits, 2 decimals, '#' and '0' give "##0.00".
            string digits = DigitPlaces > 0 ? new string(invalidDigit, DigitPlaces - 1) : "";

            return digits + validDigit + (DecimalPlaces > 0 ? "." + new string(validDigit, DecimalPlaces) : "");
        }

        /// <summary>
        /// Re-runs layout so auto-size measures the text again with the new font.
        /// </summary>
        private void numericUpDown_FontChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetLayout();
        }

        void ResetDigitPlacesIfNoHighestUnit()
        {
            DigitPlacesIfNoHighestUnit = _defaultDigitPlacesIfNoHighestUnit;
        }

        void ResetDigitPlacesIfHighestUnit()
        {
            DigitPlacesIfHighestUnit = _defaultDigitPlacesIfHighestUnit;
        }

        void ResetDecimalPlacesIfLowestUnit()
        {
            DecimalPlacesIfLowestUnit = _defaultDecimalPlacesIfLowestUnit;
        }

        bool ShouldSerializeDigitPlacesIfNoHighestUnit()
        {
            return _digitPlacesIfNoHighestUnit != _defaultDigitPlacesIfNoHighestUnit;
        }

        bool ShouldSerializeDigitPlacesIfHighestUnit()
        {
            return _digitPlacesIfHighestUnit != _defaultDigitPlacesIfHighestUnit;
        }

        bool ShouldSerializeDecimalPlacesIfLowestUnit()
        {
            return _decimalPlacesIfLowestUnit != _defaultDecimalPlacesIfLowestUnit;
        }

        /// <summary>
        /// A whole, non-extreme Maximum is widened to the largest value below the next integer at
        /// the shown precision. Example: Maximum 59 with 2 decimal places gives 59 + 1 - 0.01 =
        /// 59.99. With 0 decimal places it gives 59 + 1 - 1 = 59, so the limit is unchanged.
        /// </summary>
        void SetDecimalPlacesInNumericUpDown()
        {
            _numericUpDown.DecimalPlaces = DecimalPlaces;

            bool calculate = (Maximum == Math.Truncate(Maximum) && Maximum < decimal.MaxValue - 1);
            _numericUpDown.Maximum = !calculate ? Maximum : Maximum + (1.0M) - (decimal)Math.Pow(10, (-1) * DecimalPlaces);
        }

	}

	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Annotations.Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TextBoxWithUnit : ControlWithUnit
	{
		[NotNull]
        readonly TextBox _textBox;

        [CanBeNull]
        private string _lastValue;

        /// <summary>
        /// The text box serves both as the value control and as the text control.
        /// </summary>
        public TextBoxWithUnit([NotNull] TextBox textBox, TimeUnits timeUnit, [CanBeNull] Label label,
            [CanBeNull] Control parent, [CanBeNull] ErrorProvider errorProvider, double lowestUnitsNumber,
            int decimalPlaces, bool isLabelHighlighted, bool isValueHighlighted)
            : base(textBox, timeUnit, label, textBox, parent, errorProvider, lowestUnitsNumber, decimalPlaces, isLabelHighlighted, isValueHighlighted)
        {
            if (textBox == null)
                throw new ArgumentNullException("textBox");

            _textBox = textBox;
        }

        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                Active ? Resource1.TextBoxWithUnit_ActiveToString_TextFormat : Resource1.TextBoxWithUnit_InactiveToString_TextFormat,
                TimeUnit, DecimalPlaces);
        }

        /// <summary>
        /// Text boxes keep the converted value as is, so the lowest-unit setter only divides.
        /// </summary>
        protected override double TrimValue(double value)
        {
            return value;
        }

        protected override double ValueInControlUnit
        {
            get
            {
                // An empty box reads as 0. Other text is parsed in the current culture, and
                // non-numeric text throws FormatException.
                if (string.IsNullOrEmpty(_textBox.Text))
                    return 0;

                var result = Double.Parse(_textBox.Text, CultureInfo.CurrentCulture);
                return result;
            }
            set
            {
                // The formatted text is also stored as _lastValue, so ValueChanged does not report
                // this write.
                string text = value.ToString(GetFormat('#', '0'), CultureInfo.CurrentCulture);

                _lastValue = text;
                _textBox.Text = text;
                SetError(null);
            }
        }

        /// <summary>
        /// Compares text rather than numbers, so "5" and "5.0" count as different values; a true
        /// result stores the new text.
        /// </summary>
        internal override bool ValueChanged()
        {
            if (!Active)
            {
                return false;
            }

            if (!ValueEnabled)
            {
                return false;
            }

            if (_lastValue == _textBox.Text)
            {
                return false;
            }

            _lastValue = _textBox.Text;
            return true;
        }

        /// <summary>
        /// -1 decimal places gives an empty format, which ToString treats as the general format.
        /// Otherwise there is one validDigit plus optional invalidDigit decimals. Example: 2
        /// decimal places with '#' and '0' give "0.##", so trailing zeros are dropped.
        /// </summary>
        [NotNull]
        string GetFormat(char invalidDigit, char validDigit)
        {
            if (DecimalPlaces < 0)
            {
                return "";
            }

            return validDigit + (DecimalPlaces > 0 ? "." + new string(invalidDigit, DecimalPlaces) : "");
        }
	}

}
