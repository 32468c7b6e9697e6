/*
 * Relates a list to its element count. A variable list is bound to a list of fresh variables of
 * the given length. Any other list is counted and its count is unified with the length argument.
 */
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates
{
  internal class Length_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term list, Term length, IExecutionContext executionContext)
    {
      if (list.IsVariable)
      {
        long len;
        if (!executionContext.GetIntegerValue(length, out len))
          return null;
        // Make a list with that many elements
        return executionContext.Unify(list, new NList(EnumerableUtilities.LongRepeat<Term>(null, len).Select(_ => (Term)new Variable())));
      }
      else
      {
        // Folds over the elements, adding one per element from a start of 0, so [a,b,c] gives 3.
        long actualLength = (long)executionContext.AggregateList<object>(list, 0L, (l, element) => (long)l + 1);
        return executionContext.Unify(length, new PInteger(actualLength));
      }
    } // Perform

  } // Length_2
} // BriviNex.DotProlog.Predicates
