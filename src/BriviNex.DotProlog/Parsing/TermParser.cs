using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Parsing;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// A term parser. The default implementation may be replaced by another one.
    /// </summary>
    /// <seealso cref="TermScanner"/> 
    [PublicAPI]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class TermParser
    {
        /// <summary>
        /// Gets a new default <see cref="TermParser"/> instance.
        /// </summary>
        [PublicAPI]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static TermParser Default => new TermParser();

        [NotNull]
        private static BriviNex.DotProlog.Terms.Term ExpandCharacterList([NotNull] string characters, [NotNull] IParsingParameters parsingParameters)
        {
            // The DoubleQuotesFlag setting decides whether a double-quoted string becomes an atom,
            // a character list or a code list. Any other value throws.
            switch (parsingParameters.DoubleQuotesFlag)
            {
                case DoubleQuotesFlag.Atom:
                    return Atom.Add(characters);

                case DoubleQuotesFlag.Chars:
                    return new NChars(characters);

                case DoubleQuotesFlag.Codes:
                    return new NCodes(characters);

                default:
                    throw new InvalidOperationException().SetErrorId("BriviNex.{FE17D023}");
            }
        }

        [NotNull]
        private static Atom GetAtom([NotNull] Token token)
        {
            // A Comma token carries no string parameter, so its atom text is supplied here.
            if (token.TokenType == TokenType.Comma)
                return ",";

            return Atom.Add(token.StringParameter);
        }

        [NotNull]
        private static IEnumerable<TokenType> GetEndTokens(ArgumentType argumentType)
        {
            switch (argumentType)
            {
                case ArgumentType.None:
                    return Array.Empty<TokenType>();

                case ArgumentType.Arg:
                    return new[] {TokenType.Comma, TokenType.Close};

                case ArgumentType.Head:
                    return new[] {TokenType.Comma, TokenType.HtSep, TokenType.CloseList};

                case ArgumentType.Tail:
                    return new[] {TokenType.CloseList};

                case ArgumentType.Inner:
                    return new[] {TokenType.Close};
            }

            // Cannot really happen because of the range of argument types.
            return null;
        }

        [CanBeNull]
        private static TermParsingError NegativeFloatNumber(double floatNumberValue, [CanBeNull] out Term term)
        {
            term = null;

            try
            {
                floatNumberValue = -floatNumberValue;
                // When put into a 'checked' block, no overflow can happen at any rate.
            }
            catch (OverflowException) { return new TermParsingError(TermSyntaxErrorCode.FloatNumberOverflow, Resource1.TermParsingError_FloatNumberOverflow); }

            term = new PFloat(floatNumberValue);
            return null;
        }

        [CanBeNull]
        private static TermParsingError NegativeInteger(ulong uint64Value, [CanBeNull] out Term term)
        {
            term = null;

            // Cannot use Math.Abs(), since Math.Abs(Int64.MinValue) throws an OverflowException.
            if (uint64Value > 9223372036854775808) // Int64.MaxValue + 1
                return new TermParsingError(TermSyntaxErrorCode.IntegerOverflow, Resource1.TermParsingError_IntegerOverflow);

            // This actually can't overflow. We originally had an extra safety check with "checked",
            // but "checked" does not work with "-" for the Int64.MinValue (this unary operator didn't get recognized as overlowing).
            long intValue = unchecked(-(long) uint64Value);
            term = new PInteger(intValue);
            return null;
        }




        [CanBeNull]
        private static TermParsingError PositiveInteger(ulong uint64Value, [CanBeNull] out Term term)
        {
            term = null;
            // Without a leading minus the limit is Int64.MaxValue, so 9223372036854775808 is
            // rejected here even though the negative path accepts it.
            if (uint64Value > Int64.MaxValue)
                return new TermParsingError(TermSyntaxErrorCode.IntegerOverflow, Resource1.TermParsingError_IntegerOverflow);

            long intValue = (long) uint64Value;
            term = new PInteger(intValue);
            return null;
        }






        /// <summary>
        /// True if the next token matches any of the given types. With an empty set, as for
        /// ArgumentType.None, it is always false.
        /// </summary>
        private static bool TokenTypeFollows([NotNull] IScanner<Token> tokenScanner, [NotNull] IEnumerable<TokenType> tokenTypes)
        {
            return tokenTypes.Any(tokenType => TokenTypeFollows(tokenScanner, tokenType));
        }

        private static bool TokenTypeFollows([NotNull] IScanner<Token> tokenScanner, TokenType tokenType)
        {
            // At the end of input nothing follows, so every check fails rather than reading
            // Current.
            if (tokenScanner.AtEnd)
                return false;

            return (tokenScanner.Current.TokenType == tokenType);
        }

        private static bool TryPeekAtom([NotNull] IScanner<Token> tokenScanner, [CanBeNull] out Atom atom)
        {
            if (TokenTypeFollows(tokenScanner, TokenType.Name) || TokenTypeFollows(tokenScanner, TokenType.Comma))
            {
                Token token = tokenScanner.Current;
                atom = GetAtom(token);
                return true;
            }

            atom = null;
            return false;
        }


        // Returns null or a TermParsingError.
        [CanBeNull]
        private static TermParsingError VariableSegment([NotNull] Token token, [NotNull] ParsingContext parsingContext,
            [CanBeNull] out Term term)
        {
            string name = token.StringParameter;

            IDictionary<string, Variable> singletons = parsingContext.SingletonDictionary;
            IList<Variable> variableList = parsingContext.VariableList;
            IDictionary<string, Variable> variableNames = parsingContext.VariableNameDictionary;

            Variable variable;
            // Each "_" yields a fresh variable that is never stored by name. This keeps two "_" in
            // one term distinct and keeps them out of singleton tracking.
            if (name == "_")
            {
                variable = new Variable();

                // NOTE: We do not care about singletons here, this is "don't care" variable.
            }
            else
            {
                // Named variables are shared through the context, so every occurrence of the same
                // name in one parse maps to the same Variable instance.
                if (!variableNames.TryGetValue(name, out variable))
                {
                    variable = new Variable();
                    variableNames.AddNew(name, variable);
                }

                // The dictionary holds names seen exactly once so far. The first occurrence is
                // absent from it, so Remove fails and the name is added. The second occurrence
                // removes it again.
                if (!singletons.Remove(name) && !variableList.Contains(variable)) // If we were removing it for the first time...
                    singletons.AddNew(name, variable);
            }

            // Every occurrence, including "_" and repeats, is appended, so the list records
            // variables in the order they appear.
            variableList.Add(variable);
            term = variable;
            return null;
        }

        #region Internal Members

        /// <summary>
        /// Checks that the immediately following token in <paramref name="tokenScanner"/> is of type <paramref name="tokenType"/>.
        /// </summary>
        [CanBeNull]
        protected static TermParsingError CheckTokenType([NotNull] IScanner<Token> tokenScanner, TokenType tokenType)
        {
            Always.RequiresNotNull(tokenScanner, nameof(tokenScanner));

            // The message formats tokenScanner.Current even when the scanner is at its end.
            if (!TokenTypeFollows(tokenScanner, tokenType))
            {
                return new TermParsingError(TermSyntaxErrorCode.SpecificTokenExpected,
                    string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_SpecificTokenExpected_Format,
                        tokenType, tokenScanner.Current));
            }

            return null;
        }

        /// <summary>
        /// Checks that the immediately following token in <paramref name="tokenScanner"/> is of type <paramref name="tokenType"/>,
        /// and advances past it, if so.
        /// </summary>
        [CanBeNull]
        protected static TermParsingError ConsumeTokenType([NotNull] IScanner<Token> tokenScanner, TokenType tokenType)
        {
            Always.RequiresNotNull(tokenScanner, nameof(tokenScanner));

            TermParsingError error = CheckTokenType(tokenScanner, tokenType);
            if (error != null)
                return error;

            // The token is consumed only when it matches. On an error the scanner position is left
            // unchanged.
            tokenScanner.Advance();
            return null;
        }

        #endregion

        /// <summary>
        /// Tries to parse a whole term from the tokens provided by <paramref name="tokenScanner"/>.
        /// </summary>
        /// <param name="tokenScanner">A token scanner that provides the tokens to be parsed.</param>
        /// <param name="parsingParameters">A set of parameters of the scanning/parsing process.</param>
        /// <param name="parsingContext">A context of the term parsing.
        /// This context then allow to translate variable numbers back to variable names.</param>
        /// <param name="term">Receives the successfully parsed term, or <b>null</b> in case of an error.</param>
        /// <returns><b>null</b> on success, otherwise a syntax error encountered.</returns>
        /// <remarks>The full term may or may not be parsed from the input, depending on the context.</remarks>
        [CanBeNull]
        public TermParsingError TryParse([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, [CanBeNull] out Term term)
        {
            Always.RequiresNotNull(tokenScanner, nameof(tokenScanner));
            Always.RequiresNotNull(parsingParameters, nameof(parsingParameters));
            Always.RequiresNotNull(parsingContext, nameof(parsingContext));

            // 1201 is the top-level bound. The precedence checks reject only priorities greater
            // than it, so any operator up to 1201 is allowed.
            return TryParse(tokenScanner, parsingParameters, parsingContext, 1201, ArgumentType.None, out term);
        }


        /// <summary>
        /// Tries to parse a number, possibly preceded by a minus sign, from the tokens provided by <paramref name="tokenScanner"/>.
        /// </summary>
        /// <param name="tokenScanner">A token scanner that provides the tokens to be parsed.</param>
        /// <param name="term">Receives the successfully parsed term, or <b>null</b> in case of an error.</param>
        /// <returns><b>null</b> on success, otherwise a syntax error encountered.</returns>
        /// <remarks>This is an internal service, outside callers should not need to call this.</remarks>
        [CanBeNull]
        public TermParsingError TryParseNumber([NotNull] IScanner<Token> tokenScanner, [CanBeNull] out Term term)
        {
            Always.RequiresNotNull(tokenScanner, nameof(tokenScanner));

            term = null;

            if (tokenScanner.AtEnd)
                return new TermParsingError(TermSyntaxErrorCode.NoInput, Resource1.TermParsingError_NoInput);

            Token token = tokenScanner.Current;
            TokenType tokenType = token.TokenType;

            switch (tokenType)
            {
                // In this path a name other than "-", or a "-" not followed by a number, falls
                // through to the invalid-start error after the token has already been consumed.
                case TokenType.Name:            // Possibly '-', plus a number (would end up as a single negative atom otherwise)

                    tokenScanner.Advance();

                    // Handle '- <positive-number>',

                    if (GetAtom(token) == ParsingAtoms.Minus) // It was '-'
                    {
                        if (TokenTypeFollows(tokenScanner, TokenType.Integer))
                        {
                            ulong uint64Value = tokenScanner.Current.UInt64Parameter;
                            tokenScanner.Advance();
                            return NegativeInteger(uint64Value, out term);
                        }

                        if (TokenTypeFollows(tokenScanner, TokenType.FloatNumber))
                        {
                            double floatNumberValue = tokenScanner.Current.DoubleParameter;
                            tokenScanner.Advance();
                            return NegativeFloatNumber(floatNumberValue, out term);
                        }
                    }

                    break;

                case TokenType.Integer:
                    tokenScanner.Advance();
                    // If an earlier '-' is followed by an integer, it is a different branch of the 'if'.

                    ulong uint64Value1 = token.UInt64Parameter;
                    TermParsingError error = PositiveInteger(uint64Value1, out term);
                    if (error != null)
                        return error;

                    return null;

                case TokenType.FloatNumber:
                    tokenScanner.Advance();

                    double floatNumberValue1 = token.DoubleParameter;
                    term = new PFloat(floatNumberValue1);
                    return null;
            }

            return new TermParsingError(TermSyntaxErrorCode.InvalidSegmentStart,
                string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_InvalidSegmentStart_Format, token));
        }

        /// <summary>
        /// Finds an operator of a certain class and name in the provided <paramref name="parsingParameters"/>.
        /// </summary>
        /// <param name="class">The operator class.</param>
        /// <param name="name">The operator name.</param>
        /// <param name="parsingParameters">A set of parameters of the scanning/parsing process.</param>
        /// <returns>An <see cref="Operator"/>, or <b>null</b> if the operator was not found.</returns>
        /// <remarks>This method could be already defined on the <see cref="T:BriviNex.DotProlog.Parsing.Internal.IOperatorTable">OperatorTable</see>
        /// level. However, we recently found out that we might like allow implementing a custom behavior, e.g.
        /// make the parser behave differently if specific flag (global or local) is set.</remarks>
        [PublicAPI]
        [CanBeNull]
        [Pure]
        [MustUseReturnValue]
        public virtual Operator FindOperator(OperatorClass @class, [NotNull] Atom name,
            [NotNull] IParsingParameters parsingParameters)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(parsingParameters, nameof(parsingParameters));

            return parsingParameters.OperatorTable.Find(@class, name);
        }

        // Tries to parse the continuation of an atom or comma after the token has been already consumed.
        [CanBeNull]
        private TermParsingError AtomOrCommaContinuation([NotNull] IScanner<Token> tokenScanner, [NotNull] Atom atom, bool wasAtom, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, int precedence, ArgumentType argumentType, [CanBeNull] out Term term)
        {
            term = null;

            // First, check whether the atom is a standalone atom (atom-only term) and argument syntax termination follows.
            // Only do this for atoms. (Comma is guaranteed to be an operator).
            // Since arguments are either of type Field or lower, we do not have to check priority.

            IEnumerable<TokenType> endTokens = GetEndTokens(argumentType);
            // When an atom that is defined as an operator is followed directly by a token that
            // ends the current argument, list element or group, it is taken as a plain atom.
            // Without this, "f(-)" or "[+]" would try to read an operand and fail.
            if (wasAtom && TokenTypeFollows(tokenScanner, endTokens))
                if (FindOperator(OperatorClass.Prefix, atom, parsingParameters) != null
                    || FindOperator(OperatorClass.Postfix, atom, parsingParameters) != null
                    || FindOperator(OperatorClass.Infix, atom, parsingParameters) != null)
                {
                    term = atom; // A single atom without an operator
                    return null;
                }

            // Now check various cases.

            if (atom == ParsingAtoms.Minus) // It was '-'
            {
                if (TokenTypeFollows(tokenScanner, TokenType.Integer))
                {
                    ulong uint64Value = tokenScanner.Current.UInt64Parameter;
                    tokenScanner.Advance();
                    return NegativeInteger(uint64Value, out term);
                }

                if (TokenTypeFollows(tokenScanner, TokenType.FloatNumber))
                {
                    double floatNumberValue = tokenScanner.Current.DoubleParameter;
                    tokenScanner.Advance();
                    return NegativeFloatNumber(floatNumberValue, out term);
                }
            }

            // This must appear before the code for checking interfix syntax. Otherwise ,(1, 2) could get handled as
            // an interfix operator
            if (TokenTypeFollows(tokenScanner, TokenType.OpenCt))
                return FunctionalNotationSegment(tokenScanner, atom, parsingParameters, parsingContext, out term);

            // The prefix interpretation has priority over the postfix interpretation.
            Operator @operator = FindOperator(OperatorClass.Prefix, atom, parsingParameters);
            if (@operator != null)
            {
                // A prefix operator whose priority exceeds the allowed precedence cannot start a
                // term at this position.
                if (@operator.Priority > precedence)
                    return new TermParsingError(TermSyntaxErrorCode.MisplacedPrefixOperator,
                        string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_MisplacedPrefixOperator_Format,
                            @operator));

                // Now the same steps as for a compound, except we already know the functor.
                TermParsingError error = TryParse(tokenScanner, parsingParameters, parsingContext, @operator.RightPrecedence, ArgumentType.None, out Term argumentTerm);
                if (error != null)
                    return error;

                term = new Compound(atom, new List<Term>(1) {argumentTerm});
                return null;
            }

            // Reaching an infix or postfix operator here means it appears where an operand is
            // required, which is reported as an error.
            @operator = FindOperator(OperatorClass.Infix, atom, parsingParameters);
            if (@operator != null)
            {
                return new TermParsingError(TermSyntaxErrorCode.UnexpectedInfixOperator,
                    string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_UnexpectedInfixOperator_Format, atom));
            }

            @operator = FindOperator(OperatorClass.Postfix, atom, parsingParameters);
            if (@operator != null)
            {
                return new TermParsingError(TermSyntaxErrorCode.UnexpectedPostfixOperator,
                    string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_UnexpectedPostfixOperator_Format, atom));
            }

            // This is reached for atoms that have no operator definition and are not followed by
            // "(".
            term = atom; // A single atom without an operator
            return null;
        }


        // Tries to parse the arguments of a compound term in functional notation, e.g. f(1, 2).
        [CanBeNull]
        private TermParsingError FunctionalNotationSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] Atom atom, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, [CanBeNull] out Term term)
        {
            term = null;

            tokenScanner.Advance();
            TermParsingError error = TryParseArgumentList(tokenScanner, parsingParameters, parsingContext, out IList<Term> arguments);
            if (error != null)
                return error;

            // The argument list stops at the first token that is not a comma. Anything other than
            // ")" at that point is reported here.
            error = ConsumeTokenType(tokenScanner, TokenType.Close);
            if (error != null)
                return error;

            term = new Compound(atom, arguments);
            return null;
        }


        // Tries to parse a term surrounded by curly brackets, e.g. {a, b}.
        [CanBeNull]
        private TermParsingError EnclosedSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, int precedence, [CanBeNull] out Term term)
        {
            term = null;

            tokenScanner.Advance();
            // "{}" with nothing inside is the atom for curly braces and can itself be a functor,
            // as in "{}(X)", so it goes through the atom continuation.
            if (TokenTypeFollows(tokenScanner, TokenType.CloseCurly))
            {
                tokenScanner.Advance();
                return AtomOrCommaContinuation(tokenScanner, ParsingAtoms.CurlyBraces, true, parsingParameters, parsingContext, precedence, ArgumentType.None, out term);
            }

            // Here comes a term that can be parsed fully.
            TermParsingError error = TryParse(tokenScanner, parsingParameters, parsingContext, out Term argumentTerm);
            if (error != null)
                return error;

            error = ConsumeTokenType(tokenScanner, TokenType.CloseCurly);
            if (error != null)
                return error;

            term = new Compound(ParsingAtoms.CurlyBraces, new List<Term>(1) {argumentTerm});
            return null;
        }


        // Tries to parse a term surrounded by brackets followed by an operator - which can be used to group expressions by user in order to establish priority,
        // e.g. 1 * (3 + 4)
        [CanBeNull]
        private TermParsingError InnerSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, [CanBeNull] out Term term)
        {
            term = null;

            tokenScanner.Advance();

            // Here comes a term that can be parsed fully.
            TermParsingError error = TryParse(tokenScanner, parsingParameters, parsingContext, 1201, ArgumentType.Inner, out Term argumentTerm);
            if (error != null)
                return error;

            error = ConsumeTokenType(tokenScanner, TokenType.Close);
            if (error != null)
                return error;

            term = argumentTerm;
            return null;
        }


        // Tries to parse a term surrounded by a list (square brackets)
        [CanBeNull]
        private TermParsingError ListSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, int precedence, [CanBeNull] out Term term)
        {
            term = null;

            tokenScanner.Advance();
            // "[]" is the empty-list atom and goes through the same atom handling as names, so
            // "[](X)" is accepted as functional notation.
            if (TokenTypeFollows(tokenScanner, TokenType.CloseList))
            {
                tokenScanner.Advance();
                return AtomOrCommaContinuation(tokenScanner, TermAtoms.EmptyList, true, parsingParameters, parsingContext, precedence, ArgumentType.None, out term);
            }

            TermParsingError error = TryParseList(tokenScanner, parsingParameters, parsingContext, out Term listTerm);
            if (error != null)
                return error;

            error = ConsumeTokenType(tokenScanner, TokenType.CloseList);
            if (error != null)
                return error;

            term = listTerm;
            return null;
        }


        [CanBeNull]
        private TermParsingError NameOrCommaSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] Token token,
            [NotNull] IParsingParameters parsingParameters, [NotNull] ParsingContext parsingContext, int precedence, ArgumentType argumentType, [CanBeNull] out Term term)
        {
            // Clause terminator is not handled here
            Atom atom = GetAtom(token);

            // Only Name tokens count as atoms for the standalone check. A Comma token is always
            // handled as the comma operator.
            return AtomOrCommaContinuation(tokenScanner, atom, token.TokenType == TokenType.Name, parsingParameters, parsingContext, precedence, argumentType, out term);
        }


        private bool TryContinuation([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters, [NotNull] ParsingContext parsingContext,
            int precedence, [NotNull] Term segmentTerm, [CanBeNull] out TermParsingError error, [CanBeNull] out Term resultTerm)
        {
            error = null;
            resultTerm = null;

            // A continuation is only possible when the next token is a name or a comma, because
            // operators are looked up by atom.
            if (TryPeekAtom(tokenScanner, out Atom atom))
            {
                // Attempt to expand the segment by an infixfix continuation appearing in the token list.
                // With arguments already known, we can continue looking for operators.

                Operator @operator = FindOperator(OperatorClass.Infix, atom, parsingParameters);
                if (@operator != null)
                {
                    // An infix operator with higher priority than allowed stops the loop without
                    // consuming the token. The caller at the wider precedence level then picks it
                    // up, which is how lower-priority operators end up nearer the root.
                    if (@operator.Priority > precedence)
                        return false;

                    tokenScanner.Advance();
                    // The right operand is bounded by the right precedence, so associativity is
                    // decided by the operator definition. The left operand is already parsed and
                    // is not rechecked against the left precedence.
                    TermParsingError internalError = TryParse(tokenScanner, parsingParameters, parsingContext, @operator.RightPrecedence, ArgumentType.None, out Term argument2Term);
                    if (internalError != null)
                    {
                        error = internalError;
                        return false;
                    }

                    resultTerm = new Compound(atom, new List<Term>(2) { segmentTerm, argument2Term });
                    return true;
                }

                // Attempt to expand the segment by a postfix continuation.
                // With arguments already known, we can continue looking for operators.

                @operator = FindOperator(OperatorClass.Postfix, atom, parsingParameters);
                if (@operator != null)
                {
                    if (@operator.Priority > precedence)
                        return false;

                    tokenScanner.Advance();
                    resultTerm = new Compound(atom, new List<Term>(1) { segmentTerm });
                    return true;
                }

                // Expand the segment by a prefix continuation appearing in the token, resulting in a syntax error no matter what's next.

                @operator = FindOperator(OperatorClass.Prefix, atom, parsingParameters);
                if (@operator != null)
                {
                    error = new TermParsingError(TermSyntaxErrorCode.UnexpectedPrefixOperator,
                        string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_UnexpectedPrefixOperator_Format, atom));
                    return false;
                }
            }

            // Returning false with a null error means there is no continuation, and the term ends
            // here.
            return false;
        }

        /// <summary>
        /// Tries to parse a term from the tokens provided by <paramref name="tokenScanner"/>.
        /// </summary>
        /// <param name="tokenScanner">A token scanner that provides the tokens to be parsed.</param>
        /// <param name="parsingParameters">A set of parameters of the scanning/parsing process.</param>
        /// <param name="parsingContext">A context of the term parsing.
        /// This context then allow to translate variable numbers back to variable names.</param>
        /// <param name="precedence">The maximal term precendence of the result term.</param>
        /// <param name="argumentType">The type of the term in a compound functional notation list.</param>
        /// <param name="term">Receives the successfully parsed term, or <b>null</b> in case of an error.</param>
        /// <returns><b>null</b> on success, otherwise a syntax error encountered.</returns>
        /// <remarks>This is an internal service, outside callers should not need to call this.</remarks>
        /// <remarks>The full term may or may not be parsed from the input, depending on the context.</remarks>
        //  Start parsing at this level when a term is encountered
        [CanBeNull]
        private TermParsingError TryParse([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, int precedence, ArgumentType argumentType, [CanBeNull] out Term term)
        {
            // Since this is called in a loop for arguments and list elements, it is presumed that tokenScanner is not at end,
            // as we should not query for argument of a compound if it has no arguments.

            term = null;

            TermParsingError error = TryParseSegment(tokenScanner, parsingParameters, parsingContext, precedence, argumentType, out Term segmentTerm);
            if (error != null)
                return error;

            // Each successful continuation wraps the term built so far as the left operand. The
            // loop therefore builds left-nested compounds, for example a-b-c gives -(-(a,b),c)
            // when the operator allows it.
            while (TryContinuation(tokenScanner, parsingParameters, parsingContext, precedence, segmentTerm, out error, out Term resultTerm))
            {
                segmentTerm = resultTerm;
            }

            // TryContinuation returns false both when the term ends and when parsing fails, so the
            // error has to be checked separately after the loop.
            if (error != null)
                return error;

            term = segmentTerm;
            return null;
        }


        [CanBeNull]
        private TermParsingError TryParseArgument([NotNull] IScanner<Token> tokenScanner,
            [NotNull] IParsingParameters parsingParameters, [NotNull] ParsingContext parsingContext, ArgumentType argumentType, [CanBeNull] out Term term)
        {
            // Arguments and list elements are limited to 999, so an operator of priority 1000 or
            // more, such as the standard comma, cannot be absorbed into an element and the comma
            // stays a separator.
            return TryParse(tokenScanner, parsingParameters, parsingContext, 999, argumentType, out term);
        }


        [CanBeNull]
        private TermParsingError TryParseArgumentList([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, [CanBeNull] [ItemNotNull] out IList<Term> arguments)
        {
            // Assumes that the token scanner is at the position of the first item in list
            // Does not handle the | syntax.
            // Does not handle the empty list case.

            arguments = null;

            TermParsingError error = TryParseArgument(tokenScanner, parsingParameters, parsingContext, ArgumentType.Arg, out Term term);
            if (error != null)
                return error;

            List<Term> arg = new List<Term>() { term };

            // Each comma consumed here must be followed by another argument. A trailing comma
            // reaches TryParseArgument at ")" and produces an error.
            while (TokenTypeFollows(tokenScanner, TokenType.Comma))
            {
                tokenScanner.Advance();
                error = TryParseArgument(tokenScanner, parsingParameters, parsingContext, ArgumentType.Arg, out term); // It requires something to follow for the ','
                if (error != null) // If we handle Prolog code that looks like that, we need to change TryParse() to differentiate cases with an undelimited argument appears after a comma.
                    return error;

                arg.Add(term);
            }

            arguments = arg;

            return null;
        }


        [CanBeNull]
        private TermParsingError TryParseList([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, [CanBeNull] out Term term)
        {
            // Assumes that the token scanner is at the position of the first item in list
            // Does not handle the empty list case

            term = null;

            TermParsingError error = TryParseArgument(tokenScanner, parsingParameters, parsingContext, ArgumentType.Head, out Term element);
            if (error != null)
                return error;

            List<Term> list = new List<Term>() { element };

            while (TokenTypeFollows(tokenScanner, TokenType.Comma))
            {
                tokenScanner.Advance();
                error = TryParseArgument(tokenScanner, parsingParameters, parsingContext, ArgumentType.Head, out element); // It requires something to follow for the ','
                if (error != null) // If we handle Prolog code that looks like that, we need to change TryParse() to differentiate cases with an undelimited argument appears after a comma.
                    return error;

                list.Add(element);
            }

            // Only one tail is allowed after "|". ListSegment then requires "]" immediately after
            // it.
            if (TokenTypeFollows(tokenScanner, TokenType.HtSep))
            {
                tokenScanner.Advance();
                error = TryParseArgument(tokenScanner, parsingParameters, parsingContext, ArgumentType.Tail, out Term tail);
                if (error != null)
                    return error;

                term = new NList(list, tail);
                return null;
            }

            term = new NList(list);
            return null;
        }


        // Tries to parse a segment, most terminal one.
        [CanBeNull]
        private TermParsingError TryParseSegment([NotNull] IScanner<Token> tokenScanner, [NotNull] IParsingParameters parsingParameters,
            [NotNull] ParsingContext parsingContext, int precedence, ArgumentType argumentType, [CanBeNull] out Term term)
        {
            term = null;

            if (tokenScanner.AtEnd)
                return new TermParsingError(TermSyntaxErrorCode.NoInput, Resource1.TermParsingError_NoInput);

            Token token = tokenScanner.Current;
            TokenType tokenType = token.TokenType;

            // Sequence of parsing steps that check the available token type

            switch (tokenType)
            {
                case TokenType.Variable: // Variable
                    tokenScanner.Advance();
                    return VariableSegment(token, parsingContext, out term);

                case TokenType.Name:
                case TokenType.Comma: // Not an operator, but has an operator notation like atom.
                    tokenScanner.Advance();
                    return NameOrCommaSegment(tokenScanner, token, parsingParameters, parsingContext, precedence, argumentType, out term);

                // A bare integer is always non-negative at this point. A leading minus is handled
                // in the atom path.
                case TokenType.Integer:
                    tokenScanner.Advance();
                    ulong uint64Value = token.UInt64Parameter;
                    TermParsingError error = PositiveInteger(uint64Value, out term);
                    if (error != null)
                        return error;

                    break;

                case TokenType.FloatNumber:
                    tokenScanner.Advance();

                    double floatNumberValue = token.DoubleParameter;
                    term = new PFloat(floatNumberValue);
                    break;

                case TokenType.DoubleQuotedList: // A double-quoted string
                    tokenScanner.Advance();

                    string characters = token.StringParameter;
                    term = ExpandCharacterList(characters, parsingParameters);
                    break;

                case TokenType.BackQuotedString: // A back-quoted string
                    tokenScanner.Advance();

                    string value = token.StringParameter;
                    term = new PString(value);
                    break;

                case TokenType.Open:
                // OpenCt and Open are both treated as grouping here. Functional notation is
                // recognised earlier, in AtomOrCommaContinuation, when "(" directly follows an
                // atom.
                case TokenType.OpenCt:
                    return InnerSegment(tokenScanner, parsingParameters, parsingContext, out term);

                case TokenType.OpenList:
                    return ListSegment(tokenScanner, parsingParameters, parsingContext, precedence, out term);

                case TokenType.OpenCurly:
                    return EnclosedSegment(tokenScanner, parsingParameters, parsingContext, precedence, out term);

                default:
                    return new TermParsingError(TermSyntaxErrorCode.InvalidSegmentStart,
                        string.Format(CultureInfo.CurrentCulture, Resource1.TermParsingError_InvalidSegmentStart_Format, token));
            }

            // Reached only by the literal cases, which consumed their token and set term.
            return null;
        }


    }
}
