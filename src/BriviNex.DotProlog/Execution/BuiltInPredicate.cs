using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Built-in predicate.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Built-in predicates can be implemented efficiently. The host application overrides a specific <c>Invoke</c> method for its arguments.
    /// </para>
    /// <para>
    /// Derived classes override the overloads for the numbers of arguments (zero to nine) they support; the remaining overloads
    /// throw <see cref="InvalidOperationException"/>.
    /// </para>
    /// </remarks>
    public abstract class BuiltInPredicate : Predicate
    {
        /// <summary>
        /// Executes the procedure for given arguments.
        /// </summary>
        /// <param name="arguments">Argument terms.</param>
        /// <param name="executionContext">Execution context.</param>
        /// <returns>
        /// Enumeration of <see cref="Solution"/> instances (possibly empty),
        /// representing the solutions of the goal (i.e. a proof tree).
        /// </returns>
        /// <exception cref="PrologException">Predicate error.</exception>
        [NotNull, Throws(typeof(PrologException))]
        public virtual IEnumerable<Solution> Invoke([NotNull, ItemNotNull] IList<Term> arguments,
            [NotNull] IExecutionContext executionContext)
        {
            // The list itself and each element must be non-null; checking here means the per-arity
            // overloads never see a null slot from a bad goal.
            Always.RequiresAllNotNull(arguments, nameof(arguments));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Dispatch is by count only, so a derived class that supports two arguments must
            // override exactly the two-term overload. A call with an arity the class did not
            // override reaches the base overload and throws InvalidOperationException, not a logic
            // failure.
            switch (arguments.Count)
            {
                case 0:
                    // Zero arguments, e.g. an atom goal, lands here with only the context.
                    return Invoke(executionContext);
                case 1:
                    return Invoke(arguments[0], executionContext);
                case 2:
                    return Invoke(arguments[0], arguments[1], executionContext);
                case 3:
                    return Invoke(arguments[0], arguments[1], arguments[2], executionContext);
                case 4:
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], executionContext);
                case 5:
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], executionContext);
                case 6:
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], arguments[5], executionContext);
                case 7:
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], arguments[5], arguments[6], executionContext);
                case 8:
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], arguments[5], arguments[6], arguments[7], executionContext);
                case 9:
                    // Nine is the highest arity with a dedicated overload; index 8 is the last
                    // argument.
                    return Invoke(arguments[0], arguments[1], arguments[2], arguments[3], arguments[4], arguments[5], arguments[6], arguments[7], arguments[8], executionContext);
                // Ten or more arguments are rejected as NotSupportedException, which differs from
                // the InvalidOperationException raised for a supported count the derived class did
                // not implement. Overriding this public Invoke is the way to accept longer
                // argument lists.
                default:
                    throw new NotSupportedException().SetErrorId("BriviNex.{5E200A21}");
            }
        }

        /// <summary>
        /// Gets predicate properties.
        /// </summary>
        /// <remarks>
        /// This property always returns <see cref="Execution.ProcedureProperties.BuiltInPredicate"/> value.
        /// </remarks>
        public override IProcedureProperties ProcedureProperties => Execution.ProcedureProperties.BuiltInPredicate;

        /// <exception cref="ArgumentNullException"><paramref name="goal"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="executionContext"/> is <c>null</c>.</exception>
        /// <exception cref="PrologException">Predicate error.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        public override IEnumerable<Solution> Execute(Term goal, IExecutionContext executionContext)
        {
            // Execute only unpacks the goal; all argument checks and dispatch happen in Invoke, so
            // overriding Invoke(IList) also changes what Execute does.
            Always.RequiresNotNull(goal, nameof(goal));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Delegate to the handler based on the nr. of arguments
            IList<Term> args = goal.Arguments;
            // Arguments are passed as the goal's list without copying here, so a handler sees the
            // terms in goal order.
            return Invoke(args, executionContext);
        }

        /// <summary>
        /// Executes the procedure for the zero-argument call.
        /// </summary>
        /// <param name="executionContext">Execution context.</param>
        /// <returns>
        /// Enumeration of <see cref="Solution"/> instances, representing the solutions of the goal (i.e. a proof tree).
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="executionContext"/> is <c>null</c>.</exception>
        /// <exception cref="PrologException">Predicate error.</exception>
        /// <remarks>
        /// <para>The <paramref name="executionContext" /> object can be ignored when the predicate's arguments are "ground", i.e. the predicate
        /// performs simple non-backtracking functionality like the <c>writeln/1</c> built-in predicate.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] IExecutionContext executionContext)
        {
            // The context is checked before the throw so a null context reports
            // ArgumentNullException even for an arity the class does not support.
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Reached only when a zero-argument call is dispatched to a class that did not
            // override this overload.
            throw new InvalidOperationException().SetErrorId("BriviNex.{F55A55FC}");
        }

        /// <summary>
        /// Executes the procedure for the one-argument call.
        /// </summary>
        /// <param name="arg1">First argument.</param>
        /// <param name="executionContext">Execution context.</param>
        /// <returns>
        /// Enumeration of <see cref="Solution"/> instances, representing the solutions of the goal (i.e. a proof tree).
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="arg1"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="executionContext"/> is <c>null</c>.</exception>
        /// <exception cref="PrologException">Predicate error.</exception>
        /// <remarks>
        /// <para>The <paramref name="executionContext" /> object can be ignored when the predicate's arguments are "ground", i.e. the predicate
        /// performs simple non-backtracking functionality like the <c>writeln/1</c> built-in predicate.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1,
            [NotNull] IExecutionContext executionContext)
        {
            // Argument checks come before the throw so null input is reported as
            // ArgumentNullException rather than as an unsupported arity.
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Reached only when a one-argument goal is routed to a class that did not override
            // this overload.
            throw new InvalidOperationException().SetErrorId("BriviNex.{FD311C3C}");
        }

        /// <summary>
        /// Executes the procedure for the two-argument call.
        /// </summary>
        /// <param name="arg1">First argument.</param>
        /// <param name="arg2">Second argument.</param>
        /// <param name="executionContext">Execution context.</param>
        /// <returns>
        /// Enumeration of <see cref="Solution"/> instances, representing the solutions of the goal (i.e. a proof tree).
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="arg1"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="arg2"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="executionContext"/> is <c>null</c>.</exception>
        /// <exception cref="PrologException">Predicate error.</exception>
        /// <remarks>
        /// <para>The <paramref name="executionContext" /> object can be ignored when the predicate's arguments are "ground", i.e. the predicate
        /// performs simple non-backtracking functionality like the <c>writeln/1</c> built-in predicate.</para>
        /// </remarks>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2,
            [NotNull] IExecutionContext executionContext)
        {
            // Overrides are expected to keep these checks; the public Invoke already rejects null
            // items, but a derived class may call this overload directly.
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Reached only when a two-argument goal is routed to a class that did not override
            // this overload.
            throw new InvalidOperationException().SetErrorId("BriviNex.{31188C91}");
        }

        /// <summary>
        /// Executes the procedure for the three-argument call; same contract as the smaller
        /// overloads, and the base version throws InvalidOperationException.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3,
            [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            // Each overload carries its own error id, so the id identifies which arity was left
            // unimplemented.
            throw new InvalidOperationException().SetErrorId("BriviNex.{DC01381D}");
        }

        /// <summary>
        /// Executes the procedure for the four-argument call; same contract as the smaller
        /// overloads.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3,
            [NotNull] Term arg4, [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{F4863D16}");
        }

        /// <summary>
        /// Executes the procedure for the five-argument call; same contract as the smaller
        /// overloads.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4,
            [NotNull] Term arg5, [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(arg5, nameof(arg5));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{1A03CF67}");
        }

        /// <summary>
        /// Executes the procedure for the six-argument call; same contract as the smaller
        /// overloads.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4,
            [NotNull] Term arg5, [NotNull] Term arg6, [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(arg5, nameof(arg5));
            Always.RequiresNotNull(arg6, nameof(arg6));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{7AB9064E}");
        }

        /// <summary>
        /// Executes the procedure for the seven-argument call; same contract as the smaller
        /// overloads.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3,
            [NotNull] Term arg4, [NotNull] Term arg5, [NotNull] Term arg6, [NotNull] Term arg7,
            [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(arg5, nameof(arg5));
            Always.RequiresNotNull(arg6, nameof(arg6));
            Always.RequiresNotNull(arg7, nameof(arg7));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{EAEC16FE}");
        }

        /// <summary>
        /// Executes the procedure for the eight-argument call; same contract as the smaller
        /// overloads.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4,
            [NotNull] Term arg5, [NotNull] Term arg6, [NotNull] Term arg7, [NotNull] Term arg8,
            [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(arg5, nameof(arg5));
            Always.RequiresNotNull(arg6, nameof(arg6));
            Always.RequiresNotNull(arg7, nameof(arg7));
            Always.RequiresNotNull(arg8, nameof(arg8));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{B504643D}");
        }

        /// <summary>
        /// Executes the procedure for the nine-argument call, the largest arity dispatched by the
        /// public Invoke.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        protected virtual IEnumerable<Solution> Invoke([NotNull] Term arg1, [NotNull] Term arg2, [NotNull] Term arg3, [NotNull] Term arg4,
            [NotNull] Term arg5, [NotNull] Term arg6, [NotNull] Term arg7, [NotNull] Term arg8, [NotNull] Term arg9,
            [NotNull] IExecutionContext executionContext)
        {
            Always.RequiresNotNull(arg1, nameof(arg1));
            Always.RequiresNotNull(arg2, nameof(arg2));
            Always.RequiresNotNull(arg3, nameof(arg3));
            Always.RequiresNotNull(arg4, nameof(arg4));
            Always.RequiresNotNull(arg5, nameof(arg5));
            Always.RequiresNotNull(arg6, nameof(arg6));
            Always.RequiresNotNull(arg7, nameof(arg7));
            Always.RequiresNotNull(arg8, nameof(arg8));
            Always.RequiresNotNull(arg9, nameof(arg9));
            Always.RequiresNotNull(executionContext, nameof(executionContext));

            throw new InvalidOperationException().SetErrorId("BriviNex.{EAAE0B06}");
        }
    }
}
