using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    ///   Provides ways to test conditions and report failures.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    // ReSharper disable UnusedMember.Global
    internal static class ContractUtils
    // ReSharper restore UnusedMember.Global
    {
        //-------------------------------------------------------------------------------------------
        // ContractUtils.ContractExceptionType...
        //-------------------------------------------------------------------------------------------
        #region ContractExceptionType...

        [NotNull] public const string ContractExceptionTypeName = "ContractException";
        /// <summary>
        /// This is the full name of the exception type that is matched by name. The nested-type
        /// separator is '+', so the text must stay exactly as written.
        /// </summary>
        [NotNull] public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        #endregion

        #region EnsuresNotNullResult() method

        /// <summary>
        ///   Declares the postcondition that the method's result is not null.
        /// </summary>
        [ContractAbbreviator]
        public static void EnsuresNotNullResult<T>()
            where T : class
        {
            Contract.Ensures(Contract.Result<T>() != null);
        }

        #endregion

        #region RequiresNotNull() method

        /// <summary>
        ///   Assertion method; verifies that a condition is true at runtime.
        /// </summary>
        /// <param name="value">A value which is asserted to be not null.</param>
        /// <remarks>
        ///   <para>
        ///     The condition that is checked is <paramref name="value">value</paramref> != null.
        ///   </para>
        /// </remarks>
        [AssertionMethod, ContractAbbreviator,
            SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly"),
            SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
                MessageId = "0#", Justification = "Null-checking utility method")
        ]
        [Obsolete("Always specify paramName with RequiresNotNull."),
            SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")
        ]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Code analysis is not very smart")]
        public static void RequiresNotNull
        (
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value
        )
        {
            // This fails with ArgumentNullException without a parameter name. The Obsolete
            // attribute pushes callers toward the overload that takes paramName.
            Contract.Requires<ArgumentNullException>(value != null, null, "value != null");
        }

        #endregion

        #region RequiresNotNull(..., string paramName) overload

        /// <summary>
        ///   Assertion method; verifies that a condition is true at runtime.
        /// </summary>
        /// <param name="value">A value which is asserted to be not null.</param>
        /// <param name="paramName">
        ///   A string that names the parameter (when thrown, <see cref="ArgumentNullException"/>
        ///   argument).
        /// </param>
        /// <remarks>
        ///   <para>
        ///     The condition that is checked is <paramref name="value">value</paramref> != null.
        ///   </para>
        /// </remarks>
        [AssertionMethod, ContractAbbreviator, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly"),
            SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
                MessageId = "0#", Justification = "Null-checking utility method"),
            SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
                MessageId = "1#", Justification = "Literal string, by definition")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Code analysis is not very smart")]
        public static void RequiresNotNull
        (
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value,
            [InvokerParameterName, NotNull, LocalizationRequired(false)] string paramName
        )
        {
            // The caller's parameter name goes into the contract failure, so the exception names
            // the argument that was null.
            Contract.Requires<ArgumentNullException>(value != null, paramName, "value != null");
        }

        #endregion

        #region RequiresNotNullState() method

        /// <summary>
        ///   Assertion method; verifies that a condition is true at runtime.
        /// </summary>
        /// <param name="value">A value which is asserted to be not null.</param>
        /// <remarks>
        ///   <para>
        ///     The condition that is checked is <paramref name="value">value</paramref> != null.
        ///   </para>
        /// </remarks>
        [AssertionMethod, ContractAbbreviator,
            SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly"),
            SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
                MessageId = "0#", Justification = "Null-checking utility method")
        ]
        [Obsolete("Always specify message with RequiresNotNullState."),
            SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")
        ]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Code analysis is not very smart")]
        public static void RequiresNotNullState
        (
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value
        )
        {
            // Null is treated as a bad object state, not a bad argument, so this throws
            // InvalidOperationException. No message is given here.
            Contract.Requires<InvalidOperationException>(value != null, null, "value != null");
        }

        #endregion

        #region RequiresNotNullState(..., string message) overload

        /// <summary>
        ///   Assertion method; verifies that a condition is true at runtime.
        /// </summary>
        /// <param name="value">A value which is asserted to be not null.</param>
        /// <param name="message">
        ///   A string that describes the reason why the exception occurred (when thrown,
        ///   <see cref="InvalidOperationException"/>).
        /// </param>
        /// <remarks>
        ///   <para>
        ///     The condition that is checked is <paramref name="value">value</paramref> != null.
        ///   </para>
        /// </remarks>
        [AssertionMethod, ContractAbbreviator, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly"),
            SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness",
                MessageId = "0#", Justification = "Null-checking utility method"),
            SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
                MessageId = "1#", Justification = "Literal string, by definition")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Code analysis is not very smart")]
        public static void RequiresNotNullState
        (
            [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value,
            [NotNull, LocalizationRequired(true)] string message)
        {
            // The message is marked as localizable, unlike paramName. It becomes the failure text
            // when value is null.
            Contract.Requires<InvalidOperationException>(value != null, message, "value != null");
        }

        #endregion

    }

}
