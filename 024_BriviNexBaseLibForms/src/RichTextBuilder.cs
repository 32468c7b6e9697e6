using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    #region Public Classes

    /// <summary>
    /// Provides support for creating rich text content (text with styling/formatting).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is a type of text builder, specialized for building rich text.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    // ReSharper disable AssignNullToNotNullAttribute
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper restore AssignNullToNotNullAttribute
    public sealed class RichTextBuilder : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Makes Dispose idempotent, so the RichTextBox is disposed at most once however often
        /// Dispose is called.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// This control is never shown. Its selection at the insertion point holds the current
        /// style, and the styles of appended text are read back and applied through it.
        /// </summary>
        [NotNull]
        private readonly RichTextBox _richTextBox = new RichTextBox();

        /// <summary>
        /// SelectionFont returns null when the selection spans several fonts, so GetTextStyle
        /// substitutes this font to keep TextStyle.Font non-null.
        /// </summary>
        [NotNull]
        private readonly Font _fallbackFont;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public RichTextBuilder()
        {
            // We need to grab the fallback font right away, because in the very beginning, it is OK.
            // But later, when there is text, the fallback properties are no more available programmatically,
            // they need to be on the text, or within a selection.
            Font font = _richTextBox.SelectionFont;
            // Captured while the box is still empty. This is the only point where the default font
            // is certain to be readable.
            _fallbackFont = font;
            // Snapshot of the default style. In the RTF constructor this runs before the RTF is
            // loaded, so it reflects the empty box rather than the loaded text.
            OriginalStyle = Style;
        }

        /// <summary>
        /// Creates a new instance, initialized with RTF data.
        /// </summary>
        /// <param name="rtf">RTF data to initially insert. The <see cref="Style"/> will reflect the first character after the insertion.</param>
        public RichTextBuilder([NotNull] string rtf)
            : this()
        {
            if (rtf == null)
                throw new ArgumentNullException(nameof(rtf));
            // Replaces the whole content. The fallback font and OriginalStyle were already taken
            // from the empty box by this().
            _richTextBox.Rtf = rtf;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~RichTextBuilder()
        {
            // Passes false so the finalizer never touches the RichTextBox, which may already be
            // finalized; only the flag is set.
            Dispose(false);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        [NotNull]
        public TextStyle OriginalStyle { get; private set; }

        /// <summary>
        /// Gets RTF data for the text.
        /// </summary>
        /// <value>
        /// RTF data.
        /// </value>
        [NotNull]
        public string Rtf
            // ReSharper disable once AssignNullToNotNullAttribute
            => _richTextBox.Rtf ?? throw new InvalidOperationException();

        /// <summary>
        /// Gets or sets text style.
        /// </summary>
        /// <value>
        /// Text style at the current position - the end of existing text.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public TextStyle Style
        {
            // Returns a fresh copy on every read. Changing the copy has no effect until it is
            // assigned back to Style.
            get
            {
                var result = new TextStyle();
                GetTextStyle(result);
                return result;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // Overwrites every style property at once, not only those that differ.
                SetTextStyle(value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends RTF data (i.e., rich text content).
        /// </summary>
        /// <param name="rtfData">
        /// RTF data. Null is allowed, to be able to simplify user code that may optionally
        /// set some text only if it exists.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder AppendRtf([CanBeNull] string rtfData)
        {
            // A null value is ignored. Non-null RTF is inserted at the end of the text through the
            // selection instead of being appended via AppendText.
            if (rtfData != null)
            {
                _richTextBox.Select(_richTextBox.TextLength, 0);
                _richTextBox.SelectedRtf = rtfData;
            }
            return this;
        }

        /// <summary>
        /// Appends text (i.e., text content with no rich text features).
        /// </summary>
        /// <param name="textData">
        /// Text data. Null is allowed, to be able to simplify user code that may optionally
        /// set some text only if it exists.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder AppendText([CanBeNull, LocalizationRequired(true)] string textData)
        {
            // A null value is ignored, and AppendText itself adds nothing for an empty string.
            if (textData != null)
                _richTextBox.AppendText(textData);
            return this;
        }

        /// <summary>
        /// Appends a new line.
        /// </summary>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder AppendTextLine()
        {
            // Can be OK even with Unicode
            _richTextBox.AppendText(Environment.NewLine);
            return this;
        }

        /// <summary>
        /// Appends a text followed by a new line.
        /// </summary>
        /// <param name="textData">
        /// Text data. Null is allowed, to be able to simplify user code that may optionally
        /// set some text only if it exists.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder AppendTextLine([CanBeNull, LocalizationRequired(true)] string textData)
        {
            // A null textData still produces the line break, so callers always get a new line.
            AppendText(textData);
            AppendTextLine();
            return this;
        }

        /// <summary>
        /// Sets color of the subsequent text.
        /// </summary>
        /// <param name="color">
        /// Text color.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder SetColor(Color color)
        {
            // Applies only to text inserted afterwards at the current selection.
            _richTextBox.SelectionColor = color;
            return this;
        }

        /// <summary>
        /// Sets font of the subsequent text.
        /// </summary>
        /// <param name="font">
        /// Font to set.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder SetFont([NotNull] Font font)
        {
            _richTextBox.SelectionFont = font ?? throw new ArgumentNullException(nameof(font));
            return this;
        }

        /// <summary>
        /// Sets text style of the subsequent text.
        /// </summary>
        /// <param name="textStyle">
        /// Text style.
        /// </param>
        /// <returns>
        /// This instance. Enables call chaining.
        /// </returns>
        [NotNull]
        public RichTextBuilder SetStyle([NotNull] TextStyle textStyle)
        {
            // Checked here so the exception names textStyle rather than the Style setter's value.
            Style = textStyle ?? throw new ArgumentNullException(nameof(textStyle));
            return this;
        }

        /// <summary>
        /// Converts value of this instance to a <see cref="System.String"/>.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Returns the RTF markup, not the plain text, and throws InvalidOperationException if
            // the control yields no RTF.
            return Rtf;
        }

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only the managed control is released, and only on an explicit Dispose.
                    _richTextBox.Dispose();
                }
                _disposed = true;
            }
        }

        private void GetTextStyle([NotNull] TextStyle textStyle)
        {
            textStyle.Alignment = _richTextBox.SelectionAlignment;
            textStyle.Bullet = _richTextBox.SelectionBullet;
            textStyle.CharOffset = _richTextBox.SelectionCharOffset;
            textStyle.Color = _richTextBox.SelectionColor;
            // Falls back when a mixed-font selection makes SelectionFont null.
            textStyle.Font = _richTextBox.SelectionFont ?? _fallbackFont;
            textStyle.HangingIndent = _richTextBox.SelectionHangingIndent;
            textStyle.Indent = _richTextBox.SelectionIndent;
            textStyle.Protected = _richTextBox.SelectionProtected;
            textStyle.RightIndent = _richTextBox.SelectionRightIndent;
            textStyle.Tabs = _richTextBox.SelectionTabs;
        }

        private void SetTextStyle([NotNull] TextStyle textStyle)
        {
            _richTextBox.SelectionAlignment = textStyle.Alignment;
            _richTextBox.SelectionBullet = textStyle.Bullet;
            _richTextBox.SelectionCharOffset = textStyle.CharOffset;
            _richTextBox.SelectionColor = textStyle.Color;
            _richTextBox.SelectionFont = textStyle.Font;
            _richTextBox.SelectionHangingIndent = textStyle.HangingIndent;
            _richTextBox.SelectionIndent = textStyle.Indent;
            _richTextBox.SelectionProtected = textStyle.Protected;
            _richTextBox.SelectionRightIndent = textStyle.RightIndent;
            _richTextBox.SelectionTabs = textStyle.Tabs;
        }

        #endregion
    }

    #endregion
}
