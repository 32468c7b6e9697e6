using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Releases <c>void()</c> and <c>void(object)</c> delegates to be executed in a separate thread from the <see cref="ThreadPool"/>.
/// Each delegate is to be executed at most once at any given point in time. If a new attempt
/// occurs while still executing the older one, the new attempt is ignored.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SingleExecution : BriviNex.BaseLib.Threading.AbstractExecution
{
    #region Private Fields

    [NotNull] private readonly object _serialize = new object();
    /// <summary>
    /// Written under the lock when starting, but cleared by the worker without it.
    /// </summary>
    private bool _isExecuting;

    #endregion

    #region Public Methods

    /// <summary>
    /// Directly starts a user work item in a separate thread from the <see cref="ThreadPool"/>.
    /// </summary>
    /// <param name="callback">
    /// Delegate containing work to be performed.
    /// </param>
    public bool StartUserWorkItem([NotNull] WaitCallback callback)
    {
        Always.RequiresNotNull(callback);

        return StartUserWorkItem(callback, null);
    }

    /// <summary>
    /// Directly starts a user work item in a separate thread from the <see cref="ThreadPool"/>.
    /// </summary>
    /// <param name="callback">
    /// Delegate containing work to be performed.
    /// </param>
    /// <param name="state">
    /// A state object to be passed to the delegate.
    /// </param>
    public bool StartUserWorkItem([NotNull] WaitCallback callback, [CanBeNull] object? state)
    {
        Always.RequiresNotNull(callback);

        lock (_serialize)
        {
            // If already executing, return immediately.
            if (_isExecuting)
            {
                // The attempt is dropped, not queued; false tells the caller nothing was started.
                return false;
            }
            // The context is captured explicitly because UnsafeQueueUserWorkItem does not flow it.
            WorkItem workItem = new WorkItem(callback, state, System.Threading.ExecutionContext.Capture());
            bool result = ThreadPool.UnsafeQueueUserWorkItem(ProcessWorkItem, workItem);
            // If successful, mark that the task is being executed.
            if (result)
            {
                // Set only after queuing succeeds, so a failed queue does not block later starts.
                _isExecuting = true;
            }
            return result;
        }
    }

    #endregion

    #region Private Methods

    private void ProcessWorkItem([NotNull] object workItemObject)
    {
        WorkItem workItem = (WorkItem)workItemObject;
        try
        {
            workItem.Execute();
        }
        catch (Exception exception)
        {
            OnExecutionFailure(new FailureEventArgs(exception));
            // The failure is reported through the event first, then rethrown on the pool thread.
            throw;
        }
        finally
        {
            // Cleared even on failure, so one failing callback does not block later executions.
            _isExecuting = false;
        }
    }

    #endregion
}
