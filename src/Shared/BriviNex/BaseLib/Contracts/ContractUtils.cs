// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Contracts
{
    /// <summary>
    /// Helpers marked as contract abbreviators: the Code Contracts rewriter copies each body into
    /// the calling method, so a call behaves like writing its check inline, and like any contract
    /// it belongs in the caller's contract block at the top of that method.
    /// </summary>
    internal static class ContractUtils
    {
        /// <summary>
        /// Short name of the ContractException type, for matching a caught exception by its type
        /// name.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";
        /// <summary>
        /// Full name of the same type, nested in the runtime class that the rewriter adds to an
        /// assembly.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        /// <summary>
        /// Marked as an abbreviator because Contract.Result only has meaning once copied into a
        /// method that returns T.
        /// </summary>
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void EnsuresNotNullResult<T>()
            where T : class
        {
            // Postcondition checked when the calling method returns: a null result counts as a
            // contract failure.
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.Result<T>() != null);
        }

        /// <summary>
        /// Single-argument form with no parameter name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        // ReSharper disable once RedundantJustificationTag
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Obsolete("Always specify paramName with RequiresNotNull.")]
        public static void RequiresNotNull([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType.IS_NOT_NULL)] [System.Diagnostics.Contracts.ValidatedNotNull] object value)
        {
            // A null value makes the contract fail with the runtime's ContractException, not
            // ArgumentNullException.
            System.Diagnostics.Contracts.Contract.Requires(value != null);
        }

        /// <summary>
        /// paramName is not read by the check, so it never shows up in the failure.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        // ReSharper disable once RedundantJustificationTag
        public static void RequiresNotNull([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType.IS_NOT_NULL)] [System.Diagnostics.Contracts.ValidatedNotNull] object value, [JetBrains.Annotations.InvokerParameterName] [JetBrains.Annotations.LocalizationRequired(false)] [JetBrains.Annotations.NotNull] string paramName)
        {
            // Same check as the overload without a name, so both report null the same way.
            System.Diagnostics.Contracts.Contract.Requires(value != null);
        }

        /// <summary>
        /// Used for null fields or object state, not for arguments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        // ReSharper disable once RedundantJustificationTag
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [System.Obsolete("Always specify message with RequiresNotNullState.")]
        public static void RequiresNotNullState([JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType.IS_NOT_NULL)] [System.Diagnostics.Contracts.ValidatedNotNull] object value)
        {
            // The generic Requires makes a null value throw InvalidOperationException.
            System.Diagnostics.Contracts.Contract.Requires<System.InvalidOperationException>(value != null);
        }

        /// <summary>
        /// The message is passed with the failure, so it should say which state was null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        // ReSharper disable once RedundantJustificationTag
        public static void RequiresNotNullState([System.Diagnostics.Contracts.ValidatedNotNull] [JetBrains.Annotations.AssertionCondition(JetBrains.Annotations.AssertionConditionType.IS_NOT_NULL)] object value, [JetBrains.Annotations.NotNull] [JetBrains.Annotations.LocalizationRequired(true)] string message)
        {
            // For example, a null value with message "Not loaded" throws InvalidOperationException
            // carrying that text.
            System.Diagnostics.Contracts.Contract.Requires<System.InvalidOperationException>(value != null, message);
        }
    }
}
