/*
 * Turns a character stream into a sequence of tokens (names, variables, integers, floats, quoted
 * atoms, double-quoted lists, back-quoted strings, punctuation and clause ends) and returns it
 * through MemoizeAll. InternalTokenize keeps one lookahead character in ch and dispatches on it.
 * It passes ch by ref to a Parse helper, which consumes one token and leaves ch on the first
 * character after it, so each helper's exit state is the next dispatch's input. Layout and
 * comments yield no tokens but set a flag that decides the kind of the next '('. Lexical errors
 * are yielded as error tokens, not thrown, and scanning resumes wherever the failing helper left
 * ch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;  // IEnumerableExtension.MemoizeAll()
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Processing;

namespace BriviNex.DotProlog.Parsing
{

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
public class Tokenizer : ITokenizer
{
    /// <summary>
    /// Set once in the constructor to CharacterSet.Default; the property has no setter, so the
    /// classification cannot change during a run.
    /// </summary>
    [NotNull]
    public CharacterSet CharacterSet { get; }

    /// <summary>
    /// The null check sits outside the iterator because InternalTokenize uses yield. Inside it, the
    /// check would be deferred until enumeration instead of failing at the call.
    /// </summary>
    public IEnumerable<Token> Tokenize(IStream stream)
    {
        Always.RequiresNotNull(stream, nameof(stream));

        return InternalTokenize(stream).MemoizeAll();
    }

    [NotNull]
    private IEnumerable<Token> InternalTokenize([NotNull] IStream stream)
    {
        // True when the step just finished consumed layout or a comment. It is cleared at the top
        // of every iteration, so it only ever describes the immediately preceding lexeme.
        bool layoutTextSequence = false;
        // Primes the one-character lookahead. Every branch below must leave ch on the first
        // unconsumed character, or input would be re-read or skipped.
        char ch = (char)stream.Get();
        while(!IsEndOfText(ch))
        {
            // Captured before the reset so the '(' case can see what came just before it.
            bool wasLayoutTextSequence = layoutTextSequence;
            layoutTextSequence = false;

            switch(ch)
            {
                    // '!' and ';' are matched before the graphic-token branch, so each is always a
                    // one-character name: "!!" gives two separate "!" names.
                    case '!':
                        yield return Token.CreateName(ch.ToString());
                        ch = (char)stream.Get();
                        break;

                    case '"':
                        yield return ParseDoubleQuotedList(stream, ref ch);
                        break;

                    case '%':
                        // ParseEndLineComment always returns null, so a '%' comment only marks
                        // layout. It stops on the newline, which the next pass consumes as layout.
                        Token endLineCommentToken = ParseEndLineComment(stream, ref ch);
                        if(endLineCommentToken != null)
                            yield return endLineCommentToken;
                        else
                            layoutTextSequence = true;
                        break;

                    case '\'':
                        yield return ParseQuotedAtom(stream, ref ch);
                        break;

                    case '(':
                        ch = (char)stream.Get();
                        yield return Token.Create(wasLayoutTextSequence ? TokenType.Open : TokenType.OpenCt);
                        break;

                    case ')':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.Close);
                        break;

                    case ',':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.Comma);
                        break;

                    case ';':
                        ch = (char)stream.Get();
                        yield return Token.CreateName(';'.ToString());
                        break;

                    case '[':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.OpenList);
                        break;

                    case ']':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.CloseList);
                        break;

                    case '`':
                        yield return ParseString(stream, ref ch);
                        break;

                    case '{':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.OpenCurly);
                        break;

                    case '|':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.HtSep);
                        break;

                    case '}':
                        ch = (char)stream.Get();
                        yield return Token.Create(TokenType.CloseCurly);
                        break;

                    // The order of tests matters: layout first, then variable starts (capitals and
                    // '_') before small letters, then graphic runs, then digits.
                    default:
                        if(CharacterSet.IsLayoutChar(ch))
                        {
                            ParseLayoutChars(stream, ref ch);
                            layoutTextSequence = true;  // Well OK: One or more layout chars
                        }
                        else if(IsVariableStart(ch))
                        {
                            yield return ParseVariable(stream, ref ch);
                        }
                        else if(CharacterSet.IsSmallLetterChar(ch))
                        {
                            yield return ParseSimpleAtom(stream, ref ch);
                        }
                        else if(IsGraphicTokenChar(ch))
                        {
                            // Collects a maximal run of graphic characters as one name, unless the
                            // run opens a bracketed comment.
                            StringBuilder nameBuilder = new StringBuilder();
                            bool wasBracketedComment = false;
                            do
                            {
                                // This fires only when the run so far is exactly "/". A comment
                                // opener is therefore recognized only at the start of a graphic
                                // token, not after other graphic characters have been collected.
                                if(nameBuilder.Length == 1 && nameBuilder[0] == '/' && ch == '*')
                                {
                                    // Comment 1: /**/
                                    wasBracketedComment = true;

                                    Token bracketedCommentToken = ParseBracketedComment(stream, ref ch);
                                    if(bracketedCommentToken != null)
                                    {
                                        yield return bracketedCommentToken;
                                        // This break leaves the do-while, not the switch.
                                        // wasBracketedComment then stops the lone "/" already
                                        // collected from being emitted as a name.
                                        break;
                                    }
                                    else
                                    {
                                        // A properly closed comment counts as layout, just like
                                        // whitespace, for the next '('.
                                        layoutTextSequence = true;
                                        break;
                                    }
                                }
                                nameBuilder.Append(ch);
                                ch = (char)stream.Get();
                            }
                            while(IsGraphicTokenChar(ch));

                            if(!wasBracketedComment)
                            {
                                string name = nameBuilder.ToString();
                                // A lone "." followed by layout, '%' or end of text is the clause
                                // end. In "a.b", ch is 'b' after the run, so "." stays a name; a
                                // longer run such as ".." is never an End.
                                if(name == "." && IsStopContinuation(ch))
                                {
                                    yield return Token.Create(TokenType.End);
                                }
                                else
                                {
                                    yield return Token.CreateName(name);
                                }
                            }
                        }
                        else if(CharacterSet.IsDecimalDigitChar(ch))
                        {
                            // A number can end a clause: for "5." followed by a newline, the
                            // number parser has already consumed the '.'. It reports integer 5
                            // plus an End token through additionalToken.
                            Token token = ParseNumber(stream, ref ch, out Token additionalToken);
                            yield return token;
                            if(additionalToken != null)
                                yield return additionalToken;

                        }
                        else
                        {
                            // The offending character is consumed before yielding so the loop
                            // makes progress; without this Get it would yield the same error
                            // forever.
                            TextParsingError error = new TextParsingError(TokenizationErrorCode.UnrecognizedToken);
                            ch = (char)stream.Get();
                            yield return Token.CreateError(error);
                        }
                        break;
            }
        }
    }

    [CanBeNull]
    private static Token ParseBracketedComment([NotNull] IStream stream, ref char ch)
    {
        // Parses bracketed comments, including stars and slash that opened and close it.

        bool insideComment = false;
        do
        {
            ch = (char)stream.Get();
            if(!insideComment)
            {
                // Still did not encounter \*
                if(ch == '*')
                {
                    insideComment = true;
                }
            }
            else
            {
                if(ch == '/')
                {
                    ch = (char)stream.Get();
                    return null;
                }
                // else still inside comment
                insideComment = ch == '*';
            }
        }
        while(!IsEndOfText(ch));

        return Token.CreateError(new TextParsingError(TokenizationErrorCode.CommentNotClosed));
    }

    /// <summary>
    /// Decides whether a consumed '.' ends a clause. Both the graphic-run branch and
    /// ParseDecimalNumber use it, so the two agree on what may follow an End.
    /// </summary>
    [MustUseReturnValue, Pure]
    private bool IsStopContinuation(char ch)
    {
        return CharacterSet.IsLayoutChar(ch) || ch == '%' || IsEndOfText(ch);

    }

    /// <summary>
    /// firstDigits holds the digit already consumed by ParseNumber. Example "3.14e-2": builder "3",
    /// then '.', digits "14", exponent "e-2", which gives a float. "12" followed by '.' and a
    /// newline gives integer 12 with additionalToken End.
    /// </summary>
    [NotNull]
    private Token ParseDecimalNumber([NotNull] string firstDigits, [NotNull] IStream stream, ref char ch, [CanBeNull] out Token additionalToken)
    {
        additionalToken = null;
        bool wasFloat = false;
        StringBuilder builder = new StringBuilder(firstDigits);
        while(CharacterSet.IsDecimalDigitChar(ch))
        {
            builder.Append(ch);
            ch = (char)stream.Get();
        }

        // The '.' is consumed before its follower is known and cannot be pushed back, so a clause
        // end is reported through additionalToken. "1.a" returns MantissaDigitExpected with ch
        // left on 'a'.
        if(ch == '.')
        {
            ch = (char)stream.Get();
            if(IsStopContinuation(ch))
            {
                additionalToken = Token.Create(TokenType.End);
            }
            else
            {
                if(!CharacterSet.IsDecimalDigitChar(ch))
                {
                    return Token.CreateError(new TextParsingError(TokenizationErrorCode.MantissaDigitExpected));
                }

                wasFloat = true;
                builder.Append('.');
                do
                {
                    builder.Append(ch);
                    ch = (char)stream.Get();
                }
                while(CharacterSet.IsDecimalDigitChar(ch));
            }
        }

        // An exponent is accepted only after a fraction. In "1e5" the integer 1 is returned and
        // 'e' is left in ch for the main loop.
        if(wasFloat && IsExponentChar(ch))
        {
            builder.Append(ch);
            ch = (char)stream.Get();
            if(ch == '+' || ch == '-')
            {
                builder.Append(ch);
                ch = (char)stream.Get();
            }

            // A sign with no digits, as in "1.0e+", ends here with ch on the non-digit.
            if(!CharacterSet.IsDecimalDigitChar(ch))
            {
                return Token.CreateError(new TextParsingError(TokenizationErrorCode.ExponentDigitExpected));
            }

            do
            {
                builder.Append(ch);
                ch = (char)stream.Get();
            }
            while(CharacterSet.IsDecimalDigitChar(ch));
        }

        string stringValue = builder.ToString();

        if(!wasFloat)
        {
            return ConvertInteger(10, stringValue);
        }
        else
        {
            return ConvertFloat(stringValue);
        }
    }

    [NotNull]
    private Token ParseDoubleQuotedList([NotNull] IStream stream, ref char ch)
    {
        ch = (char)stream.Get();
        TextParsingError error = TryParseCharacterSeries(stream, ref ch, '"', out string resultCharacterSeries);
        if(error != null)
            return Token.CreateError(error);
        else
            return Token.CreateDoubleQuotedList(resultCharacterSeries);
    }

    /// <summary>
    /// Entered on a character already known to be layout. The do-while discards it before testing
    /// the next one, and stops with ch on the first non-layout character.
    /// </summary>
    private void ParseLayoutChars([NotNull] IStream stream, ref char ch)
    {
        do
        {
            ch = (char)stream.Get();
        }
        while(CharacterSet.IsLayoutChar(ch));
    }

    /// <summary>
    /// Handles the leading digit. A '0' may introduce a character code (0'), a binary (0b), octal
    /// (0o) or hexadecimal (0x) integer, or just begin a decimal number.
    /// </summary>
    [NotNull]
    private Token ParseNumber([NotNull] IStream stream, ref char ch, [CanBeNull] out Token additionalToken)
    {
        additionalToken = null;

        StringBuilder builder = new StringBuilder();
        builder.Append(ch);

        if(ch == '0')
        {
            ch = (char)stream.Get();
            switch(ch)
            {
                case '\'':
                    ch = (char)stream.Get();
                    if(ch == '\\')
                    {
                        ch = (char)stream.Get();
                        // After "0'\" and one or more newline characters, the rest is read as a
                        // quoted-atom body up to the next unpaired quote. Integer 0 is returned,
                        // and that name (or its error) becomes additionalToken.
                        if(CharacterSet.IsNewLineChar(ch))
                        {
                            do
                            {
                                ch = (char)stream.Get();
                            }
                            while(CharacterSet.IsNewLineChar(ch));

                            additionalToken = ParseQuotedAtomContinuation(stream, ref ch);
                            return Token.CreateInteger(0);
                        }
                        else
                        {
                            // For example, "0'\n" gives 10 and "0'\x41\" gives 65.
                            TextParsingError error = TryParseEscapeSequence(stream, ref ch, out char resultChar);
                            if(error != null)
                                return Token.CreateError(error);
                            else
                                return Token.CreateInteger(resultChar);
                        }
                    }
                    else
                    {
                        // "0'a" gives 97, and "0'''" gives 39, because a doubled quote stands for
                        // one. "0''" followed by any other character gets no character and reports
                        // UnfinishedCharacter.
                        bool gotChar = TryContinueCharacter(stream, ref ch, '\'', out TextParsingError error, out char resultChar);
                        if(error != null)
                            return Token.CreateError(error);
                        if(!gotChar)
                            return Token.CreateError(new TextParsingError(TokenizationErrorCode.UnfinishedCharacter));
                        return Token.CreateInteger(resultChar);
                    }

                // The prefix letter is consumed before the digits. "0xFF" gives 255, while "0x"
                // with no digits returns IntegerEmpty from ParseInteger.
                case 'b':
                    ch = (char)stream.Get();
                    return ParseInteger(stream, CharacterSet.IsBinaryDigitChar, 2, ref ch);

                case 'o':
                    ch = (char)stream.Get();
                    return ParseInteger(stream, CharacterSet.IsOctalDigitChar, 8, ref ch);

                case 'x':
                    ch = (char)stream.Get();
                    return ParseInteger(stream, CharacterSet.IsHexadecimalDigitChar, 16, ref ch);

                // Any other follower, such as '7' in "07" or '.' in "0.5", goes through decimal
                // parsing with "0" already in the builder, so "07" gives integer 7.
                default:
                    return ParseDecimalNumber(builder.ToString(), stream, ref ch, out additionalToken);
            }
        }
        else
        {
            ch = (char)stream.Get();
            return ParseDecimalNumber(builder.ToString(), stream, ref ch, out additionalToken);
        }
    }

    /// <summary>
    /// Consumes the opening quote, then reads the body.
    /// </summary>
    [NotNull]
    private Token ParseQuotedAtom([NotNull] IStream stream, ref char ch)
    {
        ch = (char)stream.Get();
        return ParseQuotedAtomContinuation(stream, ref ch);
    }

    /// <summary>
    /// Shared by quoted atoms and the "0'\" newline case; ch must already be the first character of
    /// the body. An empty body "''" yields an empty name.
    /// </summary>
    [NotNull]
    private Token ParseQuotedAtomContinuation([NotNull] IStream stream, ref char ch)
    {
        TextParsingError error = TryParseCharacterSeries(stream, ref ch, '\'', out string resultCharacterSeries);
        if(error != null)
            return Token.CreateError(error);
        else
            return Token.CreateName(resultCharacterSeries);
    }

    /// <summary>
    /// Reads up to a newline or end of text without consuming it.
    /// </summary>
    [CanBeNull]
    private Token ParseEndLineComment([NotNull] IStream stream, ref char ch)
    {
        do
        {
            ch = (char)stream.Get();
        }
        while(!IsEndOfText(ch) && !CharacterSet.IsNewLineChar(ch));

        return null;
    }

    /// <summary>
    /// Stops at the first character the predicate rejects. "0b102" therefore gives 2 here, and the
    /// '2' starts a new number on the next pass. The only way stringValue is empty is when no digit
    /// followed the prefix.
    /// </summary>
    [NotNull]
    private static Token ParseInteger([NotNull] IStream stream, [NotNull] Predicate<char> digitPredicate, int @base, ref char ch)
    {
        StringBuilder builder = new StringBuilder();
        while(digitPredicate(ch))
        {
            builder.Append(ch);
            ch = (char)stream.Get();
        }

        string stringValue = builder.ToString();
        if(string.IsNullOrEmpty(stringValue))
        {
            return Token.CreateError(new TextParsingError(TokenizationErrorCode.IntegerEmpty));
        }

        return ConvertInteger(@base, stringValue);
    }

    /// <summary>
    /// Letters, decimal digits and '_' continue the atom, so "foo_Bar2" is a single name.
    /// </summary>
    [NotNull]
    private static Token ParseSimpleAtom([NotNull] IStream stream, ref char ch)
    {
        StringBuilder builder = new StringBuilder();
        do
        {
            builder.Append(ch);
            ch = (char)stream.Get();
        }
        while(IsAtomContinuation(ch));

        return Token.CreateName(builder.ToString());
    }

    [NotNull]
    private Token ParseString([NotNull] IStream stream, ref char ch)
    {
        ch = (char)stream.Get();
        TextParsingError error = TryParseCharacterSeries(stream, ref ch, '`', out string resultCharacterSeries);
        if(error != null)
            return Token.CreateError(error);
        else
            return Token.CreateString(resultCharacterSeries);
    }

    /// <summary>
    /// Uses the same continuation set as atoms. "_" alone and "X1" are both complete variables.
    /// </summary>
    [NotNull]
    private static Token ParseVariable([NotNull] IStream stream, ref char ch)
    {
        StringBuilder builder = new StringBuilder();
        do
        {
            builder.Append(ch);
            ch = (char)stream.Get();
        }
        while(IsVariableContinuation(ch));

        return Token.CreateVariable(builder.ToString());
    }

    /// <summary>
    /// Three outcomes: true with resultChar on success; false with a null error at a closing quote
    /// (ch is then past that quote); false with an error otherwise.
    /// </summary>
    private bool TryContinueCharacter([NotNull] IStream stream,ref char ch, char quoteChar, [CanBeNull] out TextParsingError error, out char resultChar)
    {
        error = null;
        resultChar = '\0';

        // Inside 'it''s', the doubled quote yields a single quote character and scanning
        // continues.
        if(ch == quoteChar)
        {
            ch = (char)stream.Get();
            if(ch == quoteChar)
            {
                // Two quote/accent characters -> treat as one
                ch = (char)stream.Get();
                resultChar = quoteChar;
                return true;
            }
            else
            {
                // We are on quote/accent character, but the next one is different.
                return false;
            }
        }

        // ch is moved to the character after the backslash to decide between an escape and a line
        // continuation.
        if(ch == '\\')
        {
            // Backslash
            ch = (char)stream.Get();
            if(!CharacterSet.IsNewLineChar(ch))
            {
                error = TryParseEscapeSequence(stream, ref ch, out resultChar);
                return error == null;
            }

            // Newline sequence
            ch = (char)stream.Get();
            while(CharacterSet.IsNewLineChar(ch))
            {
                ch = (char)stream.Get();
            }
            return TryContinueCharacter(stream, ref ch, quoteChar, out error, out resultChar);
        }

        // The active quote was already handled above, so the other two quote kinds pass through
        // literally, such as '"' inside an atom. Any character outside these classes yields
        // InvalidQuotedCharacter.
        if
        (
            ch == '\'' || ch == '"' || ch == '`'
            || CharacterSet.IsGraphicChar(ch) || CharacterSet.IsAlphanumericChar(ch)
            || CharacterSet.IsSoloChar(ch) || ch == ' '
        )
        {
            resultChar = ch;
            ch = (char)stream.Get();
            return true;
        }
        else
        {
            error = new TextParsingError(TokenizationErrorCode.InvalidQuotedCharacter);
            return false;
        }
    }

    /// <summary>
    /// Appends characters until TryContinueCharacter reports the closing quote or an error.
    /// resultCharacterSeries is set only on success, so it stays null whenever an error is
    /// returned.
    /// </summary>
    [CanBeNull]
    private TextParsingError TryParseCharacterSeries([NotNull] IStream stream, ref char ch, char quoteChar, [CanBeNull] out string resultCharacterSeries)
    {
        resultCharacterSeries = null;
        StringBuilder resultBuilder = new StringBuilder();
        bool gotChar;

        do
        {
            gotChar = TryContinueCharacter(stream, ref ch, quoteChar, out TextParsingError error, out char resultChar);
            if(error != null)
                return error;

            if(gotChar)
                resultBuilder.Append(resultChar);
        }
        while(gotChar);
        // Reached a character not to be appended to the result string...

        resultCharacterSeries = resultBuilder.ToString();
        return null;
    }

    /// <summary>
    /// ch is the character after the backslash. The symbolic letters are checked before octal
    /// digits and need no closing backslash, unlike the numeric codes. On InvalidEscapeCharacter,
    /// ch is left unconsumed.
    /// </summary>
    [CanBeNull]
    private TextParsingError TryParseEscapeSequence([NotNull] IStream stream, ref char ch, out char resultChar)
    {
        resultChar = '\0';

        switch(ch)
        {
            case 'a':
                ch = (char)stream.Get();
                resultChar = '\u0007';
                return null;

            case 'b':
                ch = (char)stream.Get();
                resultChar = '\u0008';
                return null;

            case 'f':
                ch = (char)stream.Get();
                resultChar = '\u000C';
                return null;

            case 'n':
                ch = (char)stream.Get();
                resultChar = '\n';
                return null;

            case 'r':
                ch = (char)stream.Get();
                resultChar = '\r';
                return null;

            case 't':
                ch = (char)stream.Get();
                resultChar = '\t';
                return null;

            case 'v':
                ch = (char)stream.Get();
                resultChar = '\u000B';
                return null;

            case 'x':
                ch = (char)stream.Get();
                // Hexadecimal code, closed by a backslash: "\x41\" gives 'A'.
                return TryParseCharacterCode(stream, ref ch, CharacterSet.IsHexadecimalDigitChar, 16, out resultChar);

            default:
                // A meta character escapes to itself.
                if(CharacterSet.IsMetaChar(ch))
                {
                    resultChar = ch;
                    ch = (char)stream.Get();
                    return null;
                }

                if(CharacterSet.IsOctalDigitChar(ch))
                {
                    // Octal code, closed by a backslash: "\101\" gives 65.
                    return TryParseCharacterCode(stream, ref ch, CharacterSet.IsOctalDigitChar, 8, out resultChar);
                }

                return new TextParsingError(TokenizationErrorCode.InvalidEscapeCharacter);
        }
    }

    /// <summary>
    /// The closing backslash is checked before emptiness. So "\x\" returns CharacterCodeEmpty,
    /// while "\xG" returns ReverseSolidusExpected with ch on 'G'.
    /// </summary>
    [CanBeNull]
    private static TextParsingError TryParseCharacterCode([NotNull] IStream stream, ref char ch, [NotNull] Predicate<char> digitPredicate, int @base, out char resultChar)
    {
        resultChar = '\0';

        StringBuilder builder = new StringBuilder();
        while(digitPredicate(ch))
        {
            builder.Append(ch);
            ch = (char)stream.Get();
        }

        if(ch != '\\')
        {
            return new TextParsingError(TokenizationErrorCode.ReverseSolidusExpected);
        }

        ch = (char)stream.Get();

        string stringValue = builder.ToString();
        if(string.IsNullOrEmpty(stringValue))
        {
            return new TextParsingError(TokenizationErrorCode.CharacterCodeEmpty);
        }

        long value;
        try
        {
            // For base 8 or 16, Convert reads a full-width digit string as two's complement.
            // "FFFFFFFFFFFFFFFF" gives -1 without throwing, which the range check below rejects;
            // longer strings throw OverflowException.
            value = Convert.ToInt64(stringValue, @base);
        }
        catch(OverflowException)
        {
            return new TextParsingError(TokenizationErrorCode.CharacterCodeOverflow);
        }

        // 65535 is the largest value a char holds, so "\x10000\" is reported as
        // CharacterCodeOverflow.
        if(value < 0 || value > 65535)
        {
            return new TextParsingError(TokenizationErrorCode.CharacterCodeOverflow);
        }

        resultChar = (char)value;
        return null;
    }

    [NotNull]
    private static Token ConvertFloat([NotNull] string stringValue)
    {
        Double value;
        try
        {
            // The invariant culture makes '.' the decimal separator regardless of the current
            // thread culture.
            value = Double.Parse(stringValue, CultureInfo.InvariantCulture);
        }
        catch(OverflowException)
        {
            return Token.CreateError(new TextParsingError(TokenizationErrorCode.FloatNumberOverflow));
        }

        return Token.CreateFloatNumber(value);
    }

    /// <summary>
    /// No sign is ever collected into stringValue, so the value is unsigned. 18446744073709551615
    /// is the largest accepted; one more gives IntegerOverflow.
    /// </summary>
    [NotNull]
    private static Token ConvertInteger(int @base, [NotNull] string stringValue)
    {
        UInt64 value;
        try
        {
            value = Convert.ToUInt64(stringValue, @base);
        }
        catch(OverflowException)
        {
            return Token.CreateError(new TextParsingError(TokenizationErrorCode.IntegerOverflow));
        }

        return Token.CreateInteger(value);
    }

    [MustUseReturnValue, Pure]
    private static bool IsAtomContinuation(char ch)
    {
        return CharacterSet.IsLetterChar(ch) || CharacterSet.IsDecimalDigitChar(ch) || ch == '_';
    }

    /// <summary>
    /// Each Get result is cast to char, so the end of input is recognized only as char.MaxValue
    /// after that cast. A result of -1 narrows to this value.
    /// </summary>
    [MustUseReturnValue, Pure]
    private static bool IsEndOfText(char ch)
    {
        return ch == char.MaxValue;
    }

    [MustUseReturnValue, Pure]
    private static bool IsExponentChar(char ch)
    {
        return ch == 'E' || ch == 'e';
    }

    /// <summary>
    /// A backslash is treated as part of graphic names in addition to the characters CharacterSet
    /// classifies as graphic.
    /// </summary>
    [MustUseReturnValue, Pure]
    private bool IsGraphicTokenChar(char ch)
    {
        return CharacterSet.IsGraphicChar(ch) || ch == '\\';
    }

    [MustUseReturnValue, Pure]
    private static bool IsVariableContinuation(char ch)
    {
        return CharacterSet.IsLetterChar(ch) || CharacterSet.IsDecimalDigitChar(ch) || ch == '_';
    }

    [MustUseReturnValue, Pure]
    private static bool IsVariableStart(char ch)
    {
        return CharacterSet.IsCapitalLetterChar(ch) || ch == '_';
    }

    /// <summary>
    /// Returns a new Tokenizer on every access rather than a shared instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static Tokenizer Standard
    {
        get { return new Tokenizer(); }
    }

    public Tokenizer()
    {
        this.CharacterSet = CharacterSet.Default;
    }

    /// <summary>
    /// The tokenizing code compares literal characters, not these constants, so changing a constant
    /// alone does not change how input is tokenized.
    /// </summary>
    public const char Comment1Char = '/';

    public const char Comment2Char = '*';

    public const char DecimalPointChar = '.';

    public const char NegativeSignChar = '-';

    public const char PositiveSignChar = '+';

    public const char SymbolicAlertChar = 'a';

    public const char SymbolicBackspaceChar = 'b';

    public const char SymbolicCarriageReturnChar = 'r';

    public const char SymbolicFormFeedChar = 'f';

    public const char SymbolicHexadecimalChar = 'x';

    public const char SymbolicHorizontalTabChar = 't';

    public const char SymbolicNewLineChar = 'n';

    public const char SymbolicVerticalTabChar = 'v';
}

}
