using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing.Extensions
{
    /// <summary>
    ///   Provides extension methods for <see cref="IReadTermParser"/>.
    /// </summary>
    public static class IReadTermParserExtension
    {
        /// <summary>
        ///   Attempts to parse a term from the given stream, using a new parsing context.
        /// </summary>
        /// <param name="readTermParser">The parser.</param>
        /// <param name="stream">The stream to read from.</param>
        /// <param name="parsingParameters">The parsing parameters.</param>
        /// <param name="term">The parsed term, or <c>null</c> on error.</param>
        /// <returns>The parsing error, or <c>null</c> on success.</returns>
        [CanBeNull]
        public static TermParsingError TryParse([NotNull] this IReadTermParser readTermParser,
            [NotNull] IStream stream, [NotNull] IParsingParameters parsingParameters, [CanBeNull] out Term term)
        {
            Always.RequiresNotNull(readTermParser, nameof(readTermParser));
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresNotNull(parsingParameters, nameof(parsingParameters));

            // A fresh context per call means no parsing state carries over between calls; callers
            // that need shared state across several terms must use the overload taking a context.
            var parsingContext = new ParsingContext();
            // The term out value is set by the inner parser; per the documented contract it is
            // null whenever an error object is returned.
            return readTermParser.TryParse(stream, parsingParameters, parsingContext, out term);
        }
    }
}
