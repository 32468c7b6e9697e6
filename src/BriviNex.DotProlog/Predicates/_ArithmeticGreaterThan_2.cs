/*
 * Evaluates both expressions and succeeds when the first is greater than the second. It returns
 * null as soon as either evaluation yields null, so the second expression is not evaluated after
 * the first fails.
 */
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Predicates
{
  internal class _ArithmeticGreaterThan_2 : SemiDeterministicPredicate
  {
    protected override Terms.Solution Perform(Term expr1, Term expr2, IExecutionContext executionContext)
    {
      Term evaluatedExpr1 = executionContext.EvaluateTerm(expr1);
      if (evaluatedExpr1 == null)
        return null;
      Term evaluatedExpr2 = executionContext.EvaluateTerm(expr2);
      if (evaluatedExpr2 == null)
        return null;

      // Two integers are compared as integer values; any other pair, such as 3 and 2.5, is
      // compared through GetNumberValue.
      if (evaluatedExpr1.IsInteger && evaluatedExpr2.IsInteger)
        return Terms.Solution.EmptyOrNone(evaluatedExpr1.GetIntegerValue() > evaluatedExpr2.GetIntegerValue());
      return Terms.Solution.EmptyOrNone(evaluatedExpr1.GetNumberValue() > evaluatedExpr2.GetNumberValue());
    } // Perform

  } // _ArithmeticGreaterThan_2
} // BriviNex.DotProlog.Predicates
