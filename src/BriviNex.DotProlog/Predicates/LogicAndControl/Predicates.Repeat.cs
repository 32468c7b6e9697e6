using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    // Repeat/0
    // Succeeds, not just once, but over and over.
    internal class Repeat_0 : BuiltInPredicate
    {
        protected override System.Collections.Generic.IEnumerable<Solution> Invoke(IExecutionContext executionContext)
        {
            // Never ends; the lazy iterator only advances when the caller backtracks for another
            // solution.
            while (true)
            {
                yield return Solution.Empty;
            }
        }
    }
}
