using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Parsing;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.AtomicTermProcessing
{
    // number_chars/2, according to ISO 13211-1:1995, 8.16.7
    // number_chars(Number, List): List is the list of one-character atoms of the text of Number.
    internal class NumberChars_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term number, Term list, IExecutionContext executionContext)
        {
            // A bound number decides; its text is the one write/1 gives.
            if (!number.IsVariable)
            {
                if (!executionContext.GetNumberValue(number, out _))
                    return null;
                return executionContext.Unify(list, new NChars(number.Dereference().ToString()));
            }

            // Otherwise the characters are read as a number, with the engine's parser.
            string text = executionContext.AtomFromChars(list);
            if (text == null)
                return null;
            TermParsingError error = executionContext.Engine.SyntaxProvider.ReadTermParser.TryParseNumber(text, out Term parsedNumber);
            if (error != null)
                return executionContext.SyntaxError(error.Code.ToString());
            return executionContext.Unify(number, parsedNumber);
        }
    }
}
