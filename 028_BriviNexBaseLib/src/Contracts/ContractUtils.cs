using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Contracts
{
// ReSharper disable ClassNeverInstantiated.Global
//! [ContractUtils]
/// <summary>
/// Class containing static Contract-related extension methods.
/// </summary>
internal static class ContractUtils
{
    // ------ SUPPORT FOR RECOGNIZABLE CUSTOM CONTRACT METHOD NAMES

    /// <summary>
    /// The type name of the contract exception.
    /// </summary>
    public const string ContractExceptionTypeName = "ContractException";

    /// <summary>
    /// The full type name of the contract exception.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public const string ContractExceptionTypeFullName = "System.Diagnostics.Contracts.__ContractsRuntime+ContractException";

    // ------ CONTRACTS - ABBREVIATORS

    /// <summary>
    /// Checks that a value is not null; otherwise throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    [Obsolete("Always specify paramName with RequiresNotNull.")]
    [AssertionMethod]
    [ContractAbbreviator]
// ReSharper disable once RedundantNameQualifier
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
    public static void RequiresNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value)
    {
        // As a ContractAbbreviator, this body is inlined into the caller's precondition block by
        // the rewriter, so the failure is reported at the caller. Requires<TException> must run
        // through the rewriter.
        Contract.Requires<System.ArgumentNullException>(value != null);
    }
#pragma warning restore CA2208 // Instantiate argument exceptions correctly

    /// <summary>
    /// Checks that a value is not null; otherwise throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="paramName">The name of the parameter being checked.</param>
    [AssertionMethod]
    [ContractAbbreviator]
    public static void RequiresNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [InvokerParameterName] [LocalizationRequired(false)] string paramName)
    {
        // The second argument of Contract.Requires is the failure message text, not a constructor
        // parameter name. Calls to abbreviators must come before any Ensures in the caller.
        Contract.Requires<System.ArgumentNullException>(value != null, paramName);
    }

    /// <summary>
    /// Checks that a value of the property or the result is not null; otherwise throws <see cref="InvalidOperationException"/>.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    [Obsolete("Always specify message with RequiresNotNullState.")]
    [AssertionMethod]
    [ContractAbbreviator]
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
    public static void RequiresNotNullState(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value)
    {
        // Same inlining as the argument checks, but the exception type marks invalid object state
        // rather than a bad argument.
        Contract.Requires<System.InvalidOperationException>(value != null);
    }
#pragma warning restore CA2208 // Instantiate argument exceptions correctly

    /// <summary>
    /// Checks that a value of the property or the result is not null; otherwise throws <see cref="InvalidOperationException"/>.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="message">The message to be passed to the exception.</param>
    [AssertionMethod]
    [ContractAbbreviator]
    public static void RequiresNotNullState(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [LocalizationRequired(true)] string message)
    {
        // message is user-facing and marked for localization, unlike paramName above.
        Contract.Requires<System.InvalidOperationException>(value != null, message);
    }
}
//! [ContractUtils]
}
