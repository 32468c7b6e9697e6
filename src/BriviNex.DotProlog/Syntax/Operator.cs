using System;
using System.Globalization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Syntax.Extensions;
using JetBrains.Annotations;

namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Represents an operator (in the ISO standard sense).
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    /// <remarks>
    /// <para>
    /// Instances of this class are immutable.
    /// </para>
    /// </remarks>
    public class Operator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Operator" /> class.
        /// </summary>
        /// <param name="priority">An integer specifying the priority of the operator.</param>
        /// <param name="specifier">A value of the <see cref="OperatorSpecifier" /> enumeration
        /// specifying the operator class and associativity.</param>
        /// <param name="name">A string specifying the operator name.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="priority" /> is not valid.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="name" /> is null.
        /// </exception>
        public Operator(int priority, OperatorSpecifier specifier, [NotNull] string name)
        {
            // Check arguments
            Always.Requires<ArgumentOutOfRangeException>(IsValidPriority(priority), nameof(priority));
            // The priority check runs before the null check, so a call with both a bad priority
            // and a null name reports the priority.
            Always.RequiresNotNull(name, nameof(name));

            // Body
            this.Name = name;
            // All three properties are set only here and have no setters, which is what keeps
            // instances immutable.
            this.Priority = priority;
            // The specifier is not validated here; an undefined value is accepted now and only
            // fails later when Class is read.
            this.Specifier = specifier;
        }

        /// <summary>
        /// Returns a value indicating whether the specified value is a valid operator priority.
        /// </summary>
        /// <param name="priority">A value to examine, as a signed integer.</param>
        /// <returns>
        /// True if the value is a valid operator priority, false otherwise.
        /// Values 1-1200 are valid.
        /// </returns>
        [MustUseReturnValue, Pure]
        public static bool IsValidPriority(int priority)
        {
            // Body
            return (1 <= priority) && (priority <= 1200);
        }

        /// <summary>
        /// Gets the operator class implied by the <see cref="Specifier" />.
        /// </summary>
        public OperatorClass Class
        {
            // This throws ArgumentException for a specifier outside the seven defined values, so
            // Class is not safe to read on such an instance.
            get { return this.Specifier.GetClass(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is left-associative.
        /// </summary>
        public bool LeftAssociative
        {
            // Only the y on the left side counts here; yfx is left-associative, while xfy and fy
            // are not.
            get { return (this.Specifier == OperatorSpecifier.Yf) || (this.Specifier == OperatorSpecifier.Yfx); }
        }

        /// <summary>
        /// Gets the precedence of the left operand, in the sense of the ISO standard.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Precedence is the maximum allowed priority of an operand on given side. For instance,
        /// the left precedence of <c>yf</c> or <c>yfx</c> equals the <see cref="Priority" />,
        /// whereas for other specifiers it is one less than the priority.
        /// </para>
        /// <para>
        /// The precedence of right operand is defined at <see cref="RightPrecedence" />.
        /// </para>
        /// </remarks>
        public int LeftPrecedence
        {
            // For example, yfx at priority 500 gives a left precedence of 500, so a + b + c nests
            // to the left, while xfx at 700 gives 699.
            get { return this.LeftAssociative ? this.Priority : this.Priority - 1; }
        }

        /// <summary>
        /// Gets the name of this operator.
        /// </summary>
        [NotNull]
        public string Name { get; }

        /// <summary>
        /// Gets the priority of this operator.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Operator priority is a positive integer smaller than or equal to 1200.
        /// </para>
        /// </remarks>
        public int Priority { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is right-associative.
        /// </summary>
        public bool RightAssociative
        {
            // This mirrors LeftAssociative, with the y on the right side: xfy at 1000 lets a comma
            // operand itself be a comma term.
            get { return (this.Specifier == OperatorSpecifier.Fy) || (this.Specifier == OperatorSpecifier.Xfy); }
        }

        /// <summary>
        /// Gets the precedence of the right operand, in the sense of the ISO standard.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For the explanation of the terminology, see comments at <see cref="LeftPrecedence" />.
        /// </para>
        /// </remarks>
        public int RightPrecedence
        {
            // For example, xfy at 200 gives a right precedence of 200, whereas xfx at 200 gives
            // 199. Priority is at least 1, so the result is never below 0.
            get { return this.RightAssociative ? this.Priority : this.Priority - 1; }
        }

        /// <summary>
        /// Gets the specifier of this operator.
        /// </summary>
        /// <value>
        /// A value of the <see cref="OperatorSpecifier" /> specifying the operator class and associativity.
        /// </value>
        public OperatorSpecifier Specifier { get; }

        /// <summary>
        /// Returns a string representation of this object. The returned value is an invariant culture's
        /// string identification of the priority, specifier and name.
        /// </summary>
        /// <returns>
        /// A string representation of this object. The value is suitable for debugging and troubleshooting purposes, and not for end-user display.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Code
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", this.Priority, this.Specifier, this.Name);
        }
    }
}
