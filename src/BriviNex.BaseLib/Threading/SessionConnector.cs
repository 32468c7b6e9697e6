using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using System.Runtime.CompilerServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Provides thread-safe essential actions to maintain a client-server session.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="SessionConnector"/> provides main building blocks that can assist in
/// implementation of client-server clients. The clients work with a <see cref="SessionConnector"/>
/// instance that controls the session.
/// </para>
/// <para>
/// The <see cref="SessionConnector"/> does not make any direct assumptions on the nature
/// of the session. The session does not have to be specific to a certain client-server technology.
/// The client using the <see cref="SessionConnector"/> component has full control
/// over what is the best definition of connect and disconnect in its particular case.
///</para>
/// </remarks>
[ComVisible(false)]
public class SessionConnector
{
    #region Private Fields

    /// <summary>
    /// When null, a failed connect is never retried by ConnectWait; only ReconnectRequest starts a
    /// new attempt.
    /// </summary>
    [CanBeNull] private readonly Func<Exception, bool>? _autoReconnectPredicate;

    [CanBeNull] private readonly Action<Exception?>? _connectCallbackAction;

    [NotNull] private readonly Func<Exception?> _connectFunction;

    [NotNull] private readonly Action _disconnectAction;

    /// <summary>
    /// Null means no connect has been started, or the session was disconnected; it is replaced,
    /// never modified, apart from the fields the connect task writes.
    /// </summary>
    [CanBeNull] private State? _state;

    /// <summary>
    /// Serializes starting and discarding connects, but the connect itself runs outside the lock.
    /// </summary>
    [NotNull] private readonly object _serialize = new object();

    [NotNull] private readonly ITiming _timing = SystemTiming.Instance;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="SessionConnector"/> class.
    /// </summary>
    /// <param name="connectFunction">
    /// A function that establishes connection to a client.
    /// </param>
    /// <param name="disconnectAction">
    /// An action to disconnect from a client.
    /// </param>
    public SessionConnector([NotNull] Func<Exception?> connectFunction, [NotNull] Action disconnectAction)
         : this(Always.PassThroughNonNull(connectFunction), Always.PassThroughNonNull(disconnectAction), null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SessionConnector"/> class.
    /// </summary>
    /// <param name="connectFunction">
    /// A function that establishes connection to a client, returning an
    /// exception if connection failed.
    /// </param>
    /// <param name="disconnectAction">
    /// An action to disconnect from a client.
    /// </param>
    /// <param name="autoReconnectPredicate">
    /// A predicate to check whether a reported exception should be auto-reconnected.
    /// </param>
    /// <param name="connectCallbackAction">
    /// Action that is called back with the result of the connect function (an exception, or <c>null</c>).
    /// </param>
    public SessionConnector([NotNull] Func<Exception?> connectFunction, [NotNull] Action disconnectAction,
        Func<Exception, bool>? autoReconnectPredicate, Action<Exception?>? connectCallbackAction)
    {
        Always.RequiresNotNull(connectFunction);
        Always.RequiresNotNull(disconnectAction);

        _autoReconnectPredicate = autoReconnectPredicate;
        _connectFunction = connectFunction;
        _disconnectAction = disconnectAction;
        _connectCallbackAction = connectCallbackAction;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Waits for establishment of connection to a client, limited with a time-out.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <param name="exception">
    /// Exception which occurred when performing connect, or <c>null</c>.
    /// </param>
    /// <returns>
    /// Returns the value of -1 if the connection succeeded (or an exception was reported,
    /// whether or not to auto-reconnect later being delegated in the constructor).
    /// Otherwise, if the time-out passed without either the session becoming connected
    /// or any exception received, returns the actual time-out, in milliseconds.
    /// </returns>
    /// <remarks>
    /// If the session becomes connected later (possibly after this method already
    /// returned due to a time-out), it is still considered valid session state
    /// for subsequent calls.
    /// </remarks>
    /// <seealso cref="DisconnectWait"/>
    /// <seealso cref="ReconnectRequest"/>
    public long ConnectWait(int millisecondsTimeout, [CanBeNull] out Exception? exception)
    {
        return InternalConnectWait(millisecondsTimeout, out exception);
    }

    /// <summary>
    /// Disconnects, waiting for exclusive access limited by a time-out.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <returns>
    /// Returns <c>true</c> if the disconnect has been performed within the
    /// given time-out. Otherwise (time-out passed before the disconnect
    /// could be performed), returns <c>false</c>.
    /// </returns>
    /// <seealso cref="ConnectWait"/>
    public bool DisconnectWait(int millisecondsTimeout)
    {
        return InternalDisconnectWait(millisecondsTimeout);
    }

    /// <summary>
    /// Requests a connection check retry.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <returns>
    /// Returns <c>true</c> if the request for retrying connection
    /// was scheduled, withing the given time-out. Otherwise, returns
    /// <c>false</c>.
    /// </returns>
    /// <remarks>
    /// If there was no previous connection request, or the last one failed, a new one is
    /// scheduled.
    /// </remarks>
    /// <seealso cref="ConnectWait"/>
    public bool ReconnectRequest(int millisecondsTimeout)
    {
        bool lockTaken = false;
        try
        {
            // A time-out of -1 waits indefinitely; on time-out nothing is scheduled and false is
            // returned.
            Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
            if (!lockTaken)
            {
                return false;
            }

            // Explanation of the condition for starting a new connect operation:
            // 1) _state == null -  there has been no connect yet. We need to start it to see whether the server is available.
            // 2) _state.LastConnectException != null  - the last connect attempt failed. We need to start a new one, to see whether the server became available.
            // 3) Otherwise: We are connected, or we are trying to connect. In this case we do nothing, let those actions to succeed or to fail.
            if (_state == null || _state.LastConnectException != null)
            {
                // Connecting starts in the background, so the lock is held only while the task is
                // queued, not while it runs.
                _state = BeginConnect();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(_serialize);
            }
        }

        // True means the lock was obtained, whether or not a new connect was started.
        return true;
    }

    /// <summary>
    /// Performs an operation. Allows descendant class to know about the operation.
    /// </summary>
    /// <param name="name">
    /// Operation name. Uses constants like 'SessionConnector.ConnectFunction' or 'SessionConnector.ConnectCallbackAction'.
    /// </param>
    /// <param name="action">
    /// Operation action to be performed.
    /// </param>
    protected virtual void PerformOperation([NotNull] string name, [NotNull] Action action)
    {
        Always.RequiresNotNull(name);
        Always.RequiresNotNull(action);

        // Runs synchronously on the calling thread; an override must invoke the action, or the
        // connect result and disconnect are skipped.
        action.Invoke();
    }

    #endregion

    #region Private Methods

    [NotNull]
    private State BeginConnect()
    {
        // A fresh state per attempt, so a late result from an earlier attempt writes only into its
        // own, already discarded state.
        State state = new State();
        
        // Parallelism.Maximum is assumed to start the delegate asynchronously; the result is
        // awaited through the returned handle.
        IAsyncResult asyncResult = Parallelism.Maximum.Start(() =>
            {
                Exception? exception = null;
                PerformOperation("SessionConnector.ConnectFunction", () =>
                {
                    exception = _connectFunction();
                });
                if (_connectCallbackAction != null)
                {
                    PerformOperation("SessionConnector.ConnectCallbackAction", () =>
                    {
                        _connectCallbackAction(exception);
                    });
                }
                // Written before the task completes, so a waiter woken by the wait handle reads
                // the final exception.
                state.LastConnectException = exception;
                return exception;
            }
        , null);
        // Taken after the start, so the time-out in InternalConnectWait is counted from roughly
        // when the connect began, not from each wait call.
        state.BeginConnectTick = _timing.GetTickCount64();
        state.ConnectAsyncResult = asyncResult;
        return state;
    }

    /// <summary>
    /// Waits for establishment of connection to a server, limited with a time-out.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <param name="exception">
    /// Exception which occurred when performing connect, or <c>null</c>.
    /// </param>
    /// <returns>
    /// Returns the value of -1 if the connection finished within the given time-out. Otherwise
    /// (the time-out passed), returns the actual time-out, in milliseconds.
    /// </returns>
    /// <remarks>
    /// This method can be called before or while a connect action is being performed.
    /// If, at the time of calling this method, there is no connect action being performed,
    /// a new connect action is started automatically.
    /// <para>
    /// If the server becomes connected later (possibly after this method already
    /// returned due to a time-out), it is still considered valid server state
    /// for subsequent calls.
    /// </para>
    /// </remarks>
    private long InternalConnectWait(int millisecondsTimeout, [CanBeNull] out Exception? exception)
    {
        // Read under the lock, so a concurrent connect or disconnect is seen consistently.
        State? state;
        lock (_serialize)
        {
            state = _state;
            // Determine if we need to start a new connection.
            bool connect;
            if (state == null)
            {
                // No connection has begun yet, start one.
                connect = true;
            }
            else
            {
                IAsyncResult asyncResult = state.ConnectAsyncResult;
                if (asyncResult.IsCompleted)
                {
                    // Last connection finished, start a new one if the last one was unsuccessful and _autoReconnect allows it.
                    Exception? localException = state.LastConnectException;
                    // A completed connect with no exception is success; it is reported and no new
                    // connect is started.
                    if (localException != null && _autoReconnectPredicate != null && _autoReconnectPredicate(localException))
                    {
                        connect = true;
                    }
                    else
                    {
                        // There was an error, report it and leave.
                        exception = localException;
                        // -1 here means a finished attempt, successful or failed, not an infinite
                        // time-out.
                        return -1;
                    }
                }
                else
                {
                    // Connection in progress - no need to start a new one, but need to wait for the end.
                    connect = false;
                }
            }

            // Start a new connection if we need to.
            if (connect)
            {
                // Stored in the field too, so later callers wait on this attempt instead of
                // starting their own.
                state = BeginConnect();
                _state = state;
            }
        }
        // At this point we are guaranteed to have a state (either a new one or an old one). Now wait for it to complete.
        IAsyncResult connectAsyncResult = state.ConnectAsyncResult;
        // Remaining time is measured from the connect start, so callers joining a running attempt
        // wait only for what is left. E.g. start tick 1000, time-out 5000, now 3000 gives 3000 ms;
        // -1 stays -1 for an infinite wait.
        long totalElapsedMilliseconds = TickCountUtilities.TimeoutSince(state.BeginConnectTick, millisecondsTimeout, _timing.GetTickCount64());
        // The cast is safe as long as the time-out fits in an int, which the int parameter
        // ensures.
        if (!connectAsyncResult.AsyncWaitHandle.WaitOne((int)totalElapsedMilliseconds, true))
        {
            // Exception/time-out: non-special completion
            exception = null;
            // On time-out the remaining time, possibly 0, is returned; the attempt keeps running
            // and its result is used by later calls.
            return totalElapsedMilliseconds;
        }
        // Otherwise: Normal completion
        exception = state.LastConnectException;
        return -1;
    }

    /// <summary>
    /// Disconnects, waiting for exclusive access limited by a time-out.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <returns>
    /// Returns <c>true</c> if the disconnect has been performed within the
    /// given time-out. Otherwise (time-out passed before the disconnect
    /// could be performed), returns <c>false</c>.
    /// </returns>
    /// <seealso cref="ConnectWait"/>
    private bool InternalDisconnectWait(int millisecondsTimeout)
    {
        bool lockTaken = false;
        try
        {
            Monitor.TryEnter(_serialize, millisecondsTimeout, ref lockTaken);
            if (!lockTaken)
            {
                return false;
            }

            // Disconnect.
            PerformOperation("SessionConnector.DisconnectAction", _disconnectAction);

            // Lose state.
            _state = null;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(_serialize);
            }
        }

        return true;
    }

    #endregion

    #region Invariants

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    /// <summary>
    /// Fields are written by the connect task and read by waiters; completion of the async result
    /// orders those accesses.
    /// </summary>
    private class State
    {
        public long BeginConnectTick;

        public IAsyncResult ConnectAsyncResult;

        [CanBeNull]
        public Exception? LastConnectException;
    }
}
