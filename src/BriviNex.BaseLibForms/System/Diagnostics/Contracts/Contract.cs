namespace System.Diagnostics.Contracts
{
    /// <summary>
    /// Provides stubs for Code Contracts methods that are compiled only if needed. Use these methods:
    /// * At the beginning of method, to describe method's contract by help of Requires/Ensures. Here, you define:
    ///     ** What preconditions must be valid when a method is called.
    ///     ** What are guaranteed results of the method.
    /// * Inside the method body, to point to unexpected conditions, by help of Assume/Requires.
    /// * At the end of a constructor, to describe class invariant by help of Invariant. Here you verify
    ///   that the constructor established all necessary class' properties.
    /// </summary>
    internal sealed class Contract
    {
        /// <summary>
        /// Establishes a contract (a post-condition) that can be verified only during execution.
        /// </summary>
        /// <param name="condition">
        /// Condition that must be met.
        /// </param>
        /// <param name="userSuppliedString">
        /// A string describing the condition. This is usually an F# function taking zero arguments, or a string,
        /// implemented as F# printf formatter.
        /// </param>
        /// <param name="sourceText">
        /// Actual source code text representing the condition, to be shown in the exception message. If null,
        /// the code contract is usually rewritten to provide the source code text.
        /// </param>
        /// <remarks>
        /// This method is a partial equivalent of the System.Diagnostics.Contracts.Contract.Ensures(Boolean, String, String).
        /// </remarks>
        public static void Ensures(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        /// <summary>
        /// Establishes a contract (a pre-condition) that can be verified only during execution.
        /// </summary>
        /// <typeparamref name="TException">
        /// Exception type to be thrown if the condition is not met.
        /// </typeparamref>
        /// <param name="condition">
        /// Condition that must be met.
        /// </param>
        /// <param name="userSuppliedString">
        /// A string describing the condition. This is usually an F# function taking zero arguments, or a string,
        /// implemented as F# printf formatter.
        /// </param>
        /// <param name="sourceText">
        /// Actual source code text representing the condition, to be shown in the exception message. If null,
        /// the code contract is usually rewritten to provide the source code text automatically and insert it
        /// at compilation time.
        /// </param>
        /// <remarks>
        /// This method is a partial equivalent of the System.Diagnostics.Contracts.Contract.Requires(Boolean, String, String).
        /// </remarks>
        public static void Requires<TException>(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        /// <summary>
        /// Checks that a condition evaluates to <c>True</c>.
        /// </summary>
        /// <param name="condition">
        /// Condition that must be met.
        /// </param>
        /// <param name="userSuppliedString">
        /// A string describing the condition. This is usually an F# function taking zero arguments, or a string,
        /// implemented as F# printf formatter.
        /// </param>
        /// <param name="sourceText">
        /// Actual source code text representing the condition, to be shown in the exception message. If null,
        /// the code contract is usually rewritten to provide the source code text.
        /// </param>
        public static void Invariant(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        /// <summary>
        /// Like the other stubs here, this overload has an empty body, so the condition is
        /// evaluated at the call site but never checked and nothing is thrown. Unlike
        /// Requires&lt;TException&gt;, it names no exception type. A caller that needs a real
        /// failure on a false condition must test and throw itself, because a false argument passes
        /// through silently.
        /// </summary>
        public static void Requires(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }


        public static void Assert(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        public static void Assume(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        public static void EndContractBlock()
        {
        }

        public static T Result<T>()
        {
            return default(T);
        }

        public static bool ForAll<T>(Collections.Generic.IEnumerable<T> collection, Predicate<T> predicate)
        {
            return true;
        }

        public static void EnsuresOnThrow<TException>(bool condition, string userSuppliedString = null, string sourceText = null)
            where TException : Exception
        {
        }
    }
}
