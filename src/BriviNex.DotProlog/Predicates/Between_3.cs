/*
 * Checks or enumerates integers in an inclusive range. Non-integer bounds yield nothing; an
 * unbound third argument is bound to each value from low to high in turn, otherwise that value is
 * tested against the range.
 */
using System.Collections.Generic;

using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates
{
    internal class Between_3 : BuiltInPredicate
    {
        protected override IEnumerable<Solution> Invoke(Term lowTerm, Term highTerm, Term valueTerm,
            IExecutionContext executionContext)
        {
            long low;
            if (!executionContext.GetIntegerValue(lowTerm, out low))
                yield break;

            long high;
            if (!executionContext.GetIntegerValue(highTerm, out high))
                yield break;

            if (valueTerm.IsVariable)
            {
                // With low 5 and high 3 the loop never runs, so no solution is produced.
                for (long value = low; value <= high; value++)
                {
                    Solution solution = executionContext.Unify(valueTerm, new PInteger(value));
                    yield return solution;
                    // Runs only when enumeration resumes, so each binding holds until the caller
                    // asks for the next value.
                    executionContext.Backtrack(solution);
                }

                yield break;
            }

            long value2;
            if (!executionContext.GetIntegerValue(valueTerm, out value2))
                yield break;

            // With bounds 1 and 3, a value of 3 succeeds once.
            if (low <= value2 && value2 <= high)
                yield return Solution.Empty;
        }
    }
}
