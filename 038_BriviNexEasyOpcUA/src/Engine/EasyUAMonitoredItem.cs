using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Engine
{
    #region Class EasyUAMonitoredItem

    /// <summary>
    ///   Represents a monitored item that has been subscribed to.
    /// </summary>
    internal class EasyUAMonitoredItem
    {
        /// <summary>
        ///   Initializes a new instance of this class, using the specified parameter values.
        /// </summary>
        /// <param name="easyClient">
        ///   The client for which this monitored item is being subscribed to.
        /// </param>
        /// <param name="monitoredItemArguments">
        ///   The monitored item arguments.
        /// </param>
        /// <param name="smartSession">
        ///   The <see cref="UASmartSession"/> corresponding to the monitored item.
        /// </param>
        /// <param name="smartSubscription">
        ///   The <see cref="UASmartSubscription"/> corresponding to the monitored item.
        /// </param>
        /// <param name="smartMonitoredItem">
        ///   The <see cref="UASmartMonitoredItem"/> corresponding to the monitored item.
        /// </param>
        public EasyUAMonitoredItem([NotNull] EasyUAClient easyClient, [NotNull] UASmartSession smartSession,
            [CanBeNull] UASmartSubscription smartSubscription, [CanBeNull] UASmartMonitoredItem smartMonitoredItem,
            [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        {
            // The session, client and arguments must be present from the start because the object
            // invariant requires them; subscription and monitored item may be null while the item
            // is not subscribed.
            ContractUtils.RequiresNotNull(easyClient, "easyClient");
            ContractUtils.RequiresNotNull(smartSession, "smartSession");
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            // The client, arguments and session are privately set and never change after
            // construction, so the invariant holds for the object's lifetime.
            this.EasyClient = easyClient;
            this.MonitoredItemArguments = monitoredItemArguments;
            this.SmartSession = smartSession;
            this.SmartSubscription = smartSubscription;
            // Subscription and monitored item setters are internal so the engine can attach or
            // clear them later without replacing this record.
            this.SmartMonitoredItem = smartMonitoredItem;
        }

        /// <summary>
        /// Checked by Code Contracts on exit from public members; any later setter must keep these
        /// three references non-null.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.EasyClient != null);
            Contract.Invariant(this.MonitoredItemArguments != null);
            Contract.Invariant(this.SmartSession != null);
        }

        /// <summary>
        ///   Gets the client for which this monitored item is being subscribed to.
        /// </summary>
        /// <value>
        ///   An <see cref="EasyUAClient"/> instance.
        /// </value>
        [NotNull]
        public EasyUAClient EasyClient { get; private set; }

        /// <summary>
        ///   Gets the monitored item arguments.
        /// </summary>
        /// <value>
        ///   An <see cref="EasyUAMonitoredItemArguments"/> instance.
        /// </value>
        [NotNull]
        public EasyUAMonitoredItemArguments MonitoredItemArguments { get; private set; }

        /// <summary>
        ///   Gets the <see cref="UASmartSession"/> corresponding to the monitored item.
        /// </summary>
        /// <value>
        ///   A <see cref="UASmartSession"/> instance.
        /// </value>
        [NotNull]
        public UASmartSession SmartSession { get; private set; }

        /// <summary>
        ///   Gets the <see cref="UASmartSubscription"/> corresponding to the monitored item.
        /// </summary>
        /// <value>
        ///   A <see cref="UASmartSubscription"/> instance, or null if the monitored item is not subscribed.
        /// </value>
        [CanBeNull]
        public UASmartSubscription SmartSubscription { get; internal set; }

        /// <summary>
        ///   Gets the <see cref="UASmartMonitoredItem"/> corresponding to the monitored item.
        /// </summary>
        /// <value>
        ///   A <see cref="UASmartMonitoredItem"/> instance, or null if the monitored item is not subscribed.
        /// </value>
        [CanBeNull]
        public UASmartMonitoredItem SmartMonitoredItem { get; internal set; }

        /// <summary>
        ///   Gets the handle associated with the monitored item.
        /// </summary>
        /// <value>
        ///   An integer.
        /// </value>
        public Int32 Handle { get; internal set; }
    }

    #endregion
}
