/*
 * Succeeds when the term is an atom and fails otherwise; TrueOrFalse turns the term's IsAtom flag
 * into a solution.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.TypeTesting
{
  internal class Atom_1 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term term, IExecutionContext executionContext)
    {
      return TrueOrFalse(term.IsAtom);
    }
  } // Atom_1
} // BriviNex.DotProlog.Predicates.TypeTesting
