/*
 * Ties one monitored-item subscription's arguments to the client that owns it and to the session,
 * subscription and monitored-item objects that carry it. The client, session and arguments are
 * fixed once constructed, while the subscription, monitored item and handle can be filled in or
 * replaced later by code in the same assembly.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Engine
{
    internal class EasyUAMonitoredItem
    {
        public EasyUAMonitoredItem([NotNull] EasyUAClient easyClient, [NotNull] UASmartSession smartSession,
            [CanBeNull] UASmartSubscription smartSubscription, [CanBeNull] UASmartMonitoredItem smartMonitoredItem,
            [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        {
            EasyClient = easyClient;
            SmartSession = smartSession;
            SmartSubscription = smartSubscription;
            SmartMonitoredItem = smartMonitoredItem;
            MonitoredItemArguments = monitoredItemArguments;
        }

        [NotNull]
        public EasyUAClient EasyClient
        {
            get;
            private set;
        }

        [NotNull]
        public EasyUAMonitoredItemArguments MonitoredItemArguments
        {
            get;
            private set;
        }

        [NotNull]
        public UASmartSession SmartSession
        {
            get;
            private set;
        }

        /// <summary>
        /// May be null when constructed, so readers must check it before use.
        /// </summary>
        [CanBeNull]
        public UASmartSubscription SmartSubscription
        {
            get;
            internal set;
        }

        [CanBeNull]
        public UASmartMonitoredItem SmartMonitoredItem
        {
            get;
            internal set;
        }

        /// <summary>
        /// The constructor leaves this unset, so it reads 0 until assigned internally.
        /// </summary>
        public int Handle
        {
            get;
            internal set;
        }
    }
}
