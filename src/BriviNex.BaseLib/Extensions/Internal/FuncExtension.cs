using System.Runtime.InteropServices;

using BriviNex.BaseLib.Algorithms.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="Func{TResult}"/> and related delegate types.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class FuncExtension
{
    /// <summary>
    /// Creates a lambda delegate that calls this function with memoization logic.
    /// </summary>
    /// <param name="function">Function to memoize.</param>
    [Pure, NotNull]
    public static MemoizedComputation<TInput, TOutput> Memoize<TInput, TOutput>([NotNull] this Func<TInput, TOutput> function)
    {
        // The explicit type argument pins the check to the delegate type; the memoized result is
        // owned by the returned MemoizedComputation.
        Always.RequiresNotNull(function);

        return MemoizedComputation.FromFunc(function);
    }

    /// <summary>
    /// Creates a lambda delegate that calls this function with memoization logic.
    /// </summary>
    /// <param name="function">Function to memoize.</param>
    /// <param name="equalityComparer">The comparer for checking computation arguments for equality.</param>
    [Pure, NotNull]
    public static MemoizedComputation<TInput, TOutput> Memoize<TInput, TOutput>([NotNull] this Func<TInput, TOutput> function, [NotNull]
        IEqualityComparer<TInput> equalityComparer)
    {
        Always.RequiresNotNull(function);
        Always.RequiresNotNull(equalityComparer);

        return MemoizedComputation.FromFunc(function, equalityComparer);
    }

    /// <summary>
    /// Calls the function, while preventing an exception from being thrown.
    /// </summary>
    /// <param name="result">Result</param>
    /// <returns>Exception, if any.</returns>
    [CanBeNull]
    public static Exception ProtectedInvoke<T>([NotNull] this Func<T> function, [CanBeNull] out T result)
    {
        Always.RequiresNotNull(function);
        // The out parameter cannot be assigned inside the lambda, so the result is captured in a
        // local and copied out afterwards; it stays default(T) if the call throws.
        T tempResult = default(T);
        // The exception is returned rather than thrown, so a failure reaches the caller only
        // through the return value.
        Exception exception = ActionExtension.ProtectedInvoke
        (() =>
            {
                tempResult = function();
            });
        result = tempResult;
        return exception;
    }

    /// <summary>
    /// Calls the function, while preventing an exception from being thrown.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    /// <param name="function">Function.</param>
    /// <param name="defaultValue">The default value to be used instead of the
    /// result when an exception occurred.</param>
    [CanBeNull]
    public static T SafeInvoke<T>([NotNull] this Func<T> function, [CanBeNull] T defaultValue = default(T))
    {
        // The empty error action discards the exception, so a failure yields only defaultValue.
        return SafeInvoke(Always.PassThroughNonNull(function), _ => {}, defaultValue);
    }

    /// <summary>
    /// Calls the function, while preventing an exception from being thrown.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    /// <param name="function">Function.</param>
    /// <param name="errorAction">Error action.</param>
    /// <param name="defaultValue">The default value to be used instead of the
    /// result when an exception occurred.</param>
    [CanBeNull]
    public static T SafeInvoke<T>([NotNull] this Func<T> function, [NotNull] Action<Exception> errorAction, [CanBeNull] T defaultValue = default(T))
    {
        Always.RequiresNotNull(function);
        Always.RequiresNotNull(errorAction);

        // The exception is captured first and errorAction runs outside the protected call, so an
        // exception thrown by errorAction itself propagates.
        Exception exception = ProtectedInvoke(function, out T result);
        if (exception is not null)
        {
            errorAction(exception);
            // A function that legitimately returns defaultValue cannot be told apart from a
            // failure here; use ProtectedInvoke when that matters.
            return defaultValue;
        }

        return result;
    }
}
