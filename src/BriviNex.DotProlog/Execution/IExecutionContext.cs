using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// An execution context.
    /// </summary>

    public interface IExecutionContext
    {
        /// <summary>
        /// Gets the engine.
        /// </summary>

        [NotNull]
        IEngine Engine { get; }

        /// <summary>
        /// Gets the goal.
        /// </summary>

        [NotNull]
        Term Goal { get; }

        /// <summary>
        /// Gets the invocation number.
        /// </summary>

        long InvocationNumber { get; }

        /// <summary>
        /// Gets the parent execution context, if any.
        /// </summary>
        /// <value>
        /// The execution context of the parent goal
        /// (or null if this is the query).
        /// </value>

        [CanBeNull]
        IExecutionContext Parent { get; }

        /// <summary>
        /// Gets the service provider.
        /// </summary>

        [NotNull]
        IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Backtracks into the specified solution.
        /// </summary>
        /// <param name="solution">The solution.</param>

        void Backtrack([NotNull] [ItemNotNull] Solution solution);

        /// <summary>
        /// Executes the procedure.
        /// </summary>
        /// <param name="procedure">The procedure to be executed.</param>
        /// <returns>
        /// A sequence of solutions.
        /// </returns>
        /// <exception cref="UndefinedPrologException">
        /// The procedure is undefined.
        /// </exception>
        /// <exception cref="InstantiationErrorPrologException">
        /// A procedure argument is not sufficiently instantiated.
        /// </exception>
        /// <exception cref="TypeErrorPrologException">
        /// A procedure argument is of a wrong type.
        /// </exception>
        /// <exception cref="DomainErrorPrologException">
        /// A procedure argument is of a wrong domain.
        /// </exception>
        /// <exception cref="ExistenceErrorPrologException">
        /// A procedure argument is not existent.
        /// </exception>

        [NotNull]
        [Throws(typeof(PrologException))]
        IEnumerable<Solution> ExecuteProcedure([NotNull] IProcedure procedure);

        /// <summary>
        /// Raises an error.
        /// </summary>
        /// <param name="errorTerm">The error term.</param>
        [Throws(typeof(PrologException))]
        void RaiseError([NotNull] Term errorTerm);

        /// <summary>
        /// Occurs when the execution reaches the specified port.
        /// </summary>

        event EventHandler<PortReachedEventArgs> PortReached;
    }
}
