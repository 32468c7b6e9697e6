using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Contracts
{
    /// <summary>
    /// Contains various utilities.
    /// </summary>
    internal static class ContractUtils
    {
        #region Constants

        /// <summary>
        /// Specifies the name of the <see cref="ContractException"/> type.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";


        /// <summary>
        /// Specifies the full name of the <see cref="ContractException"/> type.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        #endregion


        #region Public methods

        /// <summary>
        /// Checks a method precondition on an argument and throws an exception if it's <see langword="null"/>.
        /// </summary>
        /// <param name="value">The argument value to check.</param>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value)
        {
            // The check is expressed as a contract rather than an explicit throw, so the Code
            // Contracts rewriter turns it into an ArgumentNullException at each call site; without
            // the rewriter nothing is thrown.
            Contract.Requires<ArgumentNullException>(value != null);
        }


        /// <summary>
        /// Checks a method precondition on an argument and throws an exception if it's <see langword="null"/>.
        /// </summary>
        /// <param name="value">The argument value to check.</param>
        /// <param name="paramName">Name of the parameter.</param>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        public static void RequiresNotNull([ValidatedNotNull][AssertionCondition(AssertionConditionType.IS_NOT_NULL)] object value, [NotNull][InvokerParameterName][LocalizationRequired(false)] string paramName)
        {
            // Passing paramName as the contract's user message gives callers the offending
            // parameter name, which is why this overload is preferred to the obsolete one.
            Contract.Requires<ArgumentNullException>(value != null, paramName);
        }

        /// <summary>
        /// Checks a method precondition on an object state and throws an exception if it's <see langword="null"/>;
        /// </summary>
        /// <param name="value">The value to check.</param>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][ValidatedNotNull] object value)
        {
            // Null here means the object is in the wrong state rather than the caller passing a
            // bad argument, hence InvalidOperationException instead of ArgumentNullException.
            Contract.Requires<InvalidOperationException>(value != null);
        }

        /// <summary>
        /// Checks a method precondition on an object state and throws an exception if it's <see langword="null"/>;
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="message">The message.</param>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [AssertionMethod]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][ValidatedNotNull] object value, [NotNull][LocalizationRequired(true)] string message)
        {
            // The message is shown to users and is marked for localization, unlike the parameter
            // name in RequiresNotNull.
            Contract.Requires<InvalidOperationException>(value != null, message);
        }

        #endregion
    }
}
