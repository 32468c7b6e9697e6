using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Extensions;

// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.Threading
// ReSharper restore CheckNamespace
{

#region Public Classes

/// <summary>
/// TaskParallelism.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TaskParallelism : IParallelism
{
    #region Auxiliary methods

    /// <summary>
    /// Empty because this class holds no instance state that needs checking.
    /// </summary>
    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private static void ClassInvariant()
    {
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Singleton instance.
    /// </summary>
    [NotNull]
    public static readonly TaskParallelism Instance = new();

    #endregion

    #region Public methods

    /// <summary>
    /// Performs specified actions in parallel.
    /// </summary>
    /// <param name="actions"></param>
    public void Perform(IEnumerable<Action> actions)
    {
        // The source is enumerated only once, into an array, so a lazy sequence runs its side
        // effects a single time and the count is known before any task starts.
        Always.RequiresNotNull(actions, nameof(actions));

        var actionArray = actions.ToArray();
        var actionCount = actionArray.Length;

        // With zero or one action no task is scheduled: one action runs inline on the caller's
        // thread, and its exception propagates unwrapped.
        switch (actionCount)
        {
            case 0:
                return;
            case 1:
                actionArray[0].Invoke();
                return;
        }

        var taskArray = new Task[actionCount];
        for (var index = 0; index < actionCount; index++)
        {
            // Each action runs on the thread pool. All tasks are started before any wait, so they
            // can overlap.
            var task = Task.Run(actionArray[index]);
            taskArray[index] = task;
        }

        try
        {
            // Waits for every task even when some fail, so no action is still running when this
            // method returns or throws.
            Task.WaitAll(taskArray);
        }
        catch (AggregateException ae)
        {
            // Flatten merges nested AggregateExceptions into one level. Callers still receive an
            // AggregateException with every failure, not just the first.
            throw ae.Flatten();
        }
    }

    /// <summary>
    /// Wait for completion of a previously started asynchronous operation, and returns a result.
    /// </summary>
    /// <param name="asyncResult">
    /// An <see cref="IAsyncResult"/> published by <see cref="Start{TResult}(Func{TResult}, AsyncCallback)"/>.
    /// </param>
    /// <returns></returns>
    public TResult Result<TResult>(IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult, nameof(asyncResult));

        // Get the task
        var task = asyncResult as Task<TResult>;
        // Only a Task<TResult> is accepted. A plain Task from the Action overload, or a Task<T> of
        // another T, fails here.
        Always.Requires(task is not null, "The IAsyncResult is not from TaskParallelism.Start(Func<TResult>, AsyncCallback).");

        // Wait for it and return the result
        return task.Result;
    }

    /// <summary>
    /// Starts a custom asynchronous operation.
    /// </summary>
    /// <param name="action"></param>
    /// <param name="callback">
    /// An optional asynchronous callback, to be called when the operation is complete.
    /// May be <b>null</b>.
    /// </param>
    public IAsyncResult Start(Action action, AsyncCallback callback)
    {
        Always.RequiresNotNull(action, nameof(action));

        // The returned IAsyncResult is the Task itself, so Wait can cast it back.
        var task = Task.Factory.StartNew(action);
        if (callback is null)
        {
            return task;
        }
        // With a callback, the continuation task is returned instead, so waiting on it also waits
        // for the callback. It receives the first task, not the continuation.
        return task.ContinueWith(task1 => callback(task1));
    }

    /// <summary>
    /// Starts a custom asynchronous operation, solely for the purpose of publishing a result.
    /// </summary>
    /// <param name="func"></param>
    /// <param name="callback">
    /// An optional asynchronous callback, to be called when the operation is complete.
    /// May be <b>null</b>.
    /// </param>
    public IAsyncResult Start<TResult>(Func<TResult> func, AsyncCallback callback)
    {
        Always.RequiresNotNull(func, nameof(func));

        var task = Task.Factory.StartNew(func);
        if (callback is null)
        {
            return task;
        }
        // The continuation re-publishes the original result, so Result<TResult> still works on the
        // returned task. If func threw, reading task1.Result after the callback rethrows it as the
        // continuation's fault.
        return task.ContinueWith(task1 => {callback(task1); return task1.Result;});
    }

    /// <summary>
    /// Waits for the pending asynchronous operation to complete.
    /// </summary>
    /// <param name="asyncResult">
    /// An <see cref="IAsyncResult"/> published by <see cref="Start"/>.
    /// </param>
    /// <exception cref="Exception">
    /// An exception was thrown while waiting for the completion of the operation.
    /// </exception>
    public void Wait(IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult, nameof(asyncResult));

        // Get the task
        var task = asyncResult as Task;
        Always.Requires(task is not null, "The IAsyncResult is not from TaskParallelism.Start(Action, AsyncCallback).");

        // Wait for it
        try
        {
            // Task.Wait wraps failures in AggregateException. Only the first inner exception is
            // rethrown, so the caller sees the original exception type.
            task.Wait();
        }
        catch (AggregateException ae)
        {
            // ReSharper disable once ExceptionNotDocumented
            ae.InnerExceptions[0].Rethrow();
        }
    }
    #endregion
}

#endregion

}
