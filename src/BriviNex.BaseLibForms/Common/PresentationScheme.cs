/*
 * Holds seven rich-text styles for code-related content and fills each one from a
 * RichTextBuilder's original style at construction. The constructor derives every style from that
 * base, varying color, font or font style, and disposes the builder once done. The properties let
 * callers replace any style, and each setter checks the new value with Always.RequiresNotNull.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Specifies presentation scheme for code-related elements.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PresentationScheme
{
    /// <summary>
    /// These are the backing fields for the style properties below; InvalidValue pairs null with
    /// ArgumentNullException on each of them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _codeStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _dataStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _errorStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _labelStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _textStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _titleStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    private RichTextStyle _typeStyle;

    public PresentationScheme()
    {
        // The builder is needed only for its OriginalStyle, the base from which every style is
        // derived, and is disposed when the constructor ends.
        using (var richTextBuilder = new RichTextBuilder())
        {
            Font codeFont = null;
            Font titleFont = null;
            try
            {
                // Code text uses the generic monospace family at the base font size.
                codeFont = new Font(FontFamily.GenericMonospace, richTextBuilder.OriginalStyle.Font.Size);
                this.CodeStyle = new RichTextStyle(richTextBuilder.OriginalStyle, Color.Blue, codeFont);
                this.DataStyle = new RichTextStyle(richTextBuilder.OriginalStyle, Color.DarkBlue);
                this.ErrorStyle = new RichTextStyle(richTextBuilder.OriginalStyle, Color.Red);
                this.LabelStyle = new RichTextStyle(richTextBuilder.OriginalStyle);
                this.TextStyle = new RichTextStyle(richTextBuilder.OriginalStyle, Color.Maroon);
                // The title size is 1.2 times the base size rounded up to a whole number, e.g. 9
                // pt becomes 10.8 and then 11.
                titleFont = new Font(FontFamily.GenericSansSerif, (int)Math.Ceiling(richTextBuilder.OriginalStyle.Font.Size * 1.2), FontStyle.Bold);
                this.TitleStyle = new RichTextStyle(richTextBuilder.OriginalStyle, richTextBuilder.OriginalStyle.Color, titleFont);
                this.TypeStyle = new RichTextStyle(richTextBuilder.OriginalStyle, Color.SteelBlue, FontStyle.Bold);
                codeFont = null;  // do not dispose it, it is now referenced
            }
            catch (Exception)
            {
                // Disposes whichever fonts were created before the failure, then rethrows.
                codeFont?.Dispose();
                titleFont?.Dispose();
                throw;
            }
        }
    }

    [NotNull]
    public static PresentationScheme Default
    {
        get
        {
            // Builds a fresh instance on every read, so one caller changing its styles does not
            // affect another's.
            return new PresentationScheme();
        }
    }

    /// <summary>
    /// Each style property below follows one pattern: the getter returns the backing field, and the
    /// setter passes the value through Always.RequiresNotNull before storing it.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle CodeStyle
    {
        get
        {
            return this._codeStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._codeStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle DataStyle
    {
        get
        {
            return this._dataStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._dataStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle ErrorStyle
    {
        get
        {
            return this._errorStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._errorStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle LabelStyle
    {
        get
        {
            return this._labelStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._labelStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle TextStyle
    {
        get
        {
            return this._textStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._textStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle TitleStyle
    {
        get
        {
            return this._titleStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._titleStyle = value;
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public RichTextStyle TypeStyle
    {
        get
        {
            return this._typeStyle;
        }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            this._typeStyle = value;
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
