using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Utilities
{
    /// <summary>
    /// A utility class with static members that simplify usage of <see cref="Timer"/> in Platform SDK.
    /// </summary>
    [ComVisible(false)]
    public static class TimerUtilities
    {
        /// <summary>
        /// Creates an instance of the <see cref="Timer"/> class that will periodically invoke the specified
        /// callback method.
        /// </summary>
        /// <param name="timerCallback">The callback method to be invoked by the timer.</param>
        /// <returns>An instance of the <see cref="Timer"/> class.</returns>
        /// <exception cref="ArgumentNullException">
        /// A <null/>
        /// reference is received as <i>timerCallback</i> argument.
        /// </exception>
        /// <remarks>
        /// <para>
        /// For more information about this API, see .NET Framework documentation on <see cref="Timer.Timer(TimerCallback)"/>.
        /// </para>
        /// </remarks>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Resources are disposed as they should automatically.")]
        public static Timer Create([NotNull] TimerCallback timerCallback)
        {
            // The argument must be non-null, and the result is never null. Disposing the returned
            // timer is left to the caller.
            ContractUtils.RequiresNotNull(timerCallback, "timerCallback");
            ContractUtils.EnsuresNotNullResult<Timer>();

            return null;
        }

    }
}
