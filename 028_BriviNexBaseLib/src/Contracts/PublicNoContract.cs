using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Contracts
{
// ReSharper disable ClassNeverInstantiated.Global
//! [PublicNoContract]
/// <summary>
/// Contains contract-related methods that are on all times available to users, even if contracts are disabled.
/// Those methods are not considered a sign of contract violation.
/// </summary>
public static class PublicNoContract
{
    /// <summary>
    /// Checks that a condition is satisfied; otherwise, throws a user exception with a custom message.
    /// </summary>
    /// <typeparam name="TException">The type of exception thrown when the condition is not satisfied.</typeparam>
    /// <param name="condition">The condition required to not throw an exception.</param>
    /// <param name="userMessage">The message to be passed to the exception when the condition is not satisfied.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    [AssertionMethod]
    public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [NotNull] string userMessage) where TException: Exception
    {
        // The exception type needs a public constructor taking one string; otherwise Activator
        // throws MissingMethodException instead of TException. For ArgumentException subtypes such
        // as ArgumentNullException the single string is taken as the parameter name, not the
        // message.
        if (!condition)
#pragma warning disable CA2201 // Do not raise reserved exception types
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
            throw (TException) Activator.CreateInstance(typeof(TException), userMessage);
#pragma warning restore CA2208 // Instantiate argument exceptions correctly
#pragma warning restore CA2201 // Do not raise reserved exception types
    }

    /// <summary>
    /// Checks that a value is not null; otherwise throws ArgumentNullException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    [Obsolete("Always specify paramName with RequiresNotNull.")]
    [AssertionMethod]
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
    public static void RequiresNotNull(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value)
    {
        // This check is compiled in every build configuration and does not depend on the contracts
        // rewriter. The exception carries no parameter name, so callers should prefer the overload
        // that takes paramName.
        if (value == null)
            throw new ArgumentNullException();
    }
#pragma warning restore CA2208 // Instantiate argument exceptions correctly

    /// <summary>
    /// Checks that a value is not null; otherwise throws ArgumentNullException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="paramName">The name of the parameter being checked.</param>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [AssertionMethod]
    public static void RequiresNotNull(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [InvokerParameterName] string paramName)
    {
        // paramName becomes ArgumentNullException.ParamName. InvokerParameterName lets the IDE
        // check that it matches a real parameter of the caller.
        if (value == null)
            throw new ArgumentNullException(paramName);
    }

    /// <summary>
    /// Checks that a value of the property or the result is not null; otherwise throws InvalidOperationException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="message">The message to be passed to the exception.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [AssertionMethod]
    public static void RequiresNotNullState(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [LocalizationRequired] string message)
    {
        // InvalidOperationException signals bad object state rather than a bad argument. Use this
        // for null properties or results, not for null parameters.
        if (value == null)
            throw new InvalidOperationException(message);
    }
}
//! [PublicNoContract]
}
