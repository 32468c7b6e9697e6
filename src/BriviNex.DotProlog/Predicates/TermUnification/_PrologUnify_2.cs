/*
 * Implements = by passing both terms to the execution context's Unify and returning its solution,
 * or null on failure, unchanged.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TermUnification
{
  internal class _PrologUnify_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term1, Term term2, IExecutionContext executionContext)
    {
      return executionContext.Unify(term1, term2);
    }
  } // _PrologUnify_2
} // BriviNex.DotProlog.Predicates.TermUnification
