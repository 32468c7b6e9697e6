using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.DotProlog.Terms;
using Annotations = BriviNex.BaseLib.Annotations;
using Diagnostics = BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// SemiDeterministic <see cref = "Prolog" /> predicate overloads.
    /// </summary>
    /// <remarks>
    /// SemiDeterministic predicate is one that either succeeds (with one solution) or fails.
    /// All its arguments need to be fully specified and/or bound.
    /// </remarks>
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SemiDeterministicPredicate : BuiltInPredicate
    {
        // Auxiliary methods

        /// <summary>
        /// Returns a <see cref = "Solution" /> written in Prolog notation to represent
        /// the predicate failing (no solution).
        /// </summary>
        /// <returns>
        /// A <see cref = "Solution" /> written in Prolog notation to represent "false[false]",
        /// i.e. the predicate failing (no solution).
        /// </returns>
        [CanBeNull, ItemNotNull]
        public static Solution False()
        {
            // Failure is encoded as null, not as an empty solution. Every Invoke overload tests
            // the result of Perform against null, so returning Solution.Empty here would turn a
            // failure into a success.
            return null;
        }

        /// <summary>
        /// Returns a <see cref = "Solution" /> written in Prolog notation to represent
        /// the predicate succeeding (with one solution).
        /// </summary>
        /// <returns>
        /// A <see cref = "Solution" /> written in Prolog notation to represent "true[successful]",
        /// i.e. the predicate succeeding (with one solution).
        /// </returns>
        [NotNull, ItemNotNull]
        public static Solution True()
        {
            // Success with no new bindings. Solution.Empty is a real, non-null solution, so the
            // calling Invoke yields it once and later passes it to Backtrack like any other
            // solution.
            return Solution.Empty;
        }

        /// <summary>
        /// Returns a <see cref = "Solution" /> written in Prolog notation to represent
        /// the predicate succeeding (one solution) or failing (no solution) based on the
        /// value of an argument.
        /// </summary>
        /// <param name = "success">
        /// Determines whether the predicate succeeded or failed.
        /// </param>
        /// <returns>
        /// A <see cref = "Solution" /> written in Prolog notation to represent "true[successful]",
        /// i.e. the predicate succeeding (with one solution) when <paramref name = "success" /> is <c>true</c>
        /// or "false[false]", i.e. the predicate failing (no solution) when <paramref name = "success" />
        /// is <c>false</c>.
        /// </returns>
        [CanBeNull, ItemNotNull]
        public static Solution TrueOrFalse(bool success)
        {
            // Maps onto the same null / Solution.Empty pair as False and True. A Perform override
            // can therefore end with "return TrueOrFalse(condition);" and still keep the rule that
            // null means failure.
            if (success == false)
                return False();

            return True();
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(IExecutionContext executionContext)
        {
            // This is an iterator method, so this check and everything below it run only when the
            // caller starts enumerating. A null context is reported on the first MoveNext, not
            // when Invoke is called.
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // No arguments
            var solution = Solution.Empty;
            // The zero-argument Perform reports only success or failure as a bool and has no way
            // to add bindings. The yielded solution is therefore always the empty one, and it is
            // yielded at most once.
            if (Perform(executionContext))
                yield return solution;
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [Annotations.Throws(typeof(PrologException))]
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, IExecutionContext executionContext)
        {
            // These checks are what let a Perform override rely on non-null arguments without
            // repeating them. As with any iterator, they are deferred until enumeration starts.
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Perform runs once per enumeration. Enumerating the returned sequence a second time
            // runs the predicate again from scratch.
            var solution = Perform(arg1, executionContext);
            // Null from Perform means failure, and the sequence ends empty. Any non-null value,
            // Solution.Empty included, is the one and only success.
            if (solution != null)
            {
                yield return solution;
                // The iterator resumes here only when the consumer asks for a next solution, which
                // is the backtracking step into this predicate. Backtrack then receives the exact
                // solution object that was yielded, and the sequence ends without a second item.
                // If the enumerator is disposed right after the first item instead, this line is
                // never reached.
                executionContext.Backtrack(solution);
            }
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // The arity must match the Perform the subclass overrides. The base two-argument
            // Perform throws InvalidOperationException, so a predicate called with two arguments
            // but overriding only another arity fails on its first call.
            var solution = Perform(arg1, arg2, executionContext);
            if (solution != null)
            {
                yield return solution;
                // Same timing as in the one-argument overload: reached only when a second solution
                // is requested, and never reached after a dispose that follows the first item.
                executionContext.Backtrack(solution);
            }
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, Term arg3, IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Only the three-argument Perform is consulted here. Overriding a different arity does
            // not make a three-argument call succeed.
            var solution = Perform(arg1, arg2, arg3, executionContext);
            if (solution != null)
            {
                yield return solution;
                // Backtrack gets the same instance that was yielded, so a Perform override should
                // return a solution it does not touch again afterwards.
                executionContext.Backtrack(solution);
            }
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, Term arg3, Term arg4, IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // A non-null Perform result is yielded unchanged; no merging with earlier bindings
            // happens in this class.
            var solution = Perform(arg1, arg2, arg3, arg4, executionContext);
            if (solution != null)
            {
                yield return solution;
                // Reached only on a request for a next solution. Without that request, the yielded
                // solution is never passed to Backtrack.
                executionContext.Backtrack(solution);
            }
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "arg5">
        /// 5th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg5" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, Term arg3, Term arg4, Term arg5, IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(arg5, nameof(arg5));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Because these overrides are sealed, a subclass cannot change the
            // yield-once-then-Backtrack shape; it customises behaviour only through Perform.
            var solution = Perform(arg1, arg2, arg3, arg4, arg5, executionContext);
            if (solution != null)
            {
                yield return solution;
                // As in the other arities, this runs only if enumeration resumes after the single
                // yielded solution.
                executionContext.Backtrack(solution);
            }
        }

        /// <summary>
        /// The actual implementation of calling this <see cref = "Prolog" /> predicate with pre-built environment.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "arg5">
        /// 5th argument.
        /// </param>
        /// <param name = "arg6">
        /// 6th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Collection of <see cref = "Solution" />s, if any.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg5" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg6" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        protected sealed override IEnumerable<Solution> Invoke(Term arg1, Term arg2, Term arg3, Term arg4, Term arg5, Term arg6, IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(arg5, nameof(arg5));
            Diagnostics.Always.RequiresNotNull(arg6, nameof(arg6));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Six is the highest arity this class handles. Each arity has its own Invoke and
            // Perform pair, and none forwards to another.
            var solution = Perform(arg1, arg2, arg3, arg4, arg5, arg6, executionContext);
            if (solution != null)
            {
                yield return solution;
                // Reached only when a further solution is requested after this one.
                executionContext.Backtrack(solution);
            }
        }

        // Perform methods

        /// <summary>
        /// Performs the code of this predicate.
        /// </summary>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// <c>true</c> if the predicate succeeded, <c>false</c> if it failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual bool Perform([NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // The base implementation means "this arity is not supported". The null check above
            // runs first, so a null context still surfaces as ArgumentNullException rather than
            // InvalidOperationException. Unlike the other Perform overloads, this one returns a
            // bool, not a Solution.
            throw new InvalidOperationException().SetErrorId("BriviNex.{A7D2A53A}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Subclasses taking one argument must override this. Reaching the base version always
            // throws once the argument checks have passed.
            throw new InvalidOperationException().SetErrorId("BriviNex.{7B7E7D3E}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Reached only when the subclass did not override the two-argument form. Any null
            // argument is rejected before the throw.
            throw new InvalidOperationException().SetErrorId("BriviNex.{1A5CCBEE}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Unsupported arity for this subclass. The error id is a fixed constant, distinct for
            // each arity, so the failing overload can be told apart.
            throw new InvalidOperationException().SetErrorId("BriviNex.{CC727B32}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Four-argument calls land here unless overridden. An override should return null for
            // failure and a non-null solution for success, never throw to signal plain failure.
            throw new InvalidOperationException().SetErrorId("BriviNex.{8E0F6823}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "arg5">
        /// 5th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg5" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4, [NotNull] Term arg5, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(arg5, nameof(arg5));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Base behaviour for five arguments: always throws after validating the arguments.
            throw new InvalidOperationException().SetErrorId("BriviNex.{51E21CB1}");
        }

        /// <summary>
        /// Performs the code of this predicate once.
        /// </summary>
        /// <param name = "arg1">
        /// 1st argument.
        /// </param>
        /// <param name = "arg2">
        /// 2nd argument.
        /// </param>
        /// <param name = "arg3">
        /// 3rd argument.
        /// </param>
        /// <param name = "arg4">
        /// 4th argument.
        /// </param>
        /// <param name = "arg5">
        /// 5th argument.
        /// </param>
        /// <param name = "arg6">
        /// 6th argument.
        /// </param>
        /// <param name = "executionContext">
        /// Execution context to be used for conducting the predicate.
        /// </param>
        /// <returns>
        /// Solution or <see langword = "null" /> if the predicate failed.
        /// </returns>
        /// <exception cref = "System.ArgumentNullException">
        /// <paramref name = "arg1" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg2" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg3" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg4" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg5" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "arg6" /> is <see langword = "null" />.
        /// or
        /// <paramref name = "executionContext" /> is <see langword = "null" />.
        /// </exception>
        /// <exception cref = "PrologException" />
        [CanBeNull, ItemNotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        [Annotations.Throws(typeof(PrologException))]
        protected virtual Solution Perform([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4, [NotNull] Term arg5, [NotNull] Term arg6, [NotNull] IExecutionContext executionContext)
        {
            Diagnostics.Always.RequiresNotNull(arg1, nameof(arg1));
            Diagnostics.Always.RequiresNotNull(arg2, nameof(arg2));
            Diagnostics.Always.RequiresNotNull(arg3, nameof(arg3));
            Diagnostics.Always.RequiresNotNull(arg4, nameof(arg4));
            Diagnostics.Always.RequiresNotNull(arg5, nameof(arg5));
            Diagnostics.Always.RequiresNotNull(arg6, nameof(arg6));
            Diagnostics.Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Base behaviour for six arguments: always throws after validating the arguments.
            throw new InvalidOperationException().SetErrorId("BriviNex.{5421563E}");
        }
    }
}
