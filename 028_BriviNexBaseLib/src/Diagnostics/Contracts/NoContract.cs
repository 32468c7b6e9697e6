/*
 * Mirrors the static methods of System.Diagnostics.Contracts.Contract as a static class with no
 * external dependencies. Assert, Assume, Ensures, EnsuresOnThrow and Invariant have empty bodies,
 * and their calls are dropped at compile time unless a listed symbol is defined. The precondition
 * helpers run real checks and throw on failure. Exists and ForAll evaluate quantifiers directly.
 * OldValue, Result and ValueAtReturn throw whenever they are reached. No state is shared between
 * members, so calls may happen in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Represents no code contracts.
    /// </summary>
    /// <remarks>
    /// This class mimics the static methods in <see cref="System.Diagnostics.Contracts.Contract"/>;
    /// therefore this class is useful when wanting to ship a library as-is,
    /// without any additional dependencies.
    /// This class has different requirements for input validation then the contracts,
    /// therefore a wrapper class may become necessary depending on individual needs.
    /// The wrapper class can be statically linked into the binaries while
    /// retaining backwards compatibility.
    /// </remarks>
    [ContractVerification(false)]
    [ComVisible(false)]
    public static class NoContract
    {
        /// <summary>
        /// Calls are compiled in only when DEBUG or CONTRACTS_FULL is defined at the call site, and
        /// even then the empty body checks nothing.
        /// </summary>
        [AssertionMethod]
        [Conditional("DEBUG")]
        [Conditional("CONTRACTS_FULL")]
        public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
        {
        }

        /// <summary>
        /// Same as the single-argument Assert: userMessage is accepted for signature compatibility
        /// and ignored.
        /// </summary>
        [AssertionMethod]
        [Conditional("DEBUG")]
        [Conditional("CONTRACTS_FULL")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [NotNull] string userMessage)
        {
        }

        /// <summary>
        /// Behaves exactly like Assert: the condition is evaluated only if the call survives
        /// conditional compilation, and it is never checked.
        /// </summary>
        [AssertionMethod]
        [Conditional("DEBUG")]
        [Conditional("CONTRACTS_FULL")]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
        {
        }

        /// <summary>
        /// Message overload of Assume; the message is never read.
        /// </summary>
        [AssertionMethod]
        [Conditional("DEBUG")]
        [Conditional("CONTRACTS_FULL")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void Assume([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [NotNull] string userMessage)
        {
        }

        /// <summary>
        /// The conditional symbol __NEVER must be defined at the call site for any call to remain,
        /// and the body is empty either way.
        /// </summary>
        [Conditional("__NEVER")]
        public static void EndContractBlock()
        {
        }

        /// <summary>
        /// Postconditions are not enforced here; the call is removed unless __NEVER is defined and
        /// otherwise does nothing.
        /// </summary>
        [Conditional("__NEVER")]
        public static void Ensures(bool condition)
        {
        }

        /// <summary>
        /// Message overload of Ensures with the same removal rule; the message is ignored.
        /// </summary>
        [Conditional("__NEVER")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void Ensures(bool condition, [NotNull] string userMessage)
        {
        }

        /// <summary>
        /// The type parameter only mirrors the Contract signature; no exception type is inspected.
        /// </summary>
        [Conditional("__NEVER")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "exception")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static void EnsuresOnThrow<TException>(bool condition)
            where TException : Exception
        {
        }

        /// <summary>
        /// Message overload of EnsuresOnThrow; both arguments are ignored.
        /// </summary>
        [Conditional("__NEVER")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "exception")]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void EnsuresOnThrow<TException>(bool condition, [NotNull] string userMessage)
            where TException : Exception
        {
        }

        /// <summary>
        /// Not conditional, so this runs in every build and calls the predicate at run time.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static bool Exists(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
        {
            // An empty or inverted range (fromInclusive >= toExclusive) skips the loop and yields
            // false.
            for (int elementIndex = fromInclusive; elementIndex < toExclusive; elementIndex++)
            {
                // Stops at the first index that satisfies the predicate: Exists(0, 3, i => i == 1)
                // calls it for 0 and 1, then returns true without testing 2.
                if (predicate(elementIndex))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sequence version of Exists; an empty collection yields false.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static bool Exists<T>([NotNull] IEnumerable<T> collection, [NotNull] Predicate<T> predicate)
        {
            // Any stops enumerating at the first match, and a null collection makes Any throw
            // ArgumentNullException.
            return collection.Any(predicate.Invoke);
        }

        /// <summary>
        /// Universal counterpart of the ranged Exists, also evaluated in every build.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "2#")]
        public static bool ForAll(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
        {
            // An empty range means no counterexample, so the result is true.
            for (int elementIndex = fromInclusive; elementIndex < toExclusive; elementIndex++)
            {
                // Returns at the first failing index: ForAll(0, 3, i => i < 2) tests 0, 1 and 2,
                // then returns false.
                if (! predicate(elementIndex))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sequence version of ForAll; an empty collection yields true.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static bool ForAll<T>([NotNull] IEnumerable<T> collection, [NotNull] Predicate<T> predicate)
        {
            // All stops at the first element that fails the predicate.
            return collection.All(predicate.Invoke);
        }

        /// <summary>
        /// Invariant checks are dropped unless CONTRACTS_FULL is defined, and the body is empty.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void Invariant(bool condition)
        {
        }

        /// <summary>
        /// Message overload of Invariant; the message is ignored.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void Invariant(bool condition, [NotNull] string userMessage)
        {
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "NoContract")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OldValue")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        public static T OldValue<T>([CanBeNull] T value)
        {
            // Always throws, so OldValue can appear only where the call is never executed, such as
            // inside a removed Ensures call.
            throw new InvalidOperationException("NoContract.OldValue<> used in an improper context.");
        }

        /// <summary>
        /// Checks that the specified condition is <c>true</c>.
        /// Emits exception <see cref="ArgumentException"/> if the specified condition is not <c>true</c>.
        /// </summary>
        /// <param name="condition">
        /// A <see cref="Boolean"/> value that must be <c>true</c>.
        /// </param>
        [AssertionMethod]
        [Conditional("CONTRACTS_FULL")]
        public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
        {
            // Delegates to the generic overload, so a false condition throws a parameterless
            // ArgumentException, but only when CONTRACTS_FULL keeps this call.
            Requires<ArgumentException>(condition);
        }

        [AssertionMethod]
        [Conditional("CONTRACTS_FULL")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [NotNull] string userMessage)
        {
            // Forwards the message so it becomes the ArgumentException message.
            Requires<ArgumentException>(condition, userMessage);
        }

        /// <summary>
        /// Unlike the non-generic overloads this has no Conditional attribute, so the check runs in
        /// every build.
        /// </summary>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
            where TException : Exception
        {
            if (! condition)
            {
                // Activator needs a public parameterless constructor on TException; without one it
                // throws MissingMethodException instead of TException.
                var exception = (TException)Activator.CreateInstance(typeof(TException));
                throw exception;
            }
        }

        /// <summary>
        /// Message overload of generic Requires, also evaluated in every build.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [NotNull] string userMessage)
            where TException : Exception
        {
            if (!condition)
            {
                // Picks the TException constructor that takes one string, so for ArgumentException
                // the text becomes the message; a type with no such constructor makes Activator
                // throw MissingMethodException.
                var exception = (TException)Activator.CreateInstance(typeof(TException), new object[] { userMessage });
                throw exception;
            }
        }

        /// <summary>
        /// Marked obsolete because the thrown ArgumentNullException carries no parameter name.
        /// </summary>
        [AssertionMethod]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][CanBeNull][ValidatedNotNull]object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Preferred null check: the parameter name is attached to the exception.
        /// </summary>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][CanBeNull][ValidatedNotNull]object value, [NotNull][InvokerParameterName][LocalizationRequired(false)]string paramName)
        {
            if (value == null)
            {
                // paramName sets ParamName on the exception; it is not used as the message.
                throw new ArgumentNullException(paramName);
            }
        }

        /// <summary>
        /// Checks a value that is not a method argument, so a null reports an invalid state rather
        /// than a bad argument.
        /// </summary>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][CanBeNull][ValidatedNotNull]object value, [NotNull][LocalizationRequired(true)] string message)
        {
            if (value == null)
            {
                // The message passes straight through as the exception text.
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "NoContract")]
        public static T Result<T>()
        {
            // Always throws; a method's return value is not available to this class.
            throw new InvalidOperationException("NoContract.Result<> used in an improper context.");
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "NoContract")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ValueAtReturn")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#")]
        public static T ValueAtReturn<T>([CanBeNull] out T value)
        {
            // Always throws before value is assigned, so no caller ever reads it.
            throw new InvalidOperationException("NoContract.ValueAtReturn<> used in an improper context.");
        }
    }
}
