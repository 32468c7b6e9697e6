using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Enhanced text box control.
    /// </summary>
    [Designable]
    [DisplayName("Enhanced Text Box")]
    internal class EnhancedTextBox : TextBox, IValidatedValue
    {
        /// <summary>
        /// Configuration category.
        /// </summary>
        public const string ConfigurationCategory = "Configuration";

        /// <summary>
        /// Default editor button width.
        /// </summary>
        public const int DefaultEditorButtonWidth = 16;

        /// <summary>
        /// The default value of format button width.
        /// </summary>
        public const int DefaultFormatButtonWidth = 40;

        /// <summary>
        /// The default value of show editor button.
        /// </summary>
        public const bool DefaultShowEditorButton = true;

        /// <summary>
        /// The default value of show format button.
        /// </summary>
        public const bool DefaultShowFormatButton = true;

        /// <summary>
        /// The displaying value.
        /// </summary>
        private bool _displayingValue;

        /// <summary>
        /// The editor type.
        /// </summary>
        [CanBeNull]
        private Type _editorType;

        /// <summary>
        /// The editor.
        /// </summary>
        [CanBeNull]
        private UITypeEditor _editor;

        /// <summary>
        /// The editor parameters.
        /// </summary>
        [CanBeNull] [ItemNotNull]
        private Attribute[] _editorParameters;

        /// <summary>
        /// Whether we are currently processing a format button revert.
        /// </summary>
        private bool _formatReverting;

        /// <summary>
        /// The support for inner controls of the text box.
        /// </summary>
        [NotNull]
        private readonly InnerControlTextBoxSupport _innerControlTextBoxSupport;

        /// <summary>
        /// The editor button.
        /// </summary>
        [NotNull]
        private readonly Button _editorButton;

        /// <summary>
        /// The format button.
        /// </summary>
        [NotNull]
        private readonly ListButton _formatButton;

        /// <summary>
        /// The last used format item.
        /// </summary>
        [CanBeNull]
        private object _previousFormatItem;

        /// <summary>
        /// The last set value.
        /// </summary>
        [CanBeNull]
        private object _value;

        /// <summary>
        /// Prefix that is displayed before text.
        /// </summary>
        [CanBeNull]
        private string _prefix;

        /// <summary>
        /// Whether we are currently changing selection.
        /// </summary>
        private bool _selectionChanging;

        /// <summary>
        /// Whether to show editor button.
        /// </summary>
        private bool _showEditorButton = DefaultShowEditorButton;

        /// <summary>
        /// The last text.
        /// </summary>
        [CanBeNull]
        private string _lastText;

        /// <summary>
        /// Constructor.
        /// </summary>
        public EnhancedTextBox()
        {
            // Both buttons must exist before any designer property is applied, because
            // ShowFormatButton, CurrentFormatItem, FormatItems and FormatButtonWidth forward
            // straight to them.
            _innerControlTextBoxSupport = new InnerControlTextBoxSupport(this);

            _editorButton = _innerControlTextBoxSupport.AddDropDownButton(DefaultEditorButtonWidth, true, AnchorStyles.Right);
            _editorButton.Click += EditorButton_Click;

            _formatButton = _innerControlTextBoxSupport.AddListButton(DefaultFormatButtonWidth, true, AnchorStyles.Right);
            _formatButton.Clicking += FormatButton_Clicking;
            _formatButton.SelectedItemChanged += FormatButton_SelectedItemChanged;

            // Validation runs on the normal Validating event and is also called directly from the
            // editor, format and Escape handlers, so every path uses the same conversion and error
            // display.
            Validating += EnhancedTextBox_Validating;
            // Design mode of the parent chain is only known once the control is sited, so a hidden
            // editor button is re-evaluated when the handle is created.
            HandleCreated += EnhancedTextBox_HandleCreated;
            KeyPress += EnhancedTextBox_KeyPress;

            // A null sender, rather than this, makes DisplayValue write the current value into
            // Text. With this as sender it would only record _lastText.
            DisplayValue(null, GetValue(), out _);
        }

        /// <summary>
        /// Specifies editor parameters.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        [Category(ConfigurationCategory)]
        [Description("Specifies editor parameters.")]
        [DisplayName("Editor Parameters")]
        public Attribute[] EditorParameters
        {
            get => _editorParameters;
            set => _editorParameters = value;
        }

        /// <summary>
        /// Specifies type of UITypeEditor.
        /// </summary>
        [CanBeNull]
        [Category(ConfigurationCategory)]
        [DefaultValue(null)]
        [Description("Specifies type of UITypeEditor.")]
        [DisplayName("Editor Type")]
        public Type EditorType
        {
            get => _editorType;
            set
            {
                if (_editorType != value)
                {
                    _editorType = value;
                    EditorButtonChanged();
                }
            }
        }

        /// <summary>
        /// Specifies error provider.
        /// </summary>
        [CanBeNull]
        [Category(ConfigurationCategory)]
        [DefaultValue(null)]
        [Description("Specifies error provider.")]
        [DisplayName("Error Provider")]
        public ErrorProvider ErrorProvider { get; set; }

        /// <summary>
        /// Specifies prefix that is displayed before text.
        /// </summary>
        [CanBeNull]
        [Category(ConfigurationCategory)]
        [DefaultValue(null)]
        [Description("Specifies prefix that is displayed before text.")]
        [DisplayName("Prefix")]
        public string Prefix
        {
            get => _prefix;
            set
            {
                // Setting Prefix replaces the whole text with the prefix, so assign Prefix before
                // any content.
                _prefix = value;
                Text = value;
            }
        }

        /// <summary>
        /// Indicates whether format button with format list is displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(DefaultShowFormatButton)]
        [Description("Indicates whether format button with format list is displayed.")]
        [DisplayName("Show Format Button")]
        public bool ShowFormatButton
        {
            get => _formatButton.Visible;
            set => _formatButton.Visible = value;
        }

        /// <summary>
        /// Indicates whether editor format button is displayed.
        /// </summary>
        [Category(ConfigurationCategory)]
        [DefaultValue(DefaultShowEditorButton)]
        [Description("Indicates whether editor format button is displayed.")]
        [DisplayName("Show Editor Button")]
        public bool ShowEditorButton
        {
            get => _showEditorButton;
            set
            {
                if (_showEditorButton != value)
                {
                    _showEditorButton = value;
                    EditorButtonChanged();
                }
            }
        }

        /// <summary>
        /// Indicates current selected format to display.
        /// </summary>
        [CanBeNull]
        [Category(ConfigurationCategory)]
        [DefaultValue(null)]
        [Description("Indicates current selected format to display.")]
        [DisplayName("Current Format Item")]
        public object CurrentFormatItem
        {
            get => _formatButton.SelectedItem;
            set => _formatButton.SelectedItem = value;
        }

        /// <summary>
        /// Gets an object representing the collection of the items contained in this control.
        /// </summary>
        [NotNull]
        // ReSharper disable AssignNullToNotNullAttribute
        [Category(ConfigurationCategory)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        [Description("Gets an object representing the collection of the items contained in this control.")]
        [DisplayName("Format Items")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [ItemNotNull]
        public ObjectCollection FormatItems => _formatButton.Items;

        /// <summary>
        /// Specifies width of format button.
        /// </summary>
        [DefaultValue(DefaultFormatButtonWidth)]
        [Description("Specifies width of format button.")]
        [DisplayName("Format Button Width")]
        public int FormatButtonWidth
        {
            get => _formatButton.Width;
            set => _formatButton.Width = value;
        }

        /// <summary>
        /// Specifies value provider.
        /// </summary>
        [CanBeNull]
        [Category(ConfigurationCategory)]
        [DefaultValue(null)]
        [Description("Specifies value provider.")]
        [DisplayName("Value Provider")]
        public IValidatedValue ValueProvider { get; set; }

        /// <summary>
        /// The editor parameters are cleared.
        /// </summary>
        private void ResetEditorParameters()
        {
            // The designer finds this method through the Reset<Property> naming pattern, so
            // renaming EditorParameters means renaming this method too.
            EditorParameters = null;
        }

        /// <summary>
        /// Determines whether the editor parameters is to be serialized.
        /// </summary>
        /// <returns>Determines whether the editor parameters is to be serialized.</returns>
        private bool ShouldSerializeEditorParameters()
        {
            // An empty array is treated like null and is not written to designer code.
            var foo = EditorParameters;
            return foo != null && foo.Length > 0;
        }

        /// <summary>
        /// The format items are cleared.
        /// </summary>
        private void ResetFormatItems()
        {
            FormatItems.Clear();
        }

        /// <summary>
        /// Determines whether the format items is to be serialized.
        /// </summary>
        /// <returns>Determines whether the format items is to be serialized.</returns>
        private bool ShouldSerializeFormatItems()
        {
            // Format items are written to designer code only when there is at least one.
            return FormatItems.Count > 0;
        }

        /// <summary>
        /// Text assoceated with the control.
        /// </summary>
        [Browsable(false)]
        // ReSharper disable AssignNullToNotNullAttribute
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public override string Text => base.Text;

        /// <summary>
        /// On key down.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The key rules below apply only with a non-empty prefix. Without one the control
            // behaves like a plain TextBox.
            if (!string.IsNullOrEmpty(Prefix))
            {
                switch (e.KeyCode)
                {
                    case Keys.Back:
                    case Keys.Delete:
                        // When only the prefix is left, Back and Delete are swallowed so the
                        // prefix cannot be erased.
                        if (Text == Prefix || (e.KeyCode == Keys.Back && SelectionStart <= Prefix.Length && SelectionLength == 0))
                        {
                            e.Handled = true;
                        }

                        break;
                    case Keys.Home:
                        // Home moves the caret to just after the prefix. With Shift+Control the
                        // old start becomes the selection end: prefix "ID:" (3) and start 8 give
                        // start 3 and length 5.
                        e.Handled = true;
                        var selectionStart = e != null && e.Shift && e.Control ? SelectionStart : 0;
                        var selectionLength = selectionStart > Prefix.Length ? selectionStart - Prefix.Length : 0;
                        SelectionStart = Prefix.Length;
                        SelectionLength = selectionLength;
                        break;
                    case Keys.Left:
                        // At or before the end of the prefix, Left is blocked, so the caret never
                        // enters the prefix.
                        if (SelectionStart <= Prefix.Length)
                        {
                            e.Handled = true;
                        }

                        break;
                    case Keys.Right:
                        // Inside the prefix, Right jumps to the end of the prefix instead of
                        // moving one character.
                        if (SelectionStart < Prefix.Length)
                        {
                            e.Handled = true;
                            SelectionStart = Prefix.Length;
                        }

                        break;
                    case Keys.A:
                        // Ctrl+A selects only the text after the prefix: "ID:42" gives start 3 and
                        // length 2. The return skips base.OnKeyDown.
                        if (e.Control)
                        {
                            e.Handled = true;
                            SelectionStart = Prefix.Length;
                            SelectionLength = Text == null ? 0 : Text.Length - Prefix.Length;
                            return;
                        }

                        break;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises Click event.
        /// </summary>
        protected override void OnClick([NotNull] EventArgs e)
        {
            // The caret is clamped both before and after the base click, because the click itself
            // can place it inside the prefix.
            EnsureCursorPosition();
            base.OnClick(e);
            EnsureCursorPosition();
        }

        /// <summary>
        /// On key press.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!string.IsNullOrEmpty(Prefix))
            {
                // The caret is moved out of the prefix before the character is processed, so typed
                // text always lands after it.
                EnsureCursorPosition();

                if (e.KeyChar == 1)
                {
                    e.Handled = true;
                }

                if (e.KeyChar == 8 && (Text == Prefix || (SelectionStart <= Prefix.Length && SelectionLength == 0)))
                {
                    e.Handled = true;
                }
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// On key up.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(Prefix))
            {
                // Any edit that leaves the text not starting with the prefix is discarded, and the
                // text is reset to just the prefix.
                if (Text == null || !Text.StartsWith(Prefix, StringComparison.CurrentCulture))
                {
                    Text = Prefix;
                }
            }

            base.OnKeyUp(e);

            // The clamp runs after base handling because resetting Text can leave the caret at the
            // start.
            EnsureCursorPosition();
        }

        /// <summary>
        /// On mouse up.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            // A mouse selection can begin inside the prefix, so the clamp runs after the base
            // handler has applied it.
            EnsureCursorPosition();
        }

        /// <summary>
        /// Window's procedure.
        /// Processes Windows messages.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Selections set through EM_SETSEL are clamped as well. The clamp sets the selection
            // itself, and _selectionChanging in EnsureCursorPosition stops the resulting
            // recursion.
            if (m.Msg == NativeMethods.EM_SETSEL)
            {
                EnsureCursorPosition();
            }
        }

        /// <summary>
        /// Handles editor button click.
        /// </summary>
        private void EditorButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Unvalidated edits are committed before the editor opens. If validation fails, the
            // editor is not opened, so it never starts from a stale value.
            if (!string.Equals(_lastText, Text))
            {
                var eventArgs = new CancelEventArgs();
                EnhancedTextBox_Validating(this, eventArgs);

                if (eventArgs.Cancel)
                {
                    return;
                }
            }

            UITypeEditorSupport.EditValue(sender, this, this, _editor, _editorParameters);
        }

        /// <summary>
        /// Handles key view event.
        /// </summary>
        private void EnhancedTextBox_KeyPress([NotNull] object sender, [NotNull] KeyPressEventArgs e)
        {
            // Escape with unsaved edits restores the last committed text and validates it again so
            // the value and error match. The key is consumed. Escape without edits passes through.
            if (e.KeyChar == Convert.ToChar(Keys.Escape, CultureInfo.CurrentCulture) && !string.Equals(_lastText, Text))
            {
                Text = _lastText;
                EnhancedTextBox_Validating(sender, new CancelEventArgs());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles EnhancedTextBox handle created.
        /// </summary>
        private void EnhancedTextBox_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only a hidden button is re-evaluated. A visible one is left as it is.
            if (!_editorButton.Visible)
            {
                EditorButtonChanged();
            }
        }

        /// <summary>
        /// Handles validating.
        /// </summary>
        private void EnhancedTextBox_Validating([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            object value;
            Exception exception = null;
            // A selected IFormatValueConverter parses the text. Otherwise the raw text string
            // becomes the value. A parse error skips SetValue, so the stored value is kept.
            if (_formatButton.SelectedItem is IFormatValueConverter formatValueConverter)
            {
                exception = formatValueConverter.TryConvertFromText(Text, CultureInfo.CurrentCulture, out value);
            }
            else
            {
                value = Text;
            }

            if (exception == null)
            {
                // Passing this as sender makes DisplayValue only record _lastText and leaves the
                // typed text untouched.
                SetValue(this, value, out exception);
            }

            // With an ErrorProvider, the error is set on failure and cleared with null on success.
            // Without one, a message is shown only on failure.
            if (ErrorProvider != null)
            {
                ErrorProvider.SetError(this, exception?.GetBaseMessage());
            }
            else if (exception != null)
            {
                PropertyGridItemKindUtilities.ShowErrorMessage(this, null, exception);
            }

            // Cancelling keeps focus in the box until the text converts.
            e.Cancel = exception != null;
        }

        /// <summary>
        /// Handles format button clicking.
        /// </summary>
        private void FormatButton_Clicking([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            // Edited text is validated before the format list opens. A failure cancels the click,
            // so the format cannot change while the text is invalid.
            if (!string.Equals(_lastText, Text))
            {
                var eventArgs = new CancelEventArgs();
                EnhancedTextBox_Validating(this, eventArgs);

                if (eventArgs.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles format button selected item changed.
        /// </summary>
        private void FormatButton_SelectedItemChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // With unsaved edits the text is only validated, now under the new format. The value
            // is not redisplayed and _previousFormatItem is not updated.
            if (!string.Equals(_lastText, Text))
            {
                EnhancedTextBox_Validating(this, new CancelEventArgs());

                return;
            }

            // With the text unchanged, the value is re-rendered in the new format. The sender is
            // the format button, so DisplayValue really writes Text.
            DisplayValue(sender, GetValue(), out var exception);

            if (exception != null)
            {
                PropertyGridItemKindUtilities.ShowErrorMessage(this, null, exception);

                // Setting SelectedItem re-enters this handler. While reverting, a second failure
                // falls back to no format, which renders with ToString, so the revert cannot loop
                // between failing formats.
                var value = _formatReverting ? null : _previousFormatItem;
                try
                {
                    _formatReverting = true;
                    _formatButton.SelectedItem = value;
                }
                finally
                {
                    _formatReverting = false;
                }
            }

            // Records the format actually in effect after any revert.
            _previousFormatItem = _formatButton.SelectedItem;
        }

        /// <summary>
        /// Displays specified value.
        /// </summary>
        private void DisplayValue([CanBeNull] object sender, [CanBeNull] object value, [CanBeNull] out Exception exception)
        {
            exception = null;
            // A change made by this box already shows in the text, so only the committed text is
            // recorded.
            if (sender == this)
            {
                _lastText = Text;

                return;
            }

            // Re-entrant calls made while Text is being written are ignored.
            if (_displayingValue)
            {
                return;
            }

            try
            {
                _displayingValue = true;
                var result = false;

                if (_formatButton.SelectedItem is IFormatValueConverter formatValueConverter)
                {
                    // A conversion failure leaves Text and _lastText unchanged and passes the
                    // exception to the caller.
                    exception = formatValueConverter.TryConvertToText(value, CultureInfo.CurrentCulture, out var text);
                    if (exception == null)
                    {
                        Text = text;
                        result = true;
                    }
                }
                else
                {
                    // Without a converter, a null value shows as empty text.
                    Text = value != null ? value.ToString() : null;
                    result = true;
                }

                // Only a successful display clears the error and marks the text as committed.
                // Escape restores _lastText, and the button handlers compare against it to detect
                // unsaved edits.
                if (result)
                {
                    ErrorProvider?.SetError(this, null);
                    _lastText = Text;
                }
            }
            finally
            {
                _displayingValue = false;
            }
        }

        /// <summary>
        /// Called when editor button changes.
        /// </summary>
        private void EditorButtonChanged()
        {
            // The editor is rebuilt only when its type differs from EditorType. A creation failure
            // is swallowed and the previous instance is kept, so the types still differ and
            // creation is tried again on the next call.
            if (_editor?.GetType() != _editorType)
            {
                if (_editorType == null)
                {
                    _editor = null;
                }
                else
                {
                    try
                    {
                        // No arguments are passed, so the editor type needs a public parameterless
                        // constructor.
                        _editor = (UITypeEditor) TypeDescriptor.CreateInstance(null, _editorType, new Type[0], new object[0]);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            var result = false;
            // Without an editor the button is still shown in design mode, either of this control
            // or of any ancestor, so it stays visible in the designer.
            if (_editor == null)
            {
                var parent = Parent;
                result = DesignMode || this.GetHostDesignMode();

                while (!result && parent != null)
                {
                    // Component.DesignMode is not public, so it is read by reflection. A null or
                    // non-bool result counts as not in design mode.
                    var auto = typeof(Component).GetProperty("DesignMode", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(parent);
                    var designMode = false;
                    if (auto is bool b)
                    {
                        designMode = b;
                    }

                    result = designMode || parent.GetHostDesignMode();

                    parent = parent.Parent;
                }
            }

            // The button is always hidden when ShowEditorButton is false, whatever the editor or
            // design mode.
            _editorButton.Visible = _showEditorButton && (_editor != null | result);
        }

        /// <summary>
        /// Ensures cursor position.
        /// </summary>
        private void EnsureCursorPosition()
        {
            // Setting SelectionStart below can trigger this method again. The flag stops that
            // re-entry.
            if (_selectionChanging)
            {
                return;
            }

            if (string.IsNullOrEmpty(Prefix))
            {
                return;
            }

            if (SelectionStart < Prefix.Length)
            {
                // if the start position is between 0 and length of prefix, set the start position to the length of the prefix. It is the length of the currect selection is decreased with the result of existing selection start - length of the prefix. Do not allow negative result.
                try
                {
                    _selectionChanging = true;
                    var selectionLength = SelectionLength;
                    // With prefix length 3, start 1 and length 5: diff is 2, the new start is 3
                    // and the length is 3, so the selection end at 6 is kept. A length not above
                    // diff becomes 0.
                    var diff = Prefix.Length - SelectionStart;
                    SelectionStart = Prefix.Length;

                    if (selectionLength > 0)
                    {
                        SelectionLength = selectionLength > diff ? selectionLength - diff : 0;
                    }
                }
                finally
                {
                    _selectionChanging = false;
                }
            }
        }

        /// <summary>
        /// Gets the value provided by the provider.
        /// </summary>
        /// <returns>The value provided by the provider.</returns>
        public object GetValue()
        {
            // Without a ValueProvider the value is held in _value. With one, every read and write
            // goes to the provider.
            if (ValueProvider == null)
            {
                return _value;
            }

            return ValueProvider.GetValue();
        }

        /// <summary>
        /// Sets the value provider by the provider.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="value">The value.</param>
        /// <param name="exception">When the method returns, contains an exception that occurred during the operation, if there was one;
        /// otherwise, null.
        /// This parameter is passed uninitialized.</param>
        /// <returns>Returns a value indivating whether there was actual change of value.</returns>
        public bool SetValue(object sender, object value, out Exception exception)
        {
            var result = false;
            if (ValueProvider != null)
            {
                result = ValueProvider.SetValue(sender, value, out exception);
            }
            else
            {
                if (_value != value)
                {
                    _value = value;
                    result = true;
                }

                exception = null;
            }

            // The display is refreshed only on a real change, and with this as sender only
            // _lastText is updated.
            if (result)
            {
                DisplayValue(sender, value, out exception);
            }

            return result;
        }
    }
}
