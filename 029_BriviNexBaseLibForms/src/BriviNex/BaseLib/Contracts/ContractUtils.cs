/*
 * Provides null-check guards built on Code Contracts, plus the names of the contract failure
 * exception type. Argument checks raise ArgumentNullException, and object-state checks raise
 * InvalidOperationException. Each guard is a single Contract.Requires<TException> call on value !=
 * null, which depends on the Code Contracts binary rewriter. ContractAbbreviator lets the rewriter
 * fold each guard into the caller's own preconditions. The ValidatedNotNull and AssertionCondition
 * attributes tell analyzers that the value is non-null once the call returns.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Contracts
{
    /// <summary>
    /// The methods are grouped as two overload pairs. In each pair, the one-argument form is marked
    /// Obsolete, so any caller still using it gets a compiler warning.
    /// </summary>
    internal static class ContractUtils
    {
        ///--------------------------------------------------------------------------------
        /// <summary>
        ///   Requires not-null.
        /// </summary>
        /// <param name="value">
        ///   Value to test.
        /// </param>
        ///--------------------------------------------------------------------------------
        [JetBrains.Annotations.AssertionMethod]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static void RequiresNotNull([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType
.IS_NOT_NULL)] [ValidatedNotNull] object value)
        {
            // A null value fails this precondition with ArgumentNullException. The contract
            // message is null, so the failure does not say which argument was null.
            Contract.Requires<ArgumentNullException>(value != null, null);
        }


        ///--------------------------------------------------------------------------------
        /// <summary>
        ///   Requires not-null.
        /// </summary>
        /// <param name="value">
        ///   Value to test.
        /// </param>
        /// <param name="paramName">
        ///   Name of the parameter that is being checked. It is used as message of the ArgumentNullException.
        /// </param>
        ///--------------------------------------------------------------------------------
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Parm")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        [JetBrains.Annotations.AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void RequiresNotNull([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType
.IS_NOT_NULL)] [ValidatedNotNull] object value,
            [NotNull] [JetBrains.Annotations.LocalizationRequired(false)] [InvokerParameterName] string paramName)
        {
            Contract.Requires<ArgumentNullException>(value != null, paramName);
        }


        ///--------------------------------------------------------------------------------
        /// <summary>
        ///   Requires not-null state.
        /// </summary>
        /// <param name="value">
        ///   Value to test.
        /// </param>
        ///--------------------------------------------------------------------------------
        [JetBrains.Annotations.AssertionMethod]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public static void RequiresNotNullState([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType
.IS_NOT_NULL)] [ValidatedNotNull] object value)
        {
            // This guards object state rather than an argument, so a null value fails with
            // InvalidOperationException and no message.
            Contract.Requires<InvalidOperationException>(value != null, null);
        }


        ///--------------------------------------------------------------------------------
        /// <summary>
        ///   Requires not-null state.
        /// </summary>
        /// <param name="value">
        ///   Value to test.
        /// </param>
        /// <param name="message">
        ///   Message of the InvalidOperationException.
        /// </param>
        ///--------------------------------------------------------------------------------
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Parm")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        [JetBrains.Annotations.AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void RequiresNotNullState([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType
.IS_NOT_NULL)] [ValidatedNotNull] object value,
            [NotNull] [JetBrains.Annotations.LocalizationRequired(true)] string message)
        {
            // The message is passed as the contract's user message. LocalizationRequired(true)
            // marks it as text meant to be localized, unlike the parameter name in the argument
            // overload.
            Contract.Requires<InvalidOperationException>(value != null, message);
        }


        /// <summary>
        /// This matches Type.Name of the contract failure exception, so a handler can recognize
        /// that exception by comparing names.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";
        /// <summary>
        /// The '+' separates the nested type from its containing type in the form Type.FullName
        /// uses, so this compares directly with exception.GetType().FullName.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

    }
}
