using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.BaseLib.Algorithms;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    [InheritTesters(false)]
    internal class UAClientMonitoredItemState : LockingRetriableState
    {
        public UAClientMonitoredItemState([NotNull] UAClientMonitoredItemBase clientMonitoredItem)
        {
            ClientMonitoredItem = clientMonitoredItem;
        }

        [NotNull]
        public UAClientMonitoredItemBase ClientMonitoredItem { get; }

        /// <summary>
        /// Determines the delay when a retry is scheduled due to a <see cref="RetriableState.OnFailed"/> call.
        /// </summary>
        /// <param name="exception">The exception that represents the failure, or <c>null</c> if this is the first attempt. </param>
        /// <returns>Delay in milliseconds.</returns>
        public override int DetermineRetrialDelay(System.Exception exception)
        {
            // The exception is ignored: every failure gets the same fixed delay, without any
            // back-off.
            return ClientMonitoredItem.ClientMonitoredItemParameters.RetrialDelay;
        }

        protected override void OnFailed(System.Exception exception)
        {
            base.OnFailed(exception);
            UAEngineBase.TraceSource.SafeTraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "UAClientMonitoredItem \"{0}\" failed at tick {1} and will retry in {2} ms",
                ClientMonitoredItem.MonitoringEntry.NodeDescriptor, FailureTick, RetrialDelay);
        }

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
