using System.Collections.Generic;

using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Predicates.AllSolutions
{
    // findall/3, according to ISO 13211-1:1995, 8.10.1
    // findall(Template, Goal, Bag): Bag unifies with the list of copies of Template, one for each
    // solution of Goal, in the order found.
    internal class Findall_3 : SemiDeterministicPredicate
    {
        protected override Solution Perform(Term template, Term goal, Term bag, IExecutionContext executionContext)
        {
            // Each copy is taken while the solution's bindings are in place; the goal's own
            // bindings are undone as it is backtracked into, so only the copies remain.
            var instances = new List<Term>();
            foreach (Solution solution in executionContext.CallGoal(goal))
                instances.Add(template.CreateRenamedCopy());

            return executionContext.Unify(bag, new NList(instances));
        }
    }
}
