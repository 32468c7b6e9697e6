using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Terms;
using BriviNex.DotProlog.Terms.Extensions;

namespace BriviNex.DotProlog.Evaluation
{
    /// <summary>
    /// Evaluates an arithmetical expression into a Prolog value.
    /// </summary>
    internal class Evaluator: IEvaluator
    {
        /// <summary>
        /// Evaluates an arithmetical expression into a Prolog value.
        /// </summary>
        /// <param name="term">
        /// A Prolog term representing the arithmetical expression.
        /// </param>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// This is typically only needed for its purpose as an exception argument.
        /// </param>
        /// <returns>
        /// A Prolog term object or <c>null</c>.
        /// </returns>
        public Term Evaluate(Term term, IExecutionContext executionContext)
        {
            // Numbers evaluate to themselves, which also ends the recursion for nested
            // expressions.
            if (term.IsNumber)
                return term;
            if (term.IsCompound)
            {
                Compound expression = term.GetCompound();

                // Each binary operator evaluates its left operand before its right, and a null
                // from either side is passed up at once without evaluating the rest.
                if (expression.Functor == new Functor("*", 2))
                {
                    Term left = this.Evaluate(expression.GetArgument(0), executionContext);
                    if (left == null)
                        return null;
                    Term right = this.Evaluate(expression.GetArgument(1), executionContext);
                    if (right == null)
                        return null;
                    // The operands are already evaluated numbers here, but Mul, Sub and Add read
                    // them as integers only.
                    return this.Mul(left, right, executionContext);
                }

                if (expression.Functor == new Functor("-", 2))
                {
                    Term left = this.Evaluate(expression.GetArgument(0), executionContext);
                    if (left == null)
                        return null;
                    Term right = this.Evaluate(expression.GetArgument(1), executionContext);
                    if (right == null)
                        return null;
                    return this.Sub(left, right, executionContext);
                }

                if (expression.Functor == new Functor("+", 2))
                {
                    Term left = this.Evaluate(expression.GetArgument(0), executionContext);
                    if (left == null)
                        return null;
                    Term right = this.Evaluate(expression.GetArgument(1), executionContext);
                    if (right == null)
                        return null;
                    return this.Add(left, right, executionContext);
                }

                // A compound with any other functor, including other arities of these symbols, is
                // not handled and throws.
                throw new System.NotImplementedException().SetErrorId("BriviNex.{BFDE15CF}");
            }
            // Atoms, variables and other non-number, non-compound terms are not evaluated and
            // throw.
            throw new System.NotImplementedException().SetErrorId("BriviNex.{DF998F67}");
        }

        /// <summary>
        /// Adds two Prolog terms.
        /// </summary>
        /// <param name="left">
        /// The augend, a Prolog term.
        /// </param>
        /// <param name="right">
        /// The addend, a Prolog term.
        /// </param>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// This is typically only needed for its purpose as an exception argument.
        /// </param>
        /// <returns>
        /// A Prolog term as the sum or null.
        /// </returns>
        [CanBeNull]
        private Term Add([NotNull] Term left, [NotNull] Term right, [NotNull] IExecutionContext executionContext)
        {
            // Integer addition on the values read from the terms; the sum is built as a new
            // PInteger, e.g. 2 + 3 gives 5. The execution context is not used.
            return new PInteger(left.GetIntegerValue() + right.GetIntegerValue());
        }

        /// <summary>
        /// Multiplies two Prolog terms.
        /// </summary>
        /// <param name="left">
        /// The multiplier, a Prolog term.
        /// </param>
        /// <param name="right">
        /// The multiplicand, a Prolog term.
        /// </param>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// This is typically only needed for its purpose as an exception argument.
        /// </param>
        /// <returns>
        /// A Prolog term as the product or null.
        /// </returns>
        [CanBeNull]
        private Term Mul([NotNull] Term left, [NotNull] Term right, [NotNull] IExecutionContext executionContext)
        {
            // Integer product of the two values, e.g. 4 * 6 gives 24; the execution context is not
            // used.
            return new PInteger(left.GetIntegerValue() * right.GetIntegerValue());
        }

        /// <summary>
        /// Subtracts two Prolog terms.
        /// </summary>
        /// <param name="left">
        /// The minued, a Prolog term.
        /// </param>
        /// <param name="right">
        /// The subtrahend, a Prolog term.
        /// </param>
        /// <param name="executionContext">
        /// The <see cref="IExecutionContext"/> object.
        /// This is typically only needed for its purpose as an exception argument.
        /// </param>
        /// <returns>
        /// A Prolog term as the difference or null.
        /// </returns>
        [CanBeNull]
        private Term Sub([NotNull] Term left, [NotNull] Term right, [NotNull] IExecutionContext executionContext)
        {
            // Left minus right, so the order of the operands matters: 7 - 2 gives 5, while 2 - 7
            // gives -5.
            return new PInteger(left.GetIntegerValue() - right.GetIntegerValue());
        }
    }
}
