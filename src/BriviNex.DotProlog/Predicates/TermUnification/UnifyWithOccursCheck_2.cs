/*
 * Unifies two terms with the occurs check turned on, so binding a variable to a term that contains
 * it, such as X with f(X), is refused.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TermUnification
{
  internal class UnifyWithOccursCheck_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term1, Term term2, IExecutionContext executionContext)
    {
      return Term.Unify(term1, term2, OccursCheckFlag.True);
    }
  } // UnifyWithOccursCheck_2
} // BriviNex.DotProlog.Predicates.TermUnification
