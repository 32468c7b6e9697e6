using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    #region Class RichTextStyle

    /// <summary>
    /// RichText style.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class RichTextStyle : TextStyle
    {
        #region Construction

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public RichTextStyle()
        {
            // Starts with no tab stops rather than null, so Tabs is non-null from construction on.
            _tabs = new int[0];
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        public RichTextStyle([NotNull] RichTextStyle richTextStyle)
            : base(Always.PassThroughNonNull(richTextStyle, "richTextStyle"))
        {
            // The source's tab array is shared by reference, not copied. Changing its elements
            // changes both styles.
            Always.Requires(richTextStyle.Tabs != null, "richTextStyle.Tabs");

            this.Alignment = richTextStyle.Alignment;
            this.BackColor = richTextStyle.BackColor;
            this.Bullet = richTextStyle.Bullet;
            this.CharOffset = richTextStyle.CharOffset;
            this.Color = richTextStyle.Color;
            // The font is duplicated with the same style flags, so the copy holds its own Font
            // object.
            this.Font = new Font(richTextStyle.Font, richTextStyle.Font.Style);
            this.HangingIndent = richTextStyle.HangingIndent;
            this.Indent = richTextStyle.Indent;
            this.Protected = richTextStyle.Protected;
            this.RightIndent = richTextStyle.RightIndent;
            this._tabs = richTextStyle.Tabs;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        /// <param name="color">The color.</param>
        public RichTextStyle([NotNull] RichTextStyle richTextStyle, Color color)
            : this(Always.PassThroughNonNull(richTextStyle, "richTextStyle"))
        {
            this.Color = color;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        /// <param name="color">The color.</param>
        /// <param name="font">The font.</param>
        public RichTextStyle([NotNull] RichTextStyle richTextStyle, Color color, [NotNull] Font font)
            : this(Always.PassThroughNonNull(richTextStyle, "richTextStyle"))
        {
            Always.RequiresNotNull(font, "font");

            this.Color = color;
            // The given font is stored as is, not duplicated like the source font.
            this.Font = font;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        /// <param name="color">The color.</param>
        /// <param name="fontStyle">The font style.</param>
        public RichTextStyle([NotNull] RichTextStyle richTextStyle, Color color, FontStyle fontStyle)
            : this(Always.PassThroughNonNull(richTextStyle, "richTextStyle"))
        {
            this.Color = color;
            // The new style replaces the font's style flags rather than adding to them. For
            // example, a Bold source with FontStyle.Italic gives Italic, not Bold Italic.
            this.Font = new Font(this.Font, fontStyle);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="richTextStyle">The rich text style.</param>
        /// <param name="fontStyle">The font style.</param>
        public RichTextStyle([NotNull] RichTextStyle richTextStyle, FontStyle fontStyle)
            : this(Always.PassThroughNonNull(richTextStyle, "richTextStyle"))
        {
            this.Font = new Font(this.Font, fontStyle);
        }
        #endregion

        #region DataMembers

        private HorizontalAlignment _alignment = HorizontalAlignment.Left;

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            [Pure]
            get
            {
                return _alignment;
            }
            set
            {
                _alignment = value;
            }
        }

        private bool _bullet = false;

        /// <summary>
        /// Gets or sets whether bullet appears at the start of the line.
        /// </summary>
        public bool Bullet
        {
            [Pure]
            get
            {
                return _bullet;
            }
            set
            {
                _bullet = value;
            }
        }

        private int _charOffset = 0;

        /// <summary>
        /// Gets or sets the character offset.
        /// </summary>
        public int CharOffset
        {
            [Pure]
            get
            {
                return _charOffset;
            }
            set
            {
                _charOffset = value;
            }
        }

        /// <summary>
        /// RichTextBuilder applies this value only while its own cached hanging indent is 0.
        /// </summary>
        private int _hangingIndent = 0;

        /// <summary>
        /// Gets or sets the distance in pixels between the left indent of the first line of a paragraph
        /// and the left indent of the remaining lines.
        /// </summary>
        public int HangingIndent
        {
            [Pure]
            get
            {
                return _hangingIndent;
            }
            set
            {
                _hangingIndent = value;
            }
        }

        /// <summary>
        /// RichTextBuilder applies this value only while its own cached indent is not positive.
        /// </summary>
        private int _indent = 0;

        ///<summary>
        /// Gets or sets the left indent.
        ///</summary>
        public int Indent
        {
            [Pure]
            get
            {
                return _indent;
            }
            set
            {
                _indent = value;
            }
        }

        private bool _protected = false;

        /// <summary>
        /// Gets or sets whether the text in the control is protected from being edited.
        /// </summary>
        public bool Protected
        {
            [Pure]
            get
            {
                return _protected;
            }
            set
            {
                _protected = value;
            }
        }

        private int _rightIndent = 0;

        ///<summary>
        /// Gets or sets the right indent.
        ///</summary>
        public int RightIndent
        {
            [Pure]
            get
            {
                return _rightIndent;
            }
            set
            {
                _rightIndent = value;
            }
        }

        /// <summary>
        /// Never null. It is set to an empty array by the default constructor, the copy constructor
        /// requires a non-null source, and the setter rejects null. RichTextBuilder applies these
        /// tabs only while its own cached tabs are null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private int[] _tabs;

        /// <summary>
        /// Gets or sets the tab stops. These are auto tabs measured in pixels.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public int[] Tabs
        {
            [Pure]
            get
            {
                return this._tabs;
            }
            set
            {
                Always.RequiresNotNull(value, "value");

                this._tabs = value;
            }
        }

        #endregion

        #region Private methods

#pragma warning disable 1591

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

#pragma warning restore 1591

        #endregion
    }

    #endregion
}
