using System;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Threading.Extensions
{
    /// <summary>
    ///   Extension methods for <see cref="Timer"/> .
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TimerExtension
    {
        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Disables the timer so it stops further callbacks.
        /// </summary>
        /// <remarks>
        ///   This method does not wait for pending callbacks to finish.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void Disable([NotNull] this Timer timer)
        {
            // Only the timer must be non-null. The contract says nothing about pending callbacks,
            // which the remarks say are not awaited.
            ContractUtils.RequiresNotNull(timer, "timer");
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Starts or changes a timer so that further callbacks does not occur at fixed intervals
        ///   but only once after an initial delay.
        /// </summary>
        /// <param name="dueTime">
        ///   The amount of time to delay before the timer calls its callback method,
        ///   as a <see cref="int"/> with millisecond units.
        /// </param>
        /// <exception cref="NotSupportedException">
        ///   The underlying Timer class does not support a finite dueTime and a non-finite
        ///   period at the same time. This is a limitation of version 2.0 of the .NET Framework.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void Once([NotNull] this Timer timer, int dueTime)
        {
            ContractUtils.RequiresNotNull(timer, "timer");
            // dueTime must pass TimeoutUtilities.IsValidTimeout. Because this is
            // Requires<ArgumentException>, a failing value surfaces as ArgumentException under
            // runtime checking rather than as a contract failure.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(dueTime));
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Starts or changes a timer so that further callbacks does not occur at fixed intervals
        ///   but only once after an initial delay.
        /// </summary>
        /// <param name="dueTime">
        ///   The amount of time to delay before the timer calls its callback method,
        ///   as a <see cref="TimeSpan"/>.
        /// </param>
        /// <exception cref="NotSupportedException">
        ///   The underlying Timer class does not support a finite dueTime and a non-finite
        ///   period at the same time. This is a limitation of version 2.0 of the .NET Framework.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void Once([NotNull] this Timer timer, TimeSpan dueTime)
        {
            // Unlike the int overload, no condition on dueTime is stated. Only the timer must be
            // non-null.
            ContractUtils.RequiresNotNull(timer, "timer");
        }
    }
}
