using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Threading.Utilities;

#region Public Classes

/// <summary>
/// Thread utilities.
/// </summary>
[ComVisible(false)]
public static class ThreadUtilities
{
    #region Public methods

    /// <summary>
    /// Creates a new protected thread that will call the provided delegate and defends against
    /// exiting from that delegate due to an exception.
    /// </summary>
    /// <param name="parameterizedThreadStart"></param>
    [NotNull]
    public static Thread CreateProtected([NotNull] ParameterizedThreadStart parameterizedThreadStart)
    {
        Always.RequiresNotNull(parameterizedThreadStart);

        // The wrapper routes the delegate through SafeInvoke, so an exception from it is handled
        // there instead of ending the thread with an unhandled exception.
        return new Thread(
            obj => ActionExtension.SafeInvoke(() => parameterizedThreadStart(obj))
            );
    }

    /// <summary>
    /// Creates a new protected thread that will call the provided delegate and defends against
    /// exiting from that delegate due to an exception.
    /// </summary>
    /// <param name="threadStart"></param>
    [NotNull]
    public static Thread CreateProtected([NotNull] ThreadStart threadStart)
    {
        Always.RequiresNotNull(threadStart);

        // The parameterless form gets the same SafeInvoke wrapping as the parameterized one.
        return new Thread(
            () => ActionExtension.SafeInvoke(threadStart.Invoke)
            );
    }

    /// <summary>
    /// Formats the name of a spawned thread, based on the thread which spawned it, and on base name.
    /// </summary>
    /// <param name="spawningThread">
    /// The <see cref="Thread"/> object.
    /// </param>
    /// <param name="baseName">
    /// The base name. Under normal circumstances, the value should not contain " &lt; ".
    /// </param>
    /// <returns>
    /// The formatted thread name.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The name is formed as a concatenation of base <paramref name="baseName"/>, " &lt; ",
    /// and the numerical Id of the <paramref name="spawningThread"/>.
    /// This can reasonably be expected to work to allow formation of "simple call tree
    /// thread names" in many situations of spawning asynchronous parallel threads.
    /// </para>
    /// <para>
    /// If the name would be longer that the maximum 256 characters supported on Windows,
    /// it is truncated.
    /// </para>
    /// <para>
    /// If the thread name of the <paramref name="spawningThread"/> will end up being indefinitely longer due to this call,
    /// they the " &lt; " literal is removed from the spawning thread name before forming the new name.
    /// </para>
    /// </remarks>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Wording", "PortabilityInspections:Culture", Justification = Explanation.OnlyReadableText)]
    public static string FormatSpawnedThreadName([NotNull] Thread spawningThread, [CanBeNull] string baseName)
    {
        Always.RequiresNotNull(spawningThread);

        // Keeps only the part of the spawning thread's name that LeftBefore returns ahead of " <
        // ". Without this, each generation of spawned threads would append the whole ancestor
        // chain. A null name yields an empty tail.
        var oldName = spawningThread.Name?.LeftBefore(" < ", StringComparison.Ordinal);
        // Format: base name, " < ", the bracketed managed thread id, then the trimmed old name.
        // For example, base "Job", id 7 and old name "Main" give "Job < [7] Main". Ellipt caps it
        // at 250, below the 256-character Windows limit.
        return FormattableString.Invariant($"{baseName}{" < "}[{spawningThread.ManagedThreadId}] {oldName}").Ellipt(250);
    }

    /// <summary>
    /// Determines whether the current thread is in a single-threaded apartment (STA).
    /// </summary>
    /// <returns>
    /// <b>true</b> if the current thread is in a single-threaded apartment; otherwise, <b>false</b>.
    /// </returns>
    public static bool IsCurrentThreadSta()
    {
        return Thread.CurrentThread.IsStaThread();
    }

    /// <summary>
    /// Runs the specified action on an STA thread.
    /// This method is designed to be called from any threads, STA or MTA.
    /// </summary>
    /// <param name="runAction">
    /// The delegate of type <see cref="Action"/> to execute.
    /// </param>
    /// <remarks>
    /// If the calling thread is already an STA thread, and the new STA thread is only created
    /// if the thread apartment state does not have the required value. 
    /// </remarks>
    // This method will propagate exceptions raised by the inner method
    // (e.g. SecurityException, ArgumentNullException).
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = Explanation.Validated)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ThrowsXmlDoc")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Exception))]
    [Throws(typeof(OutOfMemoryException))]
    [Throws(typeof(PlatformNotSupportedException))]
    [Throws(typeof(ThreadInterruptedException))]
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static void RunOnStaThread([NotNull] Action runAction)
    {
        Always.RequiresNotNull(runAction);

        var currentThread = Thread.CurrentThread;

        // If we are already on an STA thread, just do it right here.
        if (currentThread.IsStaThread())
        {
            // Runs synchronously on the caller, so exceptions propagate directly with no capture.
            runAction();
            return;
        }

        // We are not, so run it on a new STA thread.

        ExceptionDispatchInfo exceptionDispatchInfo = null;

        // Exceptions cannot cross threads. They are captured here, and without this catch an
        // exception would be unhandled on the new thread.
        var thread = new Thread(delegate()
            {
                try
                {
                    runAction();
                }
                catch (Exception exception)
                {
                    exceptionDispatchInfo = ExceptionDispatchInfo.Capture(exception);
                }
                // ReSharper disable once ExceptionNotDocumented
            });

        // Initialize thread name, based on the spawning thread.
        thread.InitializeSpawnedFrom(currentThread, "BriviNex.RunOnStaThread");

        // Set up STA apartment state on the spawned thread.
        // ReSharper disable once ExceptionNotDocumented
        thread.SetApartmentState(ApartmentState.STA);

        // Start and join, to wait for completion of its work
        thread.Start();
        // Join blocks until the action ends. This makes the captured exception visible to the
        // caller after the join, and keeps the method synchronous.
        thread.Join();

        // If an exception was captured, re-throw it here, so that it appears in the original thread, from the callers perspective.
        exceptionDispatchInfo?.Throw();
    }

    /// <summary>
    /// Sleeps for a certain timeout period, while spinning periodically.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    public static void SpinSleep(
        int millisecondsTimeout,
        int millisecondsSpinTime)
    {
        // Parameters
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
        // A zero spin time is allowed, and then each loop pass calls Thread.Sleep(0).
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));

        // The empty progress object discards reports, so this overload behaves like the progress
        // overload without reporting.
        SpinSleep(millisecondsTimeout, millisecondsSpinTime, ActionDefinedProgress<int>.Empty);
    }

    /// <summary>
    /// Sleeps for a certain timeout period, while spinning periodically.
    /// </summary>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <param name="progress">
    /// The object to use for reporting progress.
    /// </param>
    public static void SpinSleep(
        int millisecondsTimeout,
        int millisecondsSpinTime,
        [NotNull] IProgress<int> progress)
    {
        // Parameters
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));
        Always.RequiresNotNull(progress);

        // The condition never becomes true, so this always runs until the timeout. With -1 it
        // never returns.
        SpinSleepUntil(() => false, millisecondsTimeout, millisecondsSpinTime, progress);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntil(
        [NotNull] Func<bool> breakCondition,
        int millisecondsTimeout)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // Widening to long is lossless, and -1 stays -1, the infinite marker.
        return SpinSleepUntil(breakCondition, (long)millisecondsTimeout);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or a zero or positive 64b-signed integer based timeout value.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntil(
        [NotNull] Func<bool> breakCondition,
        long millisecondsTimeout)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        // Uses DefaultMillisecondsSpinTime, so the condition is polled about every 50 ms.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(millisecondsTimeout), nameof(millisecondsTimeout));

        return SpinSleepUntilLong(breakCondition, millisecondsTimeout, DefaultMillisecondsSpinTime);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntil(
        [NotNull] Func<bool> breakCondition,
        int millisecondsTimeout,
        int millisecondsSpinTime)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));

        return SpinSleepUntilLong(breakCondition, millisecondsTimeout, millisecondsSpinTime);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or zero or positive number for a specified number of milliseconds.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <param name="progress">
    /// The object to use for reporting progress.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntil(
        [NotNull] Func<bool> breakCondition,
        int millisecondsTimeout,
        int millisecondsSpinTime,
        [NotNull] IProgress<int> progress)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));
        Always.RequiresNotNull(progress);

        // Elapsed milliseconds are narrowed to int for the caller. This wraps only after about
        // 24.8 days of spinning.
        return SpinSleepUntilLong(breakCondition, millisecondsTimeout, millisecondsSpinTime,
            new ActionDefinedProgress<long>(value => progress.Report((int)value))
            );
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or a zero or positive 64b-signed integer based timeout value.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntilLong(
        [NotNull] Func<bool> breakCondition,
        long millisecondsTimeout,
        int millisecondsSpinTime)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        // Delegates with a progress object that ignores reports.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(millisecondsTimeout), nameof(millisecondsTimeout));
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));

        return SpinSleepUntilLong(breakCondition, millisecondsTimeout, millisecondsSpinTime, ActionDefinedProgress<long>.Empty);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// The timeout to spin for.
    /// The value of either -1 for an infinite spin, or a zero or positive 64b-signed integer based timeout value.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <param name="progress">
    /// The object to use for reporting progress.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntilLong(
        [NotNull] Func<bool> breakCondition,
        long millisecondsTimeout,
        int millisecondsSpinTime,
        [NotNull] IProgress<long> progress)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(millisecondsTimeout), nameof(millisecondsTimeout));
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));
        Always.RequiresNotNull(progress);

        // Our chosen 64b-signed tick count, both for an absolute timeout base and for progress
        var timing = SystemTiming.Instance;
        // A 64-bit tick count is used, so the absolute deadline does not wrap as a 32-bit tick
        // count would after about 49.7 days.
        var baseTickCount = timing.GetTickCount64();

        // Report zero progress
        progress.Report(0);

        // Compute the absolute timeout. Or keep it -1 for an infinite timeout.
        var absoluteTimeout = millisecondsTimeout < 0 ? -1 : baseTickCount + millisecondsTimeout;

        // Spin until the break condition is met
        while (!breakCondition())
        {
            // Before potentially sleeping, update current progress
            var tickCount = timing.GetTickCount64();

            // Desired sleep interval
            var actualSleepInterval = millisecondsSpinTime; // needed namely with infinite timeout

            // Skipped for an infinite timeout, where absoluteTimeout is -1. The sleep is then
            // always the full spin time.
            if (absoluteTimeout >= 0)
            {
                // We are sleeping with a timeout.
                // Prepare to potentially regulate the timeout so that we do not spin too long.
                var remainder = absoluteTimeout - tickCount;
                // The deadline is checked only after the condition has failed, so the condition is
                // evaluated at least once, even with a zero timeout.
                if (remainder <= 0)
                {
                    // Time has elapsed, end sleeping
                    return false;
                }
                // The last sleep is cut to the time left. For example, with a timeout of 120 and a
                // spin of 50, the sleeps are 50, 50 and 20, and the next failed check returns
                // false. The remainder is at most the spin time here, so the cast to int cannot
                // overflow.
                actualSleepInterval = (int)Math.Min(remainder, actualSleepInterval);
            }

            // Progress reports the elapsed time measured before this sleep, so each value lags by
            // up to one spin interval.
            Thread.Sleep(actualSleepInterval);

            // Report current progress
            progress.Report(tickCount - baseTickCount);
        }

        // The break condition has been met
        return true;
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout expires.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="timeout">
    /// The timeout to spin for.
    /// The time interval to wait. Cannot be negative.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntilTimeSpan([NotNull] Func<bool> breakCondition, TimeSpan timeout)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);

        // TotalMilliseconds is truncated, so 1.9 ms becomes 1. Timeout.InfiniteTimeSpan converts
        // to -1 and means infinite. Any other negative span fails validation in the callee.
        return SpinSleepUntil(breakCondition, (long)timeout.TotalMilliseconds);
    }

    /// <summary>
    /// Spins the thread until a specified condition becomes <b>true</b>, or until a timeout elapses.
    /// </summary>
    /// <param name="breakCondition">
    /// A delegate to provide the break condition.
    /// </param>
    /// <param name="timeout">
    /// The timeout to spin for.
    /// The time interval to wait. Cannot be negative.
    /// </param>
    /// <param name="millisecondsSpinTime">
    /// The spin time in milliseconds.
    /// </param>
    /// <param name="progress">
    /// The object to use for reporting progress.
    /// </param>
    /// <returns>
    /// <b>true</b> if the <paramref name="breakCondition"/> was met at the end; otherwise, <b>false</b>.
    /// </returns>
    public static bool SpinSleepUntilTimeSpan(
        [NotNull] Func<bool> breakCondition,
        TimeSpan timeout,
        int millisecondsSpinTime,
        [NotNull] IProgress<TimeSpan> progress)
    {
        // Parameters
        Always.RequiresNotNull(breakCondition);
        // The timeout is not validated here, because SpinSleepUntilLong rejects negatives other
        // than -1 after conversion.
        Always.Requires<ArgumentOutOfRangeException>(millisecondsSpinTime >= 0, nameof(millisecondsSpinTime));
        Always.RequiresNotNull(progress);

        // Elapsed milliseconds are converted back to a TimeSpan for each progress report.
        return SpinSleepUntilLong(breakCondition, (long)timeout.TotalMilliseconds, millisecondsSpinTime,
            new ActionDefinedProgress<long>(value => progress.Report(TimeSpan.FromMilliseconds(value)))
            );
    }

    #endregion

    #region Public constants and read-only fields

    /// <summary>
    /// The default value for spinning.
    /// </summary>
    public const int DefaultMillisecondsSpinTime = 50;

    #endregion
}

#endregion
