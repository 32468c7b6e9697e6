using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IEasyUAClientConnectionMonitoring"/>.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [ComVisible(false)]
    [ExceptionContractVerification(true)]
    public static class IEasyUAClientConnectionMonitoringExtension
    {
        /// <summary>
        /// Attempts to pull an OPC server condition changed event.
        /// </summary>
        /// <param name="clientConnectionMonitoring">The client connection monitoring.</param>
        /// <param name="millisecondsTimeout">Timeout interval, in milliseconds.</param>
        /// <returns>Arguments returned if successful, otherwise <see langword="null" />.</returns>
        [Description("Attempts to pull an OPC server condition changed event.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [CanBeNull]
        public static EasyUAServerConditionChangedEventArgs PullServerConditionChanged(
            [NotNull] this IEasyUAClientConnectionMonitoring clientConnectionMonitoring,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Validation happens here, before any call to the inner object.
            Always.RequiresNotNull(clientConnectionMonitoring, nameof(clientConnectionMonitoring));
            // -1 means wait indefinitely; other negative values throw.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));
            //
            return clientConnectionMonitoring.PullMultipleServerConditionChanges(1, millisecondsTimeout)?[0];
        }
    }
}
