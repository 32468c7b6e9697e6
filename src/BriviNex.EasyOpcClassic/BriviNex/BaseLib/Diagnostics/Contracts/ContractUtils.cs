using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary>
    /// Utilities related to code contracts.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class ContractUtils
    {
        /// <summary>
        /// Name of the (internal) class <c>ContractException</c> as used by Code Contracts.
        /// </summary>
        public const string ContractExceptionTypeName = "ContractException";

        /// <summary>
        /// Full name of the (internal) class <c>__ContractsRuntime+ContractException</c> as used by Code Contracts.
        /// </summary>
        public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

        /// <summary>
        /// Convenience method to express precondition-like checks for non-null values, in contexts where preconditions are not supported.
        /// This method replicates the default value test in Code Contracts
        /// (i.e. the default value of the argument is "value != null"). 
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [Obsolete("Always specify paramName with RequiresNotNull.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
        {
            // Same null test as the overload above, but the exception carries no argument name. It
            // is kept only for existing calls; the Obsolete attribute steers new code to the
            // paramName overload.
            Contract.Requires<ArgumentNullException>(value != null);
        }

        /// <summary>
        /// Convenience method to express precondition-like checks for non-null values, in contexts where preconditions are not supported.
        /// This method replicates the default value test in Code Contracts
        /// (i.e. the default value of the argument is "value != null"). 
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [InvokerParameterName, NotNull, LocalizationRequired(false)] string paramName)
        {
            // Abbreviator: when the Code Contracts rewriter is used, this check is inlined into
            // the caller's contract section. Call it only among a method's leading preconditions,
            // before any other statement. A null value then throws ArgumentNullException, with
            // paramName passed as the message string so the exception names the offending
            // argument; callers use nameof to keep that name in step with renames.
            Contract.Requires<ArgumentNullException>(value != null, paramName);
        }

        /// <summary>
        /// Convenience method to express precondition-like checks for non-null values, in contexts where preconditions are not supported.
        /// This method replicates the default value test in Code Contracts
        /// (i.e. the default value of the argument is "value != null"). 
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [Obsolete("Always specify message with RequiresNotNullState.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value)
        {
            // Message-less form of the state check, kept only for existing calls. As with the
            // other helpers, it must sit among the caller's leading preconditions to be inlined
            // correctly.
            Contract.Requires<InvalidOperationException>(value != null);
        }

        /// <summary>
        /// Convenience method to express precondition-like checks for non-null values, in contexts where preconditions are not supported.
        /// This method replicates the default value test in Code Contracts
        /// (i.e. the default value of the argument is "value != null"). 
        /// </summary>
        [AssertionMethod]
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public static void RequiresNotNullState([AssertionCondition(AssertionConditionType.IS_NOT_NULL), ValidatedNotNull] object value, [LocalizationRequired(true), NotNull] string message)
        {
            // Null state is reported as InvalidOperationException rather than
            // ArgumentNullException, because the missing value belongs to the object or its
            // surroundings, not to an argument the caller passed. The message is free text and
            // marked for localization, unlike the parameter name in RequiresNotNull.
            Contract.Requires<InvalidOperationException>(value != null, message);
        }
    
        /// <summary>
        /// Code Contracts abbreviator for a non-null method result (no run-time effect).
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void EnsuresNotNullResult<T>() where T : class
        {
        }

        /// <summary>
        /// Code Contracts abbreviator for a non-null method result of the caller's return type (no run-time effect),
        /// as <see cref="EnsuresNotNullResult{T}"/> (its callers: DataAccess/Reactive/DAItemChangedObservable.cs).
        /// </summary>
        [ContractAbbreviator]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static void EnsuresNotNullResult()
        {
        }

        /// <summary>
        /// Asserts that a result about to be returned is not null.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void ValidateResult([CanBeNull] object result)
        {
            Contract.Assert(result != null);
        }

        /// <summary>
        /// Asserts that the named property of an instance of the given type is not null.
        /// </summary>
        [Conditional("CONTRACTS_FULL")]
        public static void ValidateMember([NotNull] Type type, [CanBeNull] object instance, [NotNull] string memberName)
        {
            Contract.Assert(type.GetProperty(memberName)?.GetValue(instance) != null, memberName);
        }
    }
}
