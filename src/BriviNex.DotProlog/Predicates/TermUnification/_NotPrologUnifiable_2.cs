using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TermUnification
{
  /// <summary>
  /// ISO Prolog '\=' standard predicate (§7.4.3 (term_1 \= term_2)).
  /// </summary>
  internal class _NotPrologUnifiable_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term1, Term term2, IExecutionContext executionContext)
    {
      // A null result means the terms do not unify, and then this predicate succeeds.
      var attempt = executionContext.Unify(term1, term2);
      if (attempt != null)
      {
        // If unification was successful, we should undo it, so the user variables are not considered bound.
        attempt.UnbindAll();
        // Bindings are undone before failing so that later goals see the variables still unbound.
        return null;
      }
      else
        return Terms.Solution.Empty;
    } // Perform
  } // _NotPrologUnifiable_2
} // BriviNex.DotProlog.Predicates.TermUnification
