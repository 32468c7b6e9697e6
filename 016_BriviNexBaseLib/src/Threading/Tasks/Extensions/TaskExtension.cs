using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Tasks.Extensions;

/// <summary>
/// Defines extensions for the <see cref="Task"/> class.
/// </summary>
[ComVisible(false)]
public static class TaskExtension
{
    /// <summary>
    /// Waits for task completion, swallowing an exception of the <see cref="Task.Wait()"/> method.
    /// </summary>
    /// <param name="task">A task.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public static void SafeWait([NotNull] this Task task)
    {
        // Only AggregateException is swallowed, so a faulted or cancelled task returns normally;
        // other exceptions still propagate.
        Always.RequiresNotNull(task, nameof(task));
        try
        {
            task.Wait();
        }
        catch (AggregateException)
        {
            // ignored
        }
    }

    /// <summary>
    /// Creates a continuation task that runs after tasks specified, and that returns its own task.
    /// </summary>
    /// <param name="first">
    /// The first task.
    /// </param>
    /// <param name="next">
    /// The function that returns the next task.
    /// </param>
    /// <returns>
    /// The new continuation task.
    /// </returns>
    /// <remarks>
    /// See http://blogs.msdn.com/b/pfxteam/archive/2010/11/12/10089497.aspx.
    /// </remarks>
    [NotNull]
    public static Task Then(
        [NotNull] this Task first, [NotNull] Func<Task> next
        )
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(next, nameof(next));

        // The bool result only signals completion and has no meaning for the caller.
        var tcs = new TaskCompletionSource<bool>();

        first.ContinueWith(
            (_) =>
            {
                // A fault or cancel of the first task passes straight to the result, and next is
                // never called.
                if (first.IsFaulted)
                {
                    // Passing InnerExceptions keeps each original exception instead of nesting the
                    // AggregateException one level deeper.
                    tcs.TrySetException(first.Exception.InnerExceptions);
                }
                else if (first.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    try
                    {
                        var t = next();
                        // A null task from next ends the chain as cancelled, not faulted.
                        if (t is null)
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            // Runs synchronously so the result completes on the thread that
                            // finished the inner task, with no extra scheduling.
                            t.ContinueWith(
                                (_) =>
                                {
                                    if (t.IsFaulted)
                                        tcs.TrySetException(t.Exception.InnerExceptions);
                                    else if (t.IsCanceled)
                                        tcs.TrySetCanceled();
                                    else
                                        tcs.TrySetResult(true);
                                },
                                TaskContinuationOptions.ExecuteSynchronously
                                );
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception thrown by next itself faults the result instead of escaping
                        // on the continuation thread.
                        tcs.TrySetException(exc);
                    }
                }
            },
            TaskContinuationOptions.ExecuteSynchronously
            );

        return tcs.Task;
    }

    /// <summary>
    /// Creates a continuation task that runs after tasks specified, and that returns its own task.
    /// </summary>
    /// <param name="first">
    /// The first task.
    /// </param>
    /// <param name="next">
    /// The function that returns the next task, receives the result of the first task as an argument.
    /// </param>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <returns>
    /// The new continuation task.
    /// </returns>
    /// <remarks>
    /// See http://blogs.msdn.com/b/pfxteam/archive/2010/11/12/10089497.aspx.
    /// </remarks>
    [NotNull]
    public static Task<T2> Then<T1, T2>(
        [NotNull] this Task<T1> first, [NotNull] Func<T1, Task<T2>> next
        )
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(next, nameof(next));

        var tcs = new TaskCompletionSource<T2>();

        first.ContinueWith(
            (_) =>
            {
                if (first.IsFaulted)
                {
                    tcs.TrySetException(first.Exception.InnerExceptions);
                }
                else if (first.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    try
                    {
                        // Result cannot block here because first has already completed without
                        // fault or cancel.
                        var t = next(first.Result);
                        if (t is null)
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            t.ContinueWith(
                                (_) =>
                                {
                                    if (t.IsFaulted)
                                    {
                                        tcs.TrySetException( t.Exception.InnerExceptions);
                                    }
                                    else if (t.IsCanceled)
                                    {
                                        tcs.TrySetCanceled();
                                    }
                                    else
                                    {
                                        // The inner task has completed successfully, so its Result
                                        // is read without blocking.
                                        tcs.TrySetResult(t.Result);
                                    }
                                },
                                TaskContinuationOptions.ExecuteSynchronously
                                );
                        }
                    }
                    catch (Exception exc)
                    {
                        tcs.TrySetException(exc);
                    }
                }
            },
            TaskContinuationOptions.ExecuteSynchronously
            );

        return tcs.Task;
    }

    /// <summary>
    /// Transforms a task to another task using a transformation defined by a function.
    /// </summary>
    /// <param name="task">
    /// The task to be transformed.
    /// </param>
    /// <param name="transformation">
    /// The function specifying the transformation.
    /// </param>
    /// <typeparam name="TIn">
    /// The type of the original task.
    /// </typeparam>
    /// <typeparam name="TOut">
    /// The type of the result task.
    /// </typeparam>
    /// <returns>
    /// The transformed task.
    /// </returns>
    [NotNull]
#pragma warning disable 1998
    public static async Task <TOut> Transform<TIn, TOut>([NotNull] this Task<TIn> task, [NotNull] Func<TIn, TOut> transformation)
#pragma warning restore 1998
    {
        Always.RequiresNotNull(task, nameof(task));
        Always.RequiresNotNull(transformation, nameof(transformation));

        // Awaiting rethrows the first inner exception of a faulted task, and the transformation is
        // skipped.
        var value = await task;
        return transformation(value);
    }


    /// <summary>
    /// Waits for task completion, swallowing an exception of the <see cref="Task.Wait()"/> method.
    /// </summary>
    /// <param name="task">A task.</param>
    /// <returns>
    /// The exception thrown by the Task instance in case it is faulted, otherwise null.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    public static Exception? TryWait([NotNull] this Task task)
    {
        Always.RequiresNotNull(task, nameof(task));
        try
        {
            task.Wait();
            return null;
        }
        catch (AggregateException exc)
        {
            // Only the first inner exception is returned, so others in the aggregate are lost;
            // cancellation returns a TaskCanceledException, not null.
            return exc.InnerException;
        }
    }
}
