using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.DotProlog.Processing
{
  /// <summary>
  /// Prolog character set.
  /// </summary>

  [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
          "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
  public class CharacterSet
  {
    #region Constant items

    // Character constants

    /// <summary>
    /// The <c>"&#092;"</c> character.
    /// </summary>
    public const char BackslashChar = '\\';
    /// <summary>
    /// The <c>'&grave;'</c> character.
    /// </summary>
    public const char BackQuoteChar = '`';
    /// <summary>
    /// The <c>"|"</c> character.
    /// </summary>
    public const char BarChar = '|';
    /// <summary>
    /// The <c>")"</c> character.
    /// </summary>
    public const char CloseChar = ')';
    /// <summary>
    /// The <c>"}"</c> character.
    /// </summary>
    public const char CloseCurlyChar = '}';
    /// <summary>
    /// The <c>"]"</c> character.
    /// </summary>
    public const char CloseListChar = ']';
    /// <summary>
    /// The <c>","</c> character.
    /// </summary>
    public const char CommaChar = ',';
    /// <summary>
    /// The <c>"!"</c> character.
    /// </summary>
    public const char CutChar = '!';
    /// <summary>
    /// The <c>'"'</c> character.
    /// </summary>
    public const char DoubleQuoteChar = '"';
    /// <summary>
    /// The <c>"%"</c> character.
    /// </summary>
    public const char EndLineCommentChar = '%';
    /// <summary>
    /// The <c>"|"</c> character.
    /// </summary>
    public const char HeadTailSeparatorChar = '|';
    /// <summary>
    /// The <c>"("</c> character.
    /// </summary>
    public const char OpenChar = '(';
    /// <summary>
    /// The <c>"{"</c> character.
    /// </summary>
    public const char OpenCurlyChar = '{';
    /// <summary>
    /// The <c>"["</c> character.
    /// </summary>
    public const char OpenListChar = '[';
    /// <summary>
    /// The <c>";"</c> character.
    /// </summary>
    public const char SemicolonChar = ';';
    /// <summary>
    /// The <c>"'"</c> character.
    /// </summary>
    public const char SingleQuoteChar = '\'';
    /// <summary>
    /// The <c>" "</c> character.
    /// </summary>
    public const char SpaceChar = ' ';
    /// <summary>
    /// The <c>"_"</c> character.
    /// </summary>
    public const char UnderscoreChar = '_';
    #endregion // Constant items

    /// <summary>
    /// Returns an instance of the type that defines the standard syntax used for Prolog by ISO.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static CharacterSet Default => new CharacterSet();

    /// <summary>
    /// Returns <c>true</c> if the specified character is the alpha character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsAlphaChar(char ch)
    {
        // Underscore counts as alpha so it may start or continue a name; only ASCII letters
        // qualify, so accented letters return false.
        return ch == UnderscoreChar ? true : IsLetterChar(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a binary digit.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsBinaryDigitChar(char ch)
    {
        // Only '0' and '1' are accepted; string Contains with a char is an ordinal per-character
        // test.
        return "01".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a capital letter.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsCapitalLetterChar(char ch)
    {
        // Only the 26 ASCII capitals are accepted; Unicode capitals such as accented letters
        // return false.
        return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a decimal digit.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsDecimalDigitChar(char ch)
    {
        // Only ASCII digits qualify, unlike char.IsDigit, which also accepts other Unicode digits.
        return "0123456789".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a hexadecimal digit.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsHexadecimalDigitChar(char ch)
    {
        // Both cases of A to F are accepted, so "0xFf" style literals scan as hexadecimal.
        return "0123456789AaBbCcDdEeFf".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a letter character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsLetterChar(char ch)
    {
        return IsCapitalLetterChar(ch) || IsSmallLetterChar(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is an octal digit.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsOctalDigitChar(char ch)
    {
        // Digits 8 and 9 are rejected, so a scanner using this stops an octal run at them.
        return "01234567".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a small letter character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public static bool IsSmallLetterChar(char ch)
    {
        // Only the 26 ASCII small letters are accepted.
        return "abcdefghijklmnopqrstuvwxyz".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is the alphanumeric character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public virtual bool IsAlphanumericChar(char ch)
    {
        // Virtual, so a derived character set can widen names; the static helpers cannot be
        // overridden.
        return IsAlphaChar(ch) || IsDecimalDigitChar(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a graphic character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public virtual bool IsGraphicChar(char ch)
    {
        // Backslash is left out here because it is classed as a meta character instead.
        return "#$&*+-./:<=>?@^~".Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is the horizontal-tab character.
    /// </summary>
    public virtual bool IsHorizontalTabChar(char ch)
    {
        // Only the tab character counts; other control characters are not layout.
        return ch == '\t'; // '\t' is Unicode "character tabulation"
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a layout character.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public virtual bool IsLayoutChar(char ch)
    {
        // Layout separates tokens; a derived set can change this through the virtual tab and
        // new-line tests.
        return ch == SpaceChar || IsHorizontalTabChar(ch) || IsNewLineChar(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is the new-line character.
    /// </summary>
    public virtual bool IsNewLineChar(char ch)
    {
        // Follows the host platform: on Windows both carriage return and line feed count,
        // elsewhere usually only line feed.
        return Environment.NewLine.Contains(ch);
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a meta character.
    /// </summary>
    /// <remarks>
    /// A meta character is one of: <c>"&#092;"</c>, <c>'&grave;'</c>,
    /// <c>"'"</c>, and <c>'"'</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    public virtual bool IsMetaChar(char ch)
    {
        // These four characters begin or escape quoted tokens, so they never belong to a graphic
        // or alphanumeric run.
        return ch == BackslashChar || ch == SingleQuoteChar || ch == DoubleQuoteChar || ch == BackQuoteChar;
    }

    /// <summary>
    /// Returns <c>true</c> if the specified character is a solo character.
    /// </summary>
    /// <remarks>
    /// A solo character is one of: <c>"!"</c>, <c>";"</c>, <c>","</c>,
    /// <c>"|"</c>, <c>"("</c>, <c>")"</c>, <c>"{"</c>, <c>"}"</c>,
    /// <c>"["</c>, <c>"]"</c>, and <c>"%"</c>.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    public virtual bool IsSoloChar(char ch)
    {
        // Each solo character forms a token by itself; the bar appears once because BarChar and
        // HeadTailSeparatorChar share a value.
        switch (ch)
        {
            case CutChar:
            case OpenChar:
            case CloseChar:
            case CommaChar:
            case SemicolonChar:
            case OpenListChar:
            case CloseListChar:
            case OpenCurlyChar:
            case CloseCurlyChar:
            case HeadTailSeparatorChar:
            // Percent is listed as solo so it always ends the token before it and starts a line
            // comment.
            case EndLineCommentChar:
                return true;
            default:
                return false;
        }
    }
  } // CharacterSet
} // BriviNex.DotProlog.Processing
