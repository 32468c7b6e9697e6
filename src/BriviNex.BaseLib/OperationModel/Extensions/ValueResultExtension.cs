using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.OperationModel.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="ValueResult"/> class.
/// </summary>
[ComVisible(false)]
public static class ValueResultExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Gets the result value if the result of operation was successful, otherwise rethrows the original exception
    /// stored in the result.
    /// </summary>
    /// <param name="valueResult">
    /// The value result. This value must not be <c>null</c>.
    /// </param>
    /// <returns>
    /// The result value.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult"/> is a null reference.
    /// </exception>
    /// <exception cref="ResultException">
    /// The result value was a <c>null</c> reference.
    /// </exception>
    /// <exception cref="Exception">
    /// The operation finished with an exception. This method will rethrow that original exception.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method gets the result value if the result of operation was successful. If not, it means that the
    /// operation ended with an exception, and this method will rethrow that exception.
    /// </para>
    /// <para>
    /// This method is useful if a result is expected to be either successful or failed, and there is no need to
    /// handle a failed result gracefully. No matter what kind of exception was raised by the operation, it will be
    /// rethrown to the caller by this method in its original form.
    /// </para>
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Exception))]
    [Throws(typeof(ResultException))]
    public static object GetValueNotNullOrRethrow([JetBrains.Annotations.NotNull] this ValueResult valueResult)
    {
        // Check parameters
        Debug.Assert(valueResult is not null);
        // The guard runs even in release builds, where the Debug.Assert above is compiled out. A
        // null receiver therefore fails here with ArgumentNullException rather than inside
        // GetValueOrRethrow.
        Always.RequiresNotNull(valueResult, nameof(valueResult));

        // Get value or throw
        var value = valueResult.GetValueOrRethrow();

        // Ensure value not null
        if (value is null)
        {
            // A successful operation whose value is null is reported as a ResultException. The
            // distinct error id lets this case be told apart from the failure rethrown by
            // GetValueOrRethrow.
            throw new ResultException("Expected a non-null value in the result.")
                .SetErrorId("BriviNex.{908884B8}");
        }

        // Done
        return value;
    }

    /// <summary>
    /// Gets the result value if the result of operation was successful, otherwise throw an exception constructed from
    /// original exception caught and stored in the result.
    /// </summary>
    /// <param name="valueResult">
    /// The value result. This value must not be <c>null</c>.
    /// </param>
    /// <param name="exceptionSelector">
    /// The function to be used for translating the original exception caught in the operation to that of type
    /// <typeparamref name="TException"/> which will be thrown by this method. This value must not be <c>null</c>.
    /// </param>
    /// <typeparam name="TException">
    /// The type (or a common base type) of all exceptions this method may throw.
    /// </typeparam>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult"/> is a null reference.
    /// -or-
    /// <paramref name="exceptionSelector"/> is a null reference.
    /// </exception>
    /// <exception cref="ResultException">
    /// The result value was a <c>null</c> reference.
    /// </exception>
    /// <exception cref="TException">
    /// The operation finished with an exception. This method will throw another exception constructed by the
    /// function passed in <paramref name="exceptionSelector"/>.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method gets the result value if the result of operation was successful. If not, it means that the
    /// operation ended with an exception, and this method will throw another exception, constructed by the selector
    /// function passed in <paramref name="exceptionSelector"/>.
    /// </para>
    /// <para>
    /// This method is useful if a result is expected to be either successful or failed, and the failed result needs
    /// to be translated to another exception by the caller.
    /// </para>
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws("{TException}")]
    public static object GetValueNotNullOrThrow<TException>([JetBrains.Annotations.NotNull] this ValueResult valueResult,
        [JetBrains.Annotations.NotNull] Func<Exception, TException> exceptionSelector)
            where TException: Exception
    {
        // Check parameters
        Debug.Assert(valueResult is not null);
        // Both arguments are checked before the result is read. A null selector is therefore
        // reported even when the result succeeded and the selector would never have been called.
        Always.RequiresNotNull(valueResult, nameof(valueResult));
        // The assertion is compiled out of release builds, so only the check below guards callers
        // there.
        Debug.Assert(exceptionSelector is not null);
        // Without this check, a failed result would surface as a NullReferenceException from
        // invoking the selector rather than as ArgumentNullException.
        Always.RequiresNotNull(exceptionSelector, nameof(exceptionSelector));

        // Get value or throw
        var value = valueResult.GetValueOrThrow(exceptionSelector);

        // Ensure value not null
        if (value is null)
        {
            // The null-value case goes through the same selector as a stored failure. Callers
            // therefore only ever see exceptions of type TException from this path, never a bare
            // ResultException. Its error id differs from the one in GetValueNotNullOrRethrow so
            // the two paths can be distinguished.
            throw exceptionSelector(new ResultException("Expected a non-null value in the result.")
                .SetErrorId("BriviNex.{9023A5EE}"));
        }

        // Done
        return value;
    }

    /// <summary>
    /// Gets the result value if the result of operation was successful, otherwise rethrows the original exception
    /// stored in the result.
    /// </summary>
    /// <param name="valueResult">
    /// The value result. This value must not be <c>null</c>.
    /// </param>
    /// <returns>
    /// The result value (which may be a <c>null</c> reference).
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult"/> is a null reference.
    /// </exception>
    /// <exception cref="Exception">
    /// The operation finished with an exception. This method will rethrow that original exception.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method gets the result value if the result of operation was successful. If not, it means that the
    /// operation ended with an exception, and this method will rethrow that exception.
    /// </para>
    /// <para>
    /// This method is useful if a result is expected to be either successful or failed, and there is no need to
    /// handle a failed result gracefully. No matter what kind of exception was raised by the operation, it will be
    /// rethrown to the caller by this method in its original form.
    /// </para>
    /// </remarks>
    [JetBrains.Annotations.CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Exception))]
    public static object GetValueOrRethrow([JetBrains.Annotations.NotNull] this ValueResult valueResult)
    {
        // Check parameters
        Debug.Assert(valueResult is not null);
        // The guard is repeated here because this method is also called directly, not only through
        // GetValueNotNullOrRethrow.
        Always.RequiresNotNull(valueResult, nameof(valueResult));

        // Return value or throw
        var exception = valueResult.Exception;
        // The stored exception decides success. A non-null exception always wins, whatever Value
        // holds.
        if (exception is not null)
            ExceptionExtension.Rethrow(exception);
        // This is reached only when no exception is stored. The value may legitimately be null;
        // the NotNull variants handle that case.
        return valueResult.Value;
    }

    /// <summary>
    /// Gets the result value if the result of operation was successful, otherwise throw an exception constructed from
    /// original exception caught and stored in the result.
    /// </summary>
    /// <param name="valueResult">
    /// The value result. This value must not be <c>null</c>.
    /// </param>
    /// <param name="exceptionSelector">
    /// The function to be used for translating the original exception caught in the operation to that of type
    /// <typeparamref name="TException"/> which will be thrown by this method. This value must not be <c>null</c>.
    /// </param>
    /// <typeparam name="TException">
    /// The type (or a common base type) of all exceptions this method may throw.
    /// </typeparam>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult"/> is a null reference.
    /// -or-
    /// <paramref name="exceptionSelector"/> is a null reference.
    /// </exception>
    /// <exception cref="TException">
    /// The operation finished with an exception. This method will throw another exception constructed by the
    /// function passed in <paramref name="exceptionSelector"/>.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This method gets the result value if the result of operation was successful. If not, it means that the
    /// operation ended with an exception, and this method will throw another exception, constructed by the selector
    /// function passed in <paramref name="exceptionSelector"/>.
    /// </para>
    /// <para>
    /// This method is useful if a result is expected to be either successful or failed, and the failed result needs
    /// to be translated to another exception by the caller.
    /// </para>
    /// </remarks>
    [JetBrains.Annotations.CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws("{TException}")]
    public static object GetValueOrThrow<TException>([JetBrains.Annotations.NotNull] this ValueResult valueResult,
        [JetBrains.Annotations.NotNull] Func<Exception, TException> exceptionSelector)
        where TException: Exception
    {
        // Check parameters
        Debug.Assert(valueResult is not null);
        // The release-build guard for the receiver; the Debug.Assert above only fires in debug
        // builds.
        Always.RequiresNotNull(valueResult, nameof(valueResult));
        // The selector is required even though it is invoked only on failure.
        Debug.Assert(exceptionSelector is not null);
        // Checking here keeps the failure an ArgumentNullException for callers whose results
        // happen to succeed.
        Always.RequiresNotNull(exceptionSelector, nameof(exceptionSelector));

        // Return value or throw
        var exception = valueResult.Exception;
        // The selector receives the stored exception exactly once and its return value is thrown.
        // A selector that itself throws replaces that result.
        if (exception is not null)
            throw exceptionSelector(exception);
        // A null value is returned as is. GetValueNotNullOrThrow layers the null check on top of
        // this.
        return valueResult.Value;
    }

    #endregion
}
