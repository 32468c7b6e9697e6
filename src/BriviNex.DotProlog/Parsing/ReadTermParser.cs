namespace BriviNex.DotProlog.Parsing;

using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Parsing;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Terms;

/// <summary>
/// Reads one term, ended by the end token (<c>.</c> followed by layout), from a stream; this is the
/// parser <c>read_term</c> and the loader use.
/// </summary>
public class ReadTermParser : TermParser, IReadTermParser
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="tokenizer">The tokenizer that turns the stream text into tokens.</param>
    public ReadTermParser([NotNull] ITokenizer tokenizer)
    {
        Always.RequiresNotNull(tokenizer, nameof(tokenizer));

        Tokenizer = tokenizer;
    }

    /// <summary>
    /// Gets a new parser with the standard tokenizer on every read.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new static ReadTermParser Default => new(Parsing.Tokenizer.Standard);

    public ITokenizer Tokenizer { get; }

    public TermParsingError TryParse(IStream stream, IParsingParameters parsingParameters, ParsingContext parsingContext,
        out Term term)
    {
        Always.RequiresNotNull(stream, nameof(stream));
        Always.RequiresNotNull(parsingParameters, nameof(parsingParameters));
        Always.RequiresNotNull(parsingContext, nameof(parsingContext));

        term = null;

        // The tokenizer reads the stream lazily. Taking the tokens up to the end token only leaves
        // the stream just after this term, where the next read continues.
        using IEnumerator<Token> enumerator = TermTokens(Tokenizer.Tokenize(stream)).GetEnumerator();
        var tokenScanner = new Scanner<Token>(enumerator);
        if (tokenScanner.AtEnd)
            return new TermParsingError(TermSyntaxErrorCode.NoInput, Resource1.TermParsingError_NoInput);

        TermParsingError error = TryParse(tokenScanner, parsingParameters, parsingContext, out Term parsedTerm)
            ?? ConsumeTokenType(tokenScanner, TokenType.End);
        if (error != null)
        {
            // The rest of the faulty term is skipped, so that a next read starts after it.
            while (!tokenScanner.AtEnd)
                tokenScanner.Advance();
            return error;
        }

        term = parsedTerm;
        return null;
    }

    public TermParsingError TryParseNumber(string input, out Term term)
    {
        Always.RequiresNotNull(input, nameof(input));

        term = null;

        using IStream stream = TextStream.Create(input);
        using IEnumerator<Token> enumerator = Tokenizer.Tokenize(stream).GetEnumerator();
        var tokenScanner = new Scanner<Token>(enumerator);
        TermParsingError error = TryParseNumber(tokenScanner, out Term number);
        if (error != null)
            return error;

        // The whole input must be the number.
        if (!tokenScanner.AtEnd)
            return new TermParsingError(TermSyntaxErrorCode.InvalidSegmentStart,
                string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_InvalidSegmentStart_Format, tokenScanner.Current));

        term = number;
        return null;
    }

    /// <summary>
    /// Passes the tokens on up to and including the end token, or an error token after which the
    /// tokenizer cannot go on.
    /// </summary>
    [NotNull, ItemNotNull]
    private static IEnumerable<Token> TermTokens([NotNull, ItemNotNull] IEnumerable<Token> tokens)
    {
        foreach (Token token in tokens)
        {
            yield return token;
            if (token.TokenType == TokenType.End || token.TokenType == TokenType.Error)
                yield break;
        }
    }
}
