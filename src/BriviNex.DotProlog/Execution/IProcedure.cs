using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A Prolog procedure.
    /// </summary>

    public interface IProcedure
    {
        /// <summary>
        /// Gets the procedure properties.
        /// </summary>

        [NotNull]
        IProcedureProperties ProcedureProperties { get; }

        /// <summary>

        /// Executes the procedure.
        /// </summary>
        /// <param name="goal">The goal.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>
        /// An IEnumerable.
        /// </returns>
        /// <exception cref="InstantiationErrorPrologException">
        /// Too few goal argument is not sufficiently instantiated.
        /// </exception>
        /// <exception cref="TypeErrorPrologException">
        /// A goal argument is of a wrong type.
        /// </exception>
        /// <exception cref="DomainErrorPrologException">
        /// A goal argument is of a wrong domain.
        /// </exception>
        /// <exception cref="ExistenceErrorPrologException">
        /// A goal argument is not existent.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// goal is <see langword="null"/>.
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        IEnumerable<Solution> Execute([NotNull] Term goal, [NotNull] IExecutionContext executionContext);
    }
}
