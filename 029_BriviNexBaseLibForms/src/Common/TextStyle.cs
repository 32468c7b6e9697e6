/*
 * Holds text formatting settings (alignment, colors, bullet, baseline offset, indents, protected
 * flag, font and tab stops) as plain readable and writable properties. Every constructor takes an
 * existing style and chains to the one-argument constructor, which checks that the source and its
 * Tabs are non-null; the others then set the color, the font, or both. The font-style overloads
 * build a new Font from the source style's font with the requested FontStyle. Only Font and Tabs
 * validate input: their setters reject null and their getters promise a non-null result.
 */
namespace BriviNex.BaseLib.Forms.Common
{

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BriviNex.BaseLib.Testing;

/// <summary>
/// Text style.
/// </summary>
[ComVisible(false)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Text style is here not to share much implementation.")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class TextStyle
{
    /// <summary>
    /// Copy constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "No significant overridable methods to be called.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
        Justification = "By contract.")]
    public TextStyle([NotNull] TextStyle textStyle)
    {
        // Every other constructor chains here, so these checks run before any overload assigns
        // Color or Font; a null source throws at this point.
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        // A source whose Tabs is null fails with ArgumentException under the contract checker,
        // even though this constructor does not read Tabs further.
        Contract.Requires<ArgumentException>(textStyle.Tabs != null);
    }

    /// <summary>
    /// Two-argument constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "No significant overridable methods to be called.")]
    public TextStyle([NotNull] TextStyle textStyle, Color color)
        : this(textStyle)
    {
        // Color is assigned after the chained checks have passed; the Font setter is not called by
        // this overload.
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        Color = color;
    }

    /// <summary>
    /// Three-argument constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "No significant overridable methods to be called.")]
    public TextStyle([NotNull] TextStyle textStyle, Color color, [NotNull] Font font)
        : this(textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        // Checked before assignment so the failure names the font argument rather than coming from
        // the Font setter's "value" check.
        ContractUtils.RequiresNotNull(font, "font");
        Color = color;
        // The given Font object is stored as is through the setter, so the caller and this style
        // share that same instance.
        Font = font;
    }

    /// <summary>
    /// Three-argument constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "No significant overridable methods to be called.")]
    public TextStyle([NotNull] TextStyle textStyle, Color color, FontStyle fontStyle)
        : this(textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        Color = color;
        // The Font(Font, FontStyle) constructor keeps the source font's family and size and
        // changes only the style, e.g. a 10 pt regular source font with Bold gives a 10 pt bold
        // font; it reads textStyle.Font, whose getter promises a non-null result.
        Font = new Font(textStyle.Font, fontStyle);
    }

    /// <summary>
    /// Two-argument constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "No significant overridable methods to be called.")]
    public TextStyle([NotNull] TextStyle textStyle, FontStyle fontStyle)
        : this(textStyle)
    {
        ContractUtils.RequiresNotNull(textStyle, "textStyle");
        // Same derivation as the color-and-style overload, but Color is not assigned by this
        // overload.
        Font = new Font(textStyle.Font, fontStyle);
    }

    /// <summary>
    /// Alignment.
    /// </summary>
    public HorizontalAlignment Alignment
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _alignment; }
        set { _alignment = value; }
    }

    /// <summary>
    /// Background color;
    /// </summary>
    public Color BackColor
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _backColor; }
        set { _backColor = value; }
    }

    /// <summary>
    /// Bullet.
    /// </summary>
    public bool Bullet
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _bullet; }
        set { _bullet = value; }
    }

    /// <summary>
    /// Offset above or below the baseline.
    /// </summary>
    public int CharOffset
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _charOffset; }
        set { _charOffset = value; }
    }

    /// <summary>
    /// Color.
    /// </summary>
    public Color Color
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _color; }
        set { _color = value; }
    }

    /// <summary>
    /// Font.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Font Font
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get
        {
            // States the postcondition that callers never receive a null font, which the invariant
            // on _font is meant to support.
            ContractUtils.EnsuresNotNullResult<Font>();
            return _font;
        }
        set
        {
            // A null font throws here, so _font is never overwritten with null through this
            // setter.
            ContractUtils.RequiresNotNull(value, "value");
            _font = value;
        }
    }

    /// <summary>
    /// Hanging indent.
    /// </summary>
    public int HangingIndent
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _hangingIndent; }
        set { _hangingIndent = value; }
    }

    /// <summary>
    /// Indent.
    /// </summary>
    public int Indent
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _indent; }
        set { _indent = value; }
    }

    /// <summary>
    /// Protected flag.
    /// </summary>
    public bool Protected
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _protected; }
        set { _protected = value; }
    }

    /// <summary>
    /// Right indent.
    /// </summary>
    public int RightIndent
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get { return _rightIndent; }
        set { _rightIndent = value; }
    }

    /// <summary>
    /// Tabs.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public int[] Tabs
    {
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        get
        {
            // Postcondition that Tabs never returns null, letting callers index or take Length
            // without a null check.
            ContractUtils.EnsuresNotNullResult<int[]>();
            // The stored array itself is returned, so a caller that changes its elements changes
            // the tab stops of this style.
            return _tabs;
        }
        set
        {
            // Null is rejected; the array reference is kept as given, so later edits to that array
            // by the caller show through here.
            ContractUtils.RequiresNotNull(value, "value");
            _tabs = value;
        }
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Checked by the contracts tooling after public members run; both fields are the only ones
        // whose setters reject null.
        Contract.Invariant(_font != null);
        Contract.Invariant(_tabs != null);
    }

    /// <summary>
    /// Fields not assigned by a constructor keep their language defaults: zero for the enum and
    /// ints, false for the flags, and Color.Empty for the colors.
    /// </summary>
    private HorizontalAlignment _alignment;
    private Color _backColor;
    private bool _bullet;
    private int _charOffset;
    private Color _color;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private Font _font;
    private int _hangingIndent;
    private int _indent;
    private bool _protected;
    private int _rightIndent;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private int[] _tabs;
}

}
