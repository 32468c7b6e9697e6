/*
 * Groups what belongs to one monitored item: the owning client, its session, the arguments it was
 * made from, and a subscription and item that may be null. The constructor sets the client,
 * session and arguments, which cannot change afterwards; the subscription, item and handle can be
 * reassigned from within the assembly.
 */
using System;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA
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
        public EasyUAClient EasyClient { get; private set; }
        
        [NotNull]
        public EasyUAMonitoredItemArguments MonitoredItemArguments { get; private set; }
        
        [NotNull]
        public UASmartSession SmartSession { get; private set; }
        
        [CanBeNull]
        public UASmartSubscription SmartSubscription { get; internal set; }
        
        [CanBeNull]
        public UASmartMonitoredItem SmartMonitoredItem { get; internal set; }

        /// <summary>
        /// Not set by the constructor, so it stays zero until assigned through the internal setter.
        /// </summary>
        public Int32 Handle { get; internal set; }

    }
}
