/*
 * Provides the retry state for one client monitored item. The retry delay comes from that item's
 * parameters. Each failure is handled by the base class first and then traced at verbose level,
 * along with the item's node descriptor.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{

[InheritTesters(false)]
internal class UAClientMonitoredItemState : BaseLib.Algorithms.Internal.LockingRetriableState
{
    public UAClientMonitoredItemState([NotNull] UAClientMonitoredItemBase clientMonitoredItem)
    {
        ClientMonitoredItem = clientMonitoredItem;
    }

    [NotNull]
    public UAClientMonitoredItemBase ClientMonitoredItem { get; }

    // ----------------------------------------------------------------------
    //  Inherited from RetriableState

    protected override int DetermineRetrialDelay(Exception exception)
    {
        // The exception is ignored, so every failure waits the same configured delay.
        return ClientMonitoredItem.ClientMonitoredItemParameters.RetrialDelay;
    }

    protected override void Failed(Exception exception)
    {
        // The base call runs before tracing, so FailureTick and RetrialDelay are read after the
        // base class has handled this failure.
        base.Failed(exception);
        UAEngineBase.TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0,
            "UAClientMonitoredItem \"{0}\" failed at tick {1} and will retry in {2} ms",
            ClientMonitoredItem.MonitoringEntry.NodeDescriptor, FailureTick, RetrialDelay);
    }

    // ReSharper disable UnusedMember.Local

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

} // namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
