/*
 * Holds a WaitCallback with its state and an optional captured ExecutionContext so the callback
 * can run later on another thread. SingleExecution builds one with ExecutionContext.Capture() and
 * queues it to the thread pool. Execute then runs the callback inside that context, or runs it
 * directly when there is none.
 */
using System.Diagnostics;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMethodReturnValue.Local")]
internal class WorkItem
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private WaitCallback _callback;

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    public WorkItem([NotNull] WaitCallback callback, [CanBeNull] object? state, [CanBeNull] System.Threading.ExecutionContext? context)
    {
        Context = context;
        Callback = callback;
        State = state;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public  WaitCallback Callback
    {
        get => _callback;
        set => _callback = value;
    }

    [CanBeNull]
    public System.Threading.ExecutionContext? Context { get; set; }

    [CanBeNull]
    public object? State { get; set; }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    public void Execute()
    {
        if (Context != null)
        {
            // Passing this as the state lets the single static ContextCallback serve every
            // instance.
            System.Threading.ExecutionContext.Run(Context, ContextCallback, this);
        }
        else
        {
            // With no captured context, the callback runs in whatever context the executing thread
            // already has.
            _callback(State);
        }
    }

    [NotNull]
    private static readonly ContextCallback ContextCallback = state =>
        {
            // The cast holds because Execute is the only caller and always passes a WorkItem.
            WorkItem workItem = (WorkItem)state;
            workItem._callback(workItem.State);
        }
    ;
}
