using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// TextStyle.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class TextStyle
    {
        /// <summary>
        /// Alignment.
        /// </summary>
        public HorizontalAlignment Alignment { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Color"/> value of the background.
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// Bullet.
        /// </summary>
        public bool Bullet { get; set; }

        /// <summary>
        /// CharOffset.
        /// </summary>
        public int CharOffset { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Color"/> value of the text.
        /// </summary>
        public Color Color { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private Font _font;

        /// <summary>
        /// Font.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Font Font
        {
            get { return _font; }
            set
            {
                // Rejecting null keeps the NotNull promise on the getter.
                if (value == null)
                    throw new ArgumentNullException("value");
                _font = value;
            }
        }

        /// <summary>
        /// Hanging indent.
        /// </summary>
        public int HangingIndent { get; set; }

        /// <summary>
        /// Indent.
        /// </summary>
        public int Indent { get; set; }

        /// <summary>
        /// Protected.
        /// </summary>
        public bool Protected { get; set; }

        /// <summary>
        /// Right indent.
        /// </summary>
        public int RightIndent { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private int[] _tabs;

        /// <summary>
        /// Gets or sets the <see cref="Int32"/> array of tabs.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [NotNull]
        public int[] Tabs
        {
            get { return _tabs; }
            set
            {
                // Rejecting null keeps the NotNull promise on Tabs, which the copy constructor
                // relies on.
                if (value == null)
                    throw new ArgumentNullException("value");
                _tabs = value;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle()
        {
            // Font and Tabs must be set here because their getters promise non-null; a
            // default-constructed style starts with the system default font and no tab stops.
            Font = SystemFonts.DefaultFont;
            Tabs = new int[0];
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="textStyle">A <see cref="TextStyle"/> instance from which values shall be copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle([NotNull] TextStyle textStyle)
        {
            if (textStyle == null)
                throw new ArgumentNullException("textStyle");
            // Guards against a source whose Tabs is null; the Tabs setter would throw
            // ArgumentNullException here instead.
            if (textStyle.Tabs == null)
                throw new ArgumentException(null);

            Alignment = textStyle.Alignment;
            BackColor = textStyle.BackColor;
            Bullet = textStyle.Bullet;
            CharOffset = textStyle.CharOffset;
            Color = textStyle.Color;
            // A new Font instance is built from the source font and its style, so this copy holds
            // a Font object distinct from the source's.
            Font = new Font(textStyle.Font, textStyle.Font.Style);
            HangingIndent = textStyle.HangingIndent;
            Indent = textStyle.Indent;
            Protected = textStyle.Protected;
            RightIndent = textStyle.RightIndent;
            // Only the array reference is taken, so both styles share one tab array and a change
            // to an element shows in both.
            Tabs = textStyle.Tabs;
        }

        /// <summary>
        /// Creates a modified text style, given a TextStyle, and color.
        /// </summary>
        /// <param name="textStyle">A <see cref="TextStyle"/> instance from which values shall be copied.</param>
        /// <param name="color">
        /// Color value, replacing the <see cref="Color"/> property in <paramref name="textStyle"/>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle([NotNull] TextStyle textStyle, Color color)
            : this(textStyle)
        {
            // The chained copy constructor has already thrown on a null textStyle, so this check
            // runs only on non-null input.
            if (textStyle == null)
                throw new ArgumentNullException("textStyle");

            Color = color;
        }

        /// <summary>
        /// Creates a modified text style, given a TextStyle, color, and font.
        /// </summary>
        /// <param name="textStyle">A <see cref="TextStyle"/> instance from which values shall be copied.</param>
        /// <param name="color">
        /// Color value, replacing the <see cref="Color"/> property in <paramref name="textStyle"/>.
        /// </param>
        /// <param name="font">
        /// Font object, replacing the <see cref="Font"/> property in <paramref name="textStyle"/>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle([NotNull] TextStyle textStyle, Color color, [NotNull] Font font)
            : this(textStyle)
        {
            if (textStyle == null)
                throw new ArgumentNullException("textStyle");
            if (font == null)
                throw new ArgumentNullException("font");

            Color = color;
            // Replaces the font copied by the chained constructor; the font passed in is kept as
            // given, not copied.
            Font = font;
        }

        /// <summary>
        /// Creates a modified text style, given a TextStyle, color, and font style.
        /// </summary>
        /// <param name="textStyle">A <see cref="TextStyle"/> instance from which values shall be copied.</param>
        /// <param name="color">
        /// Color value, replacing the <see cref="Color"/> property in <paramref name="textStyle"/>.
        /// </param>
        /// <param name="fontStyle">
        /// Font style value, replacing the <see cref="Font.Style"/> property in <paramref name="textStyle"/>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle([NotNull] TextStyle textStyle, Color color, FontStyle fontStyle)
            : this(textStyle)
        {
            if (textStyle == null)
                throw new ArgumentNullException("textStyle");

            Color = color;
            // Font was already copied from textStyle by the chained constructor, so the new style
            // is applied to that copy.
            Font = new Font(Font, fontStyle);
        }

        /// <summary>
        /// Creates a modified text style, given a TextStyle, and font style.
        /// </summary>
        /// <param name="textStyle">A <see cref="TextStyle"/> instance from which values shall be copied.</param>
        /// <param name="fontStyle">
        /// Font style value, replacing the <see cref="Font.Style"/> property in <paramref name="textStyle"/>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TextStyle([NotNull] TextStyle textStyle, FontStyle fontStyle)
            : this(textStyle)
        {
            if (textStyle == null)
                throw new ArgumentNullException("textStyle");

            // Only the font style changes; the family and size come from the copied font.
            Font = new Font(Font, fontStyle);
        }
    }
}
