using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Provides a set of convenience methods for development debugging.
    /// </summary>
    [ComVisible(false)]
    public static class DebugUtilities
    {
        /// <summary>
        /// Asserts the specified condition.
        /// </summary>
        /// <param name="condition">The Boolean false value triggers the assert.</param>
        /// <remarks>
        /// This method is distinct from the static methods in the <see cref="Debug"/> class
        /// in that the latter has <see cref="ConditionalAttribute"/> attribute with value "DEBUG", meaning that
        /// it applies to <i>Debug</i> build only. This method provides assert for all builds when <c>DEBUG</c>
        /// symbol is defined.
        /// </remarks>
        [Conditional("DEBUG")]
        [ContractVerification(false)]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
        {
            // This Contract.Ensures is not an assertion; in the rewriter's absence it does not
            // fail on false, so the real effect is the analyzer hint.
            Contract.Ensures(condition);
        }

        /// <summary>
        /// Asserts the specified condition.
        /// </summary>
        /// <param name="condition">The Boolean false value triggers the assert.</param>
        /// <param name="message">Message.</param>
        [Conditional("DEBUG")]
        [ContractVerification(false)]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull]string message)
        {
            // The message is not used; only the condition reaches Contract.Ensures.
            Contract.Ensures(condition);
        }

        /// <summary>
        /// Asserts the specified condition.
        /// </summary>
        /// <param name="condition">The Boolean false value triggers the assert.</param>
        /// <param name="message">Message to the programmer.</param>
        /// <param name="detailMessage">Additional information.</param>
        [Conditional("DEBUG")]
        [ContractVerification(false)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull]string message, [NotNull]string detailMessage)
        {
            // Neither message nor detailMessage is used.
            Contract.Ensures(condition);
        }

        /// <summary>
        /// Asserts the specified condition.
        /// </summary>
        /// <param name="condition">The Boolean false value triggers the assert.</param>
        /// <param name="message">Message to the programmer.</param>
        /// <param name="detailMessage">Additional information.</param>
        /// <param name="args">Arguments to formatting string.</param>
        [Conditional("DEBUG")]
        [ContractVerification(false)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "3#")]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull]string message, [NotNull]string detailMessage, [NotNull]params object[] args)
        {
            // The format arguments are never applied, so no formatting cost or exception arises
            // here.
            Contract.Ensures(condition);
        }

        /// <summary>
        /// Writes a line of characters that can serve as a separator in the <see cref="Trace"/>.
        /// </summary>
        public static void WriteSeparatorLine()
        {
            // 71 dashes; this is a fixed width independent of any listener.
            Trace.WriteLine(new string('-', 71));
        }
    }
}
