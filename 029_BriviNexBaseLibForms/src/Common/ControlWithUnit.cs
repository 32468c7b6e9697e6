/*
 * Abstract base for a value editor that pairs an input control with an optional label, container
 * and error provider, and converts its value to and from a common lowest unit. The conversion
 * multiplies or divides by a fixed factor, and each subclass supplies how the raw value is read,
 * written, trimmed and checked for change. The class also keeps width, visibility, font, color and
 * bold-highlight state, and pushes each change onto the wrapped controls. Layout work does nothing
 * until EndInit marks the instance initialized. Bold highlighting stays inert until
 * EnableHighlighting is called.
 */
namespace BriviNex.BaseLib.Forms.Common
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public abstract class ControlWithUnit
{
    [NotNull]
    private readonly Control _control;


    [CanBeNull]
    private readonly Label _label;


    /// <summary>
    /// When present, visibility is toggled on this container alone instead of on the label and
    /// control separately.
    /// </summary>
    [CanBeNull]
    private readonly Control _parent;


    /// <summary>
    /// Receives the Font, colors and Text changes. It can be the same object as _control or a child
    /// inside it.
    /// </summary>
    [NotNull]
    private readonly Control _textControl;


    [CanBeNull]
    private readonly ErrorProvider _errorProvider;


    /// <summary>
    /// Number of lowest units in one unit of this control. ValueInLowestUnit multiplies by it when
    /// reading and divides by it when writing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _lowestUnitsNumber = 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _width;

    /// <summary>
    /// Width of the control, captured by the first SetWidth call. Zero means nothing has been
    /// captured yet, so -1 and auto-size leave the width alone.
    /// </summary>
    private int _originalWidth;

    /// <summary>
    /// A null font or Color.Empty means there is no override, and the getters fall back to the text
    /// control's own value.
    /// </summary>
    [CanBeNull]
    private Font _font;

    /// <summary>
    /// Text stashed when the value is disabled and put back when it is enabled again.
    /// </summary>
    [CanBeNull]
    private string _originalText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _valueEnabled = true;

    private Color _backColor = Color.Empty;
    private Color _foreColor = Color.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _defaultDecimalPlaces = -1;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _decimalPlaces;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _active = true;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isInitialized;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isLabelHighlighted;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isValueHighlighted;


    /// <summary>
    /// Constructor values that the ShouldSerialize and Reset methods compare against and restore.
    /// </summary>
    private readonly bool _defaultIsLabelHighlighted;
    private readonly bool _defaultIsValueHighlighted;

    /// <summary>
    /// Stays false until EnableHighlighting, so the highlight setters only record their flags
    /// before then.
    /// </summary>
    private bool _highlightingEnabled;


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected ControlWithUnit([NotNull] Control control, TimeUnits timeUnit, [CanBeNull] Label label,
        [NotNull] Control textControl, [CanBeNull] Control parent, [CanBeNull] ErrorProvider errorProvider,
        double lowestUnitsNumber, int decimalPlaces, bool isLabelHighlighted, bool isValueHighlighted)
    {
        // Both controls are dereferenced by the appearance and layout members without further null
        // checks.
        ContractUtils.RequiresNotNull(control, nameof(control));
        ContractUtils.RequiresNotNull(textControl, nameof(textControl));
        _control = control;
        TimeUnit = timeUnit;
        _label = label;
        _textControl = textControl;
        _parent = parent;
        _errorProvider = errorProvider;
        _lowestUnitsNumber = lowestUnitsNumber;
        _defaultDecimalPlaces = decimalPlaces;
        // Must run after _defaultDecimalPlaces is assigned, because it copies that field.
        SetDecimalPlacesByDefault();
        _defaultIsLabelHighlighted = isLabelHighlighted;
        // Only the flags are stored here. The fonts change later, when EnableHighlighting applies
        // the flags.
        _isLabelHighlighted = isLabelHighlighted;
        _defaultIsValueHighlighted = isValueHighlighted;
        _isValueHighlighted = isValueHighlighted;
    }


    [Category("Configuration")]
    [DefaultValue(TimeUnits.None)]
    [Description("Indicates time unit.")]
    public TimeUnits TimeUnit { get; private set; }

    [Category("Configuration")]
    [DefaultValue(false)]
    [Description("Indicates whether it is active.")]
    public bool Active
    {
        get { return _active; }
        // Reapplies visibility right away, once the instance is initialized.
        internal set
        {
            _active = value;
            SetLayout();
        }
    }


    [Category("Layout")]
    [DefaultValue(0)]
    [Description(
        "The width of the control in pixels. If set to -1 then sets original width. If set to 0 then auto-size.")]
    public int Width
    {
        get { return _width; }
        [DebuggerStepThrough]
        set
        {
            // -1 restores the captured width, 0 auto-sizes, and any positive value is a fixed
            // pixel width.
            if (value < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(value), Resource1.ControlWithUnit_Width_is_out_of_range_);
            }
            // Setting the same value again does no resizing.
            if (_width != value)
            {
                _width = value;
                SetWidth();
            }
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Category("Appearance")]
    [Description("The font used to display text in control.")]
    [CanBeNull]
    public virtual Font Font
    {
        // With no override stored, this reports whatever font the text control currently has.
        get { return _font ?? _textControl.Font; }
        set
        {
            // The field is stored before the control is touched, so ShouldSerializeFont reflects
            // the new state.
            _font = value;
            if (value == null)
            {
                _textControl.ResetFont();
            }
            else
            {
                _textControl.Font = value;
            }
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Category("Appearance")]
    [Description("The background color of the text.")]
    public Color BackColor
    {
        // Color.Empty is the marker for "not overridden". Assigning it calls ResetBackColor on the
        // text control.
        get { return _backColor == Color.Empty ? _textControl.BackColor : _backColor; }
        set
        {
            if (_backColor == value) return;

            _backColor = value;
            if (_backColor == Color.Empty)
            {
                _textControl.ResetBackColor();
            }
            else
            {
                _textControl.BackColor = _backColor;
            }
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Category("Appearance")]
    [Description("The foreground color of the text.")]
    public Color ForeColor
    {
        // Same Empty-means-inherit rule as BackColor.
        get { return _foreColor == Color.Empty ? _textControl.ForeColor : _foreColor; }
        set
        {
            if (_foreColor == value) return;

            _foreColor = value;
            if (_foreColor == Color.Empty)
            {
                _textControl.ResetForeColor();
            }
            else
            {
                _textControl.ForeColor = _foreColor;
            }
        }
    }

    [Category("Data")]
    [Description("Indicates the number of decimal places to display.")]
    public virtual int DecimalPlaces
    {
        get { return _decimalPlaces; }
        [DebuggerStepThrough]
        set
        {
            // -1 is accepted along with any value from 0 upward. The base constructor receives the
            // default through decimalPlaces.
            if (value < -1)
            {
                throw new ArgumentOutOfRangeException(nameof(value),
                    Resource1.ControlWithUnit_Decimal_places_must_be_greater_or_equal_0_or_equal__1__default__);
            }
            _decimalPlaces = value;
        }
    }

    [Category("Configuration")]
    [Description("Indicates whether label is highlighted.")]
    public bool IsLabelHighlighted
    {
        get { return _isLabelHighlighted; }
        set
        {
            // An unchanged value is ignored, so the font is not rebuilt again.
            if (_isLabelHighlighted != value)
            {
                _isLabelHighlighted = value;
                HighLightControl(_label, value, false);
            }
        }
    }

    [Category("Configuration")]
    [Description("Indicates whether value is highlighted.")]
    public bool IsValueHighlighted
    {
        get { return _isValueHighlighted; }
        set
        {
            if (_isValueHighlighted != value)
            {
                _isValueHighlighted = value;
                // Value highlighting targets _control, while the font override targets
                // _textControl.
                HighLightControl(_control, value, true);
            }
        }
    }


    internal double ValueInLowestUnit
    {
        get
        {
            // An inactive unit contributes 0 to the total. For example, with a factor of 60 and a
            // control value of 2, the getter returns 120.
            if (Active)
            {
                double rawValue = ValueInControlUnit;


                return rawValue * _lowestUnitsNumber;
            }
            return 0;
        }
        set
        {
            // Writes to an inactive unit are dropped, so its control keeps its text.
            if (!Active)
            {
                return;
            }

            // For example, 7325 with a factor of 60 gives 122.083…, and the subclass's TrimValue
            // then decides how that is shown.
            double one = value / _lowestUnitsNumber;


            ValueInControlUnit = TrimValue(one);
        }
    }


    /// <summary>
    /// Implementations return true once for each user change and then record the new value, so the
    /// next call returns false until the value changes again.
    /// </summary>
    internal abstract bool ValueChanged();


    /// <summary>
    /// Maps the divided value onto what this control should display, such as rounding or wrapping
    /// into its unit's range.
    /// </summary>
    protected abstract double TrimValue(double value);


    internal double LowestUnitsNumber
    {
        get { return _lowestUnitsNumber; }
    }


    /// <summary>
    /// Raw value in this control's own unit, with no factor applied.
    /// </summary>
    protected abstract double ValueInControlUnit { get; set; }


    internal int DefaultDecimalPlaces
    {
        get { return _defaultDecimalPlaces; }
    }


    internal bool ValueEnabled
    {
        get { return _valueEnabled; }
        set
        {
            // Repeated assignments do not re-run the blank and restore cycle, which would
            // overwrite the stashed text.
            if (_valueEnabled == value) return;

            _valueEnabled = value;
            ValueEnabledChanged(_valueEnabled);
        }
    }

    /// <summary>
    /// Marks the instance initialized, which runs OnInitialized and therefore the first SetLayout.
    /// </summary>
    internal void EndInit()
    {
        IsInitialized = true;
    }

    protected bool IsInitialized
    {
        get { return _isInitialized; }
        private set
        {
            _isInitialized = value;
            // Only the transition to true triggers initialization work.
            if (_isInitialized)
            {
                OnInitialized();
            }
        }
    }

    internal virtual void SetError([CanBeNull] string errorMessage)
    {
        if (_errorProvider != null)
        {
            // The icon goes top-left when the control sits more than 10 px from its container's
            // left edge, and top-right otherwise.
            bool labelLeftToControl = _control.Location.X > 10;


            _errorProvider.SetIconAlignment(_control,
                labelLeftToControl ? ErrorIconAlignment.TopLeft : ErrorIconAlignment.TopRight);


            // Subclasses pass null after a successful value assignment.
            _errorProvider.SetError(_control, errorMessage);
        }
    }

    /// <summary>
    /// The ShouldSerializeX and ResetX pairs are found by name through the designer's property
    /// descriptors. They persist only the values that differ from the defaults.
    /// </summary>
    private bool ShouldSerializeFont()
    {
        return _font != null;
    }

    private void ResetFont()
    {
        Font = null;
    }

    private bool ShouldSerializeBackColor()
    {
        return _backColor != Color.Empty;
    }

    private void ResetBackColor()
    {
        BackColor = Color.Empty;
    }

    private bool ShouldSerializeForeColor()
    {
        return _foreColor != Color.Empty;
    }

    private void ResetForeColor()
    {
        ForeColor = Color.Empty;
    }

    private bool ShouldSerializeDecimalPlaces()
    {
        return _decimalPlaces != _defaultDecimalPlaces;
    }

    private void ResetDecimalPlaces()
    {
        DecimalPlaces = _defaultDecimalPlaces;
    }

    private bool ShouldSerializeIsLabelHighlighted()
    {
        return _isLabelHighlighted != _defaultIsLabelHighlighted;
    }

    private void ResetIsLabelHighlighted()
    {
        IsLabelHighlighted = _defaultIsLabelHighlighted;
    }

    private bool ShouldSerializeIsValueHighlighted()
    {
        return _isValueHighlighted != _defaultIsValueHighlighted;
    }

    private void ResetIsValueHighlighted()
    {
        IsValueHighlighted = _defaultIsValueHighlighted;
    }

    private void SetDecimalPlacesByDefault()
    {
        _decimalPlaces = _defaultDecimalPlaces;
    }


    /// <summary>
    /// Does nothing before EnableHighlighting or when the target, such as a missing label, is null.
    /// </summary>
    private void HighLightControl([CanBeNull] Control control, bool highLighted, bool isValue)
    {
        if (!_highlightingEnabled)
        {
            return;
        }
        if (control == null)
        {
            return;
        }
        if (highLighted)
        {
            // Bold is added to the control's current style, so italic or other flags are kept.
            control.Font = new Font(control.Font, control.Font.Style | FontStyle.Bold);
        }
        else
        {
            if (isValue)
            {
                // Un-highlighting the value reapplies this object's Font override. When that
                // override is null, the text control's font is reset.
                Font = _font;
            }
            else
            {
                control.ResetFont();
            }
        }
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_control != null);
        Contract.Invariant(_textControl != null);
    }

    internal virtual void SetLayout()
    {
        // Skipped before EndInit so that designer-time property assignments do not toggle
        // visibility or size half-built controls.
        if (!_isInitialized)
        {
            return;
        }
        if (_parent != null)
        {
            // With a parent, only the parent is hidden or shown, and its children follow it.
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

        // Auto-size is reapplied on every layout pass, because DecimalPlaces, digit counts or the
        // font may have changed the needed width.
        if (_width == 0)
        {
            DoAutoSize();
        }
    }


    /// <summary>
    /// Applies the stored highlight flags. Only flags that are true need work, since the fonts
    /// start out unbolded.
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


    protected virtual void ValueEnabledChanged(bool valueEnabled)
    {
        // The border style is set to FixedSingle for the duration of the text swap and always ends
        // as Fixed3D.
        TextBox textBox = _control as TextBox;
        if (textBox != null)
        {
            textBox.BorderStyle = BorderStyle.FixedSingle;
        }
        _control.Enabled = valueEnabled;
        if (valueEnabled)
        {
            if (textBox != null)
            {
                // A TextBox control gets the text back directly. Any other control restores it
                // through _textControl.
                textBox.Text = _originalText;
            }
            else
            {
                _textControl.Text = _originalText;
            }
        }
        else
        {
            // The current text is stashed before blanking, so enabling again restores exactly what
            // was shown.
            _originalText = _textControl.Text;
            _textControl.Text = "";
        }
        if (textBox != null)
        {
            textBox.BorderStyle = BorderStyle.Fixed3D;
        }
    }

    protected virtual void SetWidth()
    {
        // The first call records the width the control had at that moment, for example 80 px,
        // before any resizing.
        if (_originalWidth == 0)
        {
            _originalWidth = _control.Width;
        }

        if (_width < 0)
        {
            // -1 restores the captured width, for example 80, and keeps the current height.
            if (_originalWidth != 0)
            {
                _control.Size = new Size(_originalWidth, _control.Height);
            }
        }
        else
        {
            if (_width == 0)
            {
                DoAutoSize();
            }
            else
            {
                _control.Size = new Size(_width, _control.Height);
            }
        }
    }

    /// <summary>
    /// The base behaviour just restores the captured width. Subclasses measure their content
    /// instead.
    /// </summary>
    protected virtual void DoAutoSize()
    {
        if (_originalWidth != 0)
        {
            _control.Size = new Size(_originalWidth, _control.Height);
        }
    }


    /// <summary>
    /// Initialization ends with a layout pass, so visibility and width match the configured state.
    /// </summary>
    protected virtual void OnInitialized()
    {
        SetLayout();
    }
}
}
