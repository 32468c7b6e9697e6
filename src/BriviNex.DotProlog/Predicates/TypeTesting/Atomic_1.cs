/*
 * Succeeds when the term is a constant, as IsConstant reports, and fails otherwise; TrueOrFalse
 * turns the flag into a solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  internal class Atomic_1 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      return TrueOrFalse(term.IsConstant);
    }
  } // Atomic_1
} // BriviNex.DotProlog.Predicates.TypeTesting
