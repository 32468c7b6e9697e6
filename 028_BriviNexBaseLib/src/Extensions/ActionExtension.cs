using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref = "System.Action" /> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class ActionExtension
    {
        /// <summary>
        /// Performs an action on a thread from application thread pool within specified time (without aborting).
        /// </summary>
        /// <param name="action">
        /// This object.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout for the operation, in milliseconds. Must be either <see cref = "Timeout.Infinite" />
        /// or more or equal to zero.
        /// </param>
        /// <returns>
        /// True if the action finished within the specified time.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool Perform(
            [NotNull] this System.Action action,
            int millisecondsTimeout)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(action, "action");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            // The non-aborting overload leaves a timed-out action running on its pool thread.
            return Perform(action, millisecondsTimeout, false);
        }

        /// <summary>
        /// Performs an action on a thread from application thread pool within specified time.
        /// </summary>
        /// <param name="action">
        /// This object.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout for the operation, in milliseconds. Must be either <see cref = "Timeout.Infinite" />
        /// or more or equal to zero.
        /// </param>
        /// <param name="abortOnTimeout">
        /// If true and timeout expires, thread on which the action is executing is aborted.
        /// </param>
        /// <returns>
        /// True if the action finished within the specified time.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Naming", "CX1700:UnitsStartTimeoutArgument", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool Perform(
            [NotNull] this System.Action action,
            int millisecondsTimeout,
            bool abortOnTimeout)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(action, "action");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            // Aborting needs a dedicated thread, because aborting a pool thread would corrupt the
            // pool.
            if (abortOnTimeout)
                return action.PerformWithAbortOnTimeout(millisecondsTimeout);
            // The outcome reported here depends entirely on the application thread pool's
            // TryPerformAction.
            return ApplicationThreadPool.DefaultInstance.TryPerformAction(action, millisecondsTimeout);
        }

        /// <summary>
        /// Performs an action on a dedicated thread within specified time, aborting the thread if the time expires.
        /// </summary>
        /// <param name="action">
        /// This object.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout for the operation, in milliseconds. Must be either <see cref = "Timeout.Infinite" />
        /// or more or equal to zero.
        /// </param>
        /// <returns>
        /// True if the action finished within the specified time.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool PerformWithAbortOnTimeout(
            [NotNull] this System.Action action,
            int millisecondsTimeout)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(action, "action");
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            ExceptionDispatchInfo exceptionDispatchInfo = null;
            // Exceptions are caught on the worker thread, since an unhandled one there would end
            // the process instead of reaching the caller.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try
                {
                    action();
                } catch (Exception exception)
                {
                    // Capture keeps the original stack trace so that the rethrow on the calling
                    // thread shows where the action failed.
                    exceptionDispatchInfo = ExceptionDispatchInfo.Capture(exception);
                }
            });
            thread.Start();

            // Timeout.Infinite (-1) makes Join wait until the action finishes, so false is only
            // possible for a finite timeout.
            if (!thread.Join(millisecondsTimeout))
            {
                // After an abort, any exception captured on the worker thread is dropped and only
                // false is reported.
                thread.Abort();
                return false;
            }
            // The exception is rethrown only after a completed Join, so the captured value has
            // been fully written by then.
            exceptionDispatchInfo?.Throw();
            return true;
        }
    }
}
