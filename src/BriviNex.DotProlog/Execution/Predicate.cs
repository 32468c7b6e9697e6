using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Predicate.
    /// </summary>
    public abstract class Predicate : IPredicate, IProcedure
    {
        #region Static methods

        /// <summary>
        /// Returns a solutions enumerator that indicates logical failure.
        /// </summary>
        [NotNull]
        public static IEnumerable<Solution> Failure()
        {
            // An empty sequence means the goal has no solutions, which is logical failure rather
            // than an error.
            return Array.Empty<Solution>();
        }

        /// <summary>
        /// Returns a singleton solutions enumerator containing zero-length solution (i.e. a "yes" answer).
        /// </summary>
        [NotNull]
        public static IEnumerable<Solution> Success()
        {
            // One empty solution means the goal succeeded once without binding any variable.
            return Success(Solution.Empty);
        }

        /// <summary>
        /// Returns a singleton solutions enumerator with a given solution.
        /// </summary>
        /// <param name="solution">Solution to wrap with the enumerator; cannot be <c>null</c>.</param>
        [NotNull]
        public static IEnumerable<Solution> Success([NotNull, ItemNotNull] Solution solution)
        {
            // The cast makes the check run over the solution's items, so both the solution and
            // each of its entries must be non-null.
            Always.RequiresAllNotNull((IEnumerable) solution, nameof(solution));

            // A one-element array yields exactly one answer, so backtracking into it finds no
            // further solutions.
            return new[] { solution };
        }

        /// <summary>
        /// Returns an appropriate solutions enumerator in a success/failure scenario.
        /// </summary>
        [NotNull]
        public static IEnumerable<Solution> SuccessOrFailure(bool success)
        {
            // True gives one empty solution, false gives none.
            return success ? Success() : Failure();
        }

        /// <summary>
        /// Returns an appropriate solutions enumerator in a success/failure scenario.
        /// </summary>
        [NotNull]
        public static IEnumerable<Solution> SuccessOrFailure(
            [CanBeNull, ItemNotNull] Solution solution)
        {
            // Null is allowed and means failure; a non-null solution must still have no null
            // items.
            Always.RequiresNullOrAllNotNull((IEnumerable) solution, nameof(solution));

            return solution == null ? Failure() : Success(solution);
        }

        #endregion

        #region Interface IPredicate

        /// <summary>
        /// Gets predicate properties.
        /// </summary>
        public abstract IProcedureProperties ProcedureProperties { get; }

        /// <summary>
        /// Executes the predicate for a given goal.
        /// </summary>
        /// <param name="goal">Goal to prove.</param>
        /// <param name="executionContext">Execution context.</param>
        /// <returns>
        /// An enumeration of <see cref="Solution"/> instances, representing the solutions of the goal (i.e. a proof tree).
        /// It represents backtracking if more calls are performed on the enumeration.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="goal"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="executionContext"/> is <c>null</c>.</exception>
        /// <exception cref="PrologException">Predicate error.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        public abstract IEnumerable<Solution> Execute(Term goal, IExecutionContext executionContext);

        #endregion
    }
}
