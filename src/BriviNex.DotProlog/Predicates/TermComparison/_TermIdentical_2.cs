using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TermComparison
{
  /// <summary>
  /// ISO Prolog '==' standard predicate (§7.5.1 (term_1 == term_2)).
  /// </summary>
  internal class _TermIdentical_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term1, Term term2, IExecutionContext executionContext)
    {
      // Identity uses Equals, so no variables are bound; two distinct unbound variables are not
      // identical.
      return Terms.Solution.EmptyOrNone(term1.Equals(term2));
    }
  } // _TermIdentical_2
} // BriviNex.DotProlog.Predicates.TermComparison
