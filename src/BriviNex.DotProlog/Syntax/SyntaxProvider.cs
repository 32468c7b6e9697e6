using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Formatting;
using BriviNex.DotProlog.Parsing;
using JetBrains.Annotations;

namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Provides access to a complete syntax of a Prolog dialect.
    /// </summary>
    public class SyntaxProvider : ISyntaxProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxProvider" /> class.
        /// </summary>
        /// <param name="readTermParser">A <see cref="IReadTermParser" /> to retrieve Prolog terms
        /// from text.</param>
        /// <param name="termFormatter">A term formatter to use when compiling text.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="readTermParser" /> is null. --or-- <paramref name="termFormatter" /> is null.
        /// </exception>
        public SyntaxProvider(
            [NotNull] IReadTermParser readTermParser,
            [NotNull] ITermFormatter termFormatter
            )
        {
            // Both arguments are checked before either is stored, so a half-built provider is
            // never created.
            Always.RequiresNotNull(readTermParser, nameof(readTermParser));
            Always.RequiresNotNull(termFormatter, nameof(termFormatter));

            // Body
            this.ReadTermParser = readTermParser;
            // These references are never replaced after construction, since the properties have
            // only getters.
            this.TermFormatter = termFormatter;
        }

        /// <summary>
        /// Gets a syntax provider with all the standard ISO syntax.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static SyntaxProvider Standard
        {
            // Every read constructs a new parser and formatter, so callers never share state
            // through Standard.
            get
            {
                return new SyntaxProvider(
                    new ReadTermParser(DotProlog.Parsing.Tokenizer.Standard),
                    new TermFormatter()
                );
            }
        }

        /// <summary>
        /// Gets <see cref="IReadTermParser">IReadTermParser</see> to retrieve Prolog terms from text.
        /// </summary>
        public IReadTermParser ReadTermParser { get; }

        /// <summary>
        /// Gets a term formatter to use when compiling text.
        /// </summary>
        public ITermFormatter TermFormatter { get; }
    }
}
