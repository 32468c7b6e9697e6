using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Parsing;
using BriviNex.DotProlog.Parsing.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Loading
{
    /// <summary>
    /// Loads Prolog source code (consults a file, etc.).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class Loader : ILoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Loader"/> class.
        /// </summary>
        public Loader()
            : this(DefaultDatabase, DefaultReadTermParser)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Loader"/> class.
        /// </summary>
        /// <param name="database">The database to load clauses into.</param>
        public Loader([NotNull] IDatabase database)
            : this(Always.PassThroughNonNull(database, nameof(database)), DefaultReadTermParser)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Loader"/> class.
        /// </summary>
        /// <param name="database">The database to load clauses into.</param>
        /// <param name="readTermParser">Parser of Prolog terms.</param>
        public Loader([NotNull] IDatabase database, [NotNull] IReadTermParser readTermParser)
        {
            // Both dependencies are checked here, since the other constructors delegate to this
            // one.
            Always.RequiresNotNull(database, nameof(database));
            Always.RequiresNotNull(readTermParser, nameof(readTermParser));

            Database = database;
            ReadTermParser = readTermParser;
        }

        [return: NotNull]
        protected static Clause ParseClause([NotNull] Term term)
        {
            Always.RequiresNotNull(term, nameof(term));

            // Only atoms and compounds can stand as clauses; anything else, such as a variable or
            // a number, throws.
            if ((term.IsAtom) || (term.IsCompound))
            {
                // A term with functor ':-'/2 is a rule, with argument 0 as the head and argument 1
                // as the body.
                if (term.Functor == new Functor(":-", 2))
                {
                    Term head = term.GetArgument(0);
                    Term body = term.GetArgument(1);
                    return new Clause(head, body);
                }
                else
                {
                    // Any other atom or compound is a fact, stored as a clause whose body is true.
                    return new Clause(term, CodeAtoms.True);
                }
            }
            else
            {
                throw new NotImplementedException().SetErrorId("BriviNex.{06CE8F2F}");
            }
        }

        /// <summary>
        /// Gets the default database.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [SuppressMessage("ReSharper", "HeapView.ObjectAllocation.Evident", Justification = "Not impactful.")]
        public static IDatabase DefaultDatabase => Code.Database.Empty;

        /// <summary>
        /// Gets the default parser of Prolog terms.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [SuppressMessage("ReSharper", "HeapView.ObjectAllocation.Evident", Justification = "Not impactful.")]
        public static IReadTermParser DefaultReadTermParser => Parsing.ReadTermParser.Default;

        /// <summary>
        /// Gets the database that the loaded clauses should be asserted into.
        /// </summary>
        public IDatabase Database { get; }

        /// <summary>
        /// Gets the parser of Prolog terms.
        /// </summary>
        public IReadTermParser ReadTermParser { get; }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        public void Consult(IStream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            // The loop ends on a true end of stream, and also when the parser reports NoInput,
            // such as trailing whitespace or comments after the last clause.
            while (stream.Peek() != -1)
            {
                // The default parameters are fetched again for each term, so one term never sees
                // settings left over from the term before it.
                IParsingParameters parsingParameters = ParsingParameters.Default;
                TermParsingError termParsingError = ReadTermParser.TryParse(stream, parsingParameters,
                    out Term term);

                if (termParsingError != null)
                {
                    // NoInput is the only parse error that ends loading quietly; every other code
                    // becomes a syntax error, and clauses asserted before it stay in the database.
                    if (termParsingError.Code.Equals(TermSyntaxErrorCode.NoInput))
                        break;

                    throw new PrologException(ErrorTerms.SyntaxError(termParsingError.Code.ToString()))
                        .SetErrorId("BriviNex.{48E7932D}");
                }

                // Each clause is asserted as soon as it is parsed, so the database order matches
                // the source order.
                Clause clause = ParseClause(term);
                Database.Assert(clause);
            }
        }
    }
}
