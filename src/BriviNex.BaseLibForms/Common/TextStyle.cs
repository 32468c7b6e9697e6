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
    /// Description of how a piece of text should be displayed, i.e. its color, font, background color, etc.
    /// </summary>
    /// <seealso cref="Text.TextAndStyle" />
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TextStyle
    {
        private Color _backColor;
        private Color _color;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Font _font;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle"/> class.
        /// </summary>
        public TextStyle()
        {
            // The font defaults to the system font so the field is never null. Both colors keep
            // their default value.
            this._font = SystemFonts.DefaultFont;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle" /> class based on values of specified
        /// <see cref="TextStyle" /> instance.
        /// </summary>
        /// <param name="textStyle">The source <see cref="TextStyle" /> instance.</param>
        public TextStyle([NotNull] TextStyle textStyle)
        {
            // Checked first because the lines below read from textStyle.
            Always.RequiresNotNull(textStyle, "textStyle");

            this.BackColor = textStyle.BackColor;
            this.Color = textStyle.Color;
            // Builds a new Font from the source's font and style, so the copy gets its own Font
            // object instead of sharing the source's.
            this._font = new Font(textStyle.Font, textStyle.Font.Style);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle"/> class based on values of specified
        /// <see cref="TextStyle"/> instance.
        /// </summary>
        /// <param name="textStyle">The source <see cref="TextStyle"/> instance.</param>
        /// <param name="color">The color.</param>
        public TextStyle([NotNull] TextStyle textStyle, Color color)
            : this(Always.PassThroughNonNull(textStyle, "textStyle"))
        {
            this.Color = color;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle"/> class based on values of specified
        /// <see cref="TextStyle"/> instance.
        /// </summary>
        /// <param name="textStyle">The source <see cref="TextStyle"/> instance.</param>
        /// <param name="color">The color.</param>
        /// <param name="font">The font.</param>
        public TextStyle([NotNull] TextStyle textStyle, Color color, [NotNull] Font font)
            : this(Always.PassThroughNonNull(textStyle, "textStyle"))
        {
            // Checked only after the chained constructor has already copied everything from
            // textStyle.
            Always.RequiresNotNull(font, "font");

            this.Color = color;
            // Replaces the copied font with the caller's Font object as is, so that object is
            // shared, not copied.
            this.Font = font;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle"/> class based on values of specified
        /// <see cref="TextStyle"/> instance.
        /// </summary>
        /// <param name="textStyle">The source <see cref="TextStyle"/> instance.</param>
        /// <param name="color">The color.</param>
        /// <param name="fontStyle">The font style.</param>
        public TextStyle([NotNull] TextStyle textStyle, Color color, FontStyle fontStyle)
            : this(Always.PassThroughNonNull(textStyle, "textStyle"))
        {
            this.Color = color;
            // Takes family and size from the copied font. fontStyle replaces its style rather than
            // adding to it: a Bold source with Italic gives Italic only.
            this.Font = new Font(this.Font, fontStyle);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextStyle"/> class based on values of specified
        /// <see cref="TextStyle"/> instance.
        /// </summary>
        /// <param name="textStyle">The source <see cref="TextStyle"/> instance.</param>
        /// <param name="fontStyle">The font style.</param>
        public TextStyle([NotNull] TextStyle textStyle, FontStyle fontStyle)
            : this(Always.PassThroughNonNull(textStyle, "textStyle"))
        {
            // Same replacement as above; the colors stay as copied from textStyle.
            this.Font = new Font(this.Font, fontStyle);
        }

        /// <summary>
        /// Background color.
        /// </summary>
        public Color BackColor
        {
            [Pure]
            get { return this._backColor; }
            set { this._backColor = value; }
        }

        /// <summary>
        /// Color.
        /// </summary>
        public Color Color
        {
            [Pure]
            get { return this._color; }
            set { this._color = value; }
        }

        /// <summary>
        /// Font.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Font Font
        {
            [Pure]
            get { return this._font; }
            set
            {
                // Rejecting null keeps _font non-null, which the constructors and the NotNull
                // getter rely on.
                Always.RequiresNotNull(value, "value");
                this._font = value;
            }
        }

        #region Invariant

        /// <summary>
        /// Object invariant; do not put any executable code here.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
