namespace BriviNex.EasyOpc.UA.Toolkit
{
    #region Namespaces

    using System;
    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Algorithms;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Represents a state of <see cref="UAClientMonitoredItemBase"/>.
    /// </summary>
    [BriviNex.BaseLib.Testing.InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    // ReSharper disable once RedundantNameQualifier
    internal class UAClientMonitoredItemState : LockingRetriableState
    {
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="clientMonitoredItem"></param>
        public UAClientMonitoredItemState([NotNull] UAClientMonitoredItemBase clientMonitoredItem)
        {
            // A null item is rejected here because DetermineRetrialDelay and Failed dereference
            // ClientMonitoredItem without checking.
            ContractUtils.RequiresNotNull(clientMonitoredItem, nameof(clientMonitoredItem));

            // Assigned once here; the private setter is not used elsewhere, so the invariant below
            // holds for the object's lifetime.
            ClientMonitoredItem = clientMonitoredItem;
            // Contract invariants must hold
        }

        /// <summary>
        /// The client monitored item object.
        /// </summary>
        [NotNull]
        public UAClientMonitoredItemBase ClientMonitoredItem { get; private set; }

        /// <summary>
        /// Determines the delay before next retrial after the supplied exception.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns>Delay, or <see cref="System.Threading.Timeout.Infinite"/> to stop retrying.</returns>
        protected override int DetermineRetrialDelay(Exception exception) =>
            ClientMonitoredItem.ClientMonitoredItemParameters.RetrialDelay;

        /// <summary>
        /// Records the occurence of failure.
        /// </summary>
        /// <param name="exception"></param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void Failed(Exception exception)
        {
            // The base call runs first so that FailureTick and RetrialDelay already reflect this
            // failure when the trace line reads them.
            base.Failed(exception);

            // Tracing is gated on the verbose level so the string is only formatted when it will
            // be written.
            if (UAClientEngineBase.TraceSwitch.TraceVerbose)
            {
                // Invariant culture keeps the numbers in the trace line the same on every machine.
                System.Diagnostics.Trace.WriteLine(String.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "UAClientMonitoredItem \"{0}\" failed at tick {1} and will retry in {2} ms",
                    this.ClientMonitoredItem.MonitoringEntry.NodeDescriptor,
                    this.FailureTick, this.RetrialDelay));
            }
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ClientMonitoredItem must never be null, as the constructor guarantees.
            System.Diagnostics.Contracts.Contract.Invariant(this.ClientMonitoredItem != null);
        }
    }
}
