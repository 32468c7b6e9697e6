using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Numeric up-down control.
/// </summary>
/// <remarks>
/// <para>Handles hexadecimal values.</para>
/// <para>Compared to .NET NumericUpDown control, allows handling the disabled state of the up/down buttons.</para>
/// </remarks>
[Designable]
[ToolboxItem(false)]
[DisplayName("Numeric Up-down")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class NumericUpDown2 : NumericUpDown
{
    #region Private Instance Fields

    private int _hexadecimalDigits;
    private HexadecimalPrefixType _hexadecimalPrefixType = DefaultHexadecimalPrefixType;
    private bool _showUpDownButtons = DefaultShowUpDownButtons;

    [CanBeNull]
    private readonly FieldInfo _currentValueChangedField;
    [CanBeNull]
    private readonly FieldInfo _defaultButtonsWidthField;
    [CanBeNull]
    private readonly FieldInfo _initializingField;
    [CanBeNull]
    private readonly TextBox _textBox;

    /// <summary>
    /// Set while EnsureCursorPosition moves the selection, so nested calls return at once.
    /// </summary>
    private bool _selectionChanging;

    /// <summary>
    /// The base button width saved while the buttons are hidden; 0 means none is saved.
    /// </summary>
    private int _defaultButtonsWidth;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public NumericUpDown2()
    {
        // Private base-class fields are looked up by name. Any lookup that fails leaves a null,
        // and the feature depending on it quietly does nothing.
        _currentValueChangedField = typeof(NumericUpDown).GetField67("currentValueChanged");
        _defaultButtonsWidthField = typeof(UpDownBase).GetField67("defaultButtonsWidth");
        _initializingField = typeof(NumericUpDown).GetField67("initializing");
        _textBox = typeof(UpDownBase).GetFieldValueOrNull67(this, "upDownEdit") as TextBox;
    }

    #endregion

    #region Public Instance Properties

    /// <summary>
    /// Gets or sets the number of hexadecimal digits to be displayed.
    /// </summary>
    /// <value>
    /// The number of hexadecimal digits to be displayed. The default is <see cref="DefaultHexadecimalDigits"/>.
    /// </value>
    [Category("Data")]
    [DisplayName("Hexadecimal Digits")]
    [Description("Indicates the number of hexadecimal digits to display.")]
    [DefaultValue(DefaultHexadecimalDigits)]
    public int HexadecimalDigits
    {
        get { return _hexadecimalDigits; }

        set
        {
            // Values from 0 to 99 are allowed. Setting the same value still reformats the text.
            if ((value < 0) || (value > 99))
            {
                throw new ArgumentOutOfRangeException(nameof(HexadecimalDigits),
                    string.Format(CultureInfo.CurrentCulture, Resource1.NumericUpDown2_HexadecimalDigitsOutOfRangeTextFormat,
                    nameof(HexadecimalDigits), value, 0, 99)).SetErrorId("BriviNex.{A8CA2CE4}");
            }
            _hexadecimalDigits = value;
            UpdateEditText();
        }
    }

    /// <summary>
    /// Gets or sets the type of hexadecimal prefix to be displayed and recognized.
    /// </summary>
    /// <value>
    /// The type of hexadecimal prefix to be displayed and recognized.
    /// The default is <see cref="DefaultHexadecimalPrefixType"/>.
    /// </value>
    [Category("Appearance")]
    [DisplayName("Hexadecimal Prefix Type")]
    [Description("Specifies hexadecimal prefix type to display.")]
    public HexadecimalPrefixType HexadecimalPrefixType
    {
        get { return _hexadecimalPrefixType; }

        set
        {
            if (value != _hexadecimalPrefixType)
            {
                _hexadecimalPrefixType = value;
                UpdateEditText();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value that indicates whether up-down buttons appear on the up-down control.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if up-down buttons are displayed on the control; otherwise, <see langword="false"/>.
    /// The default value is <see langword="true"/>.
    /// </value>
    [Category("Appearance")]
    [DefaultValue(DefaultShowUpDownButtons)]
    [DisplayName("Show Up-down Buttons")]
    [Description("Indicates whether UpDown buttons are displayed.")]
    public bool ShowUpDownButtons
    {
        get { return _showUpDownButtons; }

        set
        {
            if (value != _showUpDownButtons)
            {
                _showUpDownButtons = value;
                ShowUpDownButtonsChanged();
            }
        }
    }

    #endregion

    #region Public Instance Methods

    /// <summary>
    /// Decrements the value displayed in the up-down control by the amount in the <see cref="Increment"/> property.
    /// </summary>
    public override void DownButton()
    {
        // A pending typed value is parsed first so the step starts from what the user sees, not
        // from the last committed Value.
        if (Hexadecimal && UserEdit)
        {
            HexadecimalParseEditText();
        }
        base.DownButton();
    }

    #endregion

    #region Protected Instance Methods

    /// <summary>
    /// This method is called when the control is scaled as a result of a change
    /// in the value of the <see cref="Control.DeviceDpi"/> property.
    /// </summary>
    /// <param name="deviceDpiOld">The previous device DPI value.</param>
    /// <param name="deviceDpiNew">The new device DPI value.</param>
    protected override void RescaleConstantsForDpi(int deviceDpiOld, int deviceDpiNew)
    {
        base.RescaleConstantsForDpi(deviceDpiOld, deviceDpiNew);
        // The saved width belongs to the old DPI. Clearing it and re-applying below takes the
        // rescaled base width and keeps the buttons hidden if they were.
        _defaultButtonsWidth = 0; // will be recalculated by the call to RescaleConstantsForDpi above
        ShowUpDownButtonsChanged();
    }

    /// <summary>
    /// Raises the <see cref="Control.Click"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnClick([NotNull] EventArgs e)
    {
        if (Hexadecimal && (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed))
        {
            // The caret is corrected before the base handler so click handlers see it past the
            // prefix, and again after in case the click moved it back.
            EnsureCursorPosition();
            base.OnClick(e);
            EnsureCursorPosition();
        }
        else
        {
            base.OnClick(e);
        }
    }

    /// <summary>
    /// Raises the <see cref="Control.KeyUp"/> event.
    /// </summary>
    /// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
    protected override void OnKeyUp(KeyEventArgs e)
    {
        if (Hexadecimal && (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed))
        {
            // A key may have removed or broken the prefix. Restoring it before the base handler
            // runs keeps the caret correction below working on valid text.
            if ((Text == null) || (!Text.StartsWith(Prefix, StringComparison.Ordinal)))
            {
                // Avoid loopbacks
                ChangingText = true;

                // We killed the prefix --> restore it
                Text = Prefix;
            }
            base.OnKeyUp(e);
            EnsureCursorPosition();
        }
        else
        {
            base.OnKeyUp(e);
        }
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseUp"/> event.
    /// </summary>
    /// <param name="mevent">A <see cref="MouseEventArgs"/> that contains the event data.</param>
    protected override void OnMouseUp(MouseEventArgs mevent)
    {
        base.OnMouseUp(mevent);
        if (Hexadecimal && (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed))
        {
            EnsureCursorPosition();
        }
    }

    /// <summary>
    /// Called when a key is pressed in the text box of the numeric up-down control.
    /// </summary>
    /// <param name="source">The object that originated the event.</param>
    /// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
    protected override void OnTextBoxKeyDown([NotNull] object source, KeyEventArgs e)
    {
        if (Hexadecimal && (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed))
        {
            switch (e.KeyCode)
            {
                // Except when the prefix is empty ("!Foo"), the prefix cannot be removed.
                // When there is nothing between "!" and "Foo", backspace or delete should have no effect.
                case Keys.Back:
                case Keys.Delete:
                {
                    // With only the prefix left, deleting would start eating into it.
                    if (Text == Prefix)
                    {
                        e.Handled = true;
                    }
                    break;
                }

                // Prefix is fixed, cannot go home
                case Keys.Home:
                {
                    e.Handled = true;
                    // Only Ctrl+Shift+Home keeps a selection, reaching from the end of the prefix
                    // to the caret. A caret at 6 gives start 2, length 4. Any other Home just puts
                    // the caret after the prefix.
                    var selIndicator = (e != null && e.Shift && e.Control) ? SelectionStart : 0;
                    var selLength = selIndicator > Prefix.Length ? selIndicator - Prefix.Length : 0;
                    SelectionStart = Prefix.Length;
                    SelectionLength = selLength;
                    break;
                }

                // Cannot arrow left beyond prefix
                case Keys.Left:
                {
                    // The caret may sit at the end of the prefix but never move into it.
                    if (SelectionStart <= Prefix.Length)
                    {
                        e.Handled = true;
                    }
                    break;
                }

                // Cannot arrow right at prefix
                case Keys.Right:
                {
                    if (SelectionStart < Prefix.Length)
                    {
                        e.Handled = true;
                        SelectionStart = Prefix.Length;
                    }
                    break;
                }

                // Handle Ctrl+A --> select all but the prefix
                // Where's Del? It is (by some strange reason) handled :-)
                case Keys.A:
                {
                    if (e.Control)
                    {
                        e.Handled = true;
                        SelectionStart = Prefix.Length;
                        var length = (this.Text?.Length ?? 0);
                        var selLength = length > Prefix.Length ? length - Prefix.Length : 0;
                        SelectionLength = selLength;
                        // Returning skips the base handler, so its own select-all cannot include
                        // the prefix. "0x1F" selects "1F".
                        return;
                    }
                    break;
                }
            }
        }
        base.OnTextBoxKeyDown(source, e);
    }

    /// <summary>
    /// Called when a key is pressed in the text box of the numeric up-down control.
    /// </summary>
    /// <param name="source">The object that originated the event.</param>
    /// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
    protected override void OnTextBoxKeyPress([NotNull] object source, KeyPressEventArgs e)
    {
        // Hexadecimal values are identified by "x" and "X" characters --> don't handle them
        if (Hexadecimal && ((_hexadecimalPrefixType == HexadecimalPrefixType.Required) || (_hexadecimalPrefixType == HexadecimalPrefixType.Optional)) &&
            ((e.KeyChar == 'x') || (e.KeyChar == 'X')))
        {
            // The base handler only accepts hex digits in this mode and would reject the prefix
            // letter. KeyPress subscribers are still raised.
            OnKeyPress(e);
            return;
        }

        if (Hexadecimal && (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed))
        {
            EnsureCursorPosition();
            // Cannot delete selected prefix
            if (e.KeyChar == (char)1)
            {
                e.Handled = true;
            }
            // (char)8 is backspace. When only the prefix is left, or the caret sits right after
            // the prefix with nothing selected, it would remove part of the prefix.
            if (((Text == Prefix) || ((SelectionStart <= Prefix.Length) && (SelectionLength == 0))) && (e.KeyChar == (char)8))
            {
                e.Handled = true;
            }
        }
        base.OnTextBoxKeyPress(source, e);
    }

    /// <summary>
    /// Called whenever changes are made to the text of the <see cref="UpDownBase.UpDownEdit"/> object.
    /// </summary>
    protected override void UpdateEditText()
    {
        if (Hexadecimal)
        {
            // No formatting is done while the base control is still initializing.
            if (Initializing())
            {
                return;
            }
            // We really do not want to update the edit text in this case...
            if (UserEdit == true)
            {
                HexadecimalParseEditText();
            }
            // ...unless the value is really invalid in the first place.
            bool fE;
            // The base "currentValueChanged" flag forces a rewrite even when the text is empty or
            // a lone "-". It is cleared before Text is set so the forced rewrite happens once.
            var o = _currentValueChangedField?.GetValue(this);
            fE = (o is bool) && (bool)o;
            // Empty text and a lone "-" are left alone, so the user can start typing a negative
            // number without the text being replaced.
            if (fE || (!string.IsNullOrEmpty(Text) && (Text.Length != 1 || (Text != "-"))))
            {
                _currentValueChangedField?.SetValue(this, false);
                // ChangingText marks this as an internal change, so the base text-changed handling
                // does not set UserEdit again.
                ChangingText = true;
                Text = GetHexadecimalNumberText(Value);
                EnsureCursorPosition(true);
            }
        }
        else
        {
            base.UpdateEditText();
        }
    }

    /// <summary>
    /// Increments the value displayed in the up-down control by the amount in the <see cref="Increment"/> property.
    /// </summary>
    public override void UpButton()
    {
        // A pending typed value is parsed first so the step starts from what the user sees, not
        // from the last committed Value.
        if (Hexadecimal && UserEdit)
        {
            HexadecimalParseEditText();
        }
        base.UpButton();
    }

    /// <summary>
    /// Parses the current hexadecimal text.
    /// </summary>
    protected override void ValidateEditText()
    {
        if (Hexadecimal)
        {
            // The text is parsed into Value, then reformatted so the display matches the stored,
            // clamped value.
            HexadecimalParseEditText();
            UpdateEditText();
        }
        else
        {
            base.ValidateEditText();
        }
    }

    /// <summary>
    /// Processes Windows messages.
    /// </summary>
    /// <param name="m">
    /// The Windows <see cref="Message"/> to process.
    /// </param>
    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);

        if (Hexadecimal &&
            (_hexadecimalPrefixType == HexadecimalPrefixType.Fixed) &&
            (m.Msg == EM_SETSEL))
        {
            // This runs after base processing so the correction acts on the selection just applied
            // by the message.
            EnsureCursorPosition();
        }
    }

    #endregion

    #region Private Instance Properties

    [NotNull]
    private string Prefix
    {
        // Always "0x", so its length is 2 in every mode.
        get { return DefaultHexadecimalPrefix; }
    }

    private int SelectionLength
    {
        // Without the inner text box, the selection reads as 0 and the setters below do nothing.
        get { return _textBox?.SelectionLength ?? 0; }

        set
        {
            if (_textBox != null)
            {
                _textBox.SelectionLength = value;
            }
        }
    }

    private int SelectionStart
    {
        get { return _textBox?.SelectionStart ?? 0; }

        set
        {
            if (_textBox != null)
            {
                _textBox.SelectionStart = value;
            }
        }
    }

    #endregion

    #region Private Instance Methods

    /// <summary>
    /// Like <see cref="UpDownBase.Constrain()"/>.
    /// </summary>
    /// <param name="value">The value to constrain.</param>
    /// <returns>The constrained value.</returns>
    private decimal Constrain(decimal value)
    {
        if (value < Minimum)
            value = Minimum;
        if (value > Maximum)
            value = Maximum;
        return value;
    }

    /// <summary>
    /// If selection is within prefix, move it after the prefix.
    /// If selection length > 0 and its beginning is within prefix, shorten selection.
    /// </summary>
    private void EnsureCursorPosition(bool preferEndPosition = false)
    {
        if (!Hexadecimal)
        {
            return;
        }

        if (_hexadecimalPrefixType != HexadecimalPrefixType.Fixed)
        {
            return;
        }

        // Avoid repetitions when SelectionStart setter raises its own events
        if (_selectionChanging)
        {
            return;
        }

        if (SelectionStart < Prefix.Length)
        {
            try
            {
                // The flag is reset in finally, so an exception from a selection setter cannot
                // block all later corrections.
                _selectionChanging = true;
                var selLen = SelectionLength;
                // With a prefix of length 2, a selection starting at 0 with length 5 becomes start
                // 2, length 3. Start 1, length 1 becomes length 0.
                var shorten = Prefix.Length - SelectionStart;
                // Move beyond prefix, preferably to the end, but only when nothing is selected
                // (otherwise VS will complain: "InvalidOperationException: Text editor has changed state unexpectedly".
                SelectionStart = (preferEndPosition && (selLen <= 0)) ? (Text?.Length ?? 0) : Prefix.Length;
                if (selLen > 0)
                {
                    SelectionLength = (selLen > shorten) ? (selLen - shorten) : 0;
                }
            }
            finally
            {
                _selectionChanging = false;
            }
        }
    }

    /// <summary>
    /// Handles changes to the <see cref="ShowUpDownButtons"/> property.
    /// </summary>
    private void ShowUpDownButtonsChanged()
    {
        if (_showUpDownButtons)
        {
            // Nothing is restored until a width has been saved by an earlier hide.
            if (_defaultButtonsWidth > 0)
            {
                _defaultButtonsWidthField?.SetValue(this, _defaultButtonsWidth);
            }
        }
        else
        {
            var o = _defaultButtonsWidthField?.GetValue(this);
            int defaultButtonsWidth;
            if ((o is int) && ((defaultButtonsWidth = (int)o) > 0))
            {
                // Only a positive width is kept, so hiding twice does not overwrite the saved
                // width with the 0 written below.
                _defaultButtonsWidth = defaultButtonsWidth; // _defaultButtonsWidth is 0 most of the time, so it has to be save.
            }
            // A zero button width lets the edit box take the whole control.
            _defaultButtonsWidthField?.SetValue(this, 0);
        }
        // Re-running the resize handler applies the changed width to the layout at once.
        OnTextBoxResize(this.Controls[1], EventArgs.Empty);
    }

    /// <summary>
    /// The designer finds ShouldSerialize and Reset methods by name, so they work even though they
    /// are private.
    /// </summary>
    private bool ShouldSerializeHexadecimalPrefixType()
    {
        // The prefix type is written to designer code only when it differs from the default.
        return !(HexadecimalPrefixType == DefaultHexadecimalPrefixType);
    }

    /// <summary>
    /// Called by the designer to reset the property value.
    /// </summary>
    private void ResetHexadecimalPrefixType()
    {
        HexadecimalPrefixType = DefaultHexadecimalPrefixType;
    }

    [NotNull]
    private string GetHexadecimalNumberText(decimal value)
    {
        // Create format mask
        var format = string.Format(CultureInfo.InvariantCulture,
            (((int)_hexadecimalPrefixType == (int)HexadecimalPrefixType.None) ? "" : Prefix) + "{{0:X{0}}}", HexadecimalDigits);
        // Decimal-to-ulong conversion drops any fractional part. With HexadecimalDigits 4 and
        // prefix shown, 255 gives "0x00FF", but 0x12345 still gives "0x12345", because the digit
        // count only pads.
        return string.Format(CultureInfo.InvariantCulture, format, (ulong)(value));
    }

    /// <summary>
    /// Parses the current hexadecimal text.
    /// </summary>
    private void HexadecimalParseEditText()
    {
        try
        {
            var s = Text;
            if (!string.IsNullOrEmpty(s))
            {
                if (!((s.Length == 1) && (s == "-"))) // Ignore alone hyphen as being insufficient
                {
                    // Remove hex prefix
                    switch (_hexadecimalPrefixType)
                    {
                        case HexadecimalPrefixType.Required:
                        {
                            if (s.StartsWith(DefaultHexadecimalPrefix, StringComparison.OrdinalIgnoreCase))
                            {
                                // 2 is the length of DefaultHexadecimalPrefix, which the
                                // StartsWith check above has just matched.
                                s = s.Substring(2);
                            }
                            else
                            {
                                throw new ArgumentException("Value must start with prefix "
                                    + "'" + DefaultHexadecimalPrefix + "'.").SetErrorId("BriviNex.{84D1C056}");
                            }
                            break;
                        }
                        case HexadecimalPrefixType.Optional:
                        {
                            if (s.StartsWith(DefaultHexadecimalPrefix, StringComparison.OrdinalIgnoreCase))
                            {
                                s = s.Substring(2);
                            }
                            break;
                        }
                    }

                    // Convert
                    Value = Constrain(Convert.ToDecimal(Convert.ToUInt64(s, 16)));
                }
            }
        }
        // The Text property can contain invalid string
        catch
        {
            // Ignore error
        }
        finally
        {
            // UserEdit is cleared even when parsing fails, so the same bad text is not parsed
            // again on every update.
            UserEdit = false;
        }
    }

    private bool Initializing()
    {
        var o = _initializingField?.GetValue(this);
        // Returns false when the base field was not found or is not a bool.
        return ((o is bool) && (bool)o);
    }

    #endregion

    #region Constants

    /// <summary>
    /// The default number of hexadecimal digits to display.
    /// </summary>
    public const int DefaultHexadecimalDigits = 0;

    /// <summary>
    /// The default hexadecimal prefix string.
    /// </summary>
    public const string DefaultHexadecimalPrefix = "0x";

    /// <summary>
    /// The default hexadecimal prefix type.
    /// </summary>
    public static readonly HexadecimalPrefixType DefaultHexadecimalPrefixType = HexadecimalPrefixType.None;

    /// <summary>
    /// The default value of the <see cref="ShowUpDownButtons"/> property.
    /// </summary>
    public const bool DefaultShowUpDownButtons = true;

    private const int EM_SETSEL = 0xB1;

    #endregion
}

} // namespace BriviNex.BaseLib.Forms.Common
