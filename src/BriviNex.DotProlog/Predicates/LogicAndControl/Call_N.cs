using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Execution.Extensions;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

// ReSharper disable once CheckNamespace
namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    /// <preliminary/>
    // According to ISO 13211-1:1995, 7.8.3
    [UsedImplicitly]
    internal class Call_N : BuiltInPredicate
    {
        /// <remarks>
        /// This method may return solutions lazily.
        /// </remarks>
        /// <exception cref="PrologException">Danger: <b>ISO error</b>.</exception>
        public override IEnumerable<Solution> Invoke(IList<Term> arguments, IExecutionContext executionContext)
        {
            // Step 1

            var goalArgument = arguments[0];

            // Step 2

            if (goalArgument.IsVariable)
            {
                // A variable goal cannot be called, so this reports an instantiation error and
                // yields no solutions.
                executionContext.InstantiationError();
                return Failure();
            }

            // Step 3

            if (!goalArgument.IsCallable)
            {
                // Numbers and other non-callable terms are rejected with a type error before any
                // term is built.
                executionContext.TypeError(ValidTypes.Callable, goalArgument);
                return Failure();
            }

            // Step 4 has been omitted

            // Step 5

            Atom goalAtom;
            IList<Term> goalArguments;

            // Step 6 (not entirely correct, because we do not check whether term is Atom or Compound

            if (goalArgument.IsAtom)
            {
                // A bare atom becomes a goal with no arguments of its own, so only the extra
                // arguments follow it.
                goalAtom = goalArgument.GetAtomName();
                goalArguments = new List<Term>();
            }
            else
            {
                var goalCompound = goalArgument.GetCompound();
                goalAtom = goalCompound.Atom;
                goalArguments = goalCompound.Arguments;
            }

            // Step 7

            var arguments7 = goalArguments.Concat(arguments.Skip(1)).ToList();
            // Goal arguments come first, then the extra ones, so call(foo(a), b, c) builds foo(a,
            // b, c).
            var compound2 = new Compound(goalAtom, arguments7);

            // Step 8

            return executionContext.CallGoal(compound2);
        }
    }
}
