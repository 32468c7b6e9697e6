/*
 * Builds RTF text by writing into a private RichTextBox, the only place the text and formatting
 * live. Text and RTF fragments are always added at the end of the box. Formatting is changed
 * through the box's selection properties: the Style getter copies them into a TextStyle, and the
 * Style setter writes the set members back. The fluent methods return the same builder, so calls
 * can be chained, and Rtf or ToString read the finished document. The builder owns the box and
 * disposes it with the standard dispose pattern.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

#pragma warning disable CA1710 // Identifiers should have correct suffix
#pragma warning disable CA1812

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]

public sealed partial class RichTextBuilder : IDisposable
{
    /// <summary>
    /// Runs the parameterless constructor first, then replaces the box's whole content with the
    /// given RTF.
    /// </summary>
    public RichTextBuilder([NotNull] string rtf) : this()
    {
        ContractUtils.RequiresNotNull(rtf, "rtf");
        _richTextBox.Rtf = rtf;
    }

    /// <summary>
    /// Dispose(false) only marks the object disposed. It does not touch the box, because during
    /// finalization that managed object may already have been finalized.
    /// </summary>
    ~RichTextBuilder()
    {
        // Do not re-create Dispose clean-up code here.
        // Calling Dispose(false) is optimal in terms of
        // readability and maintainability.
        Dispose(false);
    }

    #region Public Properties

    [NotNull]
    public TextStyle OriginalStyle { get; private set; }

    /// <summary>
    /// Returns the RTF of the whole box, not just the current selection.
    /// </summary>
    [NotNull]
#pragma warning disable CA1721 // Property names should not match get methods
    public string Rtf
#pragma warning restore CA1721 // Property names should not match get methods
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _richTextBox.Rtf;
        }
    }

    /// <summary>
    /// The getter returns a new snapshot each time, so changing it has no effect until it is
    /// assigned back. The setter rejects null with ArgumentNullException.
    /// </summary>
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public TextStyle Style
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<TextStyle>();
            var textStyle = new TextStyle();
            GetTextStyle(textStyle);
            return textStyle;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            SetTextStyle(value);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Moving the selection start to the text length leaves an empty selection at the end, so
    /// assigning SelectedRtf inserts the fragment there instead of replacing existing text.
    /// </summary>
    [NotNull]
    public RichTextBuilder AppendRtf([CanBeNull] string rtfData)
    {
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();
        _richTextBox.SelectionStart = _richTextBox.TextLength;
        _richTextBox.SelectedRtf = rtfData;
        return this;
    }

    [NotNull]
    public RichTextBuilder AppendText([CanBeNull][LocalizationRequired(true)] string textData)
    {
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();
        // Null and empty text are skipped, so nothing is written to the box for them.
        if (!string.IsNullOrEmpty(textData))
        {
            _richTextBox.AppendText(textData);
        }
        return this;
    }

    [NotNull]
    public RichTextBuilder AppendTextLine()
    {
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();
        return AppendTextLine(null);
    }

    /// <summary>
    /// Concatenating null with the newline gives just "\n", which is how the parameterless overload
    /// writes an empty line.
    /// </summary>
    [NotNull]
    public RichTextBuilder AppendTextLine([CanBeNull][LocalizationRequired(true)] string textData)
    {
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();
        _richTextBox.AppendText(textData + "\n");
        return this;
    }

    /// <summary>
    /// Reads the full current style, changes only the color and writes everything back, so the
    /// other selection settings are reapplied unchanged.
    /// </summary>
    [NotNull]
    public RichTextBuilder SetColor(Color color)
    {
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();

        var textStyle = Style;
        textStyle.Color = color;
        SetTextStyle(textStyle);
        return this;
    }

    /// <summary>
    /// Same read-change-write sequence as SetColor, applied to the font.
    /// </summary>
    [NotNull]
    public RichTextBuilder SetFont([NotNull] Font font)
    {
        ContractUtils.RequiresNotNull(font, "font");
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();

        var textStyle = Style;
        textStyle.Font = font;
        SetTextStyle(textStyle);
        return this;
    }

    /// <summary>
    /// Only the members of the given style that hold a value are applied; the others keep their
    /// current setting in the box.
    /// </summary>
    [NotNull]
    public RichTextBuilder SetStyle([NotNull] TextStyle textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        ContractUtils.EnsuresNotNullResult<RichTextBuilder>();

        SetTextStyle(textStyle);
        return this;
    }

    public override string ToString()
    {
        return Rtf;
    }

    #endregion

    #region Public Dispose Implementation

    /// <summary>
    /// Once managed cleanup has run here, the finalizer has nothing left to do, so it is
    /// suppressed.
    /// </summary>
    public void Dispose()
    {
        // Note that the code in this method should not be changed.
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The _disposed flag makes repeated calls harmless, and the box is disposed only on the
    /// explicit Dispose path.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _richTextBox.Dispose();
            }
            _disposed = true;
        }
    }

    #endregion

    #region Private/Internal Methods

    /// <summary>
    /// Copies each selection-related property of the box into the given style. The tab stops are
    /// read only to require a non-null value and are not copied.
    /// </summary>
    private void GetTextStyle([NotNull] TextStyle textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");

        var selectionTabs = _richTextBox.SelectionTabs;
        ContractUtils.RequiresNotNullState(selectionTabs, Resource1.RichTextBuilder_GetTextStyle_NullRichTextBoxSelectionTabs);

        textStyle.BackColor = _richTextBox.SelectionBackColor;
        textStyle.Bullet = _richTextBox.SelectionBullet;
        textStyle.BulletIndent = _richTextBox.SelectionBulletIndent;
        textStyle.CharOffset = _richTextBox.SelectionCharOffset;
        textStyle.Color = _richTextBox.SelectionColor;
        textStyle.Font = _richTextBox.SelectionFont;
        textStyle.Hanging = _richTextBox.SelectionHangingIndent;
        textStyle.Indent = _richTextBox.SelectionIndent;
        textStyle.Protected = _richTextBox.SelectionProtected;
        textStyle.Alignment = _richTextBox.SelectionAlignment;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable once InvocationIsSkipped
        Contract.Invariant(OriginalStyle != null);
        Contract.Invariant(_richTextBox != null);
        Contract.Invariant(_fallbackFont != null);
    }

    /// <summary>
    /// Each nullable member is written only when it holds a value. Font is a reference type, so it
    /// is assigned directly instead of through Value.
    /// </summary>
    private void SetTextStyle([NotNull] TextStyle textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");

        if (textStyle.BackColor != null)
        {
            _richTextBox.SelectionBackColor = textStyle.BackColor.Value;
        }

        if (textStyle.Bullet != null)
        {
            _richTextBox.SelectionBullet = textStyle.Bullet.Value;
        }

        if (textStyle.BulletIndent != null)
        {
            _richTextBox.SelectionBulletIndent = textStyle.BulletIndent.Value;
        }

        if (textStyle.CharOffset != null)
        {
            _richTextBox.SelectionCharOffset = textStyle.CharOffset.Value;
        }

        if (textStyle.Color != null)
        {
            _richTextBox.SelectionColor = textStyle.Color.Value;
        }

        if (textStyle.Font != null)
        {
            _richTextBox.SelectionFont = textStyle.Font;
        }

        if (textStyle.Hanging != null)
        {
            _richTextBox.SelectionHangingIndent = textStyle.Hanging.Value;
        }

        if (textStyle.Indent != null)
        {
            _richTextBox.SelectionIndent = textStyle.Indent.Value;
        }

        if (textStyle.Protected != null)
        {
            _richTextBox.SelectionProtected = textStyle.Protected.Value;
        }

        if (textStyle.Alignment != null)
        {
            _richTextBox.SelectionAlignment = textStyle.Alignment.Value;
        }
    }

    #endregion

    #region Private/Internal Fields

    [NotNull]
    private readonly Font _fallbackFont;

    /// <summary>
    /// Set by the first Dispose call so that later calls do nothing.
    /// </summary>
    private bool _disposed;

    #endregion
}
#pragma warning restore CA1710 // Identifiers should have correct suffix
#pragma warning restore CA1812
}
