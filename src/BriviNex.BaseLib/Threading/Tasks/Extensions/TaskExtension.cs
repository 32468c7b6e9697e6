using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Threading.Tasks.Extensions;

#region Type Attributes

[ComVisible(false)]

#endregion
public static class TaskExtension
{

#region Public Extension Methods

/// <summary>
/// Synchronously waits until the specified task finishes, suppressing the <see cref="AggregateException"/>.
/// </summary>
/// 
/// <exception cref="ObjectDisposedException">The task has been disposed. </exception>
/// 
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(ObjectDisposedException))]
public static void SafeWait([NotNull] this Task task)
{
    // Faults and cancellation are both swallowed; afterwards the task is finished, but its outcome
    // must be read from its status.
    Always.RequiresNotNull(task, nameof(task));

    try
    {
        // Exceptions: ObjectDisposedException.
        task.Wait();
    }
    catch (AggregateException)
    {
    }
}

/// <summary>
/// Pass on single return task as result is not important, just wait to finish.
/// </summary>
[NotNull]
public static Task Then([NotNull] this Task first, [NotNull] Func<Task> next)
{
    Always.RequiresNotNull(first, nameof(first));
    Always.RequiresNotNull(next, nameof(next));

    // A bool completion source stands in for a non-generic one; its result value is not
    // meaningful.
    var tcs = new TaskCompletionSource<bool>();
    first.ContinueWith(_ =>
    {
        // Cancellation of the first task is passed on, and next is never called.
        if (first.IsFaulted) { tcs.TrySetException(first.Exception.InnerExceptions); }
        else if (first.IsCanceled) { tcs.TrySetCanceled(); }
        else
        {
            try
            {
                var t = next();
                // A null task from next is treated as cancellation.
                if (t is null) { tcs.TrySetCanceled(); }
                else
                {
                    t.ContinueWith(__ =>
                    {
                        // When t finishes normally, tcs is completed, so the returned task
                        // finishes on success.
                        if (t.IsFaulted) { tcs.TrySetException(t.Exception.InnerExceptions); }
                        else if (t.IsCanceled) { tcs.TrySetCanceled(); }
                        else { tcs.TrySetResult(true); }
                    }, TaskContinuationOptions.ExecuteSynchronously);
                }
            }
            catch (Exception exc) { tcs.TrySetException(exc); }
        }
    }, TaskContinuationOptions.ExecuteSynchronously);

    return tcs.Task;
}

/// <summary>
/// Pass on single return task as result is not important, just wait to finish.
/// </summary>
[NotNull]
public static Task<T2> Then<T1, T2>([NotNull] this Task<T1> first, [NotNull] Func<T1, Task<T2>> next)
{
    Always.RequiresNotNull(first, nameof(first));
    Always.RequiresNotNull(next, nameof(next));

    // Faults and cancellation from either stage are forwarded, and the result of the second stage
    // becomes the returned result.
    var tcs = new TaskCompletionSource<T2>();
    first.ContinueWith(_ =>
    {
        if (first.IsFaulted) { tcs.TrySetException(first.Exception.InnerExceptions); }
        else if (first.IsCanceled) { tcs.TrySetCanceled(); }
        else
        {
            try
            {
                var t = next(first.Result);
                // A null task from next is treated as cancellation rather than as a fault.
                if (t is null) { tcs.TrySetCanceled(); }
                else
                {
                    t.ContinueWith(__ =>
                    {
                        if (t.IsFaulted) { tcs.TrySetException(t.Exception.InnerExceptions); }
                        else if (t.IsCanceled) { tcs.TrySetCanceled(); }
                        else
                        {
                            tcs.TrySetResult(t.Result);
                        }
                    }, TaskContinuationOptions.ExecuteSynchronously);
                }
            }
            catch (Exception exc) { tcs.TrySetException(exc); }
        }
    }, TaskContinuationOptions.ExecuteSynchronously);

    return tcs.Task;
}

/// <summary>
/// Transforms task result using transformation function.
/// </summary>
[NotNull]
public static async Task<TOut> Transform<TIn, TOut>([NotNull] this Task<TIn> task, [NotNull] Func<TIn, TOut> transformation)
{
    Always.RequiresNotNull(task, nameof(task));
    Always.RequiresNotNull(transformation, nameof(transformation));

    // await rethrows the first inner exception instead of an AggregateException, and
    // transformation runs only on success.
    var result = await task; // first, await task (allow asynchronous exceptions to propagate out)
    return transformation(result); // then transform then return synchronous result
}

/// <summary>
/// Synchronously waits until the specified task finishes, returning the <see cref="AggregateException.InnerException"/>.
/// </summary>
/// 
/// <returns>
/// The <see cref="AggregateException.InnerException"/> (of the <see cref="AggregateException"/> that would have been thrown by <see cref="Task.Wait"/> method
/// had it not been caught), or <b>null</b>.
/// </returns>
/// 
/// <exception cref="ObjectDisposedException">The task has been disposed. </exception>
/// 
[CanBeNull]
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(ObjectDisposedException))]
public static Exception TryWait([NotNull] this Task task)
{
    Always.RequiresNotNull(task, nameof(task));

    // A cancelled task yields its TaskCanceledException, and a fault yields only the first inner
    // exception.
    try
    {
        // Exceptions: ObjectDisposedException.
        task.Wait();
        return null; // no exception
    }
    catch (AggregateException exception)
    {
        return exception.InnerException; // the exception!
    }
}

#endregion
}
