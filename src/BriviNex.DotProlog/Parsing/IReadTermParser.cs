using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the interface to a Prolog term parser providing the functionality of the Prolog
    /// <c>read_term/2</c> directive.
    /// </summary>
    public interface IReadTermParser
    {
        /// <summary>
        /// Gets the <see cref="ITokenizer"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="ITokenizer"/> object.
        /// </value>
        [NotNull]
        ITokenizer Tokenizer { get; }

        /// <summary>
        /// Reads and parses a single term from a stream.
        /// </summary>
        /// <param name="stream">
        /// The stream where to read the term.
        /// </param>
        /// <param name="parsingParameters">
        /// Parameters given to the parsing.
        /// </param>
        /// <param name="parsingContext">
        /// Parsing context to use.
        /// </param>
        /// <param name="term">
        /// On success, contains the parsed term.
        /// </param>
        /// <returns>
        /// Error object on error, or <see langword="null"/> when the term has been successfully
        /// read and parsed.
        /// </returns>
        [CanBeNull]
        TermParsingError TryParse(
            [NotNull] IStream stream,
            [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext,
            [CanBeNull] out Term term);

        /// <summary>
        /// Parses a number.
        /// </summary>
        /// <param name="input">
        /// Input string to parse the number from.
        /// </param>
        /// <param name="term">
        /// When the method returns, contains the parsed number.
        /// </param>
        /// <returns>
        /// Error object on error, or <see langword="null"/> when the number has been successfully
        /// parsed.
        /// </returns>
        [CanBeNull]
        TermParsingError TryParseNumber([NotNull] string input, [CanBeNull] out Term term);
    }
}
