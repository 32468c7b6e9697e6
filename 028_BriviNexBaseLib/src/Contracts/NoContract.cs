using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Contracts
{
//! [NoContract]
/// <summary>
/// Static class containing "fake" contracts that actually do not do anything except satisfy the compiler.
/// (Used when contracts are disabled in a Debug build.)
/// </summary>
public static class NoContract
{
    /// <summary>
    /// Checks that a condition is satisfied; otherwise, throws a user exception.
    /// </summary>
    /// <typeparam name="TException">The type of exception thrown when the condition is not satisfied.</typeparam>
    /// <param name="condition">The condition required to not throw an exception.</param>
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification="Partial contracts implementation.")]
    [Conditional("DEBUG")]
    [AssertionMethod]
    public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition) where TException: Exception
    {
        // Conditional("DEBUG") removes the whole call, including evaluation of its arguments, from
        // builds without DEBUG. No side effects may be placed in the condition.
        if (!condition)
            throw (TException) Activator.CreateInstance(typeof(TException));
    }

    /// <summary>
    /// Checks that a condition is satisfied; otherwise, throws a user exception with a custom message.
    /// </summary>
    /// <typeparam name="TException">The type of exception thrown when the condition is not satisfied.</typeparam>
    /// <param name="condition">The condition required to not throw an exception.</param>
    /// <param name="userMessage">The message to be passed to the exception when the condition is not satisfied.</param>
    [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId="1#", Justification="Trick on purpose.")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "False positive: Work-around.")]
    [Conditional("DEBUG")]
    public static void Requires<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [NotNull] string userMessage) where TException: Exception
    {
        // Needs a public constructor of TException taking one string; for ArgumentException
        // subtypes that string becomes the parameter name.
        if (!condition)
            throw (TException) Activator.CreateInstance(typeof(TException), userMessage);
    }

    /// <summary>
    /// Checks that a value is not null; otherwise throws ArgumentNullException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    [Obsolete("Always specify paramName with RequiresNotNull.")]
    [Conditional("DEBUG")]
    [AssertionMethod]
#pragma warning disable CA2208 // Instantiate argument exceptions correctly
    public static void RequiresNotNull(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value)
    {
        // Throws without a parameter name, which is why this overload is marked obsolete.
        if (value == null)
            throw new ArgumentNullException();
    }
#pragma warning restore CA2208 // Instantiate argument exceptions correctly

    /// <summary>
    /// Checks that a value is not null; otherwise throws ArgumentNullException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="paramName">The name of the parameter being checked.</param>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="param", Justification="Official spelling.")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "False positive: Work-around.")]
    [Conditional("DEBUG")]
    [AssertionMethod]
    public static void RequiresNotNull(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [InvokerParameterName] string paramName)
    {
        // In non-DEBUG builds this call vanishes, and a null value passes through to whatever the
        // caller does next.
        if (value == null)
            throw new ArgumentNullException(paramName);
    }

    /// <summary>
    /// Checks that a value of the property or the result is not null; otherwise throws InvalidOperationException.
    /// </summary>
    /// <param name="value">Reference expected to not be null.</param>
    /// <param name="message">The message to be passed to the exception.</param>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="var")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "False positive: Work-around.")]
    [Conditional("DEBUG")]
    [AssertionMethod]
    public static void RequiresNotNullState(
        [CanBeNull] [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [ValidatedNotNull] object value,
        [NotNull] [LocalizationRequired] string message)
    {
        // Same DEBUG-only behavior as the argument checks. Release builds get no
        // InvalidOperationException from here.
        if (value == null)
            throw new InvalidOperationException(message);
    }
}
//! [NoContract]
}
