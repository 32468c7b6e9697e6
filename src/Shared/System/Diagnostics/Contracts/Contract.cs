using System.Diagnostics.CodeAnalysis;

namespace System.Diagnostics.Contracts
{
    /// <summary>
    /// This class provides empty placeholders for Code Contracts methods.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class only provide an interface compatible with one supported by Code Contracts. All those methods are
    /// intentionally empty.
    /// Apart from being a placeholder for the interface with Code Contracts, this might contribute a philosophical
    /// advantage of making no impact at all when Code Contracts are not available by some reason.
    /// </para>
    /// <para>
    /// Neither these methods are "runtime contracts" because, in this case, refusal or mistake to annotate the code
    /// would lead to exceptions at runtime under certain circumstances. Instead, the methods are really a placeholder
    /// for code correctness validation. 
    /// </para>
    /// </remarks>
    internal sealed class Contract
    {
        #region Requires Methods

        /// <overloads>Specifies a precondition contract for the enclosing method or property.</overloads>
        /// <summary>Specifies a precondition contract for the enclosing method or property.</summary>
        /// <param name="condition">Boolean condition for the contract.</param>
        /// <param name="userSuppliedString">A string provided by the developer to be used as a string description when the contract fails.</param>
        /// <param name="sourceText">A code description, usually the actual source code text for the condition</param>
        public static void Requires(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }
        #endregion

        #region Invariant Method

        /// <overloads>Specifies a contract such that the contract failure is displayed to the user in a non-fatal way.</overloads>
        /// <summary>Specifies a contract such that the contract failure is displayed to the user in a non-fatal way.</summary>
        /// <param name="condition">Boolean condition for the contract.</param>
        /// <param name="userSuppliedString">A string provided by the developer to be used as a description when the contract fails.</param>
        /// <param name="sourceText">A code description, usually the actual source code text for the condition</param>
        public static void Invariant(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        #endregion

        #region Ensures Methods

        /// <overloads>Specifies a postcondition contract for the enclosing method or property</overloads>
        /// <summary>Specifies a postcondition contract for the enclosing method or property</summary>
        /// <param name="condition">Boolean condition for the postcondition.</param>
        /// <param name="userSuppliedString">A string provided by the developer to be used as a description when the contract fails.</param>
        /// <param name="sourceText">A code description, usually the actual source code text for the condition</param>
        public static void Ensures(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }

        #endregion
        #region Assert
        /// <overloads>Specifies a contract such that the contract failure is displayed to the user in a non-fatal way.</overloads>
        public static void Assert(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }
        #endregion

        #region Assume
        public static void Assume(bool condition, string userSuppliedString = null, string sourceText = null)
        {
        }
        #endregion

        #region Result
        public static T Result<T>()
        {
            return default(T);
        }
        #endregion

        #region ForAll
        public static bool ForAll<T>(Collections.Generic.IEnumerable<T> collection, Predicate<T> predicate)
        {
            return true;
        }
        #endregion

        #region Requires Methods

        /// <summary>
        /// Generic overload that names the exception type for a failed precondition. Like every
        /// method here it is empty, so no exception is ever thrown at runtime; the arguments are
        /// still evaluated at each call site.
        /// </summary>
        public static void Requires<TException>(bool condition, string userSuppliedString = null, string sourceText = null)
            where TException : Exception
        {
        }

        #region EnsuresOnThrow
        /// <summary>
        /// Specifies a postcondition, in the case an exception is thrown, for enclosing method or property.
        /// </summary>
        /// <typeparam name="TException">Exception that this contract guards against</typeparam>
        /// <param name="condition">Boolean condition for the postcondition</param>
        public static void EnsuresOnThrow<TException>(bool condition, string userSuppliedString = null, string sourceText = null)
            where TException : Exception
        {
        }
        #endregion

        #endregion

    }
}
