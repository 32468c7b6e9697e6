using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal
{

/// <summary>
/// Provides methods extending the <see cref="Action{T}"/> delegate.
/// </summary>
[ComVisible(false)]
public static class ActionExtension
{

    /// <summary>
    /// Applies the specified action to the specified parameter.
    /// </summary>
    /// <typeparam name="T">The type of parameter.</typeparam>
    /// <param name="action">The action to perform.</param>
    /// <param name="obj">The parameter for the action.</param>
    [CanBeNull]
    public static T Apply<T>( [NotNull] this Action<T> action, [CanBeNull] T obj )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        action( obj );
        return obj;
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but only allows invocation if the
    /// specified timing satisfies the specified conditions.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="timing">The timing to try to satisfy.</param>
    /// <param name="maximumElapsedMilliseconds">The maximum total number of milliseconds allowed in the invocation.
    /// </param>
    /// <param name="periodicActionStatistics">The statistics of the periodic action.</param>
    /// <returns>
    /// A delegate that performs the same action as the specified action but only allows invocation if the
    /// specified timing satisfies the specified conditions.
    /// </returns>
    [NotNull]
    public static Action AsControlled(
        [NotNull] this Action action, [NotNull] ITiming timing, int maximumElapsedMilliseconds,
        [CanBeNull] PeriodicActionStatistics periodicActionStatistics )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.RequiresNotNull( timing, nameof( timing ) );

        // Measure the time taken by the action, to detect overruns:
        action = action.AsTimeMeasuring( timing, milliseconds =>
        {
            // Overrun
            if ( milliseconds > maximumElapsedMilliseconds )
                periodicActionStatistics?.OnOverrun();
        } );
        // Chaining to prevent timer from starting another iteration while the previous iteration is still running:
        action = action.AsChaining( 10, _ => periodicActionStatistics?.OnLagged(), _ =>
        {
            // Lagged: another iteration had already been started
            periodicActionStatistics?.OnLagged();
            // Not really dropped, just ignored:
            periodicActionStatistics?.OnDropped();
        } );

        return action;
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also implements mutual
    /// exclusion to avoid multiple invocations.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also implements mutual exclusion to
    /// avoid multiple invocations.
    /// </returns>
    [NotNull]
    public static Action AsInhibiting( [NotNull] this Action action )
    {
        return AsInhibiting( Always.PassThroughNonNull( action, nameof( action ) ), null );
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also implements mutual
    /// exclusion to avoid multiple invocations.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="inhibitedAction">
    /// The action to perform when the action is inhibited because another one is in progress. Pass
    /// <see langword="null" /> (<c>Nothing</c> in Visual Basic) to not perform any action.
    /// </param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also implements mutual exclusion to
    /// avoid multiple invocations.
    /// </returns>
    [NotNull]
    public static Action AsInhibiting( [NotNull] this Action action, [CanBeNull] Action inhibitedAction )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        // Instance of the object used to prevent multiple invocation of the action
        object serialize = new object();
        // Each returned delegate owns its own lock object, so separate wrappers of the same action
        // do not exclude each other.
        return () =>
        {
            var monitorTake = false;
            try
            {
                // The lock is tried without waiting; a concurrent call runs the inhibited action
                // and returns at once instead of blocking.
                Monitor.TryEnter( serialize, ref monitorTake );
                if ( !monitorTake )
                {
                    // The monitor is reentrant, so a recursive call from inside the action on the
                    // same thread still enters and runs.
                    inhibitedAction?.Invoke();
                    return;
                }
                action.Invoke();
            }
            finally
            {
                // Only a thread that took the lock releases it, so the inhibited path and an
                // exception from the action leave the lock state correct.
                if ( monitorTake )
                    Monitor.Exit( serialize );
            }
        };
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, to avoid re-entering.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, to avoid re-entering.
    /// </returns>
    [NotNull]
    public static Action AsChaining( [NotNull] this Action action )
    {
        // int.MaxValue leaves the queue practically unbounded, so no concurrent call is skipped.
        return AsChaining( Always.PassThroughNonNull( action, nameof( action ) ), int.MaxValue );
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, up to the maximum count, to avoid re-entering.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="maximumCount">
    /// Specifies the maximum delegate count on chain for the delegates to be performed. Setting this
    /// parameter to zero (0) will prevent any delegate calls except an immediate one.
    /// </param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, up to the maximum count, to avoid re-entering.
    /// </returns>
    [NotNull]
    public static Action AsChaining( [NotNull] this Action action, int maximumCount )
    {
        return AsChaining( Always.PassThroughNonNull( action, nameof( action ) ), maximumCount, null, null );
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, up to the maximum count, to avoid re-entering, and notifies chained and skipped actions about
    /// chained and skipped delegate invocations.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="maximumCount">
    /// Specifies the maximum delegate count on chain for the delegates to be performed. Setting this
    /// parameter to zero (0) will prevent any delegate calls except an immediate one.
    /// </param>
    /// <param name="chainedAction">
    /// An action that is performed when a call to the first <paramref name="action"/> is chained. Pass
    /// <see langword="null" /> (<c>Nothing</c> in Visual Basic) to not perform any action.
    /// </param>
    /// <param name="skippedAction">
    /// An action that is performed when a call to the first <paramref name="action"/> is omitted. Pass
    /// <see langword="null" /> (<c>Nothing</c> in Visual Basic) to not perform any action.
    /// </param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also implements chaining of
    /// delegate calls, up to the maximum count, to avoid re-entering, and notifies chained and skipped actions
    /// about chained and skipped delegate invocations.
    /// </returns>
    [NotNull]
    public static Action AsChaining(
        [NotNull] this Action action, int maximumCount, [CanBeNull] Action<int> chainedAction,
        [CanBeNull] Action<int> skippedAction )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        // A negative maximum is rejected; zero means every concurrent call is skipped.
        Always.Requires<ArgumentOutOfRangeException>( maximumCount >= 0, nameof( maximumCount ) );

        // Instance of the object used to prevent multiple invocation of the action and serialize the action queue
        object serialize = new object();
        ConcurrentQueue<Action> actionConcurrentQueue = new ConcurrentQueue<Action>();
        return () =>
        {
            var monitorTake = false;
            try
            {
                Monitor.TryEnter( serialize, ref monitorTake );
                if ( !monitorTake )
                {
                    // Count is read without holding the lock, so under concurrency the queue can
                    // grow slightly past the maximum.
                    var count = actionConcurrentQueue.Count;
                    if ( count < maximumCount )
                    {
                        actionConcurrentQueue.Enqueue( action );
                        // The callback gets the queue length before this call was queued; for
                        // example the third waiting call reports 2.
                        chainedAction?.Invoke( count );
                        return;
                    }
                    skippedAction?.Invoke( count );
                    return;
                }
                // The holder drains the queue after its own run, so queued calls run on the
                // holder's thread, not their own, and the caller that queued returns before its
                // run happens.
                action.Invoke();
                // Having doing this we now have the control and we can invoke the queued action now as well
                while ( actionConcurrentQueue.TryDequeue( out var nextAction ) )
                    nextAction.Invoke();
            }
            finally
            {
                if ( monitorTake )
                    Monitor.Exit( serialize );
            }
        };
    }


    /// <summary>
    /// Returns a delegate that performs the same operation as the specified action but also measures the time it takes
    /// to perform the action, and notifies another individual action that measures the time the action took.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="timing">The timing class to measure the execution time with.</param>
    /// <param name="timeMeasuredAction">
    /// An action that is performed when the execution time is measured. The <see langword="Int64"/>
    /// parameter to the action is the number of milliseconds it took the action to perform.
    /// </param>
    /// <returns>
    /// A delegate that performs the same operation as the specified action but also measures the time it takes
    /// to perform the action, and notifies another individual action that measures the time the action took.
    /// </returns>
    [NotNull]
    public static Action AsTimeMeasuring(
        [NotNull] this Action action, [NotNull] ITiming timing, [NotNull] Action<long> timeMeasuredAction )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.RequiresNotNull( timing, nameof( timing ) );
        Always.RequiresNotNull( timeMeasuredAction, nameof( timeMeasuredAction ) );

        return () =>
        {
            // The tick count is read before the action so that a failing action is timed too.
            var t0 = timing.GetTickCount64();
            try
            {
                action();
            }
            finally
            {
                // The callback runs in the finally block even when the action throws, and an
                // exception from the callback replaces the action's exception.
                var deltaTime = timing.GetTickCount64() - t0;
                timeMeasuredAction( deltaTime );
            }
        };
    }


    /// <summary>
    /// Performs an action, with specified timeout. Timeout of zero (0) stands for an immediate validation.
    /// Timeout of -1 milliseconds stands for an infinite timeout, in which case the method behaves as if the
    /// <see cref="Action.Invoke()"/> method has been directly called.
    /// </summary>
    /// <param name="action">
    /// The action to perform.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The number of milliseconds. Zero (0) stands for an immediate verification, -1 for an infinite timeout.
    /// </param>
    /// <returns>
    /// <para>
    /// <see langword="true" /> (Visual Basic <see langword="True" />) if the action completed within the specified
    /// time; otherwise, <see langword="false" /> (Visual Basic <see langword="False" />).
    /// </para>
    /// </returns>
    /// <exception cref="ArgumentException">
    /// The <paramref name="millisecondsTimeout"/> argument is not an integer in range
    /// <c>[-1..Int32.MaxValue]</c>.
    /// </exception>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [Throws( typeof( ArgumentException ) )]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( Exception ) )]
    public static bool Perform( [NotNull] this Action action, int millisecondsTimeout )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.Requires( TimeoutUtilities.IsValidTimeout( millisecondsTimeout ), nameof( millisecondsTimeout ) );

        // An infinite timeout runs the action on the calling thread, so its exceptions propagate
        // directly without capture.
        if ( millisecondsTimeout == -1 )
        {
            action();
            return true;
        }

        // Exception to be re-thrown.
        ExceptionDispatchInfo exceptionDispatchInfo = null;
        var future = Parallelism.Maximum.Start( () =>
        {
            try
            {
                action();
            }
            catch ( Exception e )
            {
                // The exception is captured so it can be rethrown on the caller's thread with its
                // original stack trace.
                exceptionDispatchInfo = ExceptionDispatchInfo.Capture( e ); // will be re-thrown
            }
        } );
        // On timeout the work keeps running in the background; its later exception is captured but
        // never rethrown.
        var waitHandle = future.AsyncWaitHandle;
        // '!waitHandle.WaitOne(millisecondsTimeout)'
        // would be probably incorrect according to overall semantics,
        // and also would be wrong if timeout is zero and operation succeeded
        if ( millisecondsTimeout == 0 || !waitHandle.WaitOne( millisecondsTimeout ) )
            return false;
        // End the work if succeeded
        Parallelism.Maximum.Wait( future );
        // Checked after the wait, so a captured exception is seen only when the action finished in
        // time.
        if ( exceptionDispatchInfo != null )
            exceptionDispatchInfo.Throw();
        return true;
    }


    /// <summary>
    /// Performs an action, with specified timeout and abort on timeout behavior.
    /// Timeout of zero (0) stands for an immediate verification. Timeout of -1 milliseconds
    /// stands for an infinite timeout, in which case the method behaves as if the
    /// <see cref="Action.Invoke()"/> method has been directly called.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="millisecondsTimeout">
    /// The number of milliseconds. Zero (0) stands for an immediate verification, -1 for an infinite timeout.
    /// </param>
    /// <param name="abortOnTimeout">
    /// A value indicating whether the performing thread should be aborted when timeout occurs.
    /// </param>
    /// <returns>
    /// <para>
    /// <see langword="true" /> (Visual Basic <see langword="True" />) if the action completed within the specified
    /// time; otherwise, <see langword="false" /> (Visual Basic <see langword="False" />).
    /// </para>
    /// </returns>
    /// <exception cref="ArgumentException">
    /// The <paramref name="millisecondsTimeout"/> argument is not an integer in range
    /// <c>[-1..Int32.MaxValue]</c>.
    /// </exception>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [Throws( typeof( ArgumentException ) )]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( Exception ) )]
    public static bool Perform( [NotNull] this Action action, int millisecondsTimeout, bool abortOnTimeout )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.Requires( TimeoutUtilities.IsValidTimeout( millisecondsTimeout ), nameof( millisecondsTimeout ) );

        // Without abort the work runs through the parallelism helper; with abort it runs on a
        // dedicated thread.
        if ( !abortOnTimeout )
            return action.Perform( millisecondsTimeout );
        return action.PerformWithAbortOnTimeout( millisecondsTimeout );
    }


    /// <summary>
    /// Performs an action, with potential abort on timeout.
    /// Timeout of zero (0) stands for an immediate verification.
    /// Timeout of -1 stands for an infinite timeout, in which case the method behaves as if the
    /// <see cref="Action.Invoke()"/> method has been directly called.
    /// </summary>
    /// <param name="action">
    /// The action to perform.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The number of milliseconds. Zero (0) stands for an immediate verification, -1 for an infinite timeout.
    /// </param>
    /// <returns>
    /// <para>
    /// <see langword="true" /> (Visual Basic <see langword="True" />) if the action completed within the specified
    /// time; otherwise, <see langword="false" /> (Visual Basic <see langword="False" />).
    /// </para>
    /// </returns>
    /// <exception cref="ArgumentException">
    /// The <paramref name="millisecondsTimeout"/> argument is not an integer in range
    /// <c>[-1..Int32.MaxValue]</c>.
    /// </exception>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [Throws( typeof( ArgumentException ) )]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( Exception ) )]
    public static bool PerformWithAbortOnTimeout( [NotNull] this Action action, int millisecondsTimeout )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.Requires( TimeoutUtilities.IsValidTimeout( millisecondsTimeout ), nameof( millisecondsTimeout ) );
        // Zero stack size takes the default for the new thread.
        return PerformWithAbortOnTimeout( action, 0, millisecondsTimeout );
    }


    /// <summary>
    /// Performs an action, with potential abort on timeout.
    /// Timeout of zero (0) stands for an immediate verification.
    /// Timeout of -1 stands for an infinite timeout, in which case the method behaves as if the
    /// <see cref="Action.Invoke()"/> method has been directly called.
    /// </summary>
    /// <param name="action">
    /// The action to perform.
    /// </param>
    /// <param name="maximumStackSize">
    /// Maximum stack size for the thread, in bytes; zero (0) to take a default.
    /// </param>    
    /// <param name="millisecondsTimeout">
    /// The number of milliseconds. Zero (0) stands for an immediate verification, -1 for an infinite timeout.
    /// </param>
    /// <returns>
    /// <para>
    /// <see langword="true" /> (Visual Basic <see langword="True" />) if the action completed within the specified
    /// time; otherwise, <see langword="false" /> (Visual Basic <see langword="False" />).
    /// </para>
    /// </returns>
    /// <exception cref="ArgumentException">
    /// The <paramref name="millisecondsTimeout"/> argument is not an integer in range
    /// <c>[-1..Int32.MaxValue]</c>.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="action"/> argument is a <see langword="null"/> reference (<see langword="Nothing" /> in
    /// Visual Basic).
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// The <paramref name="maximumStackSize"/> argument is out of the range <c>[0..Int32.MaxValue]</c>.
    /// </exception>
    [Throws( typeof( ArgumentException ) )]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( ArgumentOutOfRangeException ) )]
    [Throws( typeof( Exception ) )]
    public static bool PerformWithAbortOnTimeout(
        [NotNull] this Action action, [ValueLimits( 0, int.MaxValue )] int maximumStackSize, int millisecondsTimeout )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        // Negative stack sizes are rejected before any thread is created.
        Always.Requires<ArgumentOutOfRangeException>( maximumStackSize >= 0, nameof( maximumStackSize ) );
        Always.Requires( TimeoutUtilities.IsValidTimeout( millisecondsTimeout ), nameof( millisecondsTimeout ) );

        // An infinite timeout runs on the calling thread, so no thread is created and exceptions
        // propagate directly.
        if ( millisecondsTimeout == -1 )
        {
            action();
            return true;
        }

        // The calling thread is captured here so the new thread can be initialized from it, not
        // from itself.
        Thread thisThread = Thread.CurrentThread;
        // Exception to be re-thrown.
        ExceptionDispatchInfo exceptionDispatchInfo = null;
        var thread = new Thread(
            () =>
            {
                try
                {
                    action();
                }
                catch ( Exception e )
                {
                    exceptionDispatchInfo = ExceptionDispatchInfo.Capture( e ); // will be re-thrown
                }
            },
            maximumStackSize );
        // Initialization happens before Start, while the thread settings can still be changed.
        thread.InitializeSpawnedFrom( thisThread, "BriviNex.PerformWithAbortOnTimeout" );
        thread.Start();
        // '!thread.Join(millisecondsTimeout)'
        // would be probably incorrect according to overall semantics,
        // and also would be wrong if timeout is zero and operation succeeded
        if ( millisecondsTimeout == 0 || !thread.Join( millisecondsTimeout ) )
        {
            thread.Abort();
            return false;
        }
        // A zero timeout returns false even when the action already finished, so a captured
        // exception is only rethrown for a positive timeout met in time.
        if ( exceptionDispatchInfo != null )
            exceptionDispatchInfo.Throw();
        return true;
    }


    /// <summary>
    /// Invokes an action in a protected way, catching necessary exceptions (not the conditions indicating
    /// internal error conditions).
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <returns>
    /// An <see cref="Exception"/> object that represents the error that was raised,
    /// or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic) if the action completed
    /// successfully.
    /// </returns>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [CanBeNull]
    [Throws( typeof( ArgumentNullException ) )]
    public static Exception ProtectedInvoke( [NotNull] this Action action )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        // Cancellation is not let through and failures are reported as internal errors.
        return action.ProtectedInvoke( false, true );
    }


    /// <summary>
    ///  Invokes an action in a protected way, catching necessary exceptions (not the conditions indicating
    /// internal error conditions).
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <param name="allowCancellation">A value indicating whether an <see cref="OperationCanceledException"/> is
    /// allowed to be thrown.</param>
    /// <param name="internalErrorOnFailure">
    /// A value indicating whether a failure of the <paramref name="action"/> should be reported as an internal error.
    /// </param>
    /// <returns>
    /// An <see cref="Exception"/> object that represents the error that was raised,
    /// or a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic) if the action completed
    /// successfully.
    /// </returns>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    /// <exception cref="OperationCanceledException">The operation performed in the <paramref name="action"/> has been
    /// canceled.</exception>
    [CanBeNull]
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( OperationCanceledException ) )]
    public static Exception ProtectedInvoke(
        [NotNull] this Action action, bool allowCancellation, bool internalErrorOnFailure )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        try
        {
            action();
            return null;
        }
        catch ( Exception e )
        {
            // Cancellation, if desired
            if ( allowCancellation && e is OperationCanceledException )
                throw;
            // Report internal error, if desired
            if ( internalErrorOnFailure )
            {
                var message =
                    $"An unexpected exception of type \"{e.GetType()}\" from source \"{e.Source ?? ""}\" has occurred during protected action invocation. The exception descend follows.\r\n{e.GetDescendLines()}";
                // Reporting comes before the critical check, so critical exceptions are reported
                // and then rethrown.
                DiagnosticsUtilities.InternalError( "BriviNex", message, null, null );
            }
            // Propagate critical application exceptions
            if ( ExceptionUtilities.IsCriticalApplicationException( e ) )
                throw;
            // Everything else, just return it
            return e;
        }
    }


    /// <summary>
    /// Invokes an action in a protected way, catching any exceptions from the primary action, and any failures
    /// indicating internal error condition encountered.
    /// </summary>
    /// <remarks>
    /// <para>All exceptions are caught, so this method should not be used when the possibility of
    /// <see cref="OperationCanceledException"/> exists, because cancellation will be swallowed.
    /// </para>
    /// <para>
    /// The method does not check whether the action succeeded or failed - it just catches
    /// all exceptions and reports them as internal errors.
    /// </para>
    /// </remarks>
    /// <param name="action">The action to perform.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [Throws( typeof( ArgumentNullException ) )]
    public static void SafeInvoke( [NotNull] this Action action )
    {
        // The empty error action keeps the default of reporting failures as internal errors while
        // doing nothing more.
        SafeInvoke( Always.PassThroughNonNull( action, nameof( action ) ), _ => { } );
    }


    /// <summary>
    /// Invokes an action in a protected way, catching any exceptions from the primary action, any failures
    /// indicating internal error condition encountered, and notifying of exception in the primary
    /// action using specified action delegate.
    /// </summary>
    /// <remarks>
    /// <para>
    /// All exceptions are caught, so this method should not be used when the possibility of
    /// <see cref="OperationCanceledException"/>
    /// exists, because cancellation will be swallowed.
    /// </para>
    /// <para>The method does not check whether the action succeeded or failed - it just catches
    /// all exceptions and reports them as internal errors.
    /// </para>
    /// </remarks>
    /// <param name="action">The action to perform.</param>
    /// <param name="errorAction">The action to invoke if the
    /// primary action fails.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="action"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).<br/>
    /// -or-<br/>
    /// The <paramref name="errorAction"/> argument is a <see langword="null"/>
    /// reference (<see langword="Nothing" /> in Visual Basic).</exception>
    [Throws( typeof( ArgumentNullException ) )]
    public static void SafeInvoke(
        [NotNull] this Action action, [NotNull] Action<Exception> errorAction )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.RequiresNotNull( errorAction, nameof( errorAction ) );

        action.SafeInvoke( errorAction, false, true );
    }


    /// <summary>
    /// Invokes an action in a safe way, catching any exceptions from the primary action, any failures
    /// indicating internal error condition encountered.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The method does not check whether the action succeeded or failed - it just catches
    /// all exceptions and reports them as internal errors.
    /// </para>
    /// </remarks>
    /// <param name="action">The action to perform.</param>
    /// <param name="allowCancellation">A value indicating whether an <see cref="OperationCanceledException"/> is
    /// allowed to be thrown.</param>
    /// <exception cref="ArgumentNullException">Thrown when the <paramref name="action"/> argument is
    /// <see langword="null"/>.
    /// </exception>
    /// <exception cref="OperationCanceledException">if action cancellation exception is allowed through.
    ///</exception>
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( OperationCanceledException ) )]
    public static void SafeInvoke( [NotNull] this Action action, bool allowCancellation )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        action.SafeInvoke( allowCancellation, true );
    }


    /// <summary>
    /// Invokes an action in a safe way, catching any exceptions from the primary action, any failures
    /// indicating internal error condition encountered.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The method does not check whether the action succeeded or failed - it just catches
    /// all exceptions and reports them as internal errors.
    /// </para>
    /// </remarks>
    /// <param name="action">The action to perform.</param>
    /// <param name="allowCancellation">A value indicating whether an <see cref="OperationCanceledException"/> is
    /// allowed to be thrown.</param>
    /// <param name="internalErrorOnFailure">A value indicating whether a failure of the primary action should be
    /// reported as an internal error.</param>
    /// <exception cref="ArgumentNullException">Thrown when the <paramref name="action"/> argument is
    /// <see langword="null"/>.
    /// </exception>
    /// <exception cref="OperationCanceledException">if action cancellation exception is allowed through.
    ///</exception>
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( OperationCanceledException ) )]
    public static void SafeInvoke(
        [NotNull] this Action action, bool allowCancellation, bool internalErrorOnFailure )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        // An empty error action keeps the overloads on one path; failures still return through the
        // protected invocation.
        action.SafeInvoke( _ => { }, allowCancellation, internalErrorOnFailure );
    }


    /// <summary>
    /// Invokes an action in a safe way, catching any exceptions from the primary action, any failures
    /// indicating internal error condition encountered, and notifying of exception in the primary
    /// action using specified action.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The method does not check whether the action succeeded or failed - it just catches
    /// all exceptions and reports them as internal errors.
    /// </para>
    /// </remarks>
    /// <param name="action">The action to perform.</param>
    /// <param name="errorAction">
    /// An action to perform if an error occurred, i.e. inside the <see langword="catch" /> block.
    /// </param>
    /// <param name="allowCancellation">A value indicating whether an <see cref="OperationCanceledException"/> is
    /// allowed to be thrown.</param>
    /// <param name="internalErrorOnFailure">A value indicating whether a failure of the primary action should be
    /// reported as an internal error.</param>
    /// <exception cref="ArgumentNullException">Thrown when the <paramref name="action"/> argument is
    /// <see langword="null"/>.
    /// </exception>
    /// <exception cref="OperationCanceledException">if action cancellation exception is allowed through.
    ///</exception>
    [Throws( typeof( ArgumentNullException ) )]
    [Throws( typeof( OperationCanceledException ) )]
    public static void SafeInvoke(
        [NotNull] this Action action, [NotNull] Action<Exception> errorAction, bool allowCancellation,
        bool internalErrorOnFailure )
    {
        Always.RequiresNotNull( action, nameof( action ) );
        Always.RequiresNotNull( errorAction, nameof( errorAction ) );

        // Critical exceptions and allowed cancellations propagate from this call, so the error
        // action only sees the others.
        Exception e = action.ProtectedInvoke( allowCancellation, internalErrorOnFailure );
        if ( e != null )
            errorAction( e );
    }


    /// <summary>
    /// Starts an action on a new background thread.
    /// </summary>
    /// <param name="action"></param>
    /// <remarks>
    /// <para>Note: This is a background thread, so it will not prevent the process from termination.</para>
    /// </remarks>
    public static void StartOnNewBackgroundThread( [NotNull] this Action action )
    {
        StartOnNewBackgroundThread( Always.PassThroughNonNull( action, nameof( action ) ), null );
    }


    /// <summary>
    /// Starts an action on a new background thread.
    /// </summary>
    /// <param name="action"></param>
    /// <param name="baseName">
    /// Optional base name for the thread.</param>
    /// <remarks>
    /// <para>Note: This is a background thread, so it will not prevent the process from termination.</para>
    /// </remarks>
    public static void StartOnNewBackgroundThread( [NotNull] this Action action, [CanBeNull] string baseName )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        // The lambda wraps the action so the thread delegate is a fresh instance rather than the
        // caller's delegate.
        var thread = ThreadFactory.Instance.Create( () => action() );
        thread.InitializeSpawnedFrom( Thread.CurrentThread, baseName );
        // Set before Start, because a background thread does not keep the process alive.
        thread.IsBackground = true;
        thread.Start();
    }


    /// <summary>
    /// Returns a delegate that can be used in a constructor of a <see cref="Timer"/>.
    /// </summary>
    /// <param name="action">The action to perform.</param>
    /// <returns>
    /// A delegate that can be passed in a constructor of a <see cref="Timer"/>.
    /// </returns>
    [NotNull]
    public static TimerCallback ToTimerCallback( [NotNull] this Action action )
    {
        Always.RequiresNotNull( action, nameof( action ) );

        // The timer state argument is ignored; each timer tick calls the action with no
        // protection, so an exception goes to the timer's thread.
        return _ => action();
    }
}

}
