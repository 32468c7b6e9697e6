/*
 * Null checks built on Code Contracts preconditions, for argument and object-state validation. The
 * methods are contract abbreviators, so the Code Contracts rewriter places each Requires into the
 * calling method's own precondition. For example, ContractUtils.RequiresNotNull(target, "target")
 * makes CopyTo(null) fail as a precondition of CopyTo. Argument checks use ArgumentNullException
 * and state checks use InvalidOperationException. The two constants name the runtime's contract
 * exception type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Contracts
{
    /// <summary>
    /// Declares utilities for usage of Code Contracts.
    /// </summary>
    internal static class ContractUtils
    {
        /// <summary>
        /// Holds the name of the internal Code Contract type.
        /// </summary>
        /// <remarks>
        /// This is significant for debugging.
        /// </remarks>
        public const string ContractExceptionTypeName = "ContractException";

        /// <summary>
        /// Holds the full name of the internal Code Contract type.
        /// </summary>
        /// <remarks>
        /// This is significant for debugging.
        /// </remarks>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        /// <summary>
        /// Obsolete overload with no parameter name; it passes null as the message, so a failure
        /// carries no argument name.
        /// </summary>
        [AssertionMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [ContractAbbreviator]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
        {
            Contract.Requires<ArgumentNullException>(value != null, null);
        }

        /// <summary>
        /// Preferred overload; paramName is passed as the Requires message and must be the caller's
        /// actual parameter name, as the InvokerParameterName annotation requires.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [ContractAbbreviator]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [NotNull, InvokerParameterName, LocalizationRequired(false)] string paramName)
        {
            Contract.Requires<ArgumentNullException>(value != null, paramName);
        }

        /// <summary>
        /// State variant for a value held by the object rather than passed in; obsolete because it
        /// passes a null message.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [AssertionMethod]
        [ContractAbbreviator]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
        {
            Contract.Requires<InvalidOperationException>(value != null, null);
        }

        /// <summary>
        /// State check with a caller-supplied message; LocalizationRequired(true) marks the message
        /// as user-facing text that should be localized.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [ContractAbbreviator]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [NotNull, LocalizationRequired(true)] string message)
        {
            Contract.Requires<InvalidOperationException>(value != null, message);
        }
    }
}
