using System;
using System.Diagnostics.CodeAnalysis;

namespace System.Diagnostics.Contracts
{
    /// <summary>
    ///   Substitute <see cref="Contract">Contract</see> class for FailFast code coverage
    ///   when code contracts are disabled.
    /// </summary>
    /// <remarks>
    ///   With code coverage, code contracts need to be disabled due to issues with
    ///   PDBs created by the Visual Studio code coverage instrumentation and the ccrewrite tool.
    ///   At the same time, an API is needed to express contracts in joint code (that is
    ///   compiled under code coverage and not compiled under code coverage).
    ///   This class is such an API; with code coverage, it turns into an empty method.
    /// </remarks>
    // ReSharper disable UnusedMember.Global
    internal sealed class Contract
    // ReSharper restore UnusedMember.Global
    {
        /// <summary>
        ///   Checks the conditions.
        /// </summary>
        /// <param name="condition">
        ///   Boolean expression that represents a condition that is expected to be true.
        /// </param>
        /// <param name="userSuppliedString">
        ///   String that names the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        /// <param name="sourceText">
        ///   String that represents the source code for the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        // ReSharper disable UnusedParameter.Global
        public static void Invariant(bool condition, string userSuppliedString = null, string sourceText = null)
        {
            // Nop.
        }

        /// <summary>
        ///   Checks the conditions, throwing a specific exception type when they do not hold.
        /// </summary>
        /// <param name="condition">
        ///   Boolean expression that represents a condition that is expected to be true.
        /// </param>
        /// <param name="userSuppliedString">
        ///   String that names the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        /// <param name="sourceText">
        ///   String that represents the source code for the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        public static void Requires<TException>(bool condition, string userSuppliedString = null, string sourceText = null)
            where TException : Exception
        {
            // Nop.
        }

        /// <summary>
        ///   Checks the conditions.
        /// </summary>
        /// <param name="condition">
        ///   Boolean expression that represents a condition that is expected to be true.
        /// </param>
        /// <param name="userSuppliedString">
        ///   String that names the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        /// <param name="sourceText">
        ///   String that represents the source code for the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        public static void Requires(bool condition, string userSuppliedString = null, string sourceText = null)
        {
            // Nop.
        }

        /// <summary>
        ///   Checks the conditions that are expected to be true at the end of the method.
        /// </summary>
        /// <param name="condition">
        ///   Boolean expression that represents a condition that is expected to be true.
        /// </param>
        /// <param name="userSuppliedString">
        ///   String that names the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        /// <param name="sourceText">
        ///   String that represents the source code for the condition. Actually not used; provided
        ///   for compatibility with Code Contracts.
        /// </param>
        public static void Ensures(bool condition, string userSuppliedString = null, string sourceText = null)
        {
            // Nop.
        }
        public static void Assert(bool condition, string userSuppliedString = null, string sourceText = null)
        {
            // Nop.
        }

        public static void Assume(bool condition, string userSuppliedString = null, string sourceText = null)
        {
            // Nop.
        }

        public static T Result<T>()
        {
            return default(T);
        }

        public static bool ForAll<T>(System.Collections.Generic.IEnumerable<T> collection, Predicate<T> predicate)
        {
            return true;
        }
        // ReSharper restore UnusedParameter.Global
    }
}
