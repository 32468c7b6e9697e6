using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Provides general helper methods.
/// </summary>
[ComVisible(false)]
public static class ThreadingUtilities
{
    #region Public Methods

    /// <summary>
    /// Provides the object to be disposed after cancellation.
    /// </summary>
    /// <param name="cancellationTokenSource">
    /// Cancellation token source. (Must not be <c>null</c>.)
    /// </param>
    /// <param name="shouldCancelFunction">
    /// Function which determines if cancellation is to be performed.
    /// </param>
    /// <returns>
    /// Object whose disposing will stop the cancellation polling.
    /// </returns>
    [NotNull]
    public static IDisposable PollForCancellation([NotNull] CancellationTokenSource cancellationTokenSource, [NotNull] Func<bool> shouldCancelFunction)
    {
        Always.RequiresNotNull(cancellationTokenSource);
        Always.RequiresNotNull(shouldCancelFunction);

        // Captured by both closures; the poll loop reads it after Dispose sets it, ending the
        // thread within one poll.
        bool disposed = false;

        Thread thread = ThreadFactory.Instance.Create(delegate ()
            {
                // Polls about every 50 ms with no overall time limit; the loop ends when the
                // cancel condition is met or the returned object is disposed.
                ThreadUtilities.SpinSleepUntilTimeSpan(() =>
                {
                    if (disposed)
                    {
                        return true;
                    }
                    
                    bool shouldCancel = shouldCancelFunction();
                    if (shouldCancel)
                    {
                        // ReSharper disable once AccessToDisposedClosure
                        cancellationTokenSource.Cancel();
                    }

                    // Returning true after cancelling ends polling, so Cancel is called at most
                    // once.
                    return shouldCancel;
                }, Timeout.InfiniteTimeSpan, 50, ActionDefinedProgress<TimeSpan>.Empty);
            }
        );
        thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, "BriviNex.ThreadingUtilities.PollForCancellation");
        // Not a background thread here, so an undisposed poller that never cancels keeps running.
        thread.Start();
        return new ActionDefinedDisposable(() => disposed = true);
    }

    /// <summary>
    /// Creates a monitor lock and puts it into a component to be returned so
    /// it can be used with <c>using</c> construct.
    /// </summary>
    /// <param name="obj">
    /// An object to be locked on.
    /// </param>
    /// <returns>
    /// Object (to be then used with <c>using</c> construct).
    /// </returns>
    [NotNull]
    public static IDisposable WithMonitorLock([NotNull] object obj)
    {
        Always.RequiresNotNull(obj);

        return WithMonitorLock(obj, Timeout.Infinite);
    }

    /// <summary>
    /// Creates a monitor lock and puts it into a component to be returned so
    /// it can be used with <c>using</c> construct.
    /// </summary>
    /// <param name="obj">
    /// An object to be locked on.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// Time-out period in milliseconds. The value -1 means infinity.
    /// </param>
    /// <returns>
    /// Object (to be then used with <c>using</c> construct).
    /// </returns>
    [NotNull]
    public static IDisposable WithMonitorLock([NotNull] object obj, int millisecondsTimeout)
    {
        Always.RequiresNotNull(obj);
        Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        bool taken = false;
        // A failed TryEnter does not throw; the returned object then does nothing on dispose, and
        // the caller cannot tell the lock was not taken.
        Monitor.TryEnter(obj, millisecondsTimeout, ref taken);

        return new ActionDefinedDisposable(delegate ()
        {
            if (taken)
            {
                // Exit must run on the thread that entered; the check avoids an exception when
                // dispose happens on another thread.
                if (Monitor.IsEntered(obj))
                {
                    // ReSharper disable once RedundantAssignment
                    taken = false;
                    Monitor.Exit(obj);
                }
            }
        }
        );
    }

    /// <summary>
    /// Creates a region for any exclusive execution on this machine.
    /// </summary>
    /// <param name="regionName">
    /// Name of the region, or <c>null</c> to use the assembly name.
    /// Note that the name may cross process boundaries (if <paramref name="global"/>
    /// is <c>true</c>).
    /// </param>
    /// <param name="global">
    /// <c>true</c> if the name is a global name (visible across different sessions), <c>false</c> if it is a local name only.
    /// </param>
    /// <param name="millisecondsLockTimeout">
    /// Lock timeout, in milliseconds. Pass a non-positive value to avoid timeout; then, the execution will
    /// be blocked until the mutex is acquired.
    /// </param>
    /// <returns>
    /// Object (to be then used with <c>using</c> construct).
    /// </returns>
    [NotNull]
    internal static IDisposable WithExclusiveExecution([CanBeNull] string? regionName, bool global, int millisecondsLockTimeout)
    {
        // Name.
        string mutexName = MakeMutexName(regionName, global);
        // Acquire the mutex.
        Mutex mutex = CreateMutex(mutexName);
        bool signaled;
        try
        {
            // Zero and negative values both mean wait forever, unlike the -1 convention used
            // elsewhere.
            if (millisecondsLockTimeout <= 0)
            {
                // No lock timeout - wait indefinitely.
                signaled = mutex.WaitOne(-1, false);
            }
            else
            {
                // There is a lock timeout - wait for the specified time.
                signaled = mutex.WaitOne(millisecondsLockTimeout, false);
            }
            if (!signaled)
            {
                throw new TimeoutException(string.Format(CultureInfo.CurrentCulture, "Timeout waiting for exclusive access on execution mutex \"{0}\".", mutexName)
                   ).SetErrorId("BriviNex.{AC3E9486}");
            }
        }
        catch (AbandonedMutexException)
        {
            // An abandoned mutex is still acquired by this thread, so it is treated as owned and
            // released on dispose.
            signaled = true;
        }
        return new ActionDefinedDisposable(() =>
            {
                // Clearing the reference makes a second dispose a no-op instead of releasing
                // twice.
                if (mutex != null)
                {
                    if (signaled)
                    {
                        // Release the mutex by the thread that acquired it.
                        mutex.ReleaseMutex();
                    }
                    mutex.Dispose();
                    mutex = null!;
                }
            }
        );
    }

    /// <summary>
    /// Creates a region for any interlocked execution.
    /// </summary>
    /// <param name="region">
    /// A region to be created the interlocked execution in.
    /// </param>
    /// <returns>
    /// Object, meant to be used with <c>using</c> construct; disposing it decrements the level of the region.
    /// </returns>
    [NotNull]
    internal static IDisposable WithInterlockedExecution([NotNull] InterlockedExecutionRegion region)
    {
        // Create the object.
        return new ActionDefinedDisposable(delegate ()
        {
            // Only decrements; the matching increment is expected to be done by the caller before
            // this object is created.
            Interlocked.Decrement(ref region.Level);
        }
        );
    }
    #endregion

    #region Private Methods

    [NotNull]
    private static Mutex CreateMutex([NotNull] string mutexName)
    {
        return new Mutex(false, mutexName);
    }

    [NotNull]
    private static string MakeMutexName([CanBeNull] string? regionName, bool global)
    {
        if (regionName == null)
        {
            // Without a name, the mutex is shared by everyone using this assembly, keyed by its
            // GUID.
            var assemblyGuid = TypeUtilities.GetAssembly(typeof(ThreadingUtilities)).GetAssemblyGuid();
            regionName = string.Format(CultureInfo.InvariantCulture, "{{{0}}}", assemblyGuid);
        }
        // The Global and Local prefixes select the kernel namespace, making the name machine-wide
        // or per-session.
        string mutexName = (global ? @"Global\" : @"Local\") + regionName;
        return mutexName;
    }

    #endregion
}
