using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.OperationModel.Generic.Internal;

/// <summary>
/// Provides generic extension methods that deal with <see cref="ValueResult{T}" />.
/// </summary>
[ComVisible(false)]
public static class ValueResultExtension
{
    #region Get value or throw/rethrow
    /// <summary>
    /// Returns the value in the given instance, or re-throws the internal exception.
    /// </summary>
    /// <param name="valueResult">
    /// The instance.
    /// </param>
    /// <typeparam name="T">
    /// Type of the value in the value result.
    /// </typeparam>
    /// <returns>
    /// The value.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult" /> is <see langword="null" />.
    /// </exception>
    /// <exception cref="RethrownResultException" />
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Exception))]
    [Throws(typeof(ResultException))]
    public static T GetValueNotNullOrRethrow<T>([NotNull] this ValueResult<T> valueResult)
    {
        // The non-generic helper does the null check and the rethrow; the cast only restores the
        // declared type.
        return (T)OperationModel.Extensions.ValueResultExtension.GetValueNotNullOrRethrow(valueResult
            .PassThroughNonNull(nameof(valueResult)));
    }

    /// <summary>
    /// Returns the value in the given instance, or by throwing an exception produced by a given
    /// exception producer.
    /// </summary>
    /// <param name="valueResult">
    /// The instance.
    /// </param>
    /// <param name="exceptionSelector">
    /// The producer of the exception to throw.
    /// </param>
    /// <typeparam name="T">
    /// Type of the value in the value result.
    /// </typeparam>
    /// <typeparam name="TException">
    /// Type of the exception that the <paramref name="exceptionSelector" /> produces.
    /// </typeparam>
    /// <returns>
    /// The value.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult" /> is <see langword="null" />.
    /// <para>Or</para>
    /// <paramref name="exceptionSelector" /> is <see langword="null" />.
    /// </exception>
    /// <exception cref="TException" />
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws("{TException}")]
    public static T GetValueNotNullOrThrow<T, TException>([NotNull] this ValueResult<T> valueResult,
        [NotNull] Func<Exception, TException> exceptionSelector)
        where TException : Exception
    {
        // The selector is only used when the result has failed, and whatever it returns is thrown.
        return (T)OperationModel.Extensions.ValueResultExtension.GetValueNotNullOrThrow(
            valueResult.PassThroughNonNull(nameof(valueResult)),
            exceptionSelector.PassThroughNonNull(nameof(exceptionSelector)));
    }

    /// <summary>
    /// Returns the value in the given instance, or re-throws the internal exception.
    /// </summary>
    /// <param name="valueResult">
    /// The instance.
    /// </param>
    /// <typeparam name="T">
    /// Type of the value in the value result.
    /// </typeparam>
    /// <returns>
    /// The value.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult" /> is <see langword="null" />.
    /// </exception>
    /// <exception cref="RethrownResultException" />
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Exception))]
    public static T GetValueOrRethrow<T>([NotNull] this ValueResult<T> valueResult)
    {
        // The value may be null here, or default(T) for a value type.
        return (T)OperationModel.Extensions.ValueResultExtension.GetValueOrRethrow(
            valueResult.PassThroughNonNull(nameof(valueResult)));
    }

    /// <summary>
    /// Returns the value in the given instance, or by throwing an exception produced by a given
    /// exception producer.
    /// </summary>
    /// <param name="valueResult">
    /// The instance.
    /// </param>
    /// <param name="exceptionSelector">
    /// The producer of the exception to throw.
    /// </param>
    /// <typeparam name="T">
    /// Type of the value in the value result.
    /// </typeparam>
    /// <typeparam name="TException">
    /// Type of the exception that the <paramref name="exceptionSelector" /> produces.
    /// </typeparam>
    /// <returns>
    /// The value.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="valueResult" /> is <see langword="null" />.
    /// <para>Or</para>
    /// <paramref name="exceptionSelector" /> is <see langword="null" />.
    /// </exception>
    /// <exception cref="TException" />
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws("{TException}")]
    public static T GetValueOrThrow<T, TException>([NotNull] this ValueResult<T> valueResult,
        [NotNull] Func<Exception, TException> exceptionSelector)
        where TException : Exception
    {
        // Both arguments are null-checked before the call, so ArgumentNullException comes before
        // any selector exception.
        return (T)OperationModel.Extensions.ValueResultExtension.GetValueOrThrow(
            valueResult.PassThroughNonNull(nameof(valueResult)), exceptionSelector.PassThroughNonNull(nameof(exceptionSelector)));
    }
    #endregion
}
