using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An embedded control - underlying content for <see cref="EnhancedToolTip"/> component.
    /// </summary>
    /// <remarks>
    /// This control is normally embedded within the <see cref="EnhancedToolTip"/>,
    /// client code should never need to deal with it directly.
    /// </remarks>
    [Designable]
    [DisplayName("Enhanced ToolTip Content")]
    [ToolboxItem(false)]
    internal class EnhancedToolTipContent : ContentControlHost
    {
        #region Public constants

        /// <summary>
        /// <c>DetectUrls</c> property default value.
        /// </summary>
        public const bool DefaultDetectUrls = false;

        /// <summary>
        /// <c>MaximumMultilineWidth</c> property default value.
        /// </summary>
        public const int DefaultMaximumMultilineWidth = 600;

        /// <summary>
        /// <c>MaximumSingleLineWidth</c> property default value.
        /// </summary>
        public const int DefaultMaximumSingleLineWidth = 300;

        /// <summary>
        /// <c>MaximumNonBreakingLineWidth</c> property default value.
        /// </summary>
        public const int DefaultMaximumNonBreakingLineWidth = 600;
        #endregion


        #region Private constants

        /// <summary>
        /// LeftPadding and TopPadding inset the text inside the content panel. GetSizeWithPadding
        /// adds the same amounts back, so the panel size still covers the measured text.
        /// </summary>
        private const int LeftPadding = 5;
        private const int TopPadding = 1;

        #endregion


        #region Private fields

        [NotNull]
        private readonly RichTextBox _richTextBox;

        /// <summary>
        /// Set by the Text setter and cleared by the first ContentsResized call that gets past the
        /// checks. Resizes that do not follow a Text assignment leave the panel size alone.
        /// </summary>
        private bool _textSetting;
        #endregion


        #region Public properties

        /// <summary>
        /// Specifies the maximum content width for multi-line text.
        /// </summary>
        [DefaultValue(DefaultMaximumMultilineWidth)]
        [Description("Specifies the maximum content width for multi-line text.")]
        [DisplayName("Maximum Multi-line Width")]
        public int MaximumMultilineWidth { get; set; } = DefaultMaximumMultilineWidth;


        /// <summary>
        /// Specifies the maximum content width for single line text.
        /// </summary>
        [DefaultValue(DefaultMaximumSingleLineWidth)]
        [Description("Specifies the maximum content width for single line text.")]
        [DisplayName("Maximum Single Line Width")]
        public int MaximumSingleLineWidth { get; set; } = DefaultMaximumSingleLineWidth;


        /// <summary>
        /// Specifies the maximum content width for non-breaking line text.
        /// </summary>
        [DefaultValue(DefaultMaximumNonBreakingLineWidth)]
        [Description("Specifies the maximum content width for non-breaking line text.")]
        [DisplayName("Maximum Non Breaking Line Width")]
        public int MaximumNonBreakingLineWidth { get; set; } = DefaultMaximumNonBreakingLineWidth;


        /// <summary>
        /// Determines whether text is non-breaking text.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether text is non-breaking text.")]
        [DisplayName("Non Breaking Text")]
        public bool NonBreakingText { get; set; } = true;

        #endregion


        #region Construction

        public EnhancedToolTipContent()
        {
            // Perform usual pre-work
            SetVisualStyle(VisualStyleElement.ToolTip.Standard.Normal);

            // Create components we need
            _richTextBox = new TransparentRichTextBox()
            {
                BorderStyle = BorderStyle.None,
            };
            // Subscribed before any text is set, so the first Text assignment already goes through
            // the sizing handler.
            _richTextBox.ContentsResized += _richTextBox_ContentsResized;

            // Set default values
            DetectUrls = DefaultDetectUrls;

            // Create containers
            var contentPanel = new TransparentPanel()
            {
                Padding = new Padding(LeftPadding, TopPadding, 0, 0),
                Margin = new Padding(0),
            };

            contentPanel.Controls.Add(_richTextBox);
            // The text box fills the panel inside its padding, so the text starts LeftPadding and
            // TopPadding pixels in.
            _richTextBox.Dock = DockStyle.Fill;

            // Link clicks are raised again with this control as the sender.
            _richTextBox.LinkClicked += _richTextBox_LinkClicked;

            AddContentControl(contentPanel);
        }
        #endregion


        #region Public properties

        /// <summary>
        /// The current <c>PopupProvider</c> used by the button control (button glyph).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public IPopupProvider<string> ButtonPopupProvider { get; set; }


        /// <summary>
        /// Determines whether or not the EnhancedToolTipContent will automatically format a Uniform Resource Locator
        /// (URL) when it is pasted into or typed into the control.
        /// </summary>
        [DefaultValue(DefaultDetectUrls)]
        [Description("Determines whether or not the EnhancedToolTipContent will automatically format a Uniform Resource Locator (URL) when it is typed into the control.")]
        [DisplayName("Detect Urls")]
        public bool DetectUrls
        {
            get { return _richTextBox.DetectUrls; }
            [DebuggerStepThrough]
            set { _richTextBox.DetectUrls = value; }
        }


        /// <summary>
        /// The current text in the content.
        /// </summary>
        [DefaultValue(null)]
        [Description("The current text in the content.")]
        [CanBeNull]
        public string Text
        {
            get { return _richTextBox.Text; }
            [DebuggerStepThrough]
            set
            {
                // Set the width so that the text width calculation gives the right result
                SetContentPanelSize(new Size(GetMaximumWidth(value), 0));
                // Let ContentsResized know that the size should be recomputed
                _textSetting = true;
                // The flag is raised before the update so a resize raised while the new text loads
                // is handled. The zero height set above is then replaced by the reported height.
                _richTextBox.UpdateText(value, ButtonPopupProvider, TextPopupProvider);
            }
        }


        /// <summary>
        /// The current <c>PopupProvider</c> used by the text control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public IPopupProvider<string> TextPopupProvider { get; set; }
        #endregion


        #region Events

        /// <summary>
        /// Occurs when the user clicks on a link within the text of the <see cref="EnhancedToolTipContent"/> control.
        /// </summary>
        [Description("Occurs when the user clicks on a link within the text of the control.")]
        [DisplayName("Link Clicked")]
        [field: NonSerialized]
        public event LinkClickedEventHandler LinkClicked;
        #endregion


        /// <summary>
        /// Picks the wrap width from the shape of the text. With default settings the results are:
        /// "one\ntwo" gives 600, "one two" gives 300, "one" gives 600, and null or empty gives 600.
        /// </summary>
        private int GetMaximumWidth([CanBeNull] string text)
        {
            // NonBreakingText defaults to true, so by default every text gets
            // MaximumNonBreakingLineWidth and the checks below are skipped.
            if (NonBreakingText)
                return MaximumNonBreakingLineWidth;

            if (string.IsNullOrEmpty(text))
                return MaximumNonBreakingLineWidth;

            // Line breaks and spaces are looked for in the converted plain text rather than the
            // raw value.
            var plainText = RichTextBoxExtension.ConvertRtfToText(text);
            if (string.IsNullOrEmpty(plainText))
                return MaximumNonBreakingLineWidth;

            // If there are carriage returns, then there are multiple lines of text and so we wrap
            const string newLine = "\n";
            // Only '\n' and form feed count as breaks; a lone '\r' does not. A hyphen counts as a
            // break point like a space.
            if (plainText.IndexOfAny(new[] { newLine[0], '\f' }) >= 0)
                return MaximumMultilineWidth;

            // If there are space, then break this single line of text across multiple lines
            if (plainText.IndexOfAny(new[] { ' ', '-' }) >= 0)
                return MaximumSingleLineWidth;

            // One line and no hyphenation allowed
            return MaximumNonBreakingLineWidth;
        }


        #region Event handlers

        /// <summary>
        /// Shrinks the panel to the widest line actually laid out, keeping the height the text box
        /// reports.
        /// </summary>
        private void _richTextBox_ContentsResized([NotNull] object sender, [NotNull] ContentsResizedEventArgs e)
        {
            // Sizing runs only while this control has no parent; otherwise the reported size is
            // ignored.
            if (Parent != null)
                return;

            if (!_textSetting)
                return;
            // Empty text returns before the flag is cleared, so the flag stays set for the next
            // resize.
            if (string.IsNullOrEmpty(Text))
                return;
            _textSetting = false;

            var newSize = e.NewRectangle.Size;

            // Work around a bug with RichTextBox control when there is no scrollbar.
            if (_richTextBox.Lines?.Length > 0)
            {
                if (_richTextBox.Text != null)
                {
                    var maxWidth = 0;
                    int? previousLine = null;
                    int? originalSelectionStart = null;
                    int? originalSelectionLength = null;

                    // Walking backward, the first index met on each line is that line's last
                    // character. So x plus that character's width is the line's right edge. For
                    // example, a last character at x = 180 that is 7 wide gives an edge of 187.
                    // The largest edge over all lines is the widest line.
                    for (var index = _richTextBox.Text.Length - 1; index >= 0; index--)
                    {
                        var lineIndex = _richTextBox.GetLineFromCharIndex(index);
                        if (lineIndex != previousLine)
                        {
                            previousLine = lineIndex;
                            // The user's selection is saved once, before the first change, and
                            // restored after the loop, because measuring moves the selection.
                            if (originalSelectionStart == null)
                                originalSelectionStart = _richTextBox.SelectionStart;
                            if (originalSelectionLength == null)
                                originalSelectionLength = _richTextBox.SelectionLength;

                            _richTextBox.SelectionStart = index;
                            _richTextBox.SelectionLength = 1;
                            var text = _richTextBox.SelectedText;
                            var x = _richTextBox.GetPositionFromCharIndex(index).X;
                            var w = string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, _richTextBox.SelectionFont).Width;
                            var lineEnd = x + w;
                            if (maxWidth < lineEnd)
                                maxWidth = lineEnd;

                            if (lineIndex == 0)
                                break;
                        }
                    }

                    if (originalSelectionStart != null)
                        _richTextBox.SelectionStart = originalSelectionStart.Value;

                    if (originalSelectionLength != null)
                        _richTextBox.SelectionLength = originalSelectionLength.Value;

                    // The width only shrinks to the widest measured line; it never grows past the
                    // reported width.
                    if (newSize.Width > maxWidth)
                        newSize.Width = maxWidth;
                }
            }
            else
            {
                // With no lines the width is capped at 10 pixels.
                if (newSize.Width > 10)
                    newSize.Width = 10;
            }

            SetContentPanelSize(GetSizeWithPadding(newSize));
        }


        private void _richTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            // Forward the event
            LinkClicked?.Invoke(this, e);
        }
        #endregion


        /// <summary>
        /// Adds the content insets back, e.g. 200 x 40 becomes 205 x 41.
        /// </summary>
        private static Size GetSizeWithPadding(Size size)
        {
            return new Size(size.Width + LeftPadding, size.Height + TopPadding);
        }


        #region Object invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
