using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.ArithmeticEvaluation
{
    // is/2, according to ISO 13211-1:1995, 8.6.1
    // Result is Expression: evaluates the expression and unifies the value with Result.
    internal class Is_2 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term result, Term expression, IExecutionContext executionContext)
        {
            // A null value means the evaluation failed, and then is/2 fails.
            Term value = executionContext.EvaluateTerm(expression);
            if (value == null)
                return null;

            return executionContext.Unify(result, value);
        }
    }
}
