/*
 * Wraps a value control, an optional label pair, an optional parent panel and an optional error
 * provider as one designer-editable unit. It converts values between the control's own unit and a
 * lowest unit by multiplying or dividing by a fixed factor. Subclasses supply the raw value and
 * how to trim it. Layout changes are held back until EndInit sets the initialized flag, and bold
 * highlighting is held back until EnableHighlighting runs. Appearance and highlight properties
 * keep a "not set" state through private ShouldSerialize and Reset pairs, so the designer writes
 * only values that differ from their defaults.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Time;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An abstract base for controls with units, like <see cref="DurationControl"/>, <see cref="EventCorePollingControl">EventCoreOpcControl</see>,
    /// <see cref="TimeControl"/> and <see cref="UnitTemperatureControl"/>.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName("Control With Unit")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class ControlWithUnit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlWithUnit"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="timeUnit">The time unit.</param>
        /// <param name="label">The label control associated to the value to visualize.</param>
        /// <param name="label2">The label control associated to the second unit.</param>
        /// <param name="textControl">The control to read value from of write it to.</param>
        /// <param name="parent">The parent control with horizontal layout.</param>
        /// <param name="errorProvider">The error provider.</param>
        /// <param name="lowestUnitsNumber">Determines the number of lowest units the control has.</param>
        /// <param name="decimalPlaces">The number of decimal places the control visualizes by default.</param>
        /// <param name="isLabelHighlighted">Indicates whether label is highlighted.</param>
        /// <param name="isValueHighlighted">Indicates whether value is highlighted.</param>
        protected ControlWithUnit(
            [NotNull] Control control,
            TimeUnits timeUnit,
            [CanBeNull] Label label,
            [CanBeNull] Label label2,
            [NotNull] Control textControl,
            [CanBeNull] Control parent,
            [CanBeNull] ErrorProvider errorProvider,
            double lowestUnitsNumber,
            int decimalPlaces,
            bool isLabelHighlighted,
            bool isValueHighlighted)
        {
            // Only these two are checked; the label, second label, parent and error provider may
            // be null, and every later use of them tests for null first.
            Always.RequiresNotNull(control, "control");
            Always.RequiresNotNull(textControl, "textControl");

            TimeUnit = timeUnit;
            _control = control;
            // Stores this wrapper in the value control's Tag, replacing any Tag the control
            // already had.
            _control.Tag = this;
            _textControl = textControl;
            _label = label;
            _label2 = label2;
            _parent = parent;
            _errorProvider = errorProvider;

            // A zero factor, or one within double.Epsilon of zero, is ignored so the field keeps
            // its initializer of 1; the ValueInLowestUnit setter divides by this factor. Negative
            // factors are accepted as given.
            if (System.Math.Abs(lowestUnitsNumber - 0) > double.Epsilon)
                _lowestUnitsNumber = lowestUnitsNumber;

            // Values below -1 are dropped without an error, so the default stays -1. The
            // DecimalPlaces setter throws for the same input instead.
            if (decimalPlaces >= -1)
                _defaultDecimalPlaces = decimalPlaces;

            // Writes the field directly, bypassing the DecimalPlaces setter and its range check.
            SetDecimalPlacesByDefault();

            // Current and default highlight flags start equal, so
            // ShouldSerializeIsLabelHighlighted and ShouldSerializeIsValueHighlighted return false
            // until changed. No font is touched here because highlighting is still disabled.
            _defaultIsLabelHighlighted = isLabelHighlighted;
            _isLabelHighlighted = isLabelHighlighted;
            _defaultIsValueHighlighted = isValueHighlighted;
            _isValueHighlighted = isValueHighlighted;
        }

        [NotNull]
        private readonly Control _control;

        /// <summary>
        /// Indicates time unit.
        /// </summary>
        [DefaultValue(TimeUnits.Default)]
        [Description("Indicates time unit.")]
        [Category("Configuration")]
        [DisplayName("Time Unit")]
        public TimeUnits TimeUnit { get; private set; }

        /// <summary>
        /// Indicates whether it is active.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether it is active.")]
        [Category("Configuration")]
        [DisplayName("Active")]
        public bool Active
        {
            get => _active;

            internal set
            {
                _active = value;
                // Before EndInit, SetLayout returns at once, so an early Active change is only
                // stored and is applied later by OnInitialized.
                SetLayout();
            }
        }

        /// <summary>
        /// Indicates whether the second label is shown.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether it is active.")]
        [Category("Configuration")]
        [DisplayName("Show Second Label")]
        public bool ShowSecondLabel
        {
            get => _showSecondLabel;

            internal set
            {
                // Unlike Active, this updates the second label's visibility immediately, even
                // before initialization. The label shows only when both flags are true, so
                // ShowSecondLabel = true with Active = false still hides it.
                _showSecondLabel = value;
                if (_label2 != null)
                    _label2.Visible = (_showSecondLabel && _active);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _width;

        /// <summary>
        /// The width of the control in pixels. If set to -1 then sets original width. If set to 0 then auto-size.
        /// </summary>
        [DefaultValue(0)]
        [Description("The width of the control in pixels. If set to -1 then sets original width. If set to 0 then auto-size.")]
        [Category("Layout")]
        [DisplayName("Width")]
        public int Width
        {
            get { return _width; }
            [DebuggerStepThrough]
            set
            {
                // -1 restores the captured original width, 0 auto-sizes, and a positive value is
                // an explicit pixel width; anything below -1 throws.
                if (value < -1)
                    throw new ArgumentOutOfRangeException("value", Resource1.ControlWithUnit_Width_is_out_of_range_).SetErrorId("BriviNex.{019D5E9A}");

                // _width starts at 0, so assigning 0 before any other value skips SetWidth and
                // does not capture the original width.
                if (_width != value)
                {
                    _width = value;
                    SetWidth();
                }
            }
        }

        private int _originalWidth;

        [CanBeNull]
        private Font _font;

        /// <summary>
        /// The font used to display text in control.
        /// </summary>
        [Description("The font used to display text in control.")]
        [Category("Appearance")]
        [DisplayName("Font")]
        [CanBeNull]
        public virtual Font Font
        {
            // A null _font means "not set", and the getter then reports whatever font the text
            // control currently has.
            get { return _font ?? _textControl.Font; }
            set
            {
                _font = value;
                // Clearing the font resets the text control to its ambient font instead of leaving
                // the last explicit font applied.
                if (value == null)
                    _textControl.ResetFont();
                else
                    _textControl.Font = value;
            }
        }

        [CanBeNull]
        private string _originalText;

        private System.Drawing.Color _backColor = System.Drawing.Color.Empty;

        /// <summary>
        /// The background color of the text.
        /// </summary>
        /// <value>The color of the back.</value>
        [Description("The background color of the text.")]
        [Category("Appearance")]
        [DisplayName("Back Color")]
        public Color BackColor
        {
            get
            {
                // Color.Empty marks "not set"; the getter then falls back to the text control's
                // own color.
                if (_backColor == Color.Empty)
                    return _textControl.BackColor;
                return _backColor;
            }
            set
            {
                // Assigning the same color again returns before any reset or reassignment reaches
                // the text control.
                if (_backColor == value)
                    return;
                _backColor = value;
                if (_backColor == Color.Empty)
                    _textControl.ResetBackColor();
                else
                    _textControl.BackColor = _backColor;
            }
        }

        private Color _foreColor = Color.Empty;

        /// <summary>
        /// The foreground color of the text.
        /// </summary>
        [Description("The foreground color of the text.")]
        [Category("Appearance")]
        [DisplayName("Fore Color")]
        public Color ForeColor
        {
            get
            {
                if (_foreColor == Color.Empty)
                    return _textControl.ForeColor;
                return _foreColor;
            }
            set
            {
                if (_foreColor == value)
                    return;

                _foreColor = value;

                if (_foreColor == Color.Empty)
                    _textControl.ResetForeColor();
                else
                    _textControl.ForeColor = _foreColor;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _defaultDecimalPlaces = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _decimalPlaces;

        /// <summary>
        /// Indicates the number of decimal places to display.
        /// </summary>
        [Description("Indicates the number of decimal places to display.")]
        [Category("Data")]
        [DisplayName("Decimal Places")]
        public virtual int DecimalPlaces
        {
            get { return _decimalPlaces; }
            [DebuggerStepThrough]
            set
            {
                // -1 is accepted alongside 0 and above. The base class only stores the value and
                // leaves its use to subclasses.
                if (value < -1)
                    throw new ArgumentOutOfRangeException(
                        "value",
                        Resource1.ControlWithUnit_Decimal_places_must_be_greater_or_equal_0_or_equal__1__default__).SetErrorId("BriviNex.{FB1FFB1D}");

                _decimalPlaces = value;
            }
        }

        [CanBeNull]
        private readonly Label _label;

        [CanBeNull]
        private readonly Label _label2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isLabelHighlighted;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isValueHighlighted;
        private readonly bool _defaultIsLabelHighlighted;
        private readonly bool _defaultIsValueHighlighted;

        /// <summary>
        /// Indicates whether label is highlighted.
        /// </summary>
        [Description("Indicates whether label is highlighted.")]
        [Category("Configuration")]
        [DisplayName("Is Label Highlighted")]
        public bool IsLabelHighlighted
        {
            get { return _isLabelHighlighted; }
            set
            {
                // Both labels follow one flag. While highlighting is disabled, HighLightControl
                // does nothing, and EnableHighlighting applies the stored flag later.
                if (_isLabelHighlighted != value)
                {
                    _isLabelHighlighted = value;
                    HighLightControl(_label, value, false);
                    HighLightControl(_label2, value, false);
                }
            }
        }

        /// <summary>
        /// Indicates whether value is highlighted.
        /// </summary>
        [Description("Indicates whether value is highlighted.")]
        [Category("Configuration")]
        [DisplayName("Is Value Highlighted")]
        public bool IsValueHighlighted
        {
            get { return _isValueHighlighted; }
            set
            {
                if (_isValueHighlighted != value)
                {
                    _isValueHighlighted = value;
                    // Highlighting the value bolds the value control, not the text control, even
                    // though the Font property targets the text control.
                    HighLightControl(_control, value, true);
                }
            }
        }


        internal double ValueInLowestUnit
        {
            get
            {
                // An inactive control always reports 0. Example: 2.5 in control units with a
                // factor of 60 gives 150.
                if (Active)
                    return ValueInControlUnit*_lowestUnitsNumber;
                return 0;                
            }

            set
            {
                // Writes to an inactive control are discarded, which matches the getter reporting
                // 0.
                if (!Active)
                    return;

                // Example: 150 with a factor of 60 gives 2.5, which the subclass's TrimValue
                // adjusts before it is stored.
                double valueInControlUnits = value/_lowestUnitsNumber;

                ValueInControlUnit = TrimValue(valueInControlUnits);
            }
        }

        internal abstract bool ValueChanged();


        /// <summary>
        /// ObjectInvariant asserts that this factor is a whole number. It stays 1 unless the
        /// constructor received a non-zero value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _lowestUnitsNumber = 1;
        internal double LowestUnitsNumber
        {
            get { return _lowestUnitsNumber; }
        }

        protected abstract double ValueInControlUnit { get; set; }

        internal int DefaultDecimalPlaces
        {
            get { return _defaultDecimalPlaces; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueEnabled = true;

        internal bool ValueEnabled
        {
            get { return _valueEnabled; }
            set
            {
                if (_valueEnabled != value)
                {
                    _valueEnabled = value;
                    // Runs only when the flag actually changes, so repeated assignments do not
                    // save or clear the text twice.
                    ValueEnabledChanged(_valueEnabled);
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isInitialized;

        protected bool IsInitialized
        {
            get { return _isInitialized; }
            private set
            {
                // Every assignment of true calls OnInitialized, so calling EndInit twice runs the
                // layout twice.
                _isInitialized = value;
                if (_isInitialized)
                    OnInitialized();
            }
        }

        internal void EndInit()
        {
            // Must be called once construction and property setup are finished; until then
            // SetLayout has no effect.
            IsInitialized = true;
        }

        /// <summary>
        /// Control Active
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _active = true;

        /// <summary>
        /// Show Second Label
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showSecondLabel = true;

        [CanBeNull]
        private readonly Control _parent;

        [NotNull]
        private readonly Control _textControl;

        [CanBeNull]
        private readonly ErrorProvider _errorProvider;

        internal virtual void SetError([CanBeNull] string errorMessage)
        {
            if (_errorProvider != null)
            {
                // The error icon goes top-left when the control sits more than 10 pixels from its
                // container's left edge, otherwise top-right. For example, X = 5 gives TopRight.
                // Without an error provider, nothing happens.
                bool leftAlignment = _control.Location.X > 10;
                _errorProvider.SetIconAlignment(_control, leftAlignment ? ErrorIconAlignment.TopLeft : ErrorIconAlignment.TopRight);
                _errorProvider.SetError(_control, errorMessage);
            }
        }

        /// <summary>
        /// These private ShouldSerializeX/ResetX pairs follow the naming convention that the
        /// WinForms designer finds by reflection for each property.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return (_font != null);
        }

        private void ResetFont()
        {
            Font = null;
        }

        private bool ShouldSerializeBackColor()
        {
            return (_backColor != Color.Empty);
        }

        private void ResetBackColor()
        {
            BackColor = Color.Empty;
        }

        private bool ShouldSerializeForeColor()
        {
            return (_foreColor != Color.Empty);
        }

        private void ResetForeColor()
        {
            ForeColor = Color.Empty;
        }

        private bool ShouldSerializeDecimalPlaces()
        {
            // Decimal places are serialized only when they differ from the value passed to the
            // constructor, and ResetDecimalPlaces returns to that value.
            return (_decimalPlaces != _defaultDecimalPlaces);
        }

        private void ResetDecimalPlaces()
        {
            DecimalPlaces = _defaultDecimalPlaces;
        }

        private bool ShouldSerializeIsLabelHighlighted()
        {
            return (_isLabelHighlighted != _defaultIsLabelHighlighted);
        }

        private void ResetIsLabelHighlighted()
        {
            IsLabelHighlighted = _defaultIsLabelHighlighted;
        }

        private bool ShouldSerializeIsValueHighlighted()
        {
            return (_isValueHighlighted != _defaultIsValueHighlighted);
        }

        private void ResetIsValueHighlighted()
        {
            IsValueHighlighted = _defaultIsValueHighlighted;
        }

        private void SetDecimalPlacesByDefault()
        {
            _decimalPlaces = _defaultDecimalPlaces;
        }

        private void HighLightControl([CanBeNull] Control control, bool highLighted, bool isValue)
        {
            // Returns without changes until EnableHighlighting has run.
            if (!_highlightingEnabled)
                return;

            if (control == null)
                return;

            if (highLighted)
                control.Font = new Font(control.Font, control.Font.Style | FontStyle.Bold);
            else
            {
                // Unhighlighting the value reapplies the stored font through the Font property,
                // which acts on the text control; labels are reset to their ambient font instead.
                if (isValue)
                    Font = _font;
                else
                    control.ResetFont();
            }
        }

        /// <summary>
        /// Set to true only by EnableHighlighting; nothing in this class sets it back to false.
        /// </summary>
        private bool _highlightingEnabled = false;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Debug.Assert checks run only in debug builds. The last one requires that, once
            // initialized, the control is used from the thread that created it.
            Debug.Assert(_control != null);
            // The remainder is cast to float before the comparison, so the factor must be a whole
            // number within float precision.
            Debug.Assert((float)(_lowestUnitsNumber % 1) == 0.0);
            Debug.Assert(_defaultDecimalPlaces >= -1);
            Debug.Assert(_decimalPlaces >= -1);
            Debug.Assert(_width >= -1);
            Debug.Assert(!IsInitialized || !_control.InvokeRequired);
        }

        internal virtual void SetLayout()
        {
            if (!_isInitialized)
                return;

            // With a parent panel, only the panel's visibility changes and the labels and control
            // keep theirs; without one, each part is toggled separately.
            if (_parent != null)
            {
                _parent.Visible = Active;
            }
            else
            {
                if (_label != null)
                    _label.Visible = Active;

                if (_label2 != null)
                    _label2.Visible = (Active && ShowSecondLabel);

                _control.Visible = Active;
            }

            // An auto-size width (0) is reapplied after every layout pass.
            if (_width == 0)
                DoAutoSize();
        }

        internal void EnableHighlighting()
        {
            _highlightingEnabled = true;
            // Only flags that are true are applied; false flags leave the current fonts as they
            // are.
            if (_isLabelHighlighted)
                HighLightControl(_label, _isLabelHighlighted, false);
            if (_isLabelHighlighted)
                HighLightControl(_label2, _isLabelHighlighted, false);

            if (_isValueHighlighted)
                HighLightControl(_control, _isValueHighlighted, true);
        }

        protected virtual void ValueEnabledChanged(bool valueEnabled)
        {
            // For a TextBox, the border is switched to FixedSingle during the change and set to
            // Fixed3D at the end, whatever it was before.
            var control = _control as TextBox;
            if (control != null)
                control.BorderStyle = BorderStyle.FixedSingle;

            _control.Enabled = valueEnabled;

            if (valueEnabled)
            {
                // A TextBox always gets the saved text back, even when it is null. Other controls
                // restore it only when the text control is empty, so text written while disabled
                // is kept.
                if (control != null)
                    control.Text = _originalText;
                else if (string.IsNullOrEmpty(_textControl.Text))
                    _textControl.Text = _originalText;
            }
            else
            {
                // The current text is saved before clearing, so a disabled control shows an empty
                // field and re-enabling can bring the text back.
                _originalText = _textControl.Text;
                _textControl.Text = "";
            }

            if (control != null)
                control.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Subclasses call this before writing text. While the value is disabled, the new text is
        /// saved as the text to restore, and false tells the caller not to display it now.
        /// </summary>
        protected bool CanSetTextValue([CanBeNull] string value)
        {
            if (_valueEnabled == false)
            {
                _originalText = value;
                return false;
            }
            return true;
        }

        protected virtual void SetWidth()
        {
            // The original width is captured on the first SetWidth call. If the control's width is
            // 0 at that point, capture is tried again on the next call.
            if (_originalWidth == 0)
                _originalWidth = _control.Width;

            // Only -1 reaches this branch; if no original width was captured, the size is left
            // unchanged.
            if (_width < 0)
            {
                if (_originalWidth != 0)
                    _control.Size = new Size(_originalWidth, _control.Height);
            }
            else
            {
                if (_width == 0)
                    DoAutoSize();
                else
                    _control.Size = new Size(_width, _control.Height);
            }
        }

        protected virtual void DoAutoSize()
        {
            // The base auto-size just restores the captured original width, and does nothing if
            // none was captured; subclasses may measure content instead.
            if (_originalWidth != 0)
                _control.Size = new Size(_originalWidth, _control.Height);
        }

        /// <summary>
        /// Used by the ValueInLowestUnit setter to adjust the converted value before it is stored
        /// in control units.
        /// </summary>
        protected abstract double TrimValue(double value);

        protected virtual void OnInitialized()
        {
            // The default reaction to initialization applies the layout that earlier Active
            // changes had deferred.
            SetLayout();
        }
    }
}
