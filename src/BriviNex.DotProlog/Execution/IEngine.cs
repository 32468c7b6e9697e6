using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Evaluation;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// An execution engine for Prolog.
    /// </summary>

    public interface IEngine : IDisposable
    {
        /// <summary>
        /// Calls a goal with cut ignored.
        /// </summary>
        /// <param name="term">The goal to be called.</param>
        /// <param name="executionContext">The execution context.</param>
        /// <returns>An enumerable sequence of solutions.</returns>

        [NotNull]
        [ItemCanBeNull]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(PrologException))]
        IEnumerable<Solution> CallTransparentToCut([NotNull] Term term, [NotNull] IExecutionContext executionContext);

        /// <summary>
        /// Creates a new execution context.
        /// </summary>
        /// <param name="serviceProvider">The service provider to be available in the new execution context
        /// (but note that it will not be available as term evaluation context or in ISO error variable message).</param>
        /// <param name="goal">The initial goal to be called.</param>
        /// <returns>A new execution context.</returns>

        [NotNull]
        [Throws(typeof(ObjectDisposedException))]
        IExecutionContext CreateExecutionContext([NotNull] IServiceProvider serviceProvider, [NotNull] Term goal);

        /// <summary>
        /// Gets the compiled program.
        /// </summary>
        [NotNull]
        IProgram Program { get; }

        /// <summary>
        /// Gets the mutable environment.
        /// </summary>
        [NotNull]
        IEnvironment Environment { get; }

        /// <summary>
        /// Gets the evaluator.
        /// </summary>
        [NotNull]
        IEvaluator Evaluator { get; }

        /// <summary>

        /// Gets the service provider.
        /// </summary>

        [NotNull]
        IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Gets the syntax provider.
        /// </summary>
         [NotNull]
        ISyntaxProvider SyntaxProvider { get; }
    }
}
