/*
 * Succeeds when the term's IsCompound flag is set and fails otherwise; TrueOrFalse turns the flag
 * into a solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  internal class Compound_1 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      return TrueOrFalse(term.IsCompound);
    }
  } // Compound_1
} // BriviNex.DotProlog.Predicates.TypeTesting
