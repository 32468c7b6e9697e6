using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    ///   Contracts-related utilities.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class ContractUtils
    {
        /// <summary>
        ///   Fully-qualified type name of contract (i.e. "framework") exception.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        /// <summary>
        ///   Type name of contract (i.e. "framework") exception.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";

        /// <summary>
        ///   Contract abbreviator: Requires that the given object reference is non-<c>null</c>.
        /// </summary>
        /// <param name="value"> Value. </param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Value is <c>null</c>.</para>
        /// </exception>
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNull(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
            [System.Diagnostics.Contracts.ValidatedNotNull]
            object value)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(
                value != null,
                null,
                "value != null");
        }

        /// <summary>
        ///   Contract abbreviator: Requires that the given object reference is non-<c>null</c>.
        /// </summary>
        /// <param name="value"> Value. </param>
        /// <param name="paramName"> Name of the parameter. </param>
        /// <exception cref="ArgumentNullException">
        ///   <para>Value is <c>null</c>.</para>
        /// </exception>
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void RequiresNotNull(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
            [System.Diagnostics.Contracts.ValidatedNotNull]
            object value,
            [InvokerParameterName]
            [JetBrains.Annotations.NotNull]
            [LocalizationRequired(false)]
            string paramName)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(
                value != null,
                paramName,
                "value != null");
        }

        /// <summary>
        ///   Contract abbreviator: Requires that the given object reference is non-<c>null</c>,
        ///   i.e. that the subject's state supports the members that are about to be called.
        /// </summary>
        /// <param name="value"> Value. </param>
        /// <exception cref="InvalidOperationException">
        ///   <para>Value is <c>null</c>.</para>
        /// </exception>
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNullState(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
            [System.Diagnostics.Contracts.ValidatedNotNull]
            object value)
        {
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(
                value != null,
                null,
                "value != null");
        }

        /// <summary>
        ///   Contract abbreviator: Requires that the given object reference is non-<c>null</c>,
        ///   i.e. that the subject's state supports the members that are about to be called.
        /// </summary>
        /// <param name="value"> Value. </param>
        /// <param name="message"> Message to the exception. </param>
        /// <exception cref="InvalidOperationException">
        ///   <para>Value is <c>null</c>.</para>
        /// </exception>
        [JetBrains.Annotations.AssertionMethod]
        [System.Diagnostics.Contracts.ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void RequiresNotNullState(
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
            [System.Diagnostics.Contracts.ValidatedNotNull]
            object value,
            [LocalizationRequired(true)]
            [JetBrains.Annotations.NotNull]
            string message)
        {
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(
                value != null,
                message,
                "value != null");
        }
    }
}
