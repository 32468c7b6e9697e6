using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Predicates;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents a control construct that can take part in the execution.
    /// </summary>
    public class ControlConstruct : IControlConstruct
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlConstruct([NotNull] Func<Term, IExecutionContext, IEnumerable<Solution>> executeFunc, [NotNull] IList<int>
            goalArgumentIndexes)
        {
            // Wraps a delegate as a procedure; the indexes list which goal arguments are
            // themselves goals, for example 0 and 1 for ','/2.
            Always.RequiresNotNull(executeFunc, nameof(executeFunc));
            Always.RequiresNotNull(goalArgumentIndexes, nameof(goalArgumentIndexes));

            // The index list is stored as given, not copied, so changes made to it later by the
            // caller show through.
            ExecuteFunc = executeFunc;
            GoalArgumentIndexes = goalArgumentIndexes;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlConstruct([NotNull] Func<Term, IExecutionContext, IEnumerable<Solution>> executeFunc)
            : this(Always.PassThroughNonNull(executeFunc, nameof(executeFunc)), Array.Empty<int>())
        {
        }

        /// <summary>
        /// Execution function.
        /// </summary>
        /// <value>
        /// The execution function.
        /// </value>
        [NotNull]
        public Func<Term, IExecutionContext, IEnumerable<Solution>> ExecuteFunc { get; }

        /// <summary>
        /// Goal argument indexes.
        /// </summary>
        /// <value>
        /// The goal argument indexes.
        /// </value>
        public IList<int> GoalArgumentIndexes { get; }

        /// <summary>
        /// Gets the procedure properties.
        /// </summary>
        /// <value>
        /// Procedure properties.
        /// </value>
        public IProcedureProperties ProcedureProperties => Execution.ProcedureProperties.ControlConstruct;

        /// <summary>
        /// Executes the goal.
        /// </summary>
        /// <param name="goal">The goal to execute.</param>
        /// <param name="executionContext">The execution context in which to execute the goal.</param>
        /// <returns>
        /// Enumerates solutions.
        /// </returns>
        public IEnumerable<Solution> Execute(Term goal, IExecutionContext executionContext)
        {
            Always.RequiresNotNull(goal, nameof(goal));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // The delegate runs with no check of its result; because solutions come back as an
            // enumeration, work is likely deferred until the caller enumerates.
            return ExecuteFunc(goal, executionContext);
        }
    }
}
