using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.DotProlog.Code.Extensions;
using BriviNex.DotProlog.Terms;
using Annotations = BriviNex.BaseLib.Annotations;
using Diagnostics = BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Execution.Extensions
{
    /// <summary>
    /// Contains extension methods for the <see cref = "IEngine" /> interface.
    /// </summary>
    public static class IEngineExtension
    {
        /// <summary>
        /// Calls a goal, or sequence of goals, on this <see cref = "Prolog" /> engine.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goalSequence">
        /// Sequence of callable terms represent one or more <see cref = "Prolog" /> goals.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// Other process (thread) are adding to this collection; consumers
        /// should enumerate this collection in real time.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goalSequence" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [NotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static IEnumerable<Solution> Call([NotNull] this IEngine engine, [NotNull] IEnumerable<Term> goalSequence)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goalSequence, nameof(goalSequence));

            // The sequence is folded into one goal term by ToPrologGoal. The engine's own
            // ServiceProvider is used, so this overload behaves like passing
            // engine.ServiceProvider explicitly.
            return engine.Call(goalSequence.ToPrologGoal(), engine.ServiceProvider);
        }

        /// <summary>
        /// Calls a goal, or sequence of goals, on this <see cref = "Prolog" /> engine.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goalSequence">
        /// Sequence of callable terms represent one or more <see cref = "Prolog" /> goals.
        /// </param>
        /// <param name = "serviceProvider">
        /// The service provider to be used when the environment is created.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// Other process (thread) are adding to this collection; consumers
        /// should enumerate this collection in real time.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goalSequence" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "serviceProvider" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [NotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static IEnumerable<Solution> Call([NotNull] this IEngine engine, [NotNull] IEnumerable<Term> goalSequence, [NotNull] IServiceProvider serviceProvider)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goalSequence, nameof(goalSequence));
            Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            // The explicit provider replaces engine.ServiceProvider for this call only.
            return engine.Call(goalSequence.ToPrologGoal(), serviceProvider);
        }

        /// <summary>
        /// Calls a goal on this <see cref = "Prolog" /> engine.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goal">
        /// Callable term represents a <see cref = "Prolog" /> goal.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// Other process (thread) are adding to this collection; consumers
        /// should enumerate this collection in real time.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goal" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [NotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static IEnumerable<Solution> Call([NotNull] this IEngine engine, [NotNull] Term goal)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goal, nameof(goal));
            // Callability is checked before anything is handed to the engine. A non-callable goal,
            // such as a number or an unbound variable, is rejected here with this message instead
            // of failing deeper inside execution.
            Diagnostics.Always.Requires(goal.IsCallable, "Prolog goal must be a callable term (either an atom or a compound term).");

            // Uses the engine's own ServiceProvider; pass a provider explicitly to use a different
            // one.
            return engine.Call(goal, engine.ServiceProvider);
        }

        /// <summary>
        /// Calls a goal on this <see cref = "Prolog" /> engine.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goal">
        /// Callable term represents a <see cref = "Prolog" /> goal.
        /// </param>
        /// <param name = "serviceProvider">
        /// The service provider to be used when the environment is created.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// Other process (thread) are adding to this collection; consumers
        /// should enumerate this collection in real time.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goal" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "serviceProvider" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [NotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static IEnumerable<Solution> Call([NotNull] this IEngine engine, [NotNull] Term goal, [NotNull] IServiceProvider serviceProvider)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goal, nameof(goal));
            Diagnostics.Always.Requires(goal.IsCallable, "Prolog goal must be a callable term (either an atom or a compound term).");
            Diagnostics.Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            // An execution context is requested from the engine for this provider and this goal on
            // every call. Callers that already hold a context should use the IExecutionContext
            // overload instead.
            var executionContext = engine.CreateExecutionContext(serviceProvider, goal);
            return engine.Call(goal, executionContext);
        }

        /// <summary>
        /// Calls a goal on this <see cref = "Prolog" /> engine.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goal">
        /// Callable term represents a <see cref = "Prolog" /> goal.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for creating a new predicate call environment.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// Other process (thread) are adding to this collection; consumers
        /// should enumerate this collection in real time.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goal" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [NotNull, ItemNotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static IEnumerable<Solution> Call([NotNull] this IEngine engine, [NotNull] Term goal, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goal, nameof(goal));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));
            // A context created by another engine is refused. The comparison is
            // executionContext.Engine == engine, evaluated before any goal runs.
            Diagnostics.Always.Requires(executionContext.Engine == engine, "Prolog execution context does not belong to this engine.");

            // This method is not an iterator, so the checks above run at call time, while the goal
            // itself runs only as the result is enumerated. TakeWhile ends the stream at the first
            // null coming from CallTransparentToCut. Callers therefore never see a null item, and
            // nothing after that null is requested.
            return engine.CallTransparentToCut(goal, executionContext).TakeWhile(result => result != null);
        }

        /// <summary>
        /// Calls a goal on this <see cref = "Prolog" /> engine and succeeds when it succeeds for the first time.
        /// </summary>
        /// <param name = "engine">
        /// <see cref = "Prolog" /> engine to operate on.
        /// </param>
        /// <param name = "goal">
        /// Callable term represents a <see cref = "Prolog" /> goal.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for creating a new predicate call environment.
        /// </param>
        /// <returns>
        /// Results of the query as a collection of <see cref = "Solution" />s.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "engine" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "goal" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(PrologException))]
        public static Solution Succeeds([NotNull] this IEngine engine, [NotNull] Term goal, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(engine, nameof(engine));
            Diagnostics.Always.RequiresNotNull(goal, nameof(goal));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // The first result wins. Returning from inside foreach disposes the enumerator, so no
            // further solutions are requested from the engine.
            foreach (var result in engine.Call(goal, executionContext))
                return result;

            // An empty result means the goal failed. That failure is encoded as null, the same
            // encoding SemiDeterministicPredicate.False uses.
            return null;
        }
    }
}
