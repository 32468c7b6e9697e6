/*
 * Succeeds when the term's IsNumber flag is set and fails otherwise; TrueOrFalse turns the flag
 * into a solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  internal class Number_1 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      return TrueOrFalse(term.IsNumber);
    }
  } // Number_1
} // BriviNex.DotProlog.Predicates.TypeTesting
