using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a thread or task that executes a specified delegate (<c>ExecuteAction</c>) periodically.
/// </summary>
[ComVisible(false)]
[Designable(false)]
// ReSharper disable once RedundantNameQualifier
public class PeriodicWorker : BriviNex.BaseLib.FinalizableDisposableObject
{
    #region Private Constants

    private const string DefaultBaseThreadName = "BriviNex.PeriodicWorker.Process";

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private readonly Action _executeAction;

    [NotNull] private Thread _workerThread;

    [NotNull] private readonly EventWaitHandle _stopEventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="PeriodicWorker"/> class.
    /// </summary>
    /// <param name="executeAction">
    /// Delegate that represents work to be performed.
    /// </param>
    [Obsolete("It is recommended to always provide base thread name to the PeriodicWorker.")]
    public PeriodicWorker([NotNull] Action executeAction)
        : this(executeAction: Always.PassThroughNonNull(executeAction, nameof(executeAction)), millisecondsPeriod: 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PeriodicWorker"/> class.
    /// </summary>
    /// <param name="executeAction">
    /// Delegate that represents work to be performed.
    /// </param>
    /// <param name="millisecondsPeriod">
    /// A time interval, in milliseconds.
    /// </param>
    [Obsolete("It is recommended to always provide base thread name to the PeriodicWorker.")]
    public PeriodicWorker([NotNull] Action executeAction, int millisecondsPeriod)
        : this(executeAction: Always.PassThroughNonNull(executeAction, nameof(executeAction)), millisecondsPeriod, baseThreadName: DefaultBaseThreadName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PeriodicWorker"/> class.
    /// </summary>
    /// <param name="executeAction">
    /// Delegate that represents work to be performed.
    /// </param>
    /// <param name="baseThreadName">
    /// A base name for a thread (a name without the “spawner” prefix), or <c>null</c>.
    /// </param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Global")]
    public PeriodicWorker([NotNull] Action executeAction, string? baseThreadName)
        : this(executeAction: Always.PassThroughNonNull(executeAction, nameof(executeAction)), millisecondsPeriod: 0, baseThreadName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PeriodicWorker"/> class.
    /// </summary>
    /// <param name="executeAction">
    /// Delegate that represents work to be performed.
    /// </param>
    /// <param name="millisecondsPeriod">
    /// A time interval, in milliseconds.
    /// </param>
    /// <param name="baseThreadName">
    /// A base name for a thread (a name without the “spawner” prefix), or <c>null</c>.
    /// </param>
    public PeriodicWorker([NotNull] Action executeAction, int millisecondsPeriod, string? baseThreadName)
    {
        Always.RequiresNotNull(executeAction);
        Always.Requires<ArgumentOutOfRangeException>(millisecondsPeriod >= 0);

        _executeAction = executeAction;
        // The thread is created here and recreated by Start when the previous one has already run,
        // because a Thread cannot be started twice. The name is prefixed with the creating thread,
        // so it depends on which thread constructs the worker.
        _workerThread = CreateWorkerThread(ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, baseThreadName));
        // Zero is accepted here but the parameterless Start rejects it, so a worker built with
        // period 0 must be started through Start(int).
        MillisecondsPeriod = millisecondsPeriod;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the delegate that represents work to be performed.
    /// </summary>
    /// <value>
    /// The method to be called repeatedly by the PeriodicWorker.
    /// </value>
    [NotNull]
    public Action ExecuteAction => _executeAction;

    /// <summary>
    /// Gets a value that indicates whether this instance is started.
    /// </summary>
    /// <value>
    /// <c>True</c> if this instance is started; otherwise, <c>false</c>.
    /// </value>
    public bool IsStarted { get; private set; }

    /// <summary>
    /// Gets a time interval, in milliseconds.
    /// </summary>
    /// <value>
    /// The time interval, in milliseconds.
    /// </value>
    public int MillisecondsPeriod { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Starts periodic execution of a method defined by the <c>ExecuteAction</c> property.
    /// </summary>
    /// <param name="millisecondsPeriod">
    /// A time interval, in milliseconds. 
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    public void Start(int millisecondsPeriod)
    {
        // Unlike the constructor, zero is rejected: a zero wait would make the worker loop call
        // the action without pause.
        Always.Requires(millisecondsPeriod > 0);
        Always.RequiresState(!IsStarted);

        DisposeGuard(() =>
        {
            MillisecondsPeriod = millisecondsPeriod;
            Start();
        }
        );
    }

    /// <summary>
    /// Starts periodic execution of a method defined by the <c>ExecuteAction</c> property.
    /// </summary>
    [Throws(typeof(ObjectDisposedException))]
    public void Start()
    {
        Always.RequiresState(!IsStarted);
        Always.RequiresState(MillisecondsPeriod > 0);

        DisposeGuard(() =>
        {
            // The event is manual-reset and stays set after Stop, so it is cleared before the
            // thread begins waiting on it.
            _stopEventWaitHandle.Reset();
            if ((_workerThread.ThreadState & System.Threading.ThreadState.Unstarted) == 0)
            {
                _workerThread = CreateWorkerThread(_workerThread.Name);
            }
            _workerThread.Start();
            // Set only after the thread starts, so a failing Thread.Start leaves the worker marked
            // as not started.
            IsStarted = true;
        }
        );
    }

    /// <summary>
    /// Stops periodic execution of a method defined by the <c>ExecuteAction</c> property.
    /// </summary>
    public void Stop()
    {
        Always.RequiresState(IsStarted);

        DisposeGuard(() =>
        {
            // Setting the event ends the current wait; an action already running is not
            // interrupted, and Join waits for it to return.
            _stopEventWaitHandle.Set();
            // Calling Stop from inside the executed action would join the calling thread itself
            // and never return.
            _workerThread.Join();
            IsStarted = false;
        }
        , false
            // If this object got disposed, do not assert object's invariant, since the state has changed
            // in such a way, that the invariant does not hold.
        );
    }

    #endregion

    #region Protected Methods

    #region Dispose Pattern

    /// <summary>
    /// Releases all unmanaged resources allocated by this instance. This method is called by
    /// <see cref="FinalizableDisposableObject.Close"/> and the <c>Finalize</c> destructor.
    /// </summary>
    /// <remarks>
    /// Overriding methods should eventually call the <see cref="FinalizableDisposableObject.FreeUnmanagedObjects"/> method
    /// of the base class. The order of freeing the resources should be opposite to the
    /// order of their acquisition (stack-based) in the constructor.
    /// Also, it is a good practice to assign to <c>null</c> the references to those
    /// fields that have not been created in the constructor.
    /// </remarks>
    protected override void FreeUnmanagedObjects()
    {
        // A started worker is signalled and joined before the event is closed.
        if (IsStarted)
        {
            _stopEventWaitHandle.Set();
            _workerThread.Join();
            IsStarted = false;
        }
        _stopEventWaitHandle.Close();
    }

    #endregion // Dispose Pattern

    #endregion

    #region Private Methods

    /// <summary>
    /// Creates the unstarted worker thread that runs <see cref="Process"/>.
    /// </summary>
    [NotNull]
    private Thread CreateWorkerThread(string? threadName)
    {
        var workerThread = ThreadFactory.Instance.Create(Process);
        // A background thread does not keep the process alive if the owner never calls Stop.
        workerThread.IsBackground = true;
        workerThread.Name = threadName;
        return workerThread;
    }

    private void Execute()
    {
        ExecuteAction.Invoke();
    }

    /// <summary>
    /// The first execution happens only after one full period, not immediately at start. An
    /// exception from the action ends this thread and the loop with it.
    /// </summary>
    private void Process()
    {
        // The period is read on every cycle, but it only changes through Start, which cannot run
        // while started.
        while (!Wait(MillisecondsPeriod))
        {
            Execute();
        }
    }

    private bool Wait(int millisecondsTimeout)
    {
        // WaitOne returns true when stop is signalled and false on time-out, so a time-out means
        // run the action again.
        return _stopEventWaitHandle.WaitOne(millisecondsTimeout, false);
    }

    #endregion

    #region Invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
