using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Provides parallelism based on the <c>Invoke</c> method of the <c>Delegate</c> class.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class InvokeParallelism : IParallelism
{
    #region Public Fields

    /// <summary>
    /// The singleton instance of this class.
    /// </summary>
    [NotNull]
    public static readonly InvokeParallelism Instance = new InvokeParallelism();

    #endregion // Public Fields

    #region Public Methods

    /// <summary>
    /// Performs a sequence of actions in parallel.
    /// </summary>
    /// <param name="actions">
    /// A sequence of actions.
    /// </param>
    public void Perform(IEnumerable<Action> actions)
    {
        Always.RequiresNotNull(actions);

        // Materialised once so the sequence is enumerated only once and its count is known.
        Action[] array = actions.ToArray();

        if (array.Length == 0)
        {
            return;
        }

        // Special case: exactly one action.
        if (array.Length == 1)
        {
            // A single action runs on the calling thread with no async overhead, and its exception
            // propagates directly.
            array[0]();
            return;
        }

        // Begin invoke.
        IAsyncResult[] asyncResults = new IAsyncResult[array.Length];
        for (int ii = 0; ii < array.Length; ii++)
        {
            // Delegate BeginInvoke is not supported on .NET Core and later; these calls throw
            // PlatformNotSupportedException there.
            IAsyncResult asyncResult = array[ii].BeginInvoke(null, null);
            asyncResults[ii] = asyncResult;
        }

        // End invoke.
        List<Exception>? exceptions = null!;
        // Every action is ended even after a failure, so all are awaited and all exceptions
        // collected.
        for (int ii = 0; ii < array.Length; ii++)
        {
            var action = array[ii];
            try
            {
                action.EndInvoke(asyncResults[ii]);
            }
            catch (Exception exception)
            {
                exceptions ??= new List<Exception>();
                exceptions.Add(exception);
            }
        }
        // Check exceptions.
        if (exceptions != null)
        {
            // Exceptions are gathered first so one failure does not leave the other actions
            // unobserved.
            ExceptionUtilities.CheckExceptions(exceptions);
        }
    }

    /// <summary>
    /// Waits for and gets the <see cref="Func{TResult}"/> delegate result when done.
    /// </summary>
    /// <typeparam name="TResult">
    /// Type of the <see cref="Func{TResult}"/> delegate result.
    /// </typeparam>
    /// <param name="asyncResult">
    /// Asynchronous result.
    /// </param>
    /// <returns>
    /// Result of the <see cref="Func{TResult}"/> delegate invocation;
    /// </returns>
    
    public TResult Result<TResult>([NotNull] IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult);

        InvokeState? invokeState = asyncResult.AsyncState as InvokeState;
        Always.Requires(invokeState != null, "The IAsyncResult is not from InvokeParallelism.");
        var func = invokeState.Delegate as Func<TResult>;
        Always.Requires(func != null, "The IAsyncResult is not from InvokeParallelism.Start(Func<TResult>, AsyncCallback).");
        return func.EndInvoke(asyncResult);
    }

    /// <summary>
    /// Starts performing action asynchronously.
    /// Returns an object that can be used for managing asynchronous operation.
    /// </summary>
    /// <param name="action">
    /// Action to be executed asynchronously.
    /// </param>
    /// <param name="callback">
    /// Callback delegate to be invoked when the action finishes, or <c>null</c>.
    /// </param>
    /// <returns>
    /// An object that represents asynchronous operation in progress.
    /// </returns>
    public IAsyncResult Start(Action action, AsyncCallback? callback)
    {
        Always.RequiresNotNull(action);

        // The stack trace is captured only under a debugger, to avoid its cost otherwise.
        IAsyncResult asyncResult = action.BeginInvoke(callback, new InvokeState(action, Debugger.IsAttached ? Environment.StackTrace : null));
        return asyncResult;
    }

    /// <summary>
    /// Starts performing action asynchronously.
    /// Returns an object that can be used for managing asynchronous operation.
    /// </summary>
    /// <param name="func">
    /// Function to be executed asynchronously.
    /// </param>
    /// <param name="callback">
    /// Callback delegate to be invoked when the function finishes, or <c>null</c>.
    /// </param>
    /// <returns>
    /// An object that represents asynchronous operation in progress.
    /// </returns>
    public IAsyncResult Start<TResult>(Func<TResult> func, AsyncCallback? callback)
    {
        Always.RequiresNotNull(func);

        return func.BeginInvoke(callback, new InvokeState(func, Debugger.IsAttached ? Environment.StackTrace : null));
    }

    /// <summary>
    /// Waits for the specified asynchronous operation completion.
    /// </summary>
    /// <param name="asyncResult">
    /// Asynchronous result.
    /// </param>
    public void Wait(IAsyncResult asyncResult)
    {
        Always.RequiresNotNull(asyncResult);

        InvokeState? invokeState = asyncResult.AsyncState as InvokeState;
        Always.Requires(invokeState != null, "The IAsyncResult is not from InvokeParallelism.");
        var action = invokeState.Delegate as Action;
        Always.Requires(action != null, "The IAsyncResult is not from InvokeParallelism.Start(Action, AsyncCallback).");
        action.EndInvoke(asyncResult);
    }
    #endregion // Public Methods

    private class InvokeState
    {
        public InvokeState(
            [NotNull] object @delegate,
            [CanBeNull] string? stackTrace
        )
        {
            Delegate = @delegate;
            StackTrace = stackTrace;
        }

        [NotNull]
        public object Delegate { get; }

        [CanBeNull]
        public string? StackTrace { get; }
    }
}
