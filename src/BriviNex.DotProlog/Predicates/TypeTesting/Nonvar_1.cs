/*
 * Succeeds when the term is not a variable, by negating IsVariable, and fails otherwise;
 * TrueOrFalse turns the result into a solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  internal class Nonvar_1 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      return TrueOrFalse(!term.IsVariable);
    }
  } // Nonvar_1
} // BriviNex.DotProlog.Predicates.TypeTesting
