namespace BriviNex.BaseLib.Threading.Extensions
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Threading.Utilities;

    #endregion

    /// <summary>
    /// Provides extensions for the <see cref="ITimerAbstraction"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class ITimerAbstractionExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Disables the current instance of time.
        /// </summary>
        /// <param name="timerAbstraction">
        /// The instance of the <see cref="ITimerAbstraction"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="timerAbstraction"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The timer instance has been disposed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public static void Disable([NotNull] this ITimerAbstraction timerAbstraction)
        {
            Always.RequiresNotNull(timerAbstraction, nameof(timerAbstraction));

            // Infinite for both due time and period stops the timer without disposing it.
            timerAbstraction.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Changes the current timer to be signaled only once.
        /// </summary>
        /// <param name="timerAbstraction">
        /// The instance of the <see cref="ITimerAbstraction"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="dueTime">
        /// The amount of time before the timer is signaled for the first time.
        /// Use <see cref="Timeout.Infinite"/> to specify no timal.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="timerAbstraction"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="dueTime"/> is not within a valid range (<c>-1</c> to <c>Int32.Max</c>).
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// The current timer instance does not support this change
        /// (e.g. delegating periodic timer once() calls).
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The timer instance has been disposed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(ObjectDisposedException))]
        public static void Once([NotNull] this ITimerAbstraction timerAbstraction,
            [ValueLimits(Timeout.Infinite, long.MaxValue)] long dueTime)
        {
            Always.RequiresNotNull(timerAbstraction, nameof(timerAbstraction));
            // The valid range runs from Timeout.Infinite (-1) upward; anything lower is rejected
            // before the timer is touched.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime),
                nameof(dueTime));

            // An infinite period makes the timer fire at most once, after dueTime milliseconds.
            timerAbstraction.Change(dueTime, Timeout.Infinite);
        }

        /// <summary>
        /// Changes the current timer to be signaled only once.
        /// </summary>
        /// <param name="timerAbstraction">
        /// The instance of the <see cref="ITimerAbstraction"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="dueTime">
        /// The amount of time before the timer is signaled for the first time.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="timerAbstraction"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// The current timer instance does not support this change
        /// (e.g. delegating periodic timer once() calls).
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The timer instance has been disposed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(ObjectDisposedException))]
        public static void Once([NotNull] this ITimerAbstraction timerAbstraction,
            TimeSpan dueTime)
        {
            Always.RequiresNotNull(timerAbstraction, nameof(timerAbstraction));

            // Fractional milliseconds are truncated toward zero, so 1.9 ms becomes 1 ms; the value
            // is not range-checked here, so the timer itself decides what to do with a negative or
            // huge span.
            timerAbstraction.Change((long)dueTime.TotalMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Changes the due time and period of the current timer, if the timer supports the change.
        /// </summary>
        /// <param name="timerAbstraction">
        /// The instance of the <see cref="ITimerAbstraction"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="dueTime">
        /// The amount of time before the timer is signaled for the first time.
        /// Use <see cref="Timeout.Infinite"/> to specify no timal.
        /// </param>
        /// <param name="period">
        /// The time interval between signals.
        /// Use <see cref="Timeout.Infinite"/> to disable periodic signaling.
        /// </param>
        /// <returns>
        /// <c>true</c> if the change has been made, <c>false</c> if the timer does not support it.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="timerAbstraction"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="dueTime"/> or <paramref name="period"/> is not within a valid range.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The timer instance has been disposed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public static bool SafeChange([NotNull] this ITimerAbstraction timerAbstraction,
            [ValueLimits(Timeout.Infinite, long.MaxValue)] long dueTime,
            [ValueLimits(Timeout.Infinite, long.MaxValue)] long period)
        {
            Always.RequiresNotNull(timerAbstraction, nameof(timerAbstraction));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime),
                nameof(dueTime));
            // Both values are checked up front so a range error always throws instead of being
            // reported as false.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(period),
                nameof(period));

            try
            {
                // Only NotSupportedException becomes false; a disposed timer still throws
                // ObjectDisposedException to the caller.
                timerAbstraction.Change(dueTime, period);
                return true;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            // ObjectDisposedException thrown
        }

        /// <summary>
        /// Changes the current timer to be signaled only once.
        /// </summary>
        /// <param name="timerAbstraction">
        /// The instance of the <see cref="ITimerAbstraction"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="dueTime">
        /// The amount of time before the timer is signaled for the first time.
        /// Use <see cref="Timeout.Infinite"/> to specify no timal.
        /// </param>
        /// <returns>
        /// <c>true</c> if the change has been made, <c>false</c> if the timer does not support it.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="timerAbstraction"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="dueTime"/> is not within a valid range.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// The timer instance has been disposed.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public static bool SafeOnce([NotNull] this ITimerAbstraction timerAbstraction,
            [ValueLimits(Timeout.Infinite, long.MaxValue)] long dueTime)
        {
            Always.RequiresNotNull(timerAbstraction, nameof(timerAbstraction));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeoutLong(dueTime),
                nameof(dueTime));

            // Same as SafeChange with an infinite period, so the timer fires at most once.
            return SafeChange(timerAbstraction, dueTime, Timeout.Infinite);
        }

        #endregion
    }
}
