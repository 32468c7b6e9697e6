using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    #region Class RichTextBuilder

    /// <summary>
    /// An extended alternative to the native RichEdit/RichTextBox class.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class RichTextBuilder : IDisposable
    {
        #region Private fields

        /// <summary>
        /// Captured from the control's initial selection font. The Style getter returns it whenever
        /// SelectionFont yields null, which happens when the selection spans several fonts.
        /// </summary>
        [NotNull]
        private readonly Font _fallbackFont;

        /// <summary>
        /// All content is built inside this hidden control. Text, RTF, images and formatting go to
        /// its current selection.
        /// </summary>
        [NotNull]
        private readonly RichTextBox _richTextBox = new RichTextBox();

        /// <summary>
        /// Null means no cached tab stops. Any array, even an empty one, overrides the tabs of
        /// every style applied later through Style or SetStyle.
        /// </summary>
        [CanBeNull]
        private int[] _tabs;

        /// <summary>
        /// A non-zero cached hanging indent overrides every style applied later. A cached indent
        /// overrides only when it is positive.
        /// </summary>
        private int _hangingIndent;
        private int _indent;

        private bool _disposed = false;

        #endregion

        #region Creation and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBuilder"/> class.
        /// </summary>
        public RichTextBuilder()
        {
            Font font = _richTextBox.SelectionFont;
            _fallbackFont = font;
            // Taken before the RTF constructor loads anything, because this() runs first.
            // OriginalStyle therefore always reflects the empty control's defaults.
            this.OriginalStyle = this.Style;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextBuilder"/> class.
        /// </summary>
        /// <param name="rtf">The RTF.</param>
        public RichTextBuilder([NotNull] string rtf)
            : this()
        {
            Always.RequiresNotNull(rtf, "rtf");

            // Loading the RTF replaces the whole content of the control.
            _richTextBox.SafeSetRtf(rtf);

            // These settings are cached from the loaded content, so styles applied later keep them
            // instead of their own values.
            _hangingIndent = _richTextBox.SelectionHangingIndent;
            _indent = _richTextBox.SelectionIndent;
            _tabs = _richTextBox.SelectionTabs;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~RichTextBuilder()
        {
            // The finalizer passes false, so it never disposes the RichTextBox. Only Dispose()
            // does that.
            Dispose(false);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns the Rich Text Format (RTF) data.
        /// </summary>
        [NotNull]
        public string Rtf
        {
            get
            {
                // This is the RTF of the whole control, including content loaded by the
                // constructor. The getter throws rather than returning null, to keep the [NotNull]
                // contract.
                string result = _richTextBox.Rtf;
                if (result == null)
                {
                    // Cannot test; workaround: https://stackoverflow.com/a/42342350
                    throw new InvalidOperationException().SetErrorId("BriviNex.{1A2BAD29}");
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the text style originally used to initialize this instance.
        /// </summary>
        [NotNull]
        public RichTextStyle OriginalStyle { get; }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public RichTextStyle Style
        {
            get
            {
                // Each read returns a new object. Changing its properties does not affect this
                // builder; assign it back to Style to apply it.
                RichTextStyle result = new RichTextStyle();
                GetRichTextStyle(result);
                return result;
            }
            set
            {
                Always.RequiresNotNull(value, "value");

                // Applied to the current selection. Cached hanging indent, indent and tabs take
                // precedence over the style's own values (see SetRichTextStyle).
                SetRichTextStyle(value);
            }
        }

        /// <summary>
        /// Specifies the distance between the left edge of the first line of text and the left edge of subsequent lines
        /// in the same paragraph.
        /// </summary>
        [Description("Specifies the distance between the left edge of the first line of text and the left edge of subsequent lines in the same paragraph.")]
        public int HangingIndent
        {
            get
            {
                return this._hangingIndent;
            }
            set
            {
                // Later styles defer to the cached value, not the control's. Setting 0 lets a
                // style's hanging indent apply again.
                this._hangingIndent = value;
                _richTextBox.SelectionHangingIndent = _hangingIndent;
            }
        }

        /// <summary>
        /// Gets or sets the indent.
        /// </summary>
        public int Indent
        {
            get
            {
                return this._indent;
            }
            set
            {
                // A positive cached indent overrides later styles. Zero or a negative value lets
                // the style's Indent apply.
                this._indent = value;
                _richTextBox.SelectionIndent = _indent;
            }
        }

        /// <summary>
        /// Gets or sets the tabs.
        /// </summary>
        [CanBeNull]
        public int[] Tabs
        {
            get
            {
                return this._tabs;
            }
            set
            {
                // Null stays in the cache, so later styles supply their own tabs. The control
                // meanwhile gets an empty array and so has no tab stops.
                this._tabs = value;
                _richTextBox.SelectionTabs = _tabs ?? new int[0];
            }
        }

        /// <summary>
        /// Gets the Text.
        /// </summary>
        [NotNull]
        public string Text
        {
            get
            {
                // Plain text only, without RTF markup.
                string result = _richTextBox.Text;
                if (result == null)
                {
                    // Cannot test; workaround: https://stackoverflow.com/a/42342350
                    throw new InvalidOperationException().SetErrorId("BriviNex.{26CA9214}");
                }

                return result;
            }
        }
        #endregion


        #region Public methods

        /// <summary>
        /// Appends copyable text (may be enclosed with commands that, when executed, copy the text to the clipboard).
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="commandAfterTheText"></param>
        [NotNull]
        public RichTextBuilder AppendCopyableText([CanBeNull] [LocalizationRequired] string textData, bool commandAfterTheText = false)
        {
            // Null or empty text gets no copy command. Null appends nothing at all.
            if (String.IsNullOrEmpty(textData))
                // Although not actually needed now, use the same code path as always (e.g. the alignment may have been changed to 'Right')
                AppendText(textData);
            else
                AppendText(textData, RichTextBoxCommand.Copy, "Copy to clipboard", textData, commandAfterTheText);

            return this;
        }

        /// <summary>
        /// Appends text followed by line-ending, that may be clicked to copy it to clipboard.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="commandAfterTheText"></param>
        [NotNull]
        public RichTextBuilder AppendCopyableTextLine([CanBeNull] [LocalizationRequired] string textData, bool commandAfterTheText = false)
        {
            AppendCopyableText(textData, commandAfterTheText);
            AppendTextLine();

            return this;
        }

        /// <summary>
        /// Append the text with a tool-tip text, followed by line-ending.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="commandAfterTheTooltipText"></param>
        [NotNull]
        public RichTextBuilder AppendCopyableTextLineWithToolTip([CanBeNull] [LocalizationRequired] string textData,
            [CanBeNull] [LocalizationRequired] string toolTipText, bool commandAfterTheTooltipText = false)
        {
            AppendCopyableTextWithToolTip(textData, toolTipText, null, commandAfterTheTooltipText);
            AppendTextLine();

            return this;
        }

        /// <summary>
        /// Appends text with a tool-tip text.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="commandAfterTheTooltipText"></param>
        [NotNull]
        public RichTextBuilder AppendCopyableTextWithToolTip([CanBeNull] [LocalizationRequired] string textData,
            [CanBeNull] [LocalizationRequired] string toolTipText, bool commandAfterTheTooltipText = false)
        {
            AppendCopyableTextWithToolTip(textData, toolTipText, null, commandAfterTheTooltipText);
            return this;
        }

        /// <summary>
        /// Appends text with a tool-tip text.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="underlinePen">A semi-transparent Pen used to draw the hyperlink underline. If null, the
        /// underline is drawn with the same color and pattern as the text.</param>
        /// <param name="commandAfterTheText"></param>
        [NotNull]
        public RichTextBuilder AppendCopyableTextWithToolTip([CanBeNull] [LocalizationRequired] string textData,
            [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] XmlPen underlinePen, bool commandAfterTheText = false)
        {
            if (String.IsNullOrEmpty(textData))
                // Although not actually needed now, use the same code path as always (e.g. the alignment may have been changed to 'Right')
                AppendText(textData);
            else
            {
                // The copy command is written before the tool-tip block by default, or after it
                // when commandAfterTheText is set. The tool-tip block is the same in both cases.
                if (!commandAfterTheText)
                    AppendText(RichTextBoxCommandProvider.CreateCommandText(RichTextBoxCommand.Copy, "Copy to clipboard", textData));

                AppendTextWithToolTip(textData, toolTipText, underlinePen);

                if (commandAfterTheText)
                    AppendText(RichTextBoxCommandProvider.CreateCommandText(RichTextBoxCommand.Copy, "Copy to clipboard", textData));
            }
            return this;
        }

        /// <summary>
        /// Appends an image.
        /// </summary>
        /// <param name="image">The image.</param>
        [NotNull]
        public RichTextBuilder AppendImage([NotNull] Image image)
        {
            Always.RequiresNotNull(image, "image");

            // Backup current clipboard content
            System.IO.Stream originalAudioStream = null;
            StringCollection originalFileDropList = null;
            Image originalImage = null;
            string originalText = null;
            ClipboardNoSTA.DoIt(() =>
            {
                originalAudioStream = Clipboard.GetAudioStream();
                originalFileDropList = Clipboard.GetFileDropList();
                originalImage = Clipboard.GetImage();
                originalText = Clipboard.GetText();
            });
            // The finally block writes the saved formats back even if setting the image or pasting
            // throws.
            try
            {
                // Set image to clipboard
                ClipboardNoSTA.DoIt(() =>
                {
                    // The image reaches the control only through the clipboard. The paste below
                    // inserts it at the control's current selection.
                    Clipboard.SetImage(image);
                });

                // Paste from the clipboard
                _richTextBox.Paste();
            }
            finally
            {
                // Restore clipboard content
                ClipboardNoSTA.DoIt(() =>
                {
                    // Clearing first ensures the pasted image does not stay on the clipboard when
                    // no image was saved.
                    Clipboard.Clear();
                    if (originalAudioStream != null)
                        Clipboard.SetAudio(originalAudioStream);
                    if (originalFileDropList.Count > 0)
                        Clipboard.SetFileDropList(originalFileDropList);
                    if (originalImage != null)
                        Clipboard.SetImage(originalImage);
                    try
                    {
                        // GetText returns an empty string when the clipboard held no text, and
                        // SetText rejects null or empty text with ArgumentNullException. The catch
                        // absorbs that case.
                        Clipboard.SetText(originalText);
                    }
                    catch (ArgumentNullException)
                    {
                        // Apparently has never ben stored in the beginning
                        // Do nothing
                    }
                });
            }

            return this;
        }

        /// <summary>
        /// Appends Rich-Text Format (RTF) data from a string.
        /// </summary>
        /// <param name="rtfData">The RTF data.</param>
        [NotNull]
        public RichTextBuilder AppendRtf([CanBeNull] string rtfData)
        {
            return AppendRtf(rtfData, false);
        }

        /// <summary>
        /// Appends Rich-Text Format (RTF) data from a string.
        /// </summary>
        /// <param name="rtfData">The RTF data.</param>
        /// <param name="combineHangingIndent"></param>
        [NotNull]
        public RichTextBuilder AppendRtf([CanBeNull] string rtfData, bool combineHangingIndent)
        {
            // Null RTF appends nothing.
            if (rtfData != null)
            {
                // Process hanging indent, if needed
                if (_hangingIndent != 0 & combineHangingIndent)
                    using (RichTextBuilder builder = new RichTextBuilder(rtfData))
                    {
                        int builderHangingIndent = builder.HangingIndent;
                        // Both parts end up with the larger hanging indent. For example, with this
                        // at 40 and incoming at 60, this adopts 60. With this at 80 and incoming
                        // at 60, the incoming RTF is regenerated with 80. An incoming 0, or an
                        // equal value, changes nothing.
                        if (builderHangingIndent != 0 && builderHangingIndent != this.HangingIndent)
                            if (_hangingIndent < builderHangingIndent)
                                // Set the new parent's (i.e. this) hanging indent, avoiding the 'mixed' case
                                this.HangingIndent = builderHangingIndent;
                            else
                            {
                                // Set the new child's hanging indent, avoiding the 'mixed' case
                                builder.HangingIndent = this.HangingIndent;
                                // Re-generate the child RTF data
                                rtfData = builder.ToString();
                            }
                    }

                // Append the RTF data to this rich text box
                this._richTextBox.Select(this._richTextBox.TextLength, 0);
                this._richTextBox.SafeSetSelectedRtf(rtfData);
            }

            return this;
        }

        /// <summary>
        /// Appends either Rich-Text Format (RTF) or pure text data. Text data that look like RTF are considered as RTF
        /// data.
        /// </summary>
        /// <param name="rtfOrTextData">The RTF or text data.</param>
        [NotNull]
        public RichTextBuilder AppendRtfOrText([CanBeNull] string rtfOrTextData)
        {
            if (rtfOrTextData != null)
            {
                // Detection uses only a case-insensitive "{\rtf" prefix. Leading whitespace or any
                // other opening makes the whole string plain text.
                if (rtfOrTextData.StartsWith(@"{\rtf", StringComparison.OrdinalIgnoreCase))
                    return AppendRtf(rtfOrTextData);
                else
                    return AppendText(rtfOrTextData);
            }

            return this;
        }

        /// <summary>
        /// Appends a clickable hyperlink label with a simple tool-tip.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        /// <param name="label">The label.</param>
        [NotNull]
        public RichTextBuilder AppendLabel(
            [NotNull] RichTextStyle richTextStyle, [CanBeNull] [LocalizationRequired] string label)
        {
            Always.RequiresNotNull(richTextStyle, "richTextStyle");

            // Order matters here. The hanging indent is first widened to fit the label, and
            // because the cached value is then non-zero, SetStyle keeps it instead of the style's
            // HangingIndent.
            SetHangingIndentBy(richTextStyle.Font, label);
            SetStyle(richTextStyle);
            AppendText(label);

            return this;
        }

        /// <summary>
        /// Appends the text, enclosing such text with a command, with a tool-tip text.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="command">The command.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="commandAfterTheText"></param>
        [NotNull]
        public RichTextBuilder AppendText([CanBeNull] [LocalizationRequired] string textData, RichTextBoxCommand command, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] [LocalizationRequired] string parameter, bool commandAfterTheText = false)
        {
            // The command marker is appended as text next to textData. With commandAfterTheText it
            // follows the text instead of preceding it.
            if (!commandAfterTheText)
                AppendText(RichTextBoxCommandProvider.CreateCommandText(command, toolTipText, parameter));

            AppendText(textData);

            if (commandAfterTheText)
                AppendText(RichTextBoxCommandProvider.CreateCommandText(command, toolTipText, parameter));

            return this;
        }

        /// <summary>
        /// Appends text.
        /// </summary>
        /// <param name="textData">The data.</param>
        [NotNull]
        public RichTextBuilder AppendText([CanBeNull] [LocalizationRequired] string textData)
        {
            // Null is ignored, so callers may pass optional text without checking.
            if (textData != null)
            {
                _richTextBox.AppendText(textData);
            }

            return this;
        }

        /// <summary>
        /// Appends the text, enclosing such text with a tool-tip.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        [NotNull]
        public RichTextBuilder AppendTextWithToolTip([CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText)
        {
            AppendTextWithToolTip(textData, toolTipText, null);
            return this;
        }

        /// <summary>
        /// Appends text enclosed in a tool-tip.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="underlinePen">A semi-transparent Pen used to draw the hyperlink underline. If null, the
        /// underline is drawn with the same color and pattern as the text.</param>
        [NotNull]
        public RichTextBuilder AppendTextWithToolTip([CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] XmlPen underlinePen)
        {
            // Tool-tip markers are written only when both the text and the tool-tip are non-empty.
            // Otherwise the text is appended without them.
            if (String.IsNullOrEmpty(textData) || String.IsNullOrEmpty(toolTipText))
            {
                AppendText(textData);
            }
            else
            {
                // ToolTip and ToolTipEnd must enclose the text. The pen travels as the ToolTip
                // command's parameter.
                AppendCommand(RichTextBoxCommand.ToolTip, toolTipText, underlinePen);
                AppendText(textData);
                AppendCommand(RichTextBoxCommand.ToolTipEnd, null, null);
            }
            return this;
        }

        /// <summary>
        /// Appends a new-line character.
        /// </summary>
        [NotNull]
        public RichTextBuilder AppendTextLine()
        {
            _richTextBox.AppendText(Environment.NewLine);
            return this;
        }

        /// <summary>
        /// Appends the text followed by a new-line character.
        /// </summary>
        /// <param name="textData">The text data.</param>
        [NotNull]
        public RichTextBuilder AppendTextLine([CanBeNull] [LocalizationRequired] string textData)
        {
            AppendText(textData);
            AppendTextLine();

            return this;
        }

        /// <summary>
        /// Appends the text with a tool-tip text, followed by a new-line character.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        [NotNull]
        public RichTextBuilder AppendTextLineWithToolTip([CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText)
        {
            AppendTextLineWithToolTip(textData, toolTipText, null);
            return this;
        }

        /// <summary>
        /// Appends the text with a tool-tip text, followed by a new-line character.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="underlinePen">A semi-transparent Pen used to draw the hyperlink underline. If null, the
        /// underline is drawn with the same color and pattern as the text.</param>
        [NotNull]
        public RichTextBuilder AppendTextLineWithToolTip([CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] XmlPen underlinePen)
        {
            AppendTextWithToolTip(textData, toolTipText, underlinePen);
            AppendTextLine();

            return this;
        }

        /// <summary>
        /// Appends the text, enclosing such text with a command, ending with a new-line character.
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="command">The command.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="commandAfterTheText"></param>
        [NotNull]
        public RichTextBuilder AppendTextLine([CanBeNull] [LocalizationRequired] string textData, RichTextBoxCommand command, [CanBeNull] [LocalizationRequired] string toolTipText,
            [CanBeNull] [LocalizationRequired] string parameter, bool commandAfterTheText = false)
        {
            AppendText(textData, command, toolTipText, parameter, commandAfterTheText);
            AppendTextLine();
            return this;
        }

        /// <summary>
        /// Append text with a copyable tool-tip (right-click to copy the tool-tip to clipboard).
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="commandAfterTheTooltipText"></param>
        [NotNull]
        public RichTextBuilder AppendTextLineWithCopyableToolTip(
            [CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText, bool commandAfterTheTooltipText = false)
        {
            AppendTextWithCopyableToolTip(textData, toolTipText, null, commandAfterTheTooltipText);
            AppendTextLine();

            return this;
        }

        /// <summary>
        /// Appends text with a copyable tool-tip (right-click to copy the tool-tip to clipboard).
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="commandAfterTheTooltipText"></param>
        [NotNull]
        public RichTextBuilder AppendTextWithCopyableToolTip(
            [CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText, bool commandAfterTheTooltipText = false)
        {
            AppendTextWithCopyableToolTip(textData, toolTipText, null, commandAfterTheTooltipText);
            return this;
        }

        /// <summary>
        /// Appends text with a copyable tool-tip (right-click to copy the tool-tip to clipboard).
        /// </summary>
        /// <param name="textData">The text data.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="underlinePen">A semi-transparent Pen used to draw the hyperlink underline. If null, the
        /// underline is drawn with the same color and pattern as the text.</param>
        /// <param name="commandAfterTheTooltipText"></param>
        [NotNull]
        public RichTextBuilder AppendTextWithCopyableToolTip(
            [CanBeNull] [LocalizationRequired] string textData, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] XmlPen underlinePen, bool commandAfterTheTooltipText = false)
        {
            // Empty text gets no copy command, even when a tool-tip is given.
            if (String.IsNullOrEmpty(textData))
                // Although not actually needed now, use the same code path as always (e.g. the alignment may have been changed to 'Right')
                AppendText(textData);
            else
            {
                // Here the copy command copies the tool-tip text, not textData. It is left out
                // when the tool-tip is empty.
                if ((!commandAfterTheTooltipText) && (!String.IsNullOrEmpty(toolTipText)))
                    AppendText(RichTextBoxCommandProvider.CreateCommandText(RichTextBoxCommand.Copy, "Copy to clipboard", toolTipText));

                AppendTextWithToolTip(textData, toolTipText, underlinePen);

                if (commandAfterTheTooltipText && (!String.IsNullOrEmpty(toolTipText)))
                    AppendText(RichTextBoxCommandProvider.CreateCommandText(RichTextBoxCommand.Copy, "Copy to clipboard", toolTipText));
            }
            return this;
        }

        /// <summary>
        /// Appends a command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="parameter">The parameter.</param>
        [NotNull]
        public RichTextBuilder AppendCommand(RichTextBoxCommand command, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] [LocalizationRequired] string parameter)
        {
            AppendText(RichTextBoxCommandProvider.CreateCommandText(command, toolTipText, parameter));
            return this;
        }

        /// <summary>
        /// Appends a command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="toolTipText">The tool-tip text.</param>
        /// <param name="parameter">The parameter.</param>
        [NotNull]
        public RichTextBuilder AppendCommand(RichTextBoxCommand command, [CanBeNull] [LocalizationRequired] string toolTipText, [CanBeNull] object parameter)
        {
            AppendText(RichTextBoxCommandProvider.CreateCommandText(command, toolTipText, parameter));
            return this;
        }

        /// <summary>
        /// Sets the color.
        /// </summary>
        /// <param name="color">The color.</param>
        [NotNull]
        public RichTextBuilder SetColor(Color color)
        {
            _richTextBox.SelectionColor = color;
            return this;
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        /// <param name="font">The font.</param>
        [NotNull]
        public RichTextBuilder SetFont([NotNull] Font font)
        {
            Always.RequiresNotNull(font, "font");

            _richTextBox.SelectionFont = font;
            return this;
        }

        /// <summary>
        /// Sets the style.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        [NotNull]
        public RichTextBuilder SetStyle([NotNull] RichTextStyle richTextStyle)
        {
            Always.RequiresNotNull(richTextStyle, "richTextStyle");

            Style = richTextStyle;
            return this;
        }

        /// <summary>
        /// Set hanging indent by the two parameters. The hanging indent is set to the maximum from all items measured
        /// in pixels and the actual hanging indent; so if the actual hanging indent is higher and it sufficiently wide
        /// for the given strings, then actual hanging indent remains unchanged.
        /// </summary>
        /// <param name="font">The font to use for measurement.</param>
        /// <param name="labels">The labels.</param>
        [NotNull]
        public RichTextBuilder SetHangingIndentBy([NotNull] Font font, [NotNull] [ItemCanBeNull] params string[] labels)
        {
            Always.RequiresNotNull(font, "font");
            Always.RequiresNotNull(labels, "labels");

            int hangingIndent = this._hangingIndent;

            foreach (var label in labels)
                if (!String.IsNullOrEmpty(label))
                {
                    // The trailing figure space (U+2007) adds one digit's width of gap after the
                    // label. For example, if a label measures 52 px with the space and the current
                    // indent is 40, the indent becomes 52; a current indent of 60 stays at 60.
                    int width = TextRenderer.MeasureText(label + "\u2007", font).Width;
                    if (width > hangingIndent)
                        hangingIndent = width;
                }

            // Here the hanging indent only grows. Null or empty labels are skipped, so an empty
            // array keeps the current value. Assigning the property also pushes the value to the
            // control.
            HangingIndent = hangingIndent;

            return this;
        }

        /// <summary>
        /// Returns a string of all the text in the RichTextBuilder.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Returns the RTF markup, not plain text, and AppendRtf relies on this when
            // regenerating child RTF. Use Text for plain text.
            return Rtf;
        }
        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // After the first call, further calls do nothing.
            if (!_disposed)
            {
                if (disposing)
                    _richTextBox.Dispose();
                _disposed = true;
            }
        }

        #endregion

        #region Private methods

        private void GetRichTextStyle([NotNull] RichTextStyle richTextStyle)
        {
            richTextStyle.Alignment = _richTextBox.SelectionAlignment;
            richTextStyle.Bullet = _richTextBox.SelectionBullet;
            richTextStyle.CharOffset = _richTextBox.SelectionCharOffset;
            richTextStyle.Color = _richTextBox.SelectionColor;
            // A null SelectionFont, from a selection with mixed fonts, is replaced by the font
            // captured at construction.
            richTextStyle.Font = _richTextBox.SelectionFont ?? _fallbackFont;
            richTextStyle.HangingIndent = _richTextBox.SelectionHangingIndent;
            richTextStyle.Indent = _richTextBox.SelectionIndent;
            richTextStyle.Protected = _richTextBox.SelectionProtected;
            richTextStyle.RightIndent = _richTextBox.SelectionRightIndent;
            richTextStyle.Tabs = _richTextBox.SelectionTabs;
        }

#pragma warning disable 1591

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

#pragma warning restore 1591

        private void SetRichTextStyle([NotNull] RichTextStyle textStyle)
        {
            _richTextBox.SelectionAlignment = textStyle.Alignment;
            _richTextBox.SelectionBullet = textStyle.Bullet;
            _richTextBox.SelectionCharOffset = textStyle.CharOffset;
            _richTextBox.SelectionColor = textStyle.Color;
            _richTextBox.SelectionFont = textStyle.Font;
            // The override rules differ per setting. The cached hanging indent wins when non-zero,
            // the cached indent only when positive, and cached tabs whenever non-null, even if
            // empty.
            _richTextBox.SelectionHangingIndent = _hangingIndent == 0 ? textStyle.HangingIndent : _hangingIndent;
            _richTextBox.SelectionIndent = _indent > 0 ? _indent : textStyle.Indent;
            _richTextBox.SelectionProtected = textStyle.Protected;
            _richTextBox.SelectionRightIndent = textStyle.RightIndent;
            _richTextBox.SelectionTabs = _tabs ?? textStyle.Tabs;
        }

        #endregion
    }

    #endregion
}
